/*
 * Buy dialog for one recharge shop goods entry. Setting GoodsInfo takes its first goods, shows a
 * name and description chosen by the parsed resource type, builds the icon and price currency,
 * resets the quantity to 1 and recomputes count and price. The plus and minus buttons change the
 * quantity by 1 or 10; UpdateCountPrice then limits it to what the VIP level still allows and asks
 * the proxy for the total price. Confirm checks for a zero quantity and for enough diamonds before
 * sending the buy request, and every path closes the dialog.
 */
using GameBase.Language;
using Zenlavio.ChargeShop.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.RechargeShop.Model;
using Zenlavio.Tips.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.RechargeShop.Controller;

namespace Zenlavio.RechargeShop.View
{
    public class RechargeGiftView : MonoBehaviour
    {
        public static string PrefabPath = "ui/recharge_shop/recharge_gift_view";

        public UILabel giftName;
        public UILabel giftDesc;
        public Transform giftIconRoot;

        public UILabel minusCount;
        public UILabel additionCount;
        public UILabel purchaseCount;
        public UILabel todayPurchaseCount;
        public UILabel totalPriceTitle;
        public UILabel totalPrice;
        public UILabel btnConfim;
        public UILabel btnCancle;
        public UISprite purchaseNeedResIcon;

        public UILabel lbAddBtn;
        public UILabel lbReduceBtn;

        public GameObject core;

        private GameResBigView bigView;
        private RechargeShopGoodsInfo _goodsInfo;
        /// <summary>
        /// Only a setter; assigning null leaves the dialog unchanged.
        /// </summary>
        public RechargeShopGoodsInfo GoodsInfo
        {
            set
            {
                _goodsInfo = value;
                if (_goodsInfo != null)
                {
                    // Only the first goods entry is displayed.
                    res = _goodsInfo.goods[0];
                    SetInfo();
                }
            }
        }

        GameResData res;
        int currGiftCount;
        int currGiftPrice;

        void Start()
        {
            btnConfim.text = Language.GetLanguageById(10610014);
            btnCancle.text = Language.GetLanguageById(10610015);
            totalPriceTitle.text = Language.GetLanguageById(10610011);
            lbAddBtn.text = "+10";
            lbReduceBtn.text = "-10";
        }

        void SetInfo()
        {
            // The parsed object's type selects which name and description words are used.
            object obj = GameResUtil.GetParseResData(res);
            if (obj is Zenlavio.Item.Model.ItemData)
            {
                Zenlavio.Item.Model.ItemData itemData = obj as Zenlavio.Item.Model.ItemData;
                giftName.text = Language.GetLanguageById(itemData.nameUiWordsId);
                giftDesc.text = Language.GetLanguageById(itemData.desUiWordsId);
            }
            else if (obj is Zenlavio.Hero.Model.HeroData)
            {
                Zenlavio.Hero.Model.HeroData heroData = obj as Zenlavio.Hero.Model.HeroData;
                giftName.text = Language.GetLanguageById(heroData.heroNameWordsId);
                giftDesc.text = Language.GetLanguageById(heroData.heroDescWordsId);
            }
            else if (obj is Zenlavio.EquipNew.Model.EquipNewData)
            {
                Zenlavio.EquipNew.Model.EquipNewData equipData = obj as Zenlavio.EquipNew.Model.EquipNewData;
                giftName.text = Language.GetLanguageById(equipData.equipName);
                giftDesc.text = Language.GetLanguageById(equipData.equipDes);
            }
            else
            {
                // The fallback name is the resource name with the count appended directly.
                giftName.text = GameResUtil.GetGameResName(res) + _goodsInfo.goods[0].count;
                giftDesc.text = string.Empty;
            }

            // The icon view is created once and reused when GoodsInfo is set again.
            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(giftIconRoot, true);
            }
            bigView.GameResData = obj as GameResData;
            // Each newly set goods starts at quantity 1.
            currGiftCount = 1;

            purchaseNeedResIcon.atlas = GameResUtil.GetGameResAtlas(_goodsInfo.basePrice, false);
            purchaseNeedResIcon.spriteName = GameResUtil.GetGameResIcon(_goodsInfo.basePrice, false);

            UpdateCountPrice();
        }

        public void ClickAdditionHandler()
        {
            AddCount(1);
        }

        public void ClickMinusHandler()
        {
            MinusCount(1);
        }

        public void ClickAddtionMultipeHandler()
        {
            AddCount(10);
        }

        public void ClickMinusMultipeHandler()
        {
            MinusCount(10);
        }

        public void ClickConfimHandler()
        {
            // With a zero quantity, ShowVip decides between a flying error and the recharge tips
            // box.
            if (currGiftCount == 0)
            {
                if (!GameProxy.instance.ShowVip())
                {
                    Alert.FlyWordErr(Language.GetLanguageById(10610025));
                }
                else
                {
                    RechargeTipsView messageBox = UIMgr.instance.Open<RechargeTipsView>("ui/alert/recharge_tips_view");
                    messageBox.content = Language.GetLanguageById(10610019);
                }
                CloseHandler();
                return;
            }
            // The total price is compared with the Diamond balance; when it is too low, the lack
            // tips for RES resource 104 are shown instead of buying.
            if (currGiftPrice > GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Diamond))
            {
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 104u, ResTipsType.Lack, null);
                CloseHandler();
                return;
            }
            RechargeShopController.instance.BuyRechargeShopGoods(_goodsInfo.shopId, (uint)currGiftCount);
            CloseHandler();
        }

        public void ClickCancleHandler()
        {
            CloseHandler();
        }

        void UpdateCountPrice()
        {
            // Left = daily limit for the VIP level minus the count already bought; with a limit of
            // 5 and 3 bought, a quantity of 11 becomes 2.
            int alreadyBuyCount = (int)RechargeShopProxy.instance.GetRechargeShopGoodsInfo(_goodsInfo.shopId).already;
            uint vipLev = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            int maxPurchaseCount = _goodsInfo.GetTimesLimitByIndex(vipLev);
            int purchaseCountLeft = maxPurchaseCount - alreadyBuyCount;
            if (currGiftCount > purchaseCountLeft)
            {
                currGiftCount = purchaseCountLeft;
            }
            // A negative remainder would leave the quantity below zero, so it is raised to 0 here.
            if (currGiftCount < 0)
            {
                currGiftCount = 0;
            }

            // int.MaxValue means no limit, so the remaining count label is hidden.
            if (maxPurchaseCount < int.MaxValue)
            {
                todayPurchaseCount.text = Language.GetLanguageById(10610010, purchaseCountLeft);
                todayPurchaseCount.gameObject.SetActive(true);
            } else
            {
                todayPurchaseCount.gameObject.SetActive(false);
            }

            // A quantity of 0 becomes 1, so the label and the price request always use at least 1.
            currGiftCount = currGiftCount == 0 ? 1 : currGiftCount;
            purchaseCount.text = currGiftCount.ToString();

            // The proxy's price for this quantity is stored for the Diamond check in
            // ClickConfimHandler.
            currGiftPrice = (int)RechargeShopProxy.instance.GetCurrentPrice(_goodsInfo, (uint)currGiftCount);
            totalPrice.text = currGiftPrice.ToString();
        }

        void AddCount(int count)
        {
            currGiftCount += count;
            UpdateCountPrice();
        }

        void MinusCount(int count)
        {
            // The quantity is floored at 1 before UpdateCountPrice applies the limit again.
            currGiftCount -= count;
            if (currGiftCount < 1)
            {
                currGiftCount = 1;
            }
            UpdateCountPrice();
        }

        public void CloseHandler()
        {
            // Plays the close animation when a core object is set; otherwise closes at once.
            if (core != null)
            {
                UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
            } else {
                RealClose();
            }
        }

        public void RealClose()
        {
            Zenlavio.UI.UIMgr.instance.Close(PrefabPath);
        }

    }
}
