/*
 * Fills one item button of the bag grid from an ItemInfo. It builds a GameResData for a big
 * resource icon and decides whether that icon shows a red point. It also stores the item's config
 * id, type and page sign on public fields. SetSelected only toggles the icon's select frame, so it
 * has an effect only after SetTempletValue has created the icon.
 */
using System;
using UnityEngine;
using Zenlavio.Item.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.UI.Component;

namespace Zenlavio.Item.View
{
    public class ItemBtnView : MonoBehaviour
    {
        //物品类型
        public EItemType m_eItemType;
        //物品id
        public UInt32 m_uiItemCfgId;
        /// <summary>
        /// Taken from the item data's pageSign on each SetTempletValue call.
        /// </summary>
        public UInt32 m_tabIndex;

        //icon的父节点
        public Transform iconRoot;
        //物品背景框
        GameResBigView resBigView;

        public void SetTempletValue(ItemInfo ii)
        {
            var gameResData = new GameResData();
            gameResData.eGameResType = EGameResType.ITEM;
            gameResData.subId = ii.data.itemId;
            gameResData.count = ii.m_uiCount;
            // The icon view is created under iconRoot on the first fill and reused on later fills.
            if (resBigView == null)
            {
                resBigView = GameResUtil.GetBaseResBigView(iconRoot);
            }
            resBigView.isShowName = true;
            resBigView.isShowCount = true;

            //红点健壮性判定逻辑
            bool isRed = false;
            //1.扩充选择类型 红点逻辑
            switch (ii.data.itemType)
            {
                case EItemType.HeroSoul:
                    // Hero souls and chips show the red point once the held count reaches
                    // pointComItemVal; with a value of 10, a count of 9 gives false and 10 gives
                    // true.
                    isRed = ii.m_uiCount < ii.data.pointComItemVal ? false : true;//数量满足合成
                    break;
                case EItemType.Chip:
                    isRed = ii.m_uiCount < ii.data.pointComItemVal ? false : true;//数量满足合成
                    break;
                case EItemType.Consumable:
                case EItemType.Stuff_equip:
                    // Only items flagged with isNotice equal to 1 ask ItemUtil.CheckItemRestric
                    // for the red point, and the message string it returns is ignored here; other
                    // item types keep false.
                    if (ii.data.isNotice == 1)
                    {//开启监听 红点逻辑
                        string str = string.Empty;
                        ItemUtil.CheckItemRestric(ii.data, out isRed, out str);
                    }
                    break;
            }
            resBigView.IsShowRedPoint = isRed;
            resBigView.GameResData = gameResData;

            //3.物品ui赋值
            m_uiItemCfgId = ii.data.itemId;
            m_eItemType = ii.data.itemType;
            m_tabIndex = ii.data.pageSign;
        }

        public void SetSelected(bool bSelected)
        {
            // Uses the Unity object truth test, so nothing happens before the icon exists or after
            // it is destroyed.
            if (resBigView)
            {
                resBigView.IsShowSelectFrame = bSelected;
            }
        }
    }
}
