/*
 * Shows the tiered offer held by StrongActivityProxy. Start fills the widgets through ReferenceUI
 * and then subscribes ReferenceUI to the proxy's update event, so every later SetStrongInfo
 * redraws it. A repeating call refreshes the timer label every second. OnDestroy unsubscribes, and
 * the buttons either open the recharge shop or ask the proxy to claim.
 */
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Util;
using Zenlavio.UI;
using System.Collections.Generic;
using UnityEngine;

using Zenlavio.RechargeShop.View;
using Zenlavio.StrongActivity.Model;
using GameBase;
using Language = GameBase.Language;
namespace Zenlavio.StrongActivity.View
{
    public class StrongActivityMainView : MonoBehaviour
    {
        public static string PrefabPath = "ui/strong_activity/strong_activity_view";

        // Variable
        public UILabel m_labelTitle;//活动标题
        public UILabel m_labelDesc;//活动内容
        public UILabel m_labelTimer;//当前时间显示
        public UILabel m_labelDay;//剩余天数
        public UILabel m_labelSale;//降价百分比
        public UIGrid m_gridReward;// 奖励格子
        public UILabel m_labelLastPrice;//上一个等级的价格
        public UILabel m_labelNewPrice;//新价格
        public UISprite m_spriteLastPrice;//横断旧价格横线
        public UIButton m_btnPay;//充值按钮
        public UILabel m_labelGetReward;
        public UIButton m_btnGetReward;//领取已购买物品
        public UILabel m_labelAlready;
        public UITexture texture_character;

        #region Life Cycle

        void Start()
        {
            ReferenceUI();
            //每秒定时刷庝1次
            InvokeRepeating("CloseTimeUpdate", 0, 1);
            // Subscribed after the first fill. From then on the proxy's event redraws the view.
            RegisterDelegate();
        }

        void RegisterDelegate()
        {
            StrongActivityProxy.instance.updateActivityHandler += ReferenceUI;
        }

        void OnDestroy()
        {
            UnRegisterDelegate();
        }

        void UnRegisterDelegate()
        {
            // Removes the handler so the proxy no longer calls into this destroyed view.
            StrongActivityProxy.instance.updateActivityHandler -= ReferenceUI;
        }
        #endregion

        #region Request and Response

        /// <summary>
        /// Rebuilds the reward grid from scratch on every call: it clears the old children, adds
        /// one view per reward and then repositions the grid.
        /// </summary>
        void ReferenceUI()
        {
            TransformUtil.ClearChildren(m_gridReward.transform, true);
            List<GameResData> rewards = StrongActivityProxy.instance.Rewards;
            texture_character.material = HeroUtil.LoadHeroBodyMat("body_taishici");
            for (int i = 0, length = rewards.Count; i < length; i++)
            {
                GameResData reward = rewards[i];
                UI.Component.GameResBigView bigView = GameResUtil.GetBaseResBigView(m_gridReward.transform, false);
                bigView.isShowTip = true;
                bigView.isEnabledCollider = true;
                bigView.isShowCount = true;
                bigView.isShowName = true;
                bigView.GameResData = reward;
            }
            m_gridReward.Reposition();

            m_labelTitle.text = StrongActivityProxy.instance.ActivityName;
            m_labelDesc.text = StrongActivityProxy.instance.Content;

            // Integer division by 10 drops the last digit; for example, 655 shows as "65".
            m_labelLastPrice.text = (StrongActivityProxy.instance.LastPrice / 10).ToString();
            m_labelNewPrice.text = (StrongActivityProxy.instance.NewPrice / 10).ToString();
            m_spriteLastPrice.color = UIUtil.GrayColor;

            // The saving is measured against the new price. For example, a last price of 600 and a
            // new price of 300 give (600 − 300) / 300 = 1, shown as "100.00".
            float precent = ((float)StrongActivityProxy.instance.LastPrice - StrongActivityProxy.instance.NewPrice) / StrongActivityProxy.instance.NewPrice;
            string strPrecent = System.Convert.ToDouble(precent * 100).ToString("0.00");
            m_labelSale.text = Language.Language.GetLanguageById(137000130u, strPrecent);

            m_labelDay.text = StrongActivityProxy.instance.GetActivityOverDay();

            m_labelGetReward.text = Language.Language.GetLanguageById(137010004u);
            m_labelAlready.text = Language.Language.GetLanguageById(137000028u);

            // GetBtnStatus returns one value from unchanged state, so exactly one of these three
            // objects is shown.
            m_btnPay.gameObject.SetActive(StrongActivityProxy.instance.GetBtnStatus() == eStrongBtnStatus.GoPay);
            m_btnGetReward.gameObject.SetActive(StrongActivityProxy.instance.GetBtnStatus() == eStrongBtnStatus.CanGetReward);
            m_labelAlready.gameObject.SetActive(StrongActivityProxy.instance.GetBtnStatus() == eStrongBtnStatus.AlReadyGot);
        }
        #endregion

        void CloseTimeUpdate()
        {
            m_labelTimer.text = TimeUtil.ToZeroFormatTimeToHMS().ToString();
        }

        public void ClickCloseHandler()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// Closes this view before opening the recharge shop.
        /// </summary>
        public void ClickPayHandler()
        {
            ClickCloseHandler();
            UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
        }
        public void ClickGetRewardHandler()
        {
            StrongActivityProxy.instance.RequestActivityReward();
        }
    }
}
