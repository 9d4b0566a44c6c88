/*
 * Builds one row of the daily-purchase activity list, gated on the player's VIP level. The owning
 * view calls SetData with a ClientData for one tier. SetData stores the id, index and required
 * level, shows the price only when the condition holds, sets the button through the base class and
 * fills the reward grid. ClickButton reuses the same live VIP check to choose between claiming the
 * reward and opening the recharge shop.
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
    /// 每日购买的活动item
    /// </summary>
    public class ActivityEverDayBuyTemplate : ActivityCommonListItemTemplate
    {
        //奖励显示
        public UIGrid m_gridReward;
        //物品名称
        public UILabel m_labelName;
        //价格图标
        public UILabel m_labelPrice;
        public UISprite m_spPriceIcon;

        //活动id
        uint m_id;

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
            // Reads the VIP level fresh on every call, so the result can change between SetData
            // and a later click without the row being refilled.
            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;

            //获取玩家当前vip等级
            uint vipLevel = playerInfo.GetBaseRes(EBaseResType.VipLevel);

            // The threshold is inclusive: with _maxVal 5 the check passes at VIP 5 or above and
            // fails at VIP 4.
            return vipLevel >= _maxVal;
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        /// <param name="clientData"></param>
        /// <returns></returns>
        public void SetData(ClientData clientData) 
        {
            m_labelName.text = clientData.childdesc.ToString();//物品名称
            m_id = clientData.id;
            m_index = clientData.i;
            _maxVal = clientData.maxValue;
            // CheckCondition runs once for each of these two lines, so the price icon and the
            // price label are shown or hidden together.
            m_spPriceIcon.gameObject.SetActive(CheckCondition());
            m_labelPrice.gameObject.SetActive(CheckCondition());
            m_labelPrice.text = clientData.saleValue.ToString();//消费金额
            // SetBtnLabelStat receives CheckCondition as a delegate, plus this row's reward-got
            // value and three text ids; the button state is decided there.
            SetBtnLabelStat(new ActivityController.CheckActivityListItemConditionIsReached(CheckCondition), clientData.rewardGot, true, 137000124, 137000125, 137000123);

            //奖励item处理
            TransformUtil.ClearChildren(m_gridReward.transform, true);
            // Builds one GameResBigView per reward source. The source type is cast through int
            // into EGameResType, so the two enums are matched by numeric value.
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
            // Runs once after all reward views exist, so the grid lays them out in a single pass.
            m_gridReward.Reposition();
        }
        
        /// <summary>
        /// 点击领取按钮
        /// </summary>
        public void ClickButton()
        {
            // Met condition sends the claim with this row's id and index and an empty extra
            // string. Otherwise the recharge shop opens, but only if that function is open; if
            // not, the click does nothing.
            if( CheckCondition() ){
                
                ActivityController.instance.RequestActivityReward(m_id, m_index, string.Empty);
            }else{
                
                if (GameProxy.instance.FunctionIsOpen(FunctionType.Recharge)) {
                    
                    UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                }
            }
        }
    }
}
