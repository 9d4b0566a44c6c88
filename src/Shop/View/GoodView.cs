/*
 * Displays one shop cell: reward icon, name, one or two prices, a discount badge, restriction text
 * and a sold-out sprite, all read from the GoodsInfo passed to SetGoodData. SetGoodData stores the
 * info and sets up the icon view. It then fills the fixed parts through SetRes and the
 * state-dependent parts through UpdateGoodsRestriction and UpdateGoodsSoldoutStat. GoodListView
 * calls those two again after refreshing the restriction data. Pressing and releasing the icon
 * opens a tips view that shows, then closes, the tip for the first reward.
 */
using GameBase.Language;
using Zenlavio.ChargeShop.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Shop.Controller;
using Zenlavio.Shop.Model;
using Zenlavio.Tips.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

/// <summary>
/// 格子View
/// </summary>
namespace Zenlavio.Shop.View
{
    public class GoodView : MonoBehaviour
    {
        public UIButton goodBtn;
        public UILabel goodNameLabel;
        public UISprite goodPriceSprite;                //购买消耗类型图标
        public UILabel goodPriceLabel;                  //购买消耗数值
        public UISprite goodPriceSprite2;
        public UILabel goodPriceLabel2;
        public UISprite goodSaleSprite;                 //物品折扣图标(麻将背景)
        public UILabel labelRestriction;                //物品限制文字标签
        public UILabel goodCount;                       //物品数量
        public UILabel buyBtnLabel;
        public UILabel lbDiscount;                      //打折商品
        public TweenScale enterTween;                   // 入场动画

        /// <summary>
        /// Public so that GoodListView can call UpdateRestrict on it before refreshing this cell;
        /// cleared on destroy.
        /// </summary>
        public GoodsInfo _goodInfo;
        public Transform iconRoot;

        private GameResBigView resBigView;

        void OnDestroy()
        {
            _goodInfo = null;
        }

        /// <summary>
        /// 普通商店的物品数据初始化
        /// </summary>
        public void SetGoodData(GoodsInfo goodInfo)
        {
            _goodInfo = goodInfo;

            if (_goodInfo == null) { return; }

            //图标初始化
            GameResData _resData = goodInfo.resDatas[0];
            if (_resData != null)
            {
                if (resBigView == null)
                {
                    // Created under iconRoot on first use and reused on later SetGoodData calls.
                    resBigView = GameResUtil.GetBaseResBigView(iconRoot);
                }
                resBigView.isEnabledCollider = true;
                resBigView.isShowTip = true;
                // The count badge appears only for bundles of more than one.
                if (_goodInfo.resDatas[0].count > 1)
                    resBigView.isShowCount = true;
                else
                    resBigView.isShowCount = false;
                // Item rewards also enable the detail view on the icon.
                if (_resData.eGameResType == EGameResType.ITEM)
                {
                    resBigView.IsShowDetail = true;
                }
                resBigView.GameResData = _resData;
            }

            this.SetRes();
            UpdateGoodsRestriction();
            buyBtnLabel.text = Language.GetLanguageById(10151025);
            UpdateGoodsSoldoutStat();
        }

        /// <summary>
        /// 物品图标初始化
        /// </summary>
        void SetRes()
        {
            // Hidden first and shown again only when discount is positive, so a reused cell does
            // not keep an old badge.
            lbDiscount.gameObject.SetActive(false);
            goodNameLabel.text = _goodInfo.resDatas[0].NameWithColor;

            goodPriceLabel.text = _goodInfo.priceTypes[0].count.ToString();
            goodPriceSprite.atlas = GameResUtil.GetGameResAtlas(_goodInfo.priceTypes[0]);
            goodPriceSprite.spriteName = GameResUtil.GetGameResIcon(_goodInfo.priceTypes[0]);
            // A second price type shows its own icon and amount; otherwise both are hidden.
            if (_goodInfo.priceTypes.Count > 1)
            {
                goodPriceLabel2.gameObject.SetActive(true);
                goodPriceSprite2.gameObject.SetActive(true);
                goodPriceLabel2.text = _goodInfo.priceTypes[1].count.ToString();
                goodPriceSprite2.atlas = GameResUtil.GetGameResAtlas(_goodInfo.priceTypes[1]);
                goodPriceSprite2.spriteName = GameResUtil.GetGameResIcon(_goodInfo.priceTypes[1]);
            }
            else
            {
                goodPriceLabel2.gameObject.SetActive(false);
                goodPriceSprite2.gameObject.SetActive(false);
            }
            //碎片数量
            if (_goodInfo.resDatas[0].requireChipsCount > 0)
            {
                // Chip-based rewards show chips owned over chips required.
                goodCount.text = Language.GetLanguageById(10151102, GameResUtil.GetGameResCount(_goodInfo.resDatas[0],true), _goodInfo.resDatas[0].requireChipsCount);
                goodCount.gameObject.SetActive(true);
            }
            else if (_goodInfo.shopType == 15)
            {
                // For this shop type the label shows the global count, and its active state is
                // left as it was.
                goodCount.text = Language.GetLanguageById(10151104, _goodInfo.globalNum.ToString());
            }
            else
            {
                goodCount.gameObject.SetActive(false);
            }

            //折扣
            if (_goodInfo.discount > 0)
            {
                lbDiscount.gameObject.SetActive(true);
                lbDiscount.text = Language.GetLanguageById(10151103, _goodInfo.discount);
            }
        }

        /// <summary>
        /// 物品限制
        /// </summary>

        public void UpdateGoodsRestriction()
        {
            // Checks in priority order: explicit restriction text, then once-forever and per-day
            // limits for goods whose sale flag is false; otherwise the label is hidden.
            if (_goodInfo.IsRestricted)
            {
                labelRestriction.gameObject.SetActive(true);
                labelRestriction.text = _goodInfo.RestrictWord;
            }
            else if (_goodInfo.goodsSellType == GoodsInfo.enmGoodsSellType.ONCE_FOREVER && !_goodInfo.sale)
            {
                labelRestriction.gameObject.SetActive(true);
                labelRestriction.text = Language.GetLanguageById(10151100);
            }
            else if (_goodInfo.goodsSellType == GoodsInfo.enmGoodsSellType.LIMIT_PER_DAY && !_goodInfo.sale)
            {
                labelRestriction.gameObject.SetActive(true);
                labelRestriction.text = Language.GetLanguageById(10151101, _goodInfo.remainCanBuyNum);
            }
            else
            {
                labelRestriction.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 是否售罄/限量卖完
        /// </summary>
        public void UpdateGoodsSoldoutStat()
        {
            // The sold-out sprite shows when sale is set or no purchases remain.
            if (_goodInfo.sale || _goodInfo.remainCanBuyNum == 0)
            {
                goodSaleSprite.gameObject.SetActive(true);
            }
            else
            {
                goodSaleSprite.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 点击物品ICON
        /// </summary>
        public void PressIcon()
        {
            ShowTipsHandler(true);
        }

        public void ReleaseIcon()
        {
            ShowTipsHandler(false);
        }

        void ShowTipsHandler(bool show)
        {
            // Press and release both get the tips view through UIMgr.Open; release then closes the
            // tip on that instance.
            TipsView view = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
            if (show)
            {
                view.SetTips(_goodInfo.resDatas[0], transform);

            }
            else
            {
                view.CloseTips();
            }
        }
    }
}
