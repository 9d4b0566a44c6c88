/*
 * Shows a popup for combining chip items into the item, hero or equipment that their config points
 * to. The caller must call SetItemInfo before Start runs, because InitWindow reads the stored
 * ItemInfo to build the title, both icons, the owned/needed count, the shortage message and the
 * cost. Start subscribes to three ItemProxy events, and OnDestroy removes the same three handlers.
 * Pressing confirm sends a combine request and locks the button for two seconds. A combine result
 * closes the popup, and any item removal re-reads the chip by its uid and closes the popup once
 * the chip no longer exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Item.Controller;
using Zenlavio.Item.Model;
using GameBase;
using Language = GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Hero.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.Mgr;
using Zenlavio.UI.Component;
namespace Zenlavio.Item.View
{
    public class CombineChipView:MonoBehaviour
    {
        //prefab地址
        public static string m_strPrefabPath = "ui/itembag/combine_chip_view";
        public GameObject m_goCore;

        /// <summary>
        /// Chip shown by the popup; RefreshCombineCount replaces it with the fresh ItemInfo from
        /// ItemProxy whenever one is found.
        /// </summary>
        private ItemInfo m_ChipItemInfo = null;
        /// <summary>
        /// Uid used to look the chip up again in ItemProxy after items are removed.
        /// </summary>
        private UInt32 m_chipItemUid = 0;

        public UILabel m_lbTitle;
        public Transform m_spChipIconRoot;
        public Transform m_spItemIconRoot;
        public UILabel m_lbChipCount;
        public UILabel m_lbItemName;
        public UILabel m_lbErrorMsg;

        public UILabel m_lbCombineCost;
        public UILabel m_lbCostCount;

        public UILabel m_lbConfirmCombine;
        public GameObject m_objectCost;

        //服务器每次只有2s响应，所以未响应时，不允许再次按下按钮.
        private bool _canConfirm = true;

        /// <summary>
        /// Stores the chip and its uid; this has to happen before Start, because InitWindow reads
        /// m_ChipItemInfo directly.
        /// </summary>
        public void SetItemInfo(ItemInfo ii,UInt32 uid)
        {
            m_ChipItemInfo = ii;
            m_chipItemUid = uid;
        }

        void Awake()
        {
            // The fixed button texts are set in Awake, so they are already in place when
            // InitWindow fills in the rest during Start.
            m_lbCombineCost.text = Language.Language.GetLanguageById(10140020);
            m_lbConfirmCombine.text = Language.Language.GetLanguageById(10140021);
        }

        void Start()
        {
            InitWindow();

            // The handlers are added to the ItemProxy singleton, whose delegates then hold a
            // reference to this view; OnDestroy removes the same three so a closed popup is no
            // longer called.
            Zenlavio.Item.Model.ItemProxy.instance.Event_AddItemHandler += Proc_GetCombinedItem;
            Zenlavio.Item.Model.ItemProxy.instance.Event_CombineChipHandler += Proc_CombineChipRet;
            Zenlavio.Item.Model.ItemProxy.instance.Event_RemoveItemHandler += Proc_RemoveItem;
        }

        void OnDestroy()
        {
            Zenlavio.Item.Model.ItemProxy.instance.Event_AddItemHandler -= Proc_GetCombinedItem;
            Zenlavio.Item.Model.ItemProxy.instance.Event_CombineChipHandler -= Proc_CombineChipRet;
            Zenlavio.Item.Model.ItemProxy.instance.Event_RemoveItemHandler -= Proc_RemoveItem;
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        private void InitWindow()
        {
            m_objectCost.gameObject.SetActive(false);

            // A chip with no target entry only logs and returns, which leaves every label as the
            // prefab has it.
            if (m_ChipItemInfo.data.itemType == EItemType.Chip && m_ChipItemInfo.data._pointComItemIDArr.Length == 0)
            {
                MDebug.LogError("item config error,itemid="+m_ChipItemInfo.data.itemId);
                return;
            }
            // Only the first target entry is used, both for the name here and for the target icon
            // below.
            GameResData gameres = m_ChipItemInfo.data._pointComItemIDArr[0];

            UInt32 nameUiWordsId = 0;

            // Picks the name word id from the config table that matches the type; a missing config
            // row or an unhandled type logs and leaves the id at 0.
            switch(gameres.eGameResType)
            {
                case EGameResType.ITEM:
                    ItemData itemData = ItemData.GetItemData(gameres.subId);
                    if (itemData!=null)
                    {
                        nameUiWordsId = itemData.nameUiWordsId;
                    }
                    else
                    {
                        MDebug.LogError("itemData  not exist,id="+m_ChipItemInfo.data.itemId);
                    }
                    break;

                case EGameResType.HERO:
                    HeroData heroData = HeroData.GetHeroData(gameres.subId);
                    if (heroData != null)
                    {
                        nameUiWordsId = heroData.heroNameWordsId;
                    }
                    else
                    {
                        MDebug.LogError("heroData  not exist,id=" + m_ChipItemInfo.data.itemId);
                    }
                    break;

                case EGameResType.EQUIP:
                    EquipNewData equipData = EquipNewData.GetEquipNewData(gameres.subId);
                    if (equipData!=null)
                    {
                        nameUiWordsId = equipData.equipName;
                    }
                    else
                    {
                        MDebug.LogError("equip data not exist,id=" + m_ChipItemInfo.data.itemId);
                    }
                    break;

                default:
                    MDebug.LogError("not process type,type="+gameres.eGameResType);
                    break;

            }

            // The title is a fixed prefix followed by the target name wrapped in an NGUI color tag
            // built from the chip's quality, with [-] closing the color.
            m_lbTitle.text = Language.Language.GetLanguageById(10140018)+" [-]["+GameUtil.GetColorStringByQuality(m_ChipItemInfo.data.quality)+"]"+Language.Language.GetLanguageById(nameUiWordsId)+"[-]";

            GameResData chipIconData = m_ChipItemInfo.data._pointComItemIDArr[0];
            // The target name label takes its color from the target resource, not from the chip.
            m_lbItemName.color = GameUtil.GetColorByGameRes(chipIconData);

            //碎片icon
            GameResData itemgameDataChip = new GameResData();
            itemgameDataChip.eGameResType = EGameResType.ITEM;
            itemgameDataChip.subId = m_ChipItemInfo.data.itemId; 
            itemgameDataChip.count = m_ChipItemInfo.m_uiCount;
 
            GameResBigView goChip = GameResUtil.GetBaseResBigView(m_spChipIconRoot,true);
            goChip.GameResData = itemgameDataChip;

            //被合成的物品icon
            GameResBigView goItem = GameResUtil.GetBaseResBigView(m_spItemIconRoot,true);
            goItem.GameResData = chipIconData;
            

            //代表数量
            m_lbChipCount.text = m_ChipItemInfo.m_uiCount.ToString()+"/"+ m_ChipItemInfo.data.pointComItemVal;
            //for change color Num
            UIUtil.ChangeResUILabelColor(m_lbChipCount, m_ChipItemInfo.data.pointComItemVal, m_ChipItemInfo.m_uiCount, new Color(0.8f, 1, 0), Color.red);


            //被合成物品的名字和描述
            m_lbItemName.text = Language.Language.GetLanguageById(nameUiWordsId);
            

            m_lbErrorMsg.text = Language.Language.GetLanguageById(10140019);


            // Count label reads owned/needed, for example "7/10". In that case 7 is less than 10,
            // so the shortage message shows; owning 10 or more hides it.
            if (m_ChipItemInfo.m_uiCount<m_ChipItemInfo.data.pointComItemVal)
            {
                m_lbErrorMsg.gameObject.SetActive(true);
            }
            else
            {
                m_lbErrorMsg.gameObject.SetActive(false);
            }

            // Walks the compose costs and stops at the first entry whose subId is 103, showing its
            // count and coloring it against the player's Gold. If no entry matches, the cost label
            // keeps its prefab text.
            int costCount = m_ChipItemInfo.data.GetComposeCostCount();
            GameResData costGameData = null;
            //查找合成所用的金币
            for(int i=0;i<costCount;i++)
            {
                costGameData = m_ChipItemInfo.data.GetComposeCostByIdx(i);

                if (costGameData != null && costGameData.subId == 103)
                {
                    m_lbCostCount.text = costGameData.count.ToString();
                    UInt32 curgoldCount = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Gold);

                    //for change color Num
                    UIUtil.ChangeResUILabelColor(m_lbCostCount, costGameData.count, curgoldCount, new Color(0.8f, 1, 0), Color.red);
                    break;
                }
            }

        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public void ClickClose()
        {
            UIMgr.instance.Close(m_strPrefabPath);
        }

        /// <summary>
        /// 确认合成
        /// </summary>
        public void ClickConfirmCombine()
        {
            // Clicks during the two second lock are dropped, so at most one combine request goes
            // out per two seconds.
            if (!_canConfirm)
            {
                return;
            }

            _canConfirm = false;
            // Invoke calls EnableConfirm by name, so renaming that method stops the button from
            // ever unlocking.
            this.Invoke("EnableConfirm",2.0f);

            ItemController.instance.SendMsg_C2S_CombineItem(m_ChipItemInfo.data.itemId, ItemController.ECombineType.Combine, 1,0);
        }

        private void EnableConfirm()
        {
            _canConfirm = true;
        }
        /// <summary>
        /// 重新计算碎片数量，显示在界面上
        /// </summary>
        private void RefreshCombineCount()
        {
            // Looks the chip up again by uid, because a combine removes chips and can change or
            // delete the stored ItemInfo.
            ItemInfo ii =  ItemProxy.instance.GetItemInfo(m_chipItemUid);

            if (ii  != null)
            {
                m_ChipItemInfo = ii; 
                // Only the count text is updated here; the color set in InitWindow is not
                // recalculated.
                m_lbChipCount.text = m_ChipItemInfo.m_uiCount.ToString() + "/" + m_ChipItemInfo.data.pointComItemVal;
            }
            else
            {
                // When the chip no longer exists, the count shows 0 over the needed amount, read
                // from the previously stored config, and the popup closes.
                m_lbChipCount.text = "0/" + m_ChipItemInfo.data.pointComItemVal;
                UIMgr.instance.Close(m_strPrefabPath);
            }
        }
        /// <summary>
        /// 添加背包物品响应函数
        /// </summary>
        /// <param name="listSvrItemInfo"></param>
        private void Proc_GetCombinedItem(List<Zenlavio.Protocol.ItemInfo> listSvrItemInfo)
        {

        }
        /// <summary>
        /// 当合成碎片后，自动关闭当前窗口
        /// </summary>
        private void Proc_CombineChipRet()
        {          
            // Every combine result closes the popup; the handler takes no arguments and checks
            // nothing.
            UIMgr.instance.Close(m_strPrefabPath);
        }
        /// <summary>
        /// 当合成碎片，1、是碎片被换了一批，2、是碎片全部用完了，是关闭界面
        /// </summary>
        /// <param name="listItemInfo"></param>
        private void Proc_RemoveItem(List<Zenlavio.Protocol.ItemInfo> listItemInfo)
        {
            // The removed list is not inspected, so removing any item triggers a refresh of this
            // chip.
            RefreshCombineCount();
        }
    }
}
