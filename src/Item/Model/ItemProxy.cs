/*
 * Keeps the player's held items in memory, keyed by config item id, as a scene singleton. Awake
 * creates the dictionary, and every other method needs Awake to have run first. InitAllItems
 * replaces the whole set, while AddItem and RemoveItem apply server-sent totals. Both pass
 * treasure-type changes to TreasureProxy, then raise their event once per batch. The list getters
 * return copies sorted by ItemUtil.CompareItemInfo. The remaining methods forward sale and combine
 * results to listeners, show a shuffled reward list in ItemBagView, and answer red-dot queries by
 * scanning the held items.
 */
using System.Collections.Generic;
using UnityEngine;

using Zenlavio.Game;
using Zenlavio.Item;
using Zenlavio.Item.Model;
using Zenlavio.Item.View;
using Zenlavio.Platform.Sdk;
using Zenlavio.Protocol;
using Zenlavio.Treasure.Model;
using Zenlavio.UI;

namespace Zenlavio.Item.Model
{
    public class ItemProxy : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake.
        /// </summary>
        public static ItemProxy instance;
        /// <summary>
        /// 物品列表
        /// </summary>
        Dictionary<uint, ItemInfo> m_dictItemInfo;

        #region 数量增减委托
        /// <summary>
        /// Both delegates receive the raw server list, and only after the dictionary has been
        /// updated.
        /// </summary>
        public delegate void AddItemHandler(List<Zenlavio.Protocol.ItemInfo> listItemInfo);
        public delegate void RemoveItemHandler(List<Zenlavio.Protocol.ItemInfo> listItemInfo);
        #endregion
        /// <summary>
        /// 出售道具结果
        /// </summary>
        public delegate void SaleItemHandler(uint uiResult);
        /// <summary>
        /// 碎片合成
        /// </summary>
        public delegate void CombineChipHandler();
        public AddItemHandler Event_AddItemHandler;
        public RemoveItemHandler Event_RemoveItemHandler;
        public SaleItemHandler Event_SaleItemHandler;
        public CombineChipHandler Event_CombineChipHandler;


        /// <summary>
        /// Throws if an instance already exists, so a second ItemProxy fails instead of replacing
        /// the first.
        /// </summary>
        private void Awake()
        {
            if (null != instance)
            {
                throw new System.Exception("ItemProxy must be singleton.");
            }

            instance = this;

            m_dictItemInfo = new Dictionary<uint, ItemInfo>();
        }

        /// <summary>
        /// 获取某个道具的具体数量和配置
        /// </summary>
        public ItemInfo GetItemInfo(uint uiItemCfgID)
        {
            // Returns null rather than throwing when the item is not held, including items that
            // were removed on reaching a count of 0.
            if (null == m_dictItemInfo)
            {
                throw new System.Exception("ItemProxy's item info dict is null.");
            }

            ItemInfo info = null;
            m_dictItemInfo.TryGetValue(uiItemCfgID, out info);
            return info;
        }

        /// <summary>
        /// 获取物品列表
        /// </summary>
        public List<ItemInfo> GetItemInfoList()
        {
            // Copies the values, so sorting the list does not affect the dictionary. The ItemInfo
            // objects themselves are shared with it.
            if (m_dictItemInfo == null)
            {
                throw new System.Exception("ItemProxy's item dict is null.");
            }

            List<ItemInfo> listItemInfo = new List<ItemInfo>(m_dictItemInfo.Values);
            //-----------------------按照ItemID排序-----------------
            listItemInfo.Sort(ItemUtil.CompareItemInfo);
            return listItemInfo;
        }
        /// <summary>
        /// 获取物品列表
        /// </summary>
        public List<ItemInfo> GetItemInfoList(uint pageSignValue)
        {
            List<ItemInfo> resultList = new List<ItemInfo>();
            if (m_dictItemInfo == null)
            {
                throw new System.Exception("ItemProxy's item dict is null.");
            }
            List<ItemInfo> listItemInfo = new List<ItemInfo>(m_dictItemInfo.Values);
            for (int i = 0, count = listItemInfo.Count; i < count; i++)
            {
                // pageSign is a bit position and pageSignValue is a bit mask; the shift binds
                // tighter than the AND. For example, pageSign 2 gives 4, and with mask 6 the test
                // 4 AND 6 = 4 passes, while pageSign 0 gives 1 AND 6 = 0 and is skipped.
                if ((1 << (int)(listItemInfo[i].data.pageSign) & pageSignValue) > 0)
                {
                    resultList.Add(listItemInfo[i]);
                }
            }
            resultList.Sort(ItemUtil.CompareItemInfo);
            return resultList;
        }
        /// <summary>
        /// 初始化所有的Item数据
        /// </summary>
        public void InitAllItems(List<ItemInfo> listItemInfo)
        {
            // Clears the dictionary and refills it from the list. The first entry wins when two
            // share an itemId, and each entry's data must be set because its itemId is the key.
            if (null == m_dictItemInfo)
            {
                throw new System.Exception("ItemProxy's item dict is null.");
            }

            m_dictItemInfo.Clear();

            int nCount = listItemInfo.Count;
            ItemInfo itemInfo = null;

            for (int i = 0; i < nCount; ++i)
            {
                itemInfo = listItemInfo[i];

                if (!m_dictItemInfo.ContainsKey(itemInfo.data.itemId))
                {
                    m_dictItemInfo.Add(itemInfo.data.itemId, itemInfo);
                }

                itemInfo = null;
            }
        }

        /// <summary>
        /// 增加物品
        /// </summary>
        public void AddItem(List<Zenlavio.Protocol.ItemInfo> listSvrItemInfo)
        {
            // totalnum is taken as the item's new total, not an increment: a held item's count is
            // overwritten, and a new one is created with it. For example, holding 5 and receiving
            // totalnum 8 leaves 8. For treasure-type items, TreasureProxy updates the debris count
            // if the treasure is already shown, and otherwise adds it.
            if (null == m_dictItemInfo)
            {
                throw new System.Exception("ItemProxy's item dict is null.");
            }

            int nCount = listSvrItemInfo.Count;
            Zenlavio.Protocol.ItemInfo svrItemInfo = null;

            for (int i = 0; i < nCount; ++i)
            {
                svrItemInfo = listSvrItemInfo[i];

                ItemInfo itemInfo;
                if (!m_dictItemInfo.ContainsKey(svrItemInfo.templateid))
                {
                    itemInfo = new ItemInfo(svrItemInfo.templateid, svrItemInfo.totalnum);
                    m_dictItemInfo.Add(svrItemInfo.templateid, itemInfo);
                }
                else
                {
                    m_dictItemInfo[svrItemInfo.templateid].m_uiCount = svrItemInfo.totalnum;
                }
                ItemInfo self_info = m_dictItemInfo[svrItemInfo.templateid];
                TreasureData treasureData = TreasureProxy.instance.GetTreasureDataByDebrisId(svrItemInfo.templateid);
                if (self_info.data.itemType == EItemType.Treasure)
                {
                    if (TreasureProxy.instance.IsShowTreasureByData(treasureData))
                    {
                        TreasureProxy.instance.UpdataDebrisNumberHandler(treasureData);
                    }
                    else
                    {
                        TreasureProxy.instance.AddTreasureHandler(treasureData);
                    }
                }

            }

            if (null != Event_AddItemHandler)
            {
                Event_AddItemHandler(listSvrItemInfo);
            }
        }

        /// <summary>
        /// Builds a resource record from one server entry without touching the held items. The
        /// temporary ItemInfo only serves to look up the config.
        /// </summary>
        public Zenlavio.Game.Model.GameResData ConvertToGameResData(Zenlavio.Protocol.ItemInfo svrItemInfo)
        {
            Zenlavio.Game.Model.GameResData gameResData = new Zenlavio.Game.Model.GameResData();
            ItemInfo itemInfo = new ItemInfo(svrItemInfo.templateid, svrItemInfo.totalnum);
            gameResData.count = itemInfo.m_uiCount;
            gameResData.eGameResType = EGameResType.ITEM;
            gameResData.subId = itemInfo.data.itemId;
            return gameResData;
        }

        /// <summary>
        /// 移除物品
        /// </summary>
        public void RemoveItem(List<Zenlavio.Protocol.ItemInfo> listSvrItemInfo)
        {
            // totalnum is again the remaining total. The amount reported to the SDK is old minus
            // new: 10 held with totalnum 7 reports 3, and a larger new total reports 0. Entries
            // not held are ignored, and an item whose count reaches 0 is removed from the
            // dictionary.
            if (null == m_dictItemInfo)
            {
                throw new System.Exception("ItemProxy's item dict is null.");
            }

            int nCount = listSvrItemInfo.Count;
            ItemInfo itemInfo = null;
            Zenlavio.Protocol.ItemInfo svrItemInfo = null;

            for (int i = 0; i < nCount; ++i)
            {
                svrItemInfo = listSvrItemInfo[i];

                if (m_dictItemInfo.ContainsKey(svrItemInfo.templateid))
                {
                    itemInfo = m_dictItemInfo[svrItemInfo.templateid];
                    uint reduce = 0;
                    if (itemInfo != null && svrItemInfo != null && itemInfo.m_uiCount >= svrItemInfo.totalnum)
                    {
                        reduce = itemInfo.m_uiCount - svrItemInfo.totalnum;
                    }
                    m_dictItemInfo[svrItemInfo.templateid].m_uiCount = svrItemInfo.totalnum;
                    SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", string.Format(" EventId=EVENT_NAME_USE_ITEM|ItemId={0}|Amount={1}", svrItemInfo.templateid, reduce));
                    if (m_dictItemInfo[svrItemInfo.templateid].m_uiCount == 0)
                    {
                        m_dictItemInfo.Remove(svrItemInfo.templateid);
                    }
                    // itemInfo still points to the entry even if it was just removed, so the
                    // treasure check works after removal.
                    TreasureData treasureData = TreasureProxy.instance.GetTreasureDataByDebrisId(svrItemInfo.templateid);
                    if (itemInfo.data.itemType == EItemType.Treasure && TreasureProxy.instance.IsShowTreasureByData(treasureData))
                    {
                        TreasureProxy.instance.updataDebrisHandler(treasureData);
                    }
                }

            }

            if (null != Event_RemoveItemHandler)
            {
                Event_RemoveItemHandler(listSvrItemInfo);
            }
        }

        /// <summary>
        /// 出售结果
        /// </summary>
        public void SaleItemResult(uint uiResult)
        {
            // Only forwards the result code to listeners; no item state changes here.
            if (null != Event_SaleItemHandler)
            {
                Event_SaleItemHandler(uiResult);
            }
        }

        /// <summary>
        /// 碎片合成
        /// </summary>
        public void CombineChipResult()
        {
            // Only notifies listeners; counts change through AddItem and RemoveItem.
            if (null != Event_CombineChipHandler)
            {
                Event_CombineChipHandler();
            }
        }


        /// <summary>
        /// Turns each ClientSource into an sReward and marks hero rewards as new. It then reorders
        /// them by repeatedly taking a random index from the entries left, and opens ItemBagView
        /// with the result.
        /// </summary>
        public void ShowHeroView(List<Zenlavio.Protocol.ClientSource> clientSource)
        {
            List<Zenlavio.Item.View.sReward> list = new List<sReward>();
            for (int i = 0, length = clientSource.Count; i < length; ++i)
            {
                Zenlavio.Item.View.sReward node = default(Zenlavio.Item.View.sReward);
                node.eReward = (EGameResType)clientSource[i].sourceType;
                node.id = clientSource[i].sourceId;
                if (clientSource[i].sourceType == (uint)EGameResType.HERO)
                {
                    node.bNewHero = true;
                }
                node.count = clientSource[i].sourceNum;
                list.Add(node);
            }

            List<Zenlavio.Item.View.sReward> rewardlist = new List<Zenlavio.Item.View.sReward>();

            int count = list.Count;
            int countIdx = list.Count - 1;
            for (int i = 0; i < count; ++i)
            {
                int idx = Random.Range(0, countIdx);
                if (idx >= count)
                {
                    GameBase.MDebug.Log("UI_LOTTERY::NetWork_RefreshAwardList is failed");
                    return;
                }
                rewardlist.Add(list[idx]);
                list.RemoveAt(idx);
                countIdx--;
            }


            UIMgr.instance.Get<Zenlavio.Item.View.ItemBagView>(Zenlavio.Item.View.ItemBagView.m_strPrefabPath).InstantiateObject(rewardlist);




        }
        /// <summary>
        /// 是否有可碎片可合成 ,用于小红点
        /// </summary>
        public bool HasChipCanCombineByPage(int pageId)
        {
            // pageId is compared with pageSign directly here, not as a bit mask as in
            // GetItemInfoList. A chip counts once its held count reaches pointComItemVal; for
            // example, 30 held with a threshold of 30 qualifies.
            foreach (var item in m_dictItemInfo.Values)
            {
                if (item.data.itemType == EItemType.Chip
                    && item.data.pageSign == pageId
                    && item.m_uiCount >= item.data.pointComItemVal)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same threshold rule for hero souls, checked across all pages.
        /// </summary>
        public bool HasHeroSoulCanCombine()
        {
            foreach (var item in m_dictItemInfo.Values)
            {
                if (item.data.itemType == EItemType.HeroSoul
                   && item.m_uiCount >= item.data.pointComItemVal)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True as soon as any consumable is held with a positive count.
        /// </summary>
        public bool HasConsumeItem()
        {
            foreach (var item in m_dictItemInfo.Values)
            {
                if (item.data.itemType == EItemType.Consumable
                   && item.m_uiCount > 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
