/*
 * Fills one recharge-threshold row: a content label, the required amount, an icon for every reward
 * source, and a button state based on whether value has reached maxValue and on rewardGot.
 * ClickButton opens the reward-choice view for the RechargeChooseDouble type and requests the
 * reward directly for all other types.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio;
using Zenlavio.UI;
using Zenlavio.Protocol;
using Zenlavio.Activity.Model;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using Zenlavio.Activity.Controller;
using Zenlavio.Game;

namespace Zenlavio.Activity.View
{
    public class ActivityPayTemplate : ActivityCommonListItemTemplate
    {
        public UILabel m_labelContent;
        public UILabel m_labelDiamond;

        private uint _currentVal;
        private uint _maxVal;
        private uint m_id;
        private uint m_index;
        private EActivityType _type;
        public UIGrid grid;
        /// <summary>
        /// Every source of the row, passed to the choice view.
        /// </summary>
        private List<ClientSource> m_listSources = new List<ClientSource>();

        public bool CheckCondition()
        {
            return _currentVal >= _maxVal;
        }

        public void SetData(ClientData clientData,EActivityType type)
        {
            m_id = clientData.id;
            _type = type;
            m_index = clientData.i;
            m_labelContent.text = GameBase.Language.Language.GetLanguageById(137000017);
            m_labelDiamond.text = clientData.maxValue.ToString();
            m_listSources.AddRange(clientData.sources);

            grid.transform.ClearChildren(true);
            // Unlike the pay-gift rows, this loop does not cap the icons; every source gets one.
            for (var i = 0; i < clientData.sources.Count; ++i)
            {
                var gameResData = new GameResData();
                gameResData.SetGameResData(clientData.sources[i]);
                var gv = GameResUtil.GetBaseResBigView(grid.transform, false);
                gv.isShowTip = true;
                gv.isEnabledCollider = true;
                gv.isShowCount = true;
                gv.Scale = 80f;
                gv.GameResData = gameResData;
            }
            grid.Reposition();

            // CheckCondition reads these two fields, so they are set before it is handed to
            // SetBtnLabelStat.
            _currentVal = clientData.value;
            _maxVal = clientData.maxValue;
            SetBtnLabelStat(CheckCondition, clientData.rewardGot, false, 137000025, 137000028, 137000026);
        }

        public void ClickButton()
        {

            // The choice view receives the id, the index, the required amount, the full source
            // list and false.
            if(_type == EActivityType.RechargeChooseDouble)
            {
                var chooseView = UIMgr.instance.Open<ActivitySaleChooseSubView>("ui/activity/choose_reward_view");  
                chooseView.SetData(m_id,m_index, _maxVal, m_listSources, false);
            }
            else
            {
                ActivityController.instance.RequestActivityReward(m_id, m_index, string.Empty);
            }
        }
    }
}
