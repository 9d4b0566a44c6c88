/*
 * Lets the player spend remaining stars on one buff. On registration it fills each slot with its
 * buff index, shows the spendable star count and lists the properties already gained. A slot click
 * is accepted only when the player has enough stars, and it then moves the chosen mark. The
 * confirm button sends the chosen index to the controller, and closing hands control to the
 * controller instead of closing the view directly.
 */
using System;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Uncharted.Controller;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Uncharted.View
{
    // 购买buff的界面
    public class UnchartedBuyBuffView : BaseView
    {
        public const string PrefabPath = "ui/uncharted/uncharted_buy_buff_view";

        #region field
        public UILabel lbTitle;
        public UILabel lbCurrentBuffsWord;
        public UILabel lbConfirmBtn;

        public UILabel lbCanUseStarCount;

        // buff列表
        public List<UnchartedBuffTemplate> goBuffs;

        // 已获得的buff属性列表
        public GameObject goPropTemplate;
        public UIGrid gdProps;
        public UIScrollView svProps;

        /// <summary>
        /// 99 means nothing is chosen yet; ClickConfirmBuy treats any index of 99 or more as no
        /// selection.
        /// </summary>
        int _buffIndex = 99;
        #endregion

        protected override void InitFixedObjects()
        {
            lbTitle.text = Language.GetLanguageById(15004001);
            lbCurrentBuffsWord.text = Language.GetLanguageById(15004002);
            lbConfirmBtn.text = Language.GetLanguageById(15004003);
        }

        protected override void RegisterDelegates()
        {

            // The view's content is built in this step, and UnregisterDelegates has nothing to
            // undo.
            InitBuffs();
            RefreshCanBuyStarCount();
            RefreshCurrentBuffs();
        }

        protected override void UnregisterDelegates()
        {

        }

        #region other methods
        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        void InitBuffs()
        {
            UnchartedBuffTemplate bt;
            for (int i = 0, imax = goBuffs.Count; i < imax; i++)
            {
                bt = goBuffs[i].GetComponent<UnchartedBuffTemplate>();
                // A slot's list position doubles as the buff index passed to the controller, so
                // the slot order has to match the controller's buff order.
                bt.SetData(i);
            }
        }

        public override void ClickClose()
        {
            // Closing goes through the controller rather than through RealClose.
            UnchartedController.instance.TryActionWhenQuitBuyBuffView();
        }

        // 点击选择了某一个Buff
        public void ClickChooseBuff(int index)
        {
            // For example, a buff that needs 5 stars when 3 remain shows the shortage message and
            // leaves the previous choice unchanged.
            if (UnchartedController.instance.GetBuffDataAt(index).requireStarCount >
                UnchartedController.instance.GetCurrentRemainStars())
            {
                // 星星不足
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(358), null, null);
                return;
            }
            _buffIndex = index;
            for (int i = 0, imax = goBuffs.Count; i < imax; i++)
            {
                goBuffs[i].GetComponent<UnchartedBuffTemplate>().RefreshChosenMark(_buffIndex);
            }
        }

        // 点击购买
        public void ClickConfirmBuy()
        {
            if (_buffIndex >= 99)
            {
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(15000911), null, null);
                return;
            }

            UnchartedController.instance.TryBuyBuff(_buffIndex);
        }

        // 刷新星星数
        void RefreshCanBuyStarCount()
        {
            lbCanUseStarCount.text = Language.GetLanguageById(
                15004004, UnchartedController.instance.GetCurrentRemainStars());
        }

        // 刷新已获得的属性
        void RefreshCurrentBuffs()
        {
            // 刷新属性列表
            GameObject go;
            List<string> valueNameList, valueList;
            UIUtil.ReadPropertyValue(out valueNameList, out valueList,
                UnchartedController.instance.CurrentBaseProp, UnchartedController.instance.CurrentPercentProp);
            // Adds one label per property pair from the combined base and percent totals. Each
            // label is cloned from the template and parented to the grid, and the grid is
            // repositioned after all of them are added.
            for (int i = 0, imax = valueNameList.Count; i < imax; i++)
            {
                go = UnityEngine.Object.Instantiate(goPropTemplate) as GameObject;
                go.transform.SetParent(gdProps.transform, false);
                go.GetComponent<UILabel>().text = Language.GetLanguageById(15004006,
                    valueNameList[i], valueList[i]);
                go.SetActive(true);
            }

            gdProps.Reposition();
            svProps.ResetPosition();
        }
        #endregion
    }
}
