/*
 * Fills one pay-gift row from a ClientData: the required amount, the claimed/limit count, up to
 * four reward icons, and a button state. CheckCondition treats any non-zero curTime as met. The
 * state passed on to SetBtnLabelStat combines that condition with whether claims remain. Rows with
 * no pending condition and no claims left show only the already-got label. For the RechargeChoose
 * type the button opens a reward-choice view with every stored source; otherwise it requests the
 * reward directly with the row's id and index.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio;
using Zenlavio.Game.Model;
using Zenlavio.Activity.Model;
using Zenlavio.Protocol;
using Zenlavio.Activity.Controller;
using Zenlavio.RechargeShop.View;
using Zenlavio.UI.Component;
using Zenlavio.Game;
using Zenlavio.UI;
using Zenlavio.Util;

namespace Zenlavio.Activity.View
{
    public class ActivityPayGiftOnlyTemplate : ActivityCommonListItemTemplate
    {
        public UILabel m_labelcontent;
        public UILabel m_labelValue;
        public UILabel m_labelBuyCount;

        private uint m_id;
        private uint m_index;
        /// <summary>
        /// Copy of clientData.curTime; CheckCondition only tests it for non-zero.
        /// </summary>
        private uint hasNumber;
        private uint _maxVal;
        private EActivityType _type;
        public UIGrid grid;
        /// <summary>
        /// Every source of the row, including any beyond the four that get icons, for the choice
        /// view.
        /// </summary>
        private List<ClientSource> m_listSources = new List<ClientSource>();

        public bool CheckCondition()
        {
            return hasNumber != 0;
        }

        public void SetData(ClientData clientData,EActivityType type)
        {
            m_id = clientData.id;
            _type = type;
            _maxVal = clientData.maxValue;
            m_index = clientData.i;
            m_labelcontent.text = GameBase.Language.Language.GetLanguageById(137000067);
            // Hidden when getTime is 0; otherwise shows rewardGot/getTime, e.g. "2/5" inside the
            // language text.
            m_labelBuyCount.gameObject.SetActive(clientData.getTime != 0);
            m_labelBuyCount.text = GameBase.Language.Language.GetLanguageById(137000126, clientData.rewardGot + "/" + clientData.getTime);
            m_labelValue.text = clientData.maxValue.ToString();
            m_listSources.AddRange(clientData.sources);
            var count = clientData.sources.Count;
            grid.transform.ClearChildren(true);
            // At most the first four sources get icons.
            for (var i = 0; i < count && i < 4; ++i)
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

            hasNumber = clientData.curTime;
            var stat =  (uint)0;
            // State 0 means met with claims left, e.g. curTime 1, rewardGot 2, getTime 3; anything
            // else is state 1.
            if ( CheckCondition() && clientData.rewardGot != clientData.getTime)
            {
                stat = 0;
            }
            else
            {
                stat = 1;
            }
            // Passes the CheckCondition method group itself, with the computed state and three
            // language ids.
            SetBtnLabelStat(CheckCondition, (uint)stat, false, 137000025, 137000028, 137000026);

            // When the condition is not met and all claims are used, only the already-got label
            // stays visible; the two optional labels are null-checked.
            if(CheckCondition() == false && clientData.rewardGot == clientData.getTime)
            {
                ReceiveBtn.gameObject.SetActive(false);
                GetRewardLabel.gameObject.SetActive(false);

                if(ConditionNotReachedLabel != null)
                {
                    ConditionNotReachedLabel.gameObject.SetActive(false);
                }

                if(AlreadyGotLabel != null)
                {
                    AlreadyGotLabel.gameObject.SetActive(true);
                }

            }

        }

        public void ClickButton()
        {
            // The choice view gets the full source list, the row's maxValue and false.
            if(_type == EActivityType.RechargeChoose)
            {
                var chooseView = UIMgr.instance.Open<ActivitySaleChooseSubView>("ui/activity/choose_reward_view");
                chooseView.SetData(m_id,m_index, _maxVal, m_listSources, false);
            }
            else
            {
                ActivityController.instance.RequestActivityReward(m_id, m_index,string.Empty);    
            }
        }
    }
}
