/*
 * Popup for buying or using a resource that a recharge-shop good sells. SetInfo finds the shop
 * good for the requested resource and takes its first entry, then UpdateInfo fills the
 * description, owned count, price and remaining purchases. Start subscribes to shop, item and
 * equipment change events, each of which reruns UpdateInfo so the numbers follow the player's
 * inventory, and OnDestroy removes those subscriptions. ClickBuy checks the VIP-based purchase
 * limit and then the currency before it sends a buy request for one unit. ClickUse sends a use
 * request, but only for items.
 */
using System.Collections.Generic;
using UnityEngine;
using GameBase.Language;
using GameBase;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio;
using Zenlavio.Item.Model;
using Zenlavio.Item.Controller;
using Zenlavio.ChargeShop.Model;
using Zenlavio.RechargeShop.Model;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.UI.Component;
using Zenlavio.Game;
using Zenlavio.EquipNew;
using Zenlavio.EquipNew.Model;
using Zenlavio.RechargeShop.Controller;
using Zenlavio.ResSystemTips;


namespace Zenlavio.Tips.View
{
    public class BuyGameResTipsView : MonoBehaviour
    {
        public const string PrefabPath = "ui/alert/buy_game_res_tips_view";
        //Title
        public UILabel labelTitle;
        //提示
        public UILabel labelTips;
        //Icon不用id存了   
        //描述
        public UILabel labelDescription;
        //按钮上的文字 购买
        public UILabel labelBuy;
        //按钮上的文字 使用
        public UILabel labelUse;
        //能买多少
        public UILabel labelCanBuy;
        //拥有多少
        public UILabel labelOwn;
        //展示根节点
        public GameObject core;

        /// <summary>
        /// The resource this popup shows, taken from the first entry of the shop good.
        /// </summary>
        GameResData _gameResData;

        public Transform spriteGameResIcon;
        /// <summary>
        /// 服务端数据
        /// </summary>
        RechargeShopGoodsInfo _goodsInfo;

        /// <summary>
        /// If no shop good matches data, or its first entry is null, the labels are left unfilled;
        /// a good that is found must hold at least one entry.
        /// </summary>
        public void SetInfo(string tips,GameResData data)
        {
            labelTips.text = tips;
            _goodsInfo = RechargeShopProxy.instance.GetShopgoldenDataByGameResData(data);
            if(_goodsInfo!=null)
            {
                _gameResData = _goodsInfo.goods[0];
                if(_gameResData!=null)
                {
                    UpdateInfo();
                }
            }
        }

        //更新显示
        void UpdateInfo()
        {
            // Also guards the event handlers, which can fire before SetInfo has found a resource.
            if (_gameResData != null)
            {
                object gameParseResData = GameResUtil.GetParseResData(_gameResData);
                // Owned count stays 0 for heroes and for any other type that is not an item or
                // equipment.
                uint isContainCount = 0;//拥有的数量
                if (gameParseResData is ItemData)
                {
                    ItemData itemData = gameParseResData as ItemData;
                    labelDescription.text = Language.GetLanguageById(itemData.desUiWordsId);
                    ItemInfo findItemInfo = ItemProxy.instance.GetItemInfo(itemData.itemId);
                    if (findItemInfo!=null)
                    {
                        isContainCount = findItemInfo.m_uiCount;
                    }
                }
                else if(gameParseResData is HeroData)
                {
                    HeroData heroData = gameParseResData as HeroData;
                    labelDescription.text = Language.GetLanguageById(heroData.heroDescWordsId);
                }
                else if(gameParseResData is EquipNewData)
                {
                    EquipNewData equipData = gameParseResData as EquipNewData;
                    labelDescription.text = Language.GetLanguageById(equipData.equipDes);

                    isContainCount = EquipNewProxy.instance.GetEquipCountByType(equipData.newEquipID);
                }
                else
                {
                    labelDescription.text = string.Empty;
                }

                GameResBigView gameResBigView = spriteGameResIcon.GetBaseResBigView(true);
                gameResBigView.GameResData = _gameResData;

                // Remaining purchases are the VIP-level limit minus purchases already made; with a
                // limit of 5 and 2 bought, the label shows 3.
                int hasBuyCount = (int)RechargeShopProxy.instance.GetRechargeShopGoodsInfo(_goodsInfo.shopId).already;//已购买的次数
                uint vipLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
                int currentMaxCount = _goodsInfo.GetTimesLimitByIndex(vipLevel);// 当前vip等级下可买的次数
                int canBuyCount = currentMaxCount - hasBuyCount;
                // The price shown is the current price for a quantity of 1, matching what ClickBuy
                // sends.
                uint buy = RechargeShopProxy.instance.GetCurrentPrice(_goodsInfo, 1);
                labelBuy.text = Language.GetLanguageById(10151014, buy);
                labelUse.text = Language.GetLanguageById(10151015);
                labelCanBuy.text = Language.GetLanguageById(10151016, canBuyCount);
                labelOwn.text = Language.GetLanguageById(10151017, isContainCount);
            }
        }
        // Use this for initialization
        void Start()
        {
            labelTitle.text = Language.GetLanguageById(10151018);

            ///播放打开动画
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);

            // Each of these events reruns UpdateInfo; OnDestroy must remove the same handlers so
            // the proxies do not keep calling a destroyed view.
            RechargeShopProxy.instance.updateRechargeShopGoodsInfoHandler += UpdateRechargeShopGoodsInfoHandler;
            ItemProxy.instance.Event_AddItemHandler += AddItemHandler;
            ItemProxy.instance.Event_RemoveItemHandler += RemoveItemHandler;
            EquipNewProxy.instance.addEquipHandle += AddEquipNewHandler;
            EquipNewProxy.instance.removeEquipHandler += RemoveEquipNewHandler;
        }

        void OnDestroy()
        {
            RechargeShopProxy.instance.updateRechargeShopGoodsInfoHandler -= UpdateRechargeShopGoodsInfoHandler;
            ItemProxy.instance.Event_AddItemHandler -= AddItemHandler;
            ItemProxy.instance.Event_RemoveItemHandler -= RemoveItemHandler;
            
            EquipNewProxy.instance.addEquipHandle -= AddEquipNewHandler;
            EquipNewProxy.instance.removeEquipHandler -= RemoveEquipNewHandler;
        }


        /// <summary>
        /// Not called directly in this class; its name is handed to PlayCloseViewAni in
        /// ClickCloseButton.
        /// </summary>
        void Close()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// 点击购买按钮
        /// </summary>
        public void ClickBuy()
        {
            uint alreadyBuy = _goodsInfo.already;
            uint vipLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            int currentMaxTimes = _goodsInfo.GetTimesLimitByIndex(vipLevel);
            // Recomputes the remaining count from _goodsInfo's own purchase total; anything below
            // 1 blocks the purchase.
            int canBuyCount = (int)(currentMaxTimes - alreadyBuy);
            if (canBuyCount < 1)
            {
                // When ShowVip reports true the player is sent to the recharge prompt, and
                // otherwise only an error message is shown.
                if (GameProxy.instance.ShowVip())
                {
                    RechargeTipsView buyTipsView = UIMgr.instance.Open<RechargeTipsView>("ui/alert/recharge_tips_view");
                    buyTipsView.content = Language.GetLanguageById(10610019);//你的VIP等级不足，无法继续购买。VIP等级越高，购买次数越多。快去充值提高VIP等级吧！
                }
                else
                {
                    Util.Alert.FlyWordErr(Language.GetLanguageById(10610025));//您的VIP等级已达到最高,无法继续购买了哦
                }
                return;
            }
            // The price's sub id is cast to a base-resource type to read how much of that currency
            // the player holds.
            var gameRes = GameProxy.instance.GetBaseRes((EBaseResType)_goodsInfo.basePrice.subId);
            uint buy = RechargeShopProxy.instance.GetCurrentPrice(_goodsInfo, 1);
            if (gameRes < buy)
            {
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 104, ResTipsType.Lack);
                return;
            }
            // The labels refresh only when the shop proxy raises its goods-update event, not here.
            RechargeShopController.instance.BuyRechargeShopGoods(_goodsInfo.shopId, 1);
        }

        /// <summary>
        /// 使用按钮
        /// </summary>
        public void ClickUse()
        {
            object gameParseResData = GameResUtil.GetParseResData(_gameResData);
            // Only item resources can be used from this popup, and they are used one at a time;
            // for other types the button does nothing.
            if (gameParseResData is ItemData)
            {
                ItemController.instance.SendMsg_C2S_CombineItem(_gameResData.subId, ItemController.ECombineType.Use, 1, 0);
            }
        }

        //关闭按钮
        public void ClickCloseButton()
        {
            // Plays the close animation on core and passes "Close" as the method name for this
            // object.
            UIUtil.PlayCloseViewAni(core, gameObject, "Close", UIUtil.EViewAniType.NormalView);
        }



        void UpdateRechargeShopGoodsInfoHandler(RechargeShopGoodsInfo rechargeShopGoodsInfo)
        {
            UpdateInfo();
        }


        void AddItemHandler(List<Protocol.ItemInfo> listItemInfo)
        {
            UpdateInfo();
        }

        void RemoveItemHandler(List<Protocol.ItemInfo> listItemInfo)
        {
            UpdateInfo();
        }


        void AddEquipNewHandler(EquipNewInfo equip)
        {
            UpdateInfo();
        }

        void RemoveEquipNewHandler(ulong equipId, EquipNewInfo equip)
        {
            UpdateInfo();
        }


    }
}
