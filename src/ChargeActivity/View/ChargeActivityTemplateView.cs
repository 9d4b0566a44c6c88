/*
 * Fills one recharge activity row from a RechargeShopGoodsInfo. SetData sets the icon, title,
 * price and remaining purchases, greys out the buy button when none remain, and restarts a
 * one-second countdown coroutine. When the countdown reaches the activity's endTime, it asks
 * RechargeShopProxy to remove the activity by shopId. The stored info is exposed through
 * ChargeActivityInfo, which the list view uses to match rows by shopId.
 */
using GameBase.Language;
using Zenlavio.ChargeShop.Model;
using Zenlavio.Game;
using Zenlavio.RechargeShop.Model;
using Zenlavio.UI;
using System.Collections;
using Zenlavio.Game.Model;
using UnityEngine;
using Zenlavio.Util;

namespace Zenlavio.ChargeActivity.View
{
    /// <summary>
    /// 充值活动模板
    /// </summary>
    public class ChargeActivityTemplateView : MonoBehaviour
    {
        public UILabel m_lbTitle;
        public UILabel m_lbTimer;
        public UILabel m_lbPrice;
        public UILabel m_lbBtnBuy;
        public UILabel m_lbAlready;
        public UISprite m_spIcon;
        public UIButton m_btnBuy;
        private RechargeShopGoodsInfo _chargeActivityInfo;

        public RechargeShopGoodsInfo ChargeActivityInfo
        {
            get { return _chargeActivityInfo; }
        }

        /// <summary>
        /// 赋值
        /// </summary>
        /// <param name="chargeActivityInfo">活动数据</param>
        public void SetData(RechargeShopGoodsInfo chargeActivityInfo)
        {
            _chargeActivityInfo = chargeActivityInfo;
            m_lbBtnBuy.text = Language.GetLanguageById(14700002);
            // The icon changes only for a non-empty name, so an entry without an icon keeps
            // whatever sprite the row already showed.
            if (chargeActivityInfo.goodsIcon != string.Empty)
            {
                m_spIcon.atlas = UIMgr.instance.GetAtlas(chargeActivityInfo.goodsIconAtlas);
                m_spIcon.spriteName = chargeActivityInfo.goodsIcon;
            }
            int already = (int)chargeActivityInfo.already;
            uint vipLv = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            int times = chargeActivityInfo.GetTimesLimitByIndex(vipLv);
            // Remaining purchases are the limit for the player's VIP level minus the purchased
            // count. For example, a limit of 3 with 1 bought shows 2, and 3 bought gives 0, which
            // disables the button below.
            int countLimit = times - already;
            // Integer division truncates, so a current price of 1299 is displayed as 12.
            uint price = RechargeShopProxy.instance.GetCurrentPrice(chargeActivityInfo, 1) / 100;
            m_lbTitle.text = Language.GetLanguageById(chargeActivityInfo.goodsNameWordsId);
            m_lbPrice.text = Language.GetLanguageById(14700003, price);
            m_lbAlready.text = Language.GetLanguageById(14700004, countLimit);
            long timeNow = GameProxy.instance.ServerTimeTicksSEC;
            // The label is set right away because the coroutine waits a full second before its
            // first update.
            m_lbTimer.text = TimeUtil.FormatTimeToDHMSCN(chargeActivityInfo.endTime - timeNow);
            // Each SetData call stops the running timer coroutine and starts a new one.
            StopAllCoroutines();
            // endTime and shopId are passed in as arguments, so the timer counts toward the values
            // from this call.
            StartCoroutine(StartTimer(chargeActivityInfo.endTime, chargeActivityInfo.shopId));
            if (countLimit <= 0)
            {
                m_btnBuy.defaultColor = UIUtil.GrayColor;
                m_btnBuy.enabled = false;
            }
            else
            {
                m_btnBuy.defaultColor = UIUtil.NormalColor;
                m_btnBuy.enabled = true;
            }
        }


        private IEnumerator StartTimer(long endTime, uint shopid)
        {
            while (true)
            {
                yield return new WaitForSeconds(1);
                long serverTime = GameProxy.instance.ServerTimeTicksSEC;
                long residueTime = endTime - serverTime;
                if (residueTime > 0)
                {
                    m_lbTimer.text = TimeUtil.FormatTimeToDHMSCN(residueTime);
                }
                else
                {
                    // Once the remaining time is zero or less, the activity is removed through the
                    // proxy and break ends the loop. The removal request is therefore issued once
                    // per timer.
                    RechargeShopProxy.instance.RemoveChargeActivity(shopid);
                    StopCoroutine("StartTimer");
                    break;
                }
            }
        }
    }
}
