/*
 * Dialog for using several of one item at once. Init fills the name, quality colour, held count
 * and descriptions, builds the icon, and sets the SelectNumView to start at 1 with the held count
 * as its upper bound. ClickUseMulti sends the chosen count as a combine request of type Use and
 * closes at once, without waiting for a reply. CloseHandler instead plays the close animation and
 * passes RealClose along by name.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.Item.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using Zenlavio.Item.Controller;

namespace Zenlavio.Item.View
{
    public class ItemMultiUseView : MonoBehaviour
    {
        public SelectNumView selectNum;
        //icon的父节点
        public Transform iconRoot;

        public UILabel labelName;
        public UILabel count;
        public UILabel desc;
        public UILabel descJoke;
        public UILabel confimLable;

        //ui动画对象
        public GameObject core;

        //当前选择的物品
        ItemInfo currSelectItem;

        private GameResBigView bigView;

        /// <summary>
        /// Key passed to UIMgr.instance.Close when RealClose closes this dialog.
        /// </summary>
        public static string PrefabPath = "ui/itembag/use_item_single_select_view";

        public void Init(ItemInfo item)
        {
            confimLable.text = Language.GetLanguageById(10010001);
            currSelectItem = item;
            var gameResData = new GameResData();
            gameResData.eGameResType = EGameResType.ITEM;
            gameResData.subId = item.data.itemId;
            gameResData.count = item.m_uiCount;
            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(iconRoot);
            }
            bigView.GameResData = gameResData;

            labelName.text = Language.GetLanguageById(item.data.nameUiWordsId);
            labelName.color = GameUtil.GetColorByQuality(item.data.quality);
            // Text 10140008 takes the held count as its argument, the same pattern SaleItemView
            // uses for its held-count label.
            count.text = Language.GetLanguageById(10140008, item.m_uiCount);
            desc.text = Language.GetLanguageById(item.data.desUiWordsId);
            descJoke.text = Language.GetLanguageById(item.data.jokeUiWordsId);
            if (selectNum != null)
            {
                // No change callback is given, so the chosen amount is read later from
                // selectNum.resultNum.
                selectNum.Init(1, null, (int)currSelectItem.m_uiCount,item.data.itemId);
            }
        }

        //点击批量使用
        public void ClickUseMulti()
        {
            Alert.ShowMaskView();
            // With no item set, the mask shown just above is hidden again and nothing is sent.
            if (currSelectItem == null)
            {
                Alert.HideMaskView();
                return;
            }

            // Reads the count picked in the SelectNumView; the selectIndex argument of the request
            // keeps its default of 0.
            SeedUseItem(currSelectItem, (uint)selectNum.resultNum);

            RealClose();
        }

        // 使用物品请求
        void SeedUseItem(ItemInfo info, uint count, uint selectIndex = 0)
        {
            // 合成物品
            ItemController.instance.SendMsg_C2S_CombineItem(
                info.data.itemId,
                ItemController.ECombineType.Use,
                count,
                selectIndex);
        }

        public void CloseHandler()
        {
            // RealClose is passed as a string, so that string has to match the method name below
            // exactly.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose");
        }

        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
