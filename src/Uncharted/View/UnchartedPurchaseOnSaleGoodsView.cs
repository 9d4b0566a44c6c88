/*
 * Confirms a purchase of the discounted goods in the uncharted mode. The goods icon, count, name,
 * color and both prices are filled once when the view is set up. The data comes from
 * UnchartedProxy.OnSaleGoodsInfo, and the view closes itself at once when that is null. Buying is
 * handed to the controller, and every close also asks the controller to show its free times hint.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Uncharted.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game.CommonComponents;
using Zenlavio.Game;
using Zenlavio.Uncharted.Controller;
using Zenlavio.UI.Component;
using Zenlavio.UI;

namespace Zenlavio.Uncharted.View
{
    public class UnchartedPurchaseOnSaleGoodsView : BaseView
    {
        public const string PrefabPath = "ui/uncharted/uncharted_purchase_onsale_goods_view";

        public UILabel lbTitle;
        public UILabel lbGotStar;

        public Transform sprGoodsIcon;
        public UILabel lbGoodsName;
        public UILabel lbGoodsCount;
        public CommonCoinUI coinUIOriginPrice;
        public CommonCoinUI coinUIOnSalePrice;

        public UILabel lbPurchaseBtn;

        protected override void InitFixedObjects()
        {
            lbTitle.text = Language.GetLanguageById(15006001);

            // The star count picks between two texts: one when more than 0 stars were got, another
            // for 0.
            if (UnchartedController.instance.CurrentStageStars > 0)
            {
                lbGotStar.text = Language.GetLanguageById(15006003, UnchartedController.instance.CurrentStageStars);
            }
            else
            {
                lbGotStar.text = Language.GetLanguageById(15006006, UnchartedController.instance.CurrentStageStars);
            }
            lbPurchaseBtn.text = Language.GetLanguageById(15006002);

            Zenlavio.Protocol.ClientGoodsInfo cgi = UnchartedProxy.instance.OnSaleGoodsInfo;
            if (cgi == null)
            {
                RealClose();
            }
            else
            {
                GameResData gameResData = GameResUtil.ConvertGameResDataFromClientSource(cgi.sell[0]);
                lbGoodsCount.text = gameResData.count.ToString();
                lbGoodsName.text = GameResUtil.GetGameResName(gameResData);
                lbGoodsName.color = GameResUtil.GetGameResColor(gameResData);
                GameResBigView grbv = GameResUtil.GetBaseResBigView(sprGoodsIcon, true);
                grbv.Scale = 80;
                grbv.GameResData = gameResData;

                coinUIOnSalePrice.SetGameResType(GameResUtil.ConvertGameResDataFromClientSource(cgi.cost[0]), 15006005);
                // The original price is derived from the first cost entry in the same way as on
                // the main view. It is divided by discount when discount is above 0 and multiplied
                // by 3 otherwise, e.g. a cost of 40 with discount 0 shows 120.
                GameResData gameResData2 = GameResUtil.ConvertGameResDataFromClientSource(cgi.cost[0]);
                if (cgi.discount > 0)
                {
                    gameResData2.count = (uint)(gameResData2.count / cgi.discount);
                }
                else
                {
                    gameResData2.count = gameResData2.count * 3;
                }
                coinUIOriginPrice.SetGameResType(gameResData2, 15006004);
            }
        }

        protected override void RegisterDelegates()
        {
        }

        protected override void UnregisterDelegates()
        {
        }

        /// <summary>
        /// The hint follows every close, including the immediate one when there is no goods info.
        /// </summary>
        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);

            UnchartedController.instance.ShowGotFreeTimesHint();
        }

        public void ClickPurchase()
        {
            UnchartedController.instance.TryBuyOnSaleGoods();
        }
    }
}
