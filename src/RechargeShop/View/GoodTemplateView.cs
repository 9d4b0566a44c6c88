/*
 * Fills one goods cell of the recharge shop from a RechargeShopGoodsInfo. SetInfo sets the name,
 * icon, gift amount, description and price icon, then calls RefreshPriceAndBuyAbleCount. That
 * method can also be called on its own to refresh the price text, the remaining purchases and the
 * double marker. Purchase counts are read from the entry RechargeShopProxy holds for the same
 * shopId, while limits and prices come from the stored info.
 */
using System;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.RechargeShop.Model;
using Zenlavio.UI.Component;
using UnityEngine;
using Zenlavio.ChargeShop.Model;
using Zenlavio.UI;
using Zenlavio.Refresh.Model;
using Zenlavio.Util;

namespace Zenlavio.RechargeShop.View
{
    public class GoodTemplateView : MonoBehaviour
    {
        #region 实例变量
        public UILabel goodName;

        //双倍充值的图片以及文本
        public UISprite doubleBG;
        public UILabel doubleLabel;

        public UILabel price;
        public UISprite priceIconSprite;
        // 购买限制大于0时需要显示的文本
        public UILabel buyAbleCountLabel;
        //商品item 购买的小图标
        public UISprite buyTipsIcon;
        //商品item 显示的图片
        public UISprite icon;
        //商品item 礼包数量
        public UILabel giftCountLabel;

        private RechargeShopGoodsInfo _goodsInfo;

        public RechargeShopGoodsInfo GoodsInfo { get { return _goodsInfo; } }
        #endregion
        public Transform mask;
        void Awake()
        {
            // The count label stays hidden until SetInfo finds a description or
            // RefreshPriceAndBuyAbleCount finds a finite limit.
            buyAbleCountLabel.gameObject.SetActive(false);
        }
        /// <summary>
        /// Created under icon on the first SetInfo and reused on later calls.
        /// </summary>
        GameResBigView resBigView;
        void RefreshBuyTipsIcon()
        {
            //购买标签图标
            if (_goodsInfo.shopType == RechargeShopType.Gift)//vip礼包
            {
            }
        }
        public void SetInfo(RechargeShopGoodsInfo info)
        {
            // RefreshPriceAndBuyAbleCount reads this stored info, so SetInfo must run before that
            // method is used.
            _goodsInfo = info;
            (icon.GetComponent<UISprite>()).enabled = false;
            //商品名称
            GameResData gameResData = _goodsInfo.goods[0];

            // Only the first goods item is shown, so goods must hold at least one item.
            goodName.text = Language.GetLanguageById(10610013u, GameResUtil.GetGameResName(gameResData), gameResData.count);
            goodName.color = GameResUtil.GetGameResColor(gameResData);
            //商品图标信息
            if (resBigView == null)
                resBigView = GameResUtil.GetBaseResBigView(icon.transform, true);


            // For Recharge entries whose item is a base resource, the configured atlas and sprite
            // are shown at orange quality instead of the resource's own icon.
            if (_goodsInfo.shopType == RechargeShopType.Recharge)
            {
                if (gameResData.eGameResType != EGameResType.RES)
                {
                    resBigView.GameResData = gameResData;
                }else
                resBigView.SetResInfo(EQuality.Orange, _goodsInfo.goodsIconAtlas, _goodsInfo.goodsIcon);
            }
            else
            {
                resBigView.GameResData = _goodsInfo.goods[0];
            }


            //赠送的钻石

            if (_goodsInfo.goodGift > 0)
            {
                // When there is no gift, the label keeps whatever text it already had.
                giftCountLabel.text = _goodsInfo.goodGift.ToString();
            }


            //指示当前礼包是购买几次
            if (_goodsInfo.descLanguageId != string.Empty)//如果不为空则显示
            {
                // descLanguageId must be a numeric string; Convert.ToUInt32 throws FormatException
                // on anything else.
                buyAbleCountLabel.text = Language.GetLanguageById(Convert.ToUInt32(_goodsInfo.descLanguageId));
                buyAbleCountLabel.gameObject.SetActive(true);
            }
            if (info.shopType == RechargeShopType.Recharge)
            {
                // Recharge prices get a fixed sprite for the listed sdkSign values and the base
                // price resource's icon otherwise; entries of other shop types use the resource
                // icon.
                if (GameProxy.instance.baseConfigVO.sdkSign == 932 || GameProxy.instance.baseConfigVO.sdkSign == 1009
                    || GameProxy.instance.baseConfigVO.sdkSign == 1055)
                {
                    priceIconSprite.atlas = UIMgr.instance.GetAtlas("main");
                    priceIconSprite.spriteName = "zuanshiquan";
                }
                else if (GameProxy.instance.baseConfigVO.sdkSign == 1033 || GameProxy.instance.baseConfigVO.sdkSign == 1034
                    || GameProxy.instance.baseConfigVO.sdkSign == 1036
                    || GameProxy.instance.baseConfigVO.sdkSign == 1037
                    || GameProxy.instance.baseConfigVO.sdkSign == 1000)
                {
                    priceIconSprite.atlas = UIMgr.instance.GetAtlas("main");
                    priceIconSprite.spriteName = "currency_usd";
                }
                else
                {
                    priceIconSprite.atlas = GameResUtil.GetGameResAtlas(_goodsInfo.basePrice);
                    priceIconSprite.spriteName = GameResUtil.GetGameResIcon(_goodsInfo.basePrice);
                }
            }
            else
            {
                priceIconSprite.atlas = GameResUtil.GetGameResAtlas(_goodsInfo.basePrice);
                priceIconSprite.spriteName = GameResUtil.GetGameResIcon(_goodsInfo.basePrice);
            }
            RefreshPriceAndBuyAbleCount();

            RefreshBuyTipsIcon();
        }

        public void RefreshPriceAndBuyAbleCount()
        {
            int _tempCount;
            uint vipLv;
            int limitCount;
            bool temp = true;
            //更新价格
            if (_goodsInfo.shopType == RechargeShopType.Item)//钻石界面的
            {
                // already comes from the proxy's current entry, which may be newer than the stored
                // info, while the limit comes from the stored info.
                int already = (int)RechargeShopProxy.instance.GetRechargeShopGoodsInfo(_goodsInfo.shopId).already;//要计算的


                vipLv = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);

                limitCount = _goodsInfo.GetTimesLimitByIndex(vipLv);

                // int.MaxValue marks no limit and hides the label. Example: a limit of 5 with
                // already 2 shows 3.
                if (limitCount < int.MaxValue)//找到配置表中刷新的最大值
                {
                    _tempCount = limitCount - already;
                    buyAbleCountLabel.gameObject.SetActive(true);
                    buyAbleCountLabel.text = Language.GetLanguageById(10610010u, _tempCount);
                }
                else
                {
                    buyAbleCountLabel.gameObject.SetActive(false);
                }
                // Shows the price of one more unit, so the text rises with already when a
                // surcharge applies.
                price.text = RechargeShopProxy.instance.GetCurrentPrice(_goodsInfo, 1).ToString();
            }
            else if (_goodsInfo.shopType == RechargeShopType.Recharge)
            {
                //当返回的小数为0的时候只显示整数部分
                _tempCount = (int)RechargeShopProxy.instance.GetCurrentPrice(_goodsInfo, 1);
                // The price is read in hundredths: 600 shows as 6 and 599 as 5.99.
                if (_tempCount % 100 == 0)
                {
                    price.text = (_tempCount / 100).ToString();
                }
                else
                {
                    price.text = string.Format("{0:N2}", Convert.ToDecimal(_tempCount * 0.01f));//保留两位小数
                }

                RechargeShopGoodsInfo rSInfo = RechargeShopProxy.instance.GetRechargeShopGoodsInfo(_goodsInfo.shopId);

                // For Recharge entries the double marker shows only before the first purchase; for
                // other types temp stays true, so isDouble alone decides.
                temp = rSInfo.already == 0;
            }
            else if (_goodsInfo.shopType == RechargeShopType.Gift)
            {
                price.text = RechargeShopProxy.instance.GetCurrentPrice(_goodsInfo, 1).ToString();
            }

            //如果rechargeAble为0以及这个类型 不是第一次充值过来的（vip处理）    然后显示双倍
            if (_goodsInfo.isDouble && temp)  //判断当前是第几次 是否是双倍刷新
            {
                doubleBG.gameObject.SetActive(true);
                doubleLabel.gameObject.SetActive(true);
                doubleLabel.text = Language.GetLanguageById(10610017u);
            }
            else
            {
                doubleBG.gameObject.SetActive(false);
                doubleLabel.gameObject.SetActive(false);
            }
        }
    }
}
