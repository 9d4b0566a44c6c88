/*
 * Shows the recharge activity window. On Start it subscribes to three RechargeShopProxy events,
 * hides the row template and builds one cloned row under the grid for each entry that
 * GetChargeActivityList returns. After that the proxy drives the list: update events refresh the
 * rows whose shopId matches, remove events detach and destroy those rows, and a change event
 * closes the window once activities may no longer open. Each row calls ClickShowRewardHandler and
 * ClickBuyBtnHandler with itself, and both read the row's ChargeActivityInfo. OnDestroy removes
 * the same three subscriptions that Start added.
 */
using UnityEngine;
using GameBase.Language;
using System.Collections.Generic;
using Zenlavio.RechargeShop.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.ChargeShop.Model;
using Zenlavio.Platform.Sdk;
using Zenlavio.UI;
using Zenlavio.Game.Model;

namespace Zenlavio.ChargeActivity.View
{
    public class ChargeActivityMainView : MonoBehaviour
    {
        #region 变量

        /// <summary>
        /// 预设路径
        /// </summary>
        public static string PrefabPath = "ui/charge_activity/charge_activity_view";
        /// <summary>
        /// 活动页面名称
        /// </summary>
        public UILabel m_lbTitle;
		/// <summary>
		/// 活动列表
		/// </summary>
        public UIGrid m_grid;
		/// <summary>
		/// 活动列表滚动视图
		/// </summary>
        public UIScrollView m_scrollView;
		/// <summary>
		/// 活动模版
		/// </summary>
        public ChargeActivityTemplateView activityTempView;
        #endregion

        #region 方法

        #region 生命周期函数
        // Use this for initialization
        private void Start()
        {
            // The proxy is reached through a static instance, so it can outlive this view.
            // OnDestroy must remove each of these handlers, or the proxy would keep calling into a
            // destroyed view.
            RechargeShopProxy.instance.updateRechargeShopGoodsInfoHandler += UpdateRechargeShopGoodsInfoHandler;
            RechargeShopProxy.instance.removeRechargeShopGoodsInfoHandler += RemoveRechargeShopGoodsInfoHandler;
            RechargeShopProxy.instance.changeRechargeActicity += ChangeRechargeActicity;
            // The template stays in the hierarchy only as a source for Instantiate. Hiding it
            // keeps it from showing as an extra row, and InitList activates each clone again.
            activityTempView.gameObject.SetActive(false);
            InitList();
        }

        void OnDestroy()
        {
            RechargeShopProxy.instance.updateRechargeShopGoodsInfoHandler -= UpdateRechargeShopGoodsInfoHandler;
            RechargeShopProxy.instance.removeRechargeShopGoodsInfoHandler -= RemoveRechargeShopGoodsInfoHandler;
            RechargeShopProxy.instance.changeRechargeActicity -= ChangeRechargeActicity;
        }
        #endregion

        private void ChangeRechargeActicity()
        {
            // Only a false CanOpenRechargeActivity does anything; a change that still allows the
            // activity leaves the open list as it is.
            if (!RechargeShopProxy.instance.CanOpenRechargeActivity)
            {
                ClickCloseHandler();
            }
        }

        #region 私有方法
        /// <summary>
        /// 移除活动信息
        /// </summary>
        private void RemoveRechargeShopGoodsInfoHandler(RechargeShopGoodsInfo rechargeShopGoodsInfo)
        {
            // Rows are matched by shopId across every row under the grid. If several rows share
            // the id, all of them are detached and destroyed; a shopId with no row does nothing.
            List<ChargeActivityTemplateView> templateCom = new List<ChargeActivityTemplateView>(m_grid.transform.GetComponentsInChildren<ChargeActivityTemplateView>());
            for (int i = 0, max = templateCom.Count; i < max; ++i)
            {
                ChargeActivityTemplateView chargeView = templateCom[i];
                if (chargeView.ChargeActivityInfo.shopId == rechargeShopGoodsInfo.shopId)
                {
                    // RemoveChild takes the row out of the grid's layout at once, because Destroy
                    // only takes effect later in the frame.
                    m_grid.RemoveChild(chargeView.transform);
                    Destroy(chargeView.gameObject);
                }
            }

        }
        /// <summary>
        /// 处理更新活动信息
        /// </summary>
        /// <param name="rechargeShopGoodsInfo"></param>
        private void UpdateRechargeShopGoodsInfoHandler(RechargeShopGoodsInfo rechargeShopGoodsInfo)
        {
            // Matching rows are refreshed in place. SetData also restarts their countdown and
            // re-evaluates their buy button.
            List<ChargeActivityTemplateView> templateCom = new List<ChargeActivityTemplateView>(m_grid.transform.GetComponentsInChildren<ChargeActivityTemplateView>());
            for (int i = 0, max = templateCom.Count; i < max; ++i)
            {
                ChargeActivityTemplateView chargeView = templateCom[i];
                if (chargeView.ChargeActivityInfo.shopId == rechargeShopGoodsInfo.shopId)
                {
                    chargeView.SetData(rechargeShopGoodsInfo);
                }
            }
        }


        #endregion

        #region 公有函数
        /// <summary>
        /// 初始化
        /// </summary>
        public void InitList()
        {
            m_lbTitle.text = Language.GetLanguageById(14700001);
            m_grid.transform.ClearChildren(true);
            List<RechargeShopGoodsInfo> chargeActivityInfos = RechargeShopProxy.instance.GetChargeActivityList();
            for (int i = 0, max = chargeActivityInfos.Count; i < max; ++i)
            {
                GameObject itemGo;
                // Each clone copies the hidden template, so it has to be activated. SetParent with
                // false keeps the template's local layout values instead of preserving its world
                // position.
                itemGo = Instantiate(activityTempView.gameObject) as GameObject;
                itemGo.SetActive(true);
                itemGo.transform.SetParent(m_grid.transform, false);
                ChargeActivityTemplateView temView = itemGo.GetComponent<ChargeActivityTemplateView>();
                temView.SetData(chargeActivityInfos[i]);
            }
            // Reposition lays out the new rows before ResetPosition runs, so the scroll view
            // resets against the final content size.
            m_grid.Reposition();
            m_scrollView.ResetPosition();
        }

        #endregion

        /// <summary>
        /// 关闭按钮
        /// </summary>
        public void ClickCloseHandler()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void ClickShowRewardHandler(ChargeActivityTemplateView activityView)
        {
            ChargeRewardView rewardView = UIMgr.instance.Open<ChargeRewardView>(ChargeRewardView.PrefabPath);
            // Passes the row's goods array and a title text id; ChargeRewardView clones one reward
            // item for each element of the array.
            rewardView.SetInfo(activityView.ChargeActivityInfo.goods, 14700005);
        }

        public void ClickBuyBtnHandler(ChargeActivityTemplateView activityView)
        {
            // Only Recharge-type goods are gated by ShowPay. When it returns false, an error text
            // flies up and no SDK call is made; other shop types go straight to SdkBase.Recharge
            // with the shopId.
            if (activityView.ChargeActivityInfo.shopType == RechargeShopType.Recharge && !GameProxy.instance.ShowPay())
            {
                Alert.FlyWordErr(Language.GetLanguageById(10610026));
                return;
            }
            SdkBase.instance.Recharge(activityView.ChargeActivityInfo.shopId);
        }
        #endregion
    }
}
