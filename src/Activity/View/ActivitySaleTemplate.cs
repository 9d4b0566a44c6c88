/*
 * A list row for a fixed diamond pack. SetData shows the price, the remaining purchase count, the
 * title and the reward icons, and keeps the cost, id and index. ClickBuy checks the diamond
 * balance against that cost and asks for confirmation before it requests the reward. No option is
 * chosen, so the request carries an empty string.
 */
using System;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Activity.Controller;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.RechargeShop.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
using Component = UnityEngine.Component;

namespace Zenlavio.Activity.View
{
    public class ActivitySaleTemplate:ActivityCommonListItemTemplate
    {
        public UILabel m_labelDiamond;
        public UILabel m_labelReward;
        public UILabel m_lableTitle;
        private uint m_id;
        private uint m_index;
        public UILabel m_labelBuyCount;
        private uint m_cost;
        public UIGrid grid;

        public bool CheckCondition()
        {
            return true;
        }

        public void SetData(Model.ClientData clientData)
        {
            m_id = clientData.id;
            m_index = clientData.i;
            // The count label is only shown when the pack has a purchase limit, meaning getTime is
            // nonzero.
            m_labelBuyCount.gameObject.SetActive(clientData.getTime != 0);
            // Remaining over limit: getTime 3 and rewardGot 1 give "2/3".
            m_labelBuyCount.text = Language.GetLanguageById(137000128, (clientData.getTime - clientData.rewardGot) + "/" +clientData.getTime);
            m_labelDiamond.text = (clientData.maxValue).ToString();
            m_lableTitle.text = clientData.childdesc.ToString();
            // The price shown and the cost checked in ClickBuy come from the same maxValue.
            m_cost = clientData.maxValue;
            // Drops icons from an earlier SetData call before new ones are added.
            TransformUtil.ClearChildren(grid.transform, true);
            for (int i = 0, iMax = clientData.sources.Count; i < iMax; i++)
            {
                GameResData gameResData = new GameResData();
                gameResData.SetGameResData(clientData.sources[i]);

                GameResBigView resView = GameResUtil.GetBaseResBigView(grid.transform);
                resView.isShowTip = true;
                resView.isEnabledCollider = true;
                resView.Scale = 80;
                resView.isShowCount = true;
                resView.GameResData = gameResData;
            }
            grid.Reposition();

            // Stat 1 once rewardGot reaches a nonzero getTime, which marks the pack as sold out.
            int stat = clientData.getTime != 0 && clientData.rewardGot == clientData.getTime ? 1 : 0;
            SetBtnLabelStat(CheckCondition, (uint)stat, false, 137000090, 137000091, 137000026);

        }

        public void ClickBuy()
        {
            // A player without enough diamonds gets an error message and never sees the confirm
            // dialog.
            if (!GameUtil.BaseResIsEnough(EBaseResType.Diamond, m_cost))
            {
                //钻石不足
                Alert.FlyWordErr(Language.GetLanguageById(136000008));
                return;
            }

            Action okHandle = () =>
            {
                // Sends an empty choice string, since this pack has no options to pick from.
                ActivityController.instance.RequestActivityReward(m_id, m_index, string.Empty);
            };
            Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(135000025), okHandle);
        }
    }
}
