/*
 * Sell dialog for one bag item. SetItemInfo stores the item and fills the window. The +/- handlers
 * move the sale count between 1 and the held count, and ChangeCount redraws the count and the
 * total price (sellGolds times count). Confirming sends a sale request. Two proxy events, added in
 * Start and removed in OnDestroy, handle the outcome: a gold change becomes a one-entry award list
 * for GetAwardController, and a sale result of 0 plays the sold sound and closes the dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Item.Controller;
using Zenlavio.Item.Model;
using Zenlavio.UI.Component;
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.GetAward.Controller;
using Zenlavio.Hero.Controller;
using Zenlavio.Mgr;

namespace Zenlavio.Item.View
{
    public class SaleItemView : MonoBehaviour
    {
        public static string m_strPrefabPath = "ui/itembag/sale_item_view";

        public GameObject m_goCore;

        // 点击出售物品
        private ItemInfo m_ItemInfo;

        // 出卖数量
        private uint m_uiSaleCount = 1;

        // 物品图片
        public UISprite m_spItemIcon;
        // 物品名
        public UILabel m_lbItemName;
        // 物品描述
        public UILabel m_lbItemDesc;
        // 物品持有数量
        public UILabel m_lbItemCount;


        // 出售数量
        public UILabel m_lbSaleCount;
        // 可出售获得
        public UILabel m_lbCanGain;
        // 总价
        public UILabel m_lbTotalPrice;

        // 确认出售
        public UILabel m_lbConfirmSale;

        #region 取消按钮
        public UILabel m_lbCancelSale;
        #endregion

        #region 魂玉
        public uint count_1 = 1;
        public uint count_2 = 10;
        public UISprite m_spIsChip;
        public UILabel lbAddBtn;
        public UILabel lbReduceBtn;
        #endregion

        private void Awake()
        {
            // Fixed captions are written once in Awake, before any item is set.
            InitFixedObjects();
        }

        #region 数量相关操作
        /// <summary>
        /// 初始化固定数据表现
        /// </summary>
        private void InitFixedObjects()
        {
            lbAddBtn.text = "+10";
            lbReduceBtn.text = "-10";
            m_lbCanGain.text = Language.GetLanguageById(10140016);
            m_lbConfirmSale.text = Language.GetLanguageById(10140017);
            m_lbCancelSale.text = Language.GetLanguageById(10140053);
        }

        public void SetItemInfo(ItemInfo ii)
        {
            m_ItemInfo = ii;
            InitWindow();
        }

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
            // Handlers are added here and removed in OnDestroy, so each dialog instance subscribes
            // once for its lifetime.
            GameProxy.instance.setBaseResHandler += Proc_SaleItemGetGold;
            ItemProxy.instance.Event_SaleItemHandler += Proc_SaleItemRet;
        }

        /// <summary>
        /// 销毁
        /// </summary>
        private void OnDestroy()
        {
            GameProxy.instance.setBaseResHandler -= Proc_SaleItemGetGold;
            ItemProxy.instance.Event_SaleItemHandler -= Proc_SaleItemRet;
        }

        /// <summary>
        /// 初始化窗口
        /// </summary>
        private void InitWindow()
        {
            // Called with no item, the window throws instead of drawing empty fields.
            if (m_ItemInfo == null)
            {
                throw new System.Exception("ItemInfo is null.");
            }

            var gameResData = new GameResData();
            gameResData.eGameResType = EGameResType.ITEM;
            gameResData.subId = m_ItemInfo.data.itemId;
            gameResData.count = m_ItemInfo.m_uiCount;
            // The atlas is chosen from the resource data, while the sprite name comes from the
            // item config's itemIcon.
            m_spItemIcon.atlas = GameResUtil.GetGameResAtlas(gameResData);
            m_spItemIcon.spriteName = m_ItemInfo.data.itemIcon;

            m_lbItemName.text = Language.GetLanguageById(m_ItemInfo.data.nameUiWordsId);
            m_lbItemCount.text = Language.GetLanguageById(10140008, m_ItemInfo.m_uiCount);
            m_lbItemDesc.text = Language.GetLanguageById(m_ItemInfo.data.desUiWordsId);

            m_lbSaleCount.text = m_uiSaleCount.ToString();
            // The total is sellGolds times the sale count; at 50 gold each with 3 chosen, the
            // label shows 150.
            uint totalPrice = m_ItemInfo.data.sellGolds * m_uiSaleCount;
            m_lbTotalPrice.text = totalPrice.ToString();

            EItemType itemType = m_ItemInfo.data.itemType;
            switch (itemType)
            {
                // Chips and equip material use a 107 icon with a type badge, hero souls use a
                // smaller 88 icon with the soul badge, and all other types hide the badge.
                case EItemType.Chip:
                    m_spItemIcon.width = m_spItemIcon.height = 107;
                    m_spIsChip.spriteName = UIUtil.GetChipSpriteName();
                    m_spIsChip.gameObject.SetActive(true);
                    break;
                case EItemType.Stuff_equip:
                    m_spItemIcon.width = m_spItemIcon.height = 107;
                    m_spIsChip.spriteName = UIUtil.GetStuffEquipSpriteName();
                    m_spIsChip.gameObject.SetActive(true);
                    break;
                case EItemType.HeroSoul:
                    m_spItemIcon.width = m_spItemIcon.height = 88;
                    m_spIsChip.spriteName = UIUtil.GetSoulSpriteName();
                    m_spIsChip.gameObject.SetActive(true);
                    break;
                default:
                    m_spItemIcon.width = m_spItemIcon.height = 107;
                    m_spIsChip.gameObject.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// 改变数量
        /// </summary>
        public void ChangeCount()
        {
            m_lbSaleCount.text = m_uiSaleCount.ToString();
            uint totalPrice = m_ItemInfo.data.sellGolds * m_uiSaleCount;
            m_lbTotalPrice.text = totalPrice.ToString();
        }
        #endregion

        #region 点击事件
        /// <summary>
        /// 点击关闭
        /// </summary>
        public void ClickClose()
        {
            UIMgr.instance.Close(m_strPrefabPath);
        }

        /// <summary>
        /// 点击增加数量
        /// </summary>
        public void ClickAddtionMultipeHandler(uint num)
        {
            // Caps the count at the held amount: with 25 held, a count of 20 plus 10 would reach
            // 30, so it becomes 25. A sum equal to the held count also takes the else branch and
            // lands on the same value.
            if (m_uiSaleCount + num < m_ItemInfo.m_uiCount)
            {
                m_uiSaleCount += (num);
            }
            else
            {
                m_uiSaleCount = m_ItemInfo.m_uiCount;
            }
            ChangeCount();
        }

        /// <summary>
        /// 点击减少右边按钮
        /// </summary>
        public void ClickMinusMultipeHandler(uint num)
        {
            // Compares before subtracting, so the uint never wraps: from 15, minus 10 gives 5,
            // while from 8 the count goes straight to 1.
            if (m_uiSaleCount > 1 + num)
            {
                m_uiSaleCount -= (num);
            }
            else
            {
                m_uiSaleCount = 1;
            }
            ChangeCount();
        }

        /// <summary>
        /// 点击确认出售
        /// </summary>
        public void ClickConfirmSale()
        {
            // Sends the current count; the dialog stays open until Proc_SaleItemRet reports a
            // result of 0.
            ItemController.instance.SendMsg_C2S_SaleItem(m_ItemInfo.data.itemId, m_uiSaleCount);
        }
        #endregion

        #region 服务器返回数据
        /// <summary>
        /// 出卖物品返回金币的消息响应
        /// </summary>
        void Proc_SaleItemGetGold(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            // Every base resource change reaches this handler, and only gold changes are shown as
            // an award.
            if (eBaseResType != EBaseResType.Gold)
                return;
            List<GameResData> list = new List<GameResData>();
            GameResData gameResData = new GameResData();
            gameResData.eGameResType = EGameResType.RES;
            // The resource enum value is stored as the sub id through an int cast.
            gameResData.subId = (uint)(int)eBaseResType;
            // The gain is the difference between the values; gold going from 1000 to 1150 shows an
            // award of 150.
            gameResData.count = newValue - oldValue;
            list.Add(gameResData);
            GetAwardController.instance.SetAwardList(list);
        }

        /// <summary>
        /// 处理SaleItemRet
        /// </summary>
        void Proc_SaleItemRet(uint uiResult)
        {
            // A result of 0 is handled as success; any other result leaves the window open.
            if (uiResult == 0)
            {
                SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIsoldout);
                UIMgr.instance.Close(m_strPrefabPath);
            }
        }
        #endregion
    }
}
