/*
 * Builds one row of the daily VIP-level reward list. The owning view calls SetData with a
 * ClientData for one tier. SetData stores the id, index and required VIP level, caches whether the
 * player already meets that level, sets the button through the base class and fills the reward
 * grid. ClickButton acts on the cached result rather than reading the level again.
 */
using GameBase.Language;
using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.RechargeShop.View;
using Zenlavio.UI.Component;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;


namespace Zenlavio.Activity.View
{
    /// <summary>
    /// 每日充值活动item
    /// </summary>
    public class ActivityEverDayLevelTemplate : ActivityCommonListItemTemplate
    {
        //显示宝石、vip经验
        public UIGrid m_gridReward;
        //vip等级
        public UILabel m_labelName;

        //活动id
        uint m_id;

        //领取状态
        bool canGet;
        //序号，向服务器请求领取奖励需要
        uint m_index;

        //领取奖励的vip等级
        private uint _maxVal;//活动要求的vip等级上限

        /// <summary>
        /// 是否满足条件
        /// </summary>
        /// <returns></returns>
        public bool CheckCondition()
        {
            // Reads the live VIP level each call; the inclusive threshold means _maxVal 4 passes
            // at VIP 4.
            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;

            //获取玩家当前vip等级
            uint vipLevel = playerInfo.GetBaseRes(EBaseResType.VipLevel);

            return vipLevel >= _maxVal;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="clientData"></param>
        /// <returns></returns>
        public void SetData(ClientData clientData)
        {
            m_labelName.text = clientData.childdesc.ToString();//vip等级
            m_id = clientData.id;
            m_index = clientData.i;
            _maxVal = clientData.maxValue;

            // Cached once here. ClickButton follows the level the player had when the row was
            // filled until SetData runs again.
            canGet = CheckCondition();
            // SetBtnLabelStat gets the live CheckCondition delegate, while ClickButton uses the
            // cached canGet, so the two are evaluated at different times.
            SetBtnLabelStat(new ActivityController.CheckActivityListItemConditionIsReached(CheckCondition), clientData.rewardGot, true, 137000027, 137000028, 137000123);
            
            //奖励item处理
            TransformUtil.ClearChildren(m_gridReward.transform, true);
            // Builds one reward view per source. The source type is converted by its numeric value
            // through int into EGameResType.
            for (int j = 0, jMax = clientData.sources.Count; j < jMax; j++)
            {
                GameResData gameResData = new GameResData();
                ClientSource clientSource = clientData.sources[j];
                gameResData.eGameResType = (EGameResType)(int)clientSource.sourceType;
                gameResData.subId = clientSource.sourceId;
                gameResData.count = clientSource.sourceNum;

                GameResBigView gameResBigView = GameResUtil.GetBaseResBigView(m_gridReward.transform, false);
                gameResBigView.isShowTip = true;
                gameResBigView.isEnabledCollider = true;
                gameResBigView.isShowCount = true;
                gameResBigView.Scale = 80;
                gameResBigView.GameResData = gameResData;
            }
            // Lays out the reward views once after all of them are added.
            m_gridReward.Reposition();
        }

        /// <summary>
        /// 点击领取按钮
        /// </summary>
        public void ClickButton()
        {
            // When canGet holds, sends the claim with this row's id and index. Otherwise the
            // recharge shop opens if that function is open, and nothing happens if it is not.
            if( canGet ){

                ActivityController.instance.RequestActivityReward(m_id, m_index, string.Empty);
            }else{

                if (GameProxy.instance.FunctionIsOpen(FunctionType.Recharge)) {
                    
                    UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                }
            }
        }
    }
}
