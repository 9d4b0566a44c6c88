/*
 * Shows one half-price offer in the seven-day event. SetData looks up the offer element by the
 * award's achieveId, builds a reward icon under rewardNode and fills the name and price labels. It
 * then calls UpdateBuyStatus, which decides whether the bought marker or the buy button shows.
 * Start subscribes to the proxy's halfBuyDataUpdate and OnDestroy unsubscribes; each update reruns
 * UpdateBuyStatus with the view type kept from the last SetData. ClickBuyBtn runs a chain of
 * checks before asking for confirmation and handing the purchase to the controller.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.SevendaysAward.Controller;
using Zenlavio.SevendaysAward.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using System;
using UnityEngine;
namespace Zenlavio.SevendaysAward.View
{
    public class SevendaysAwardHalfSaleView : MonoBehaviour
    {
        private const string ZHEKOUBG = "7d_zhekoubg";
        public UILabel m_itemNameLabel;
        public UILabel m_nowLabel;
        public UILabel m_originalLabel;
        public UILabel m_nowPriceLabel;
        public UILabel m_originalPriceLabel;
        public UILabel m_tipsLabel;
        public UILabel m_buyLabel;
        public UIButton buyBtn;
        public Transform alreadyBuyT;
        public UITexture bg;
        public Transform rewardNode;

        private SevendaysAwardData _sevendaysAwardData;

        private bool _isOpen;

        private GameResBigView _grbv;

        /// <summary>
        /// Last view type passed to UpdateBuyStatus, reused when the proxy raises
        /// halfBuyDataUpdate, since that event carries no arguments.
        /// </summary>
        private SevenDayType _viewType;

        private void Start()
        {
            this.Init();
            // The handler reads _sevendaysAwardData, so an update only renders correctly after
            // SetData has run.
            SevendaysAwardProxy.instance.halfBuyDataUpdate += new Action(this.HalfBuyDataUpdateHandler);
        }

        private void OnDestroy()
        {
            // A new Action over the same instance and method compares equal to the one added in
            // Start, so this removes that subscription and the proxy stops calling into a
            // destroyed view.
            SevendaysAwardProxy.instance.halfBuyDataUpdate -= new Action(this.HalfBuyDataUpdateHandler);
        }

        private void HalfBuyDataUpdateHandler()
        {
            this.UpdateBuyStatus(this._viewType);
        }

        private void Init()
        {
            UIUtil.SetText(this.alreadyBuyT, Language.GetLanguageById(135000030u, new object[0]));
            this.bg.mainTexture = ResMgr.instance.Load<Texture>("texture/7d_zhekoubg");
            this.m_nowLabel.text = Language.GetLanguageById(135000010u, new object[0]);
            this.m_originalLabel.text = Language.GetLanguageById(135000009u, new object[0]);
            this.m_buyLabel.text = Language.GetLanguageById(135000012u, new object[0]);
        }

        public void SetData(SevendaysAwardData sevendaysAwardData, bool isOpen, SevenDayType viewType)
        {
            // Destroys the icon from an earlier call, so calling SetData again replaces the reward
            // icon instead of stacking a second one under rewardNode.
            if (this._grbv != null)
            {
                UnityEngine.Object.Destroy(this._grbv.gameObject);
            }
            this._isOpen = isOpen;
            this._sevendaysAwardData = sevendaysAwardData;
            HalfSaleElement halfSaleElementById = SevendaysAwardProxy.instance.GetHalfSaleElementById(sevendaysAwardData.achieveId);
            GameResData @get = halfSaleElementById.get;
            this._grbv = GameResUtil.GetBaseResBigView(this.rewardNode.transform, false);
            this._grbv.isShowCount = true;
            this._grbv.isShowResDrop = true;
            this._grbv.isEnabledCollider = true;
            this._grbv.GameResData = @get;
            this.m_itemNameLabel.text = GameResUtil.GetGameResName(@get);
            this.m_itemNameLabel.color = new Color32(255, 255, 255, 255);
            this.m_itemNameLabel.color = GameResUtil.GetGameResColor(@get);
            // The shown original price is twice the real cost: a cost count of 300 shows 600 as
            // the original price and 300 as the current price.
            uint count = halfSaleElementById.cost.count;
            this.m_originalPriceLabel.text = (count * 2u).ToString();
            this.m_nowPriceLabel.text = count.ToString();
            this.UpdateBuyStatus(viewType);
        }

        private void UpdateBuyStatus(SevenDayType viewType)
        {
            this._viewType = viewType;
            // Only the Server view shows a remaining-stock tip, computed as the award's num minus
            // the sold number from HalfSale; with num 100 and number 37 the tip gets 63. Other
            // views clear the tip.
            if (viewType == SevenDayType.Server)
            {
                HalfSale halfSaleById = SevendaysAwardProxy.instance.GetHalfSaleById(this._sevendaysAwardData.sevendaysAwardId);
                this.m_tipsLabel.text = Language.GetLanguageById(135000011u, new object[]
                {
                    this._sevendaysAwardData.num - halfSaleById.number
                });
            }
            else
            {
                this.m_tipsLabel.text = string.Empty;
            }
            SevendaysElement sevendaysDataById = SevendaysAwardProxy.instance.GetSevendaysDataById(this._sevendaysAwardData.sevendaysAwardId);
            // A step of 1 or more marks the offer as bought, so the bought marker replaces the buy
            // button.
            if (sevendaysDataById.step >= 1u)
            {
                this.alreadyBuyT.gameObject.SetActive(true);
                this.buyBtn.gameObject.SetActive(false);
            }
            else
            {
                this.alreadyBuyT.gameObject.SetActive(false);
                this.buyBtn.gameObject.SetActive(true);
            }
            // When the event is closed the button stays hidden whatever the step, but the bought
            // marker is left as set above.
            if (!this._isOpen)
            {
                this.buyBtn.gameObject.SetActive(false);
            }
        }

        public void ClickBuyBtn(SevenDayType vieType)
        {
            // Checks run in order: a closed event ignores the click silently, while an inactive
            // seven-day type or too few diamonds shows an error. Only then does the confirm dialog
            // appear, and the purchase request is sent only from its confirm action.
            if (!this._isOpen)
            {
                return;
            }
            if (SevendaysAwardProxy.instance.unactivedSevenday[vieType])
            {
                Alert.FlyWordErr(Language.GetLanguageById(135000023u, new object[0]));
                return;
            }
            HalfSaleElement halfSaleElementById = SevendaysAwardProxy.instance.GetHalfSaleElementById(this._sevendaysAwardData.achieveId);
            bool flag = GameUtil.BaseResIsEnough(EBaseResType.Diamond, halfSaleElementById.cost.count);
            if (!flag)
            {
                Alert.FlyWordErr(Language.GetLanguageById(136000008u, new object[0]));
                return;
            }
            Action confirmAction = delegate
            {
                SevendaysAwardController.instance.HalfPriceBuy(this._sevendaysAwardData.sevendaysAwardId);
            };
            Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(135000025u, new object[0]), confirmAction, null);
        }
    }
}
