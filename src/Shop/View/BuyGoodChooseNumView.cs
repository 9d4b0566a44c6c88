/*
 * Shows a purchase dialog for one shop item, where the player picks a quantity, sees the total
 * cost and confirms. One SetGoodData overload loads a GoodsInfo for the ordinary shop; the other
 * loads a RechargeShopGoodsInfo for the recharge shop. UpdateCountPrice and ClickConfimHandler
 * test _goodsInfo first and otherwise use _rechargeGoodsInfo. Each overload fills the labels and
 * the icon, sets the count to 1 and calls UpdateCountPrice, which also runs after every plus or
 * minus click to clamp the count and recompute the price. Confirming sends the buy request through
 * the matching controller and then closes the view, with an animation when core is set.
 */
using GameBase.Language;
using Zenlavio.Chat.Controller;
using Zenlavio.ChargeShop.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Controller;
using Zenlavio.Item.Model;
using Zenlavio.RechargeShop.Controller;
using Zenlavio.RechargeShop.Model;
using Zenlavio.Shop.Controller;
using Zenlavio.Shop.Model;
using Zenlavio.Tips.View;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Shop.View
{
    public class BuyGoodChooseNumView : MonoBehaviour
    {
        /// <summary>
        /// RealClose passes this path to UIMgr.Close to shut this view.
        /// </summary>
        public static string PrefabPath = "ui/shop/buygood_choose_num_view";
        /// <summary>
        /// Root of the panel that is animated on close; when it is left null, CloseHandler skips
        /// the animation and closes at once.
        /// </summary>
        public GameObject core;


        public UILabel goodName;            //物品名称
        public UILabel havegoodNum;         //拥有物品碎片数
        public UILabel goodDes;             //物品描述
        public UILabel lbAmount;
        public UILabel labelCount;          //物品购买数量
        public UILabel totalPriceTitle;     //总价描述
        public UITable costTable;
        public UISprite costSprite;        //购买消耗类型图标
        public UILabel totalPrice;         //总体价格
        public UISprite costSprite2;        //购买消耗类型图标
        public UILabel totalPrice2;         //总体价格

        public Transform goodIconSpriteRoot;
        public UILabel btnConfim;
        public UILabel btnCancle;
        public UILabel lbAddBtn;
        public UILabel lbReduceBtn;
        public int m_one = 1;
        public int m_ten = 10;

        public GameObject chooseCountNode;//choose 物品数量的node

        /// <summary>
        /// Quantity currently chosen; UpdateCountPrice clamps it against limits and funds, then
        /// raises 0 to 1 before it is shown.
        /// </summary>
        private int currGiftCount;          //当前购买物品数量
        /// <summary>
        /// Total cost of the chosen quantity; in the recharge branch ClickConfimHandler compares it
        /// against the player's diamonds.
        /// </summary>
        private int currGiftPrice;          //当前购买物品消耗总和

        /// <summary>
        /// Largest quantity the player's holdings can pay for, recomputed on every UpdateCountPrice
        /// call.
        /// </summary>
        private int maxGiftCount;           //玩家钱数能购买的最大量

        /// <summary>
        /// Set only by the GoodsInfo overload; when it is non-null, UpdateCountPrice and
        /// ClickConfimHandler take the ordinary-shop branch.
        /// </summary>
        private GoodsInfo _goodsInfo;
        /// <summary>
        /// Set by the recharge overload and read in the else branches that run when _goodsInfo is
        /// null.
        /// </summary>
        private RechargeShopGoodsInfo _rechargeGoodsInfo;

        /// <summary>
        /// Icon widget created under goodIconSpriteRoot the first time either SetRes runs, then
        /// reused, so repeated SetGoodData calls do not stack icons.
        /// </summary>
        private GameResBigView bigView;

        /// <summary>
        /// Fills the static captions once on load: confirm, cancel and the total-price title come
        /// from the language table, and the step buttons get fixed +10 and -10 text.
        /// </summary>
        void Awake()
        {
            //语言表
            btnConfim.text = Language.GetLanguageById(10610014);
            btnCancle.text = Language.GetLanguageById(10610015);
            totalPriceTitle.text = Language.GetLanguageById(10610011);
            lbAddBtn.text = "+10";
            lbReduceBtn.text = "-10";
        }

        /// <summary>
        /// 实际商城数据初始化
        /// </summary>
        public void SetGoodData(RechargeShopGoodsInfo rechargeGoodsInfo)
        {
            // Stored first because the recharge branch of UpdateCountPrice reads it.
            this._rechargeGoodsInfo = rechargeGoodsInfo;

            this.SetGoodDataEx();
            this.SetRes(rechargeGoodsInfo);

            // Each newly loaded item starts at a quantity of 1; UpdateCountPrice then clamps it
            // and computes the first price.
            currGiftCount = 1;
            this.UpdateCountPrice();
        }

        /// <summary>
        /// 商品图标初始化
        /// </summary>
        /// <param name="rechargeGoodsInfo"></param>
        void SetRes(RechargeShopGoodsInfo rechargeGoodsInfo)
        {
            // Only the first entry of goods is shown, and the runtime type of the parsed object
            // decides which name and description ids are used.
            GameResData resdata = rechargeGoodsInfo.goods[0];
            object obj = GameResUtil.GetParseResData(resdata);
            if (obj is ItemData)
            {
                ItemData itemdata = obj as ItemData;
                goodName.text = Language.GetLanguageById(itemdata.nameUiWordsId);
                goodDes.text = Language.GetLanguageById(itemdata.desUiWordsId);
            }
            else if (obj is HeroData)
            {
                HeroData hero = obj as HeroData;
                goodName.text = Language.GetLanguageById(hero.heroNameWordsId);
                goodDes.text = Language.GetLanguageById(hero.heroDescWordsId);
            }
            else if (obj is Zenlavio.EquipNew.Model.EquipNewData)
            {
                Zenlavio.EquipNew.Model.EquipNewData equip = obj as Zenlavio.EquipNew.Model.EquipNewData;
                goodName.text = Language.GetLanguageById(equip.equipName);
                goodDes.text = Language.GetLanguageById(equip.equipDes);
            }
            else
            {
                // Any other resource kind shows its resource name with the bundle count appended,
                // and no description.
                goodName.text = GameResUtil.GetGameResName(resdata) + rechargeGoodsInfo.goods[0].count;
                goodDes.text = string.Empty;
            }

            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(goodIconSpriteRoot);
            }
            bigView.GameResData = resdata;
            bigView.count.text = rechargeGoodsInfo.goods[0].count.ToString();
            // The cost icon's atlas and sprite are both taken from the item's basePrice resource.
            costSprite.atlas = GameResUtil.GetGameResAtlas(rechargeGoodsInfo.basePrice);
            costSprite.spriteName = GameResUtil.GetGameResIcon(rechargeGoodsInfo.basePrice);
        }

        /// <summary>
        /// Recharge-shop layout: the quantity picker and count label are shown, and the chip-count
        /// line is hidden.
        /// </summary>
        void SetGoodDataEx()
        {
            chooseCountNode.SetActive(true);
            havegoodNum.gameObject.SetActive(false);
            labelCount.gameObject.SetActive(true);
        }

        /// <summary>
        /// 无实际商城数据初始化
        /// </summary>
        public void SetGoodData(GoodsInfo goodsInfo, FunctionType type)
        {
            // A null input returns without changing any state, so the view keeps showing what it
            // showed before.
            if (goodsInfo == null)
            {
                return;
            }
            _goodsInfo = goodsInfo;
            this.SetGoodDataEx(goodsInfo);
            this.SetRes(goodsInfo);

            currGiftCount = 1;
            this.UpdateCountPrice();
        }

        void SetGoodDataEx(GoodsInfo goodsInfo)
        {
            //碎片数量
			havegoodNum.text = Language.GetLanguageById(10151102, GameResUtil.GetGameResCount (goodsInfo.resDatas[0], true),goodsInfo.resDatas[0].requireChipsCount);
            // The owned-versus-required chip line appears only when the first reward needs chips;
            // its text is set even when it is hidden.
            havegoodNum.gameObject.SetActive(goodsInfo.resDatas[0].requireChipsCount != 0);

            //可选择数量
            chooseCountNode.SetActive(goodsInfo.CanChooseBuyNum);
            // Starts as the bundle size of the first reward; UpdateCountPrice overwrites it with
            // the chosen quantity right after.
            labelCount.text = goodsInfo.resDatas[0].count.ToString();
        }

        void SetRes(GoodsInfo goodsInfo)
        {
            goodName.text = goodsInfo.resDatas[0].NameWithColor;

            // Only the sprite name is set here, so the atlas stays whatever the prefab or an
            // earlier recharge SetRes left on it.
            costSprite.spriteName = GameResUtil.GetBaseResIcon(goodsInfo.priceTypes[0].subId);

            // The big view receives a resource built from the first price type's id and type, but
            // its icon atlas and sprite are then replaced with the reward's own icon.
            GameResData res = new GameResData();
            res.subId = goodsInfo.priceTypes[0].subId;
            res.eGameResType = goodsInfo.priceTypes[0].eGameResType;
            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(goodIconSpriteRoot);
            }
            bigView.GameResData = res;

            bigView.icon.atlas = UIMgr.instance.GetAtlas(goodsInfo.resDatas[0].iconAtlas);
            bigView.icon.spriteName = goodsInfo.resDatas[0].iconName;

            goodDes.text = Language.GetLanguageById(goodsInfo.resDatas[0].descID);

            // The remaining-purchases line is shown only for per-day-limited goods whose sale flag
            // is false; its text is filled either way.
            lbAmount.gameObject.SetActive(goodsInfo.goodsSellType == GoodsInfo.enmGoodsSellType.LIMIT_PER_DAY && !goodsInfo.sale);
            lbAmount.text = Language.GetLanguageById(10151101, goodsInfo.remainCanBuyNum);
            // A second price type turns on the second cost icon; the matching amount label is
            // filled and toggled in UpdateCountPrice.
            bool isMulti = goodsInfo.priceTypes.Count > 1;
            costSprite2.gameObject.SetActive(isMulti);
            if (isMulti)
            {
                costSprite2.atlas = GameResUtil.GetGameResAtlas(goodsInfo.priceTypes[1]);
                costSprite2.spriteName = GameResUtil.GetGameResIcon(goodsInfo.priceTypes[1]);
            }
        }

        /// <summary>
        /// 点击增加购买物品数量(每次增加10个)
        /// </summary>
        public void ClickAddtionMultipeHandler(int num)
        {
            // There is no upper check here; UpdateCountPrice caps the raised count.
            currGiftCount += num;
            this.UpdateCountPrice();
        }

        /// <summary>
        /// 点击减少购买物品数量(每次减少10个)
        /// </summary>
        public void ClickMinusMultipeHandler(int num)
        {
            currGiftCount -= num;
            // Floors the count at 1 before recomputing; for example, 5 minus 10 gives -5, which is
            // reset to 1.
            if (currGiftCount < 1)
            {
                currGiftCount = 1;
            }
            this.UpdateCountPrice();
        }

        /// <summary>
        /// Clamps currGiftCount and refreshes the count and price labels; it runs after each data
        /// load and each step click.
        /// </summary>
        private void UpdateCountPrice()
        {
            if (_goodsInfo != null)
            {
                switch (_goodsInfo.priceTypes[0].eGameResType)
                {
                    case EGameResType.RES:
                        // The affordable quantity is the held amount divided by the unit price and
                        // truncated to int; for example, 250 held at 30 each gives 8.
                        maxGiftCount = (int)(GameProxy.instance.PlayerInfo.GetBaseRes((EBaseResType)_goodsInfo.priceTypes[0].subId) / _goodsInfo.priceTypes[0].count);
                        break;
                    case EGameResType.ITEM:
                        ItemInfo info = ItemProxy.instance.GetItemInfo(_goodsInfo.priceTypes[0].subId);
                        // A missing item record means nothing is affordable.
                        maxGiftCount = info == null ? 0 : (int)(info.m_uiCount / _goodsInfo.priceTypes[0].count);
                        break;
                }
                
                // Clamps in this order: remaining allowance, then affordability, then a floor of
                // 1; for example, an allowance of 5 with 0 affordable gives 5, then 0, then 1.
                if (currGiftCount > _goodsInfo.remainCanBuyNum)
                {
                    currGiftCount = (int)_goodsInfo.remainCanBuyNum;
                }
                if (currGiftCount > maxGiftCount)
                {
                    currGiftCount = maxGiftCount;
                }
                if (currGiftCount <= 0)
                {
                    currGiftCount = 1;
                }
                // A second price type narrows maxGiftCount by that currency as well, and its total
                // is computed from the count already clamped above.
                if (_goodsInfo.priceTypes.Count > 1)
                {
                    switch (_goodsInfo.priceTypes[1].eGameResType)
                    {
                        case EGameResType.RES:
                            maxGiftCount = Mathf.Min(maxGiftCount, (int)(GameProxy.instance.PlayerInfo.GetBaseRes((EBaseResType)_goodsInfo.priceTypes[1].subId) / _goodsInfo.priceTypes[1].count));
                            break;
                        case EGameResType.ITEM:
                            ItemInfo info = ItemProxy.instance.GetItemInfo(_goodsInfo.priceTypes[1].subId);
                            // A missing record for the second item sets maxGiftCount to 0 rather
                            // than keeping the limit from the first price type.
                            maxGiftCount = info == null ? 0 : Mathf.Min(maxGiftCount, (int)(ItemProxy.instance.GetItemInfo(_goodsInfo.priceTypes[1].subId).m_uiCount / _goodsInfo.priceTypes[1].count));
                            break;
                    }

                    totalPrice2.text = (_goodsInfo.priceTypes[1].count * currGiftCount).ToString();
                }

                currGiftCount = currGiftCount == 0 ? 1 : currGiftCount;
                labelCount.text = currGiftCount.ToString();

                // Total is unit cost times quantity; for example, 30 each for 8 gives 240.
                currGiftPrice = (int)(_goodsInfo.priceTypes[0].count * currGiftCount);
                totalPrice.text = currGiftPrice.ToString();
                totalPrice2.gameObject.SetActive(_goodsInfo.priceTypes.Count > 1);
                // Re-lays out the cost table, because the second currency entry may have just been
                // shown or hidden.
                costTable.repositionNow = true;
            }
            else
            {
                // Allowance left is the limit for the player's VIP level minus purchases already
                // made; for example, a limit of 10 with 3 bought leaves 7.
                int buyedCount = (int)RechargeShopProxy.instance.GetRechargeShopGoodsInfo(_rechargeGoodsInfo.shopId).already;
                uint vip = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
                int limit = _rechargeGoodsInfo.GetTimesLimitByIndex(vip);
                int display = limit - buyedCount;
                // Both the proxy's maximum and the allowance bound the count; a negative result is
                // raised to 0 and then to 1 before display.
                int maxBuy = (int)RechargeShopProxy.instance.GetMaxCount(_rechargeGoodsInfo);
                if (currGiftCount > maxBuy)
                {
                    currGiftCount = maxBuy;
                }
                if (currGiftCount > display)
                {
                    currGiftCount = display;
                }
                if (currGiftCount > maxBuy)
                {
                    currGiftCount = maxBuy;
                }
                if (currGiftCount < 0)
                {
                    currGiftCount = 0;
                }

                // A limit of int.MaxValue is treated as unlimited, so the remaining-count line is
                // hidden.
                if (limit < int.MaxValue)
                {
                    lbAmount.text = Language.GetLanguageById(10610010, display);
                    lbAmount.gameObject.SetActive(true);
                }
                else
                {
                    lbAmount.gameObject.SetActive(false);
                }

                currGiftCount = currGiftCount == 0 ? 1 : currGiftCount;
                labelCount.text = currGiftCount.ToString();

                // The total for the whole quantity comes from RechargeShopProxy rather than unit
                // times count, so any per-quantity pricing rule lives there.
                currGiftPrice = (int)RechargeShopProxy.instance.GetCurrentPrice(_rechargeGoodsInfo, (uint)currGiftCount);
                totalPrice.text = currGiftPrice.ToString();
            }
        }

        /// <summary>
        /// 点击确定购买
        /// </summary>
        public void ClickConfimHandler()
        {
            // A count of 0 sends no request: the player sees an error fly-word, or a recharge tips
            // dialog when ShowVip returns true, and the view closes.
            if (_goodsInfo != null)
            {
                if (currGiftCount == 0)
                {
                    if (!GameProxy.instance.ShowVip())
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(10610025));
                    }
                    else
                    {
                        RechargeTipsView tip = UIMgr.instance.Open<RechargeTipsView>("ui/alert/recharge_tips_view");
                        tip.content = Language.GetLanguageById(10610019);
                    }

                    CloseHandler();
                    return;
                }

                ShopController.instance.SendBuyGoodRequest(_goodsInfo, (uint)currGiftCount);
            }
            else
            {
                if (currGiftCount == 0)
                {
                    if (!GameProxy.instance.ShowVip())
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(10610025));
                    }
                    else
                    {
                        RechargeTipsView tip = UIMgr.instance.Open<RechargeTipsView>("ui/alert/recharge_tips_view");
                        tip.content = Language.GetLanguageById(10610019);
                    }

                    CloseHandler();
                    return;
                }

                // The recharge branch checks the total against the player's diamonds before
                // sending; on a shortfall it shows a lack-of-resource tip and closes.
                if(currGiftPrice > GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Diamond))
                {
                    ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 104u, ResTipsType.Lack);
                    CloseHandler();
                    return;
                }
                RechargeShopController.instance.BuyRechargeShopGoods(_rechargeGoodsInfo.shopId, (uint)currGiftCount);
            }

            // Closes right after the request is sent in either branch, without waiting for a
            // server reply.
            CloseHandler();
        }

        /// <summary>
        /// 取消按钮
        /// </summary>
        public void ClickCancelHandler()
        {
            CloseHandler();
        }

        /// <summary>
        /// With core set, this plays the close animation and passes RealClose by name as the method
        /// to run when it ends; without core, the view closes immediately.
        /// </summary>
        public void CloseHandler()
        {
            if (core != null)
            {
                UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
            }
            else
            {
                RealClose();
            }
        }

        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
