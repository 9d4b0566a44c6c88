/*
 * Fills one growth-fund row: the player level required, a diamond reward view and a claim button.
 * SetData stores id, index, the activity's current value and the required level. It then calls
 * SetBtnLabelStat, which receives CheckCondition as a delegate. CheckCondition needs both an
 * activity value of at least 1 and the player's level at or above the row's requirement.
 */
using UnityEngine;
using Zenlavio.Activity.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using GameBase.Language;
using Zenlavio.Activity.Controller;
using Zenlavio.Util;
using Zenlavio.UI.Component;

namespace Zenlavio.Activity.View
{
    /// <summary>
    /// 成长基金item
    /// </summary>
    public class ActivityFundTemplate : ActivityCommonListItemTemplate
    {
        //玩家等级
        public UILabel m_labelValue;
        //领取规则描述
        public UILabel m_labelGetAwardTip;
        //领取描述
        public UILabel m_labelGetTip;
        //按钮显示
        public UILabel m_labenBtn;
        //活动id
        uint m_id;

        //序号
        uint m_index;


        //活动当前值
        private uint _currentVal;
        //活动要求etc上限
        private uint _maxVal;

        GameResBigView view;

        public Transform resRoot;
        /// <summary>
        /// 是否满足条件
        /// </summary>
        /// <returns></returns>
        public bool CheckCondition()
        {
            // Reads the player's level on each call; the threshold is inclusive.
            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
            //玩家当前经验等级
            uint level = playerInfo.GetBaseRes( EBaseResType.Level );

            //活动值大于等于1，并且玩家当前等级不小于maxVal
            return _currentVal >= 1 && level >= _maxVal;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="clientData"></param>
        /// <returns></returns>
        public void SetData( ClientData clientData )
        {

            m_id = clientData.id;
            m_index = clientData.i;
            m_labelGetAwardTip.text = clientData.childdesc.ToString();

            // Defaults to 1 when there are no sources; in that case the loop below does not run
            // and no reward view is created.
            uint sourceCount = 1;
            if ( clientData.sources.Count > 0 )
            {
                m_labelValue.text = clientData.sources[0].sourceNum.ToString();
                sourceCount = clientData.sources[0].sourceNum;
            }
            m_labelGetAwardTip.text = Language.GetLanguageById( 137000036, clientData.maxValue );

            // The i < 1 bound shows only the first source. It is always displayed as the Diamond
            // base resource, with count taken from that source's sourceNum.
            for ( int i = 0, iMax = clientData.sources.Count; i < iMax && i < 1; i++)
            {
                GameResData gameResData = new GameResData();
                gameResData.eGameResType = EGameResType.RES;
                gameResData.subId = (uint)EBaseResType.Diamond;
                gameResData.count = sourceCount;

                view = GameResUtil.GetBaseResBigView( resRoot, true );
				view.isShowTip = true;
                view.isShowName = true;

                view.isEnabledCollider = true;
                view.isShowCount = true;
                view.Scale = 80;
                view.GameResData = gameResData;
            }

            m_labenBtn.gameObject.SetActive( true );
            // Set before SetBtnLabelStat, so any CheckCondition call made from it sees this row's
            // values.
            _currentVal = clientData.value;
            _maxVal = clientData.maxValue;
            SetBtnLabelStat( new ActivityController.CheckActivityListItemConditionIsReached( CheckCondition ), clientData.rewardGot, false, 137000025, 137000028, 137000026 );
            
        }
        
        /// <summary>
        /// 点击领取按钮
        /// </summary>
        public void ClickButton()
        {
            // Sends the claim without checking the condition here; whether the button can be used
            // is left to the state set by SetBtnLabelStat.
            ActivityController.instance.RequestActivityReward( m_id, m_index, string.Empty );
        }
    }
}
