/*
 * A single MonoBehaviour links the lobby shop protocol to the shop UI. It subscribes three lobby
 * reply handlers to the Facade observer hub in Start and removes them in OnDestroy. Shop-info
 * replies become ShopInfo objects that InitShops stores in ShopProxy, and the current selection is
 * then re-pointed at the stored objects. Buy and refresh requests check local resources before
 * sending, and their replies update goods counts or refresh counters. Views hear of changes only
 * through the public delegate fields, each invoked only when non-null. Callers pick a shop with
 * LoadShops and then SetCurrentShopByIndex before reading CurrentShop or CurrentGoodsList or
 * asking for a refresh.
 */
using System.Collections.Generic;
using System;
using Zenlavio.Crusade.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Home.Model;
using Zenlavio.Platform.Sdk;
using Zenlavio.Protocol;
using Zenlavio.Refresh.Model;
using Zenlavio.Shop.Model;
using ShopInfo = Zenlavio.Shop.Model.ShopInfo;
using UnityEngine;
using GameBase;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Arena.Model;
using Zenlavio.Shop.View;
using Observers;
using Observers.Interfaces;
using GameBase.Language;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Item.Model.ItemInfo;
using Zenlavio.ResSystemTips;
using Zenlavio.Util;
using Zenlavio.Home.Controller;
using Zenlavio.NewHand.Controller;
using GameBase.Protocol;
using Zenlavio.Mgr;

namespace Zenlavio.Shop.Controller
{
    public class ShopController : MonoBehaviour
    {
        /// <summary>
        /// Signature of the callback raised after a successful purchase, carrying the updated goods
        /// entry and the rewards converted from the server reply.
        /// </summary>
        public delegate void RefreshPurchaseGoodsHandler(GoodsInfo goodsInfo, List<GameResData> awardList);
        public RefreshPurchaseGoodsHandler refreshPurchaseGoodsHandler;
        /// <summary>
        /// Raised at the end of InitShops, after ShopProxy holds the new shops and has rebuilt its
        /// groups.
        /// </summary>
        public Zenlavio.Game.DelegatesDefine.VOID_VOID_delegate initedShopHandler;
        /// <summary>
        /// Raised by RefreshShop, which runs on the daily refresh and after a successful refresh
        /// reply.
        /// </summary>
        public Zenlavio.Game.DelegatesDefine.VOID_VOID_delegate refreshShopHandler;
        /// <summary>
        /// Raised by EnableOperation with the flag passed through unchanged.
        /// </summary>
        public Zenlavio.Game.DelegatesDefine.VOID_BOOL_delegate enableOperationHandler;

        public Zenlavio.Game.DelegatesDefine.VOID_UINT_delegate refreshShopReminder;
        public Zenlavio.Game.DelegatesDefine.VOID_UINT_BOOL_delegate refreshShopsInFuncReminder;

        public Zenlavio.Game.DelegatesDefine.VOID_VOID_delegate refreshMainShopReminder;

        /// <summary>
        /// Assigned in Awake; a second instance throws instead of replacing it.
        /// </summary>
        public static ShopController instance;

        /// <summary>
        /// Null until SetCurrentShopByIndex runs; SendRefreshGoodsListRequest does nothing while it
        /// is null.
        /// </summary>
        private ShopInfo _currentShop;
        /// <summary>
        /// After SetCurrentShopByIndex this is the shop's own goodsList object, so sorting or
        /// editing it changes that shop's list.
        /// </summary>
        private List<GoodsInfo> _currentGoodsList = new List<GoodsInfo>();
        private List<ShopInfo> _currentShopList = new List<ShopInfo>();

        private void Awake()
        {
            // Throwing here keeps a second controller from taking over the static instance and
            // registering duplicate protocol handlers.
            if (null != instance)
                throw new Exception("ShopController must be singleton.");

            instance = this;
        }
        
        void Start()
        {
            RegisterProtocol();
        }

        void OnDestroy()
        {
            UnregisterProtocol();
        }

        #region 协议注册
        private void RegisterProtocol()
        {
            // The same method delegates are passed to RemoveObserver in UnregisterProtocol, so the
            // removal matches these registrations.
            Facade.Instance.RegisterObserver(200206.ToString(),
                LOBBY2CLIENT_GETSHOPINFO_RET_Handler);
            Facade.Instance.RegisterObserver(200207.ToString(),
                LOBBY2CLIENT_BUYGOODS_RET_Handler);
            Facade.Instance.RegisterObserver(200208.ToString(),
                LOBBY2CLIENT_REFRESHSHOP_RET_Handler);
        }

        private void UnregisterProtocol()
        {
            // Skips removal when no Facade instance exists.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(200206.ToString(),
                    LOBBY2CLIENT_GETSHOPINFO_RET_Handler);
                Facade.Instance.RemoveObserver(200207.ToString(),
                    LOBBY2CLIENT_BUYGOODS_RET_Handler);
                Facade.Instance.RemoveObserver(200208.ToString(),
                    LOBBY2CLIENT_REFRESHSHOP_RET_Handler);
                
            }
        }

        #endregion    

        #region 系统接口

        public List<GoodsInfo> CurrentGoodsList
        {
            get { return _currentGoodsList; }
        }

        public List<ShopInfo> CurrentShopList
        {
            get { return _currentShopList; }
        }

        public ShopInfo CurrentShop
        {
            get { return _currentShop; }
        }

        /// <summary>
        /// 新加的商铺暂时只有商铺数据，没有商品数据
        /// </summary>
        /// <param name="type"></param>
        public void LoadShops(FunctionType type)
        {
            // Only the list reference is replaced; the current shop and goods list keep their old
            // values until SetCurrentShopByIndex is called.
            _currentShopList = ShopProxy.instance.GetShopInfosByFunc(type);
        }

        /// <summary>
        /// 设置当前商铺，并设置当前商品
        /// </summary>
        public void SetCurrentShopByIndex(int index)
        {
            // The index must be within _currentShopList, otherwise the indexer throws
            // ArgumentOutOfRangeException.
            _currentShop = _currentShopList[index];
            _currentGoodsList = _currentShop.goodsList;
        }

        public static void OpenShopView(FunctionType funcType)
        {
            if (CanOpenShopView(funcType))
            {
                // If the home camera exists, is active and MoveToNpc accepts the move, the view is
                // not opened here: the OPEN_VIEW_START_MOVE notification carries the prefab path
                // instead; in every other case the view opens at once.
                if (HomeCameraController.instance != null && 
                    HomeCameraController.instance.gameObject.activeInHierarchy && 
                    HomeCameraController.instance.MoveToNpc(1u, funcType))
                {
                    Facade.Instance.SendNotification("OPEN_VIEW_START_MOVE", ShopView.PrefabPath);
                }
                else
                {
                    OpenShopViewDirect(funcType);
                }
            }
        }
        
        /// <summary>
        /// Entry point for generic callbacks: the first element must be a FunctionType or the cast
        /// throws, and a null or empty array falls back to GeneralShop.
        /// </summary>
        public static void OpenShopViewDirect(params object[] values)
        {
            if (values!=null && values.Length>0)
            {
                OpenShopViewDirect((FunctionType)values[0]);
            }
            else
            {
                OpenShopViewDirect(FunctionType.GeneralShop);
            }
        }
        
        public static void OpenShopViewDirect(FunctionType funcType)
        {
            // The check is repeated because this public overload can be called without going
            // through OpenShopView.
            if (CanOpenShopView(funcType))
            {
                ShopView shopView = UIMgr.instance.Open<ShopView>(ShopView.PrefabPath);
                shopView.SetData(funcType);
            }
        }

        private static bool CanOpenShopView(FunctionType funcType)
        {
            // The view opens only when GameProxy reports the function as open.
            return GameProxy.instance.FunctionIsOpen(funcType);
        }

        /// <summary>
        /// 排序商品 由于有限购的商品是在最后一天显示 所以其优先度为  有剩余次数>0剩余次数>=0次
        /// 如果两个有限购的商品都没有剩余次数了占坑 保证其优先级相同
        /// </summary>
        private static int CustomSortByCanBuyCount(GoodsInfo a, GoodsInfo b)
        {
            // Returns 1 (a after b) only when a has no purchases left and b has some; every other
            // pair, including the reverse case, reports 0.
            if (a.remainCanBuyNum == 0 && b.remainCanBuyNum>0)
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        public static int CustomSortForGoodsList(GoodView a, GoodView b)
        {
            // Delegates to the Transform overload, which reads the GoodView component again from
            // each transform.
            return CustomSortForGoodsList(a.transform, b.transform);
        }

        /// <summary>
        /// 商品列表排序
        /// 1.有限购的商品，如果没有剩余购买次数，则放在后面。
        /// 2.排除掉有剩余购买次数的商品后，则需要判定是否为上架，如果为下架则放在后面，如果为上架则放在前面。
        /// 3.如果判定1，2都不存在时则按照shopConfig.lua内商品的顺序(即index)排序
        /// </summary>
        public static int CustomSortForGoodsList(Transform a, Transform b)
        {
            GoodsInfo aGoodInfo = a.GetComponent<GoodView>()._goodInfo;
            GoodsInfo bGoodInfo = b.GetComponent<GoodView>()._goodInfo;
            
            // Entries whose view has no goods data compare equal to everything.
            if(aGoodInfo==null || bGoodInfo==null)
            {
                return 0;
            }

            //新手引导指定的商品排在最前
            if (NewHandController.instance.SpeicificItemID > 0)
            {
                if (bGoodInfo.resDatas[0].subId == NewHandController.instance.SpeicificItemID)
                {
                    return 1;
                }
                else if (aGoodInfo.resDatas[0].subId == NewHandController.instance.SpeicificItemID)
                {
                    return -1;
                }
            }

            // Sold-out or already-sold goods sink; when both are sold out, they keep the
            // configured index order.
            bool aSoldOut = aGoodInfo.remainCanBuyNum == 0 || (aGoodInfo.sale == true);
            bool bSoldOut = bGoodInfo.remainCanBuyNum == 0 || (bGoodInfo.sale == true);
            if (aSoldOut && !bSoldOut)
            {
                return 1;
            }
            else if (bSoldOut && !aSoldOut)
            {
                return -1;
            }
            else
            {
                // Ties fall back to the configured index, cast to int so the difference can be
                // negative: indexes 3 and 7 give -4, so index 3 comes first.
                return (int)aGoodInfo.goodIndex - (int)bGoodInfo.goodIndex;
            }
        }
        #endregion

        #region Lobby消息函数

        /// <summary>
        /// 其他商店商品信息刷新完成之后重刷
        /// </summary>
        /// <param name="shopInfoList"></param>
        public void InitShops(List<ShopInfo> shopInfoList)
        {
            ShopInfo info;
            // Each incoming shop replaces any stored shop with the same shopID, so a partial list
            // updates only those shops and leaves the rest of ShopProxy untouched.
            for (int i = 0, max = shopInfoList.Count; i < max; i++)
            {
                info = shopInfoList[i];
                if (ShopProxy.instance.GetShop(info.data.shopID) != null)
                {
                    ShopProxy.instance.RemoveShop(info.data.shopID);
                }

                ShopProxy.instance.AddShop(info);
            }
            if (_currentShop != null)
            {
                // The current shop is looked up again by shopID, as the loop above keys it, so
                // the current selection points at the newly stored object and not the stale one.
                _currentShop = ShopProxy.instance.GetShop(_currentShop.data.shopID);
                _currentGoodsList = _currentShop.goodsList;
            }
            // Groups are rebuilt only after every shop is stored, and only then are views told
            // through initedShopHandler.
            ShopProxy.instance.InitShopGroups();
            if (initedShopHandler != null)
            {
                initedShopHandler();
            }
        }
        
        internal void DailyRefresh()
        {
            // The daily refresh only notifies views; it sends no request to the server.
            RefreshShop();
        }

        public void RefreshShop()
        {
            if (refreshShopHandler != null)
            {
                refreshShopHandler();
            }
        }

        internal void EnableOperation(bool enable)
        {
            if (enableOperationHandler != null)
            {
                enableOperationHandler(enable);
            }
        }

        /// <summary>
        /// Returns the coin cost of the next refresh. Several shop types share one refresh counter
        /// and cost table: both arena shops use SportsShop, all four crusade shops use CrusadeShop,
        /// and both guild shops use GuildShop.
        /// </summary>
        private uint Confirm(uint shopType)
        {
            RefreshData refreshData = null;
            uint refreshTimes = 0;
            switch ((EShopType) shopType)
            {
                case EShopType.GeneralShop:
                    refreshData = RefreshData.GetRefreshData((uint)ERefershType.GeneralShop);
                    refreshTimes = GameProxy.instance.GetRefreshCount(ERefershType.GeneralShop);
                    break;
                case EShopType.RebelArmyShop:
                    refreshData = RefreshData.GetRefreshData((uint)ERefershType.BattleAchievementsShop);
                    refreshTimes = GameProxy.instance.GetRefreshCount(ERefershType.BattleAchievementsShop);
                    break;
                case EShopType.BlackShop:
                    refreshData = RefreshData.GetRefreshData((uint)ERefershType.BlackShop);
                    refreshTimes = GameProxy.instance.GetRefreshCount(ERefershType.BlackShop);
                    break;
                case EShopType.ArenaShop:
                case EShopType.ArenaRankingShop:
                    refreshData = RefreshData.GetRefreshData((uint)ERefershType.SportsShop);
                    refreshTimes = GameProxy.instance.GetRefreshCount(ERefershType.SportsShop);
                    break;
				case EShopType.CrusadeShop:
                case EShopType.CrusadeSubShop:
                case EShopType.CrusadeSubShop2:
                case EShopType.CrusadeSubShop3:
                    refreshData = RefreshData.GetRefreshData((uint)ERefershType.CrusadeShop);
                    refreshTimes = GameProxy.instance.GetRefreshCount(ERefershType.CrusadeShop);
                    break;
                case EShopType.GuildShop:
                case EShopType.GuildSubShop:
                    refreshData = RefreshData.GetRefreshData((uint)ERefershType.GuildShop);
                    refreshTimes = GameProxy.instance.GetRefreshCount(ERefershType.GuildShop);
                    break;
                case EShopType.InterplanetaryShop:
                    refreshData = RefreshData.GetRefreshData((uint)ERefershType.InterplanetaryShop);
                    refreshTimes = GameProxy.instance.GetRefreshCount(ERefershType.InterplanetaryShop);
                    break;
                case EShopType.SpanServerShop:
                    refreshData = RefreshData.GetRefreshData((uint)ERefershType.SpanServerShop);
                    refreshTimes = GameProxy.instance.GetRefreshCount(ERefershType.SpanServerShop);
                    break;
                case EShopType.SearchDragonShop:
                    refreshData = RefreshData.GetRefreshData((uint)ERefershType.SearchDragonShop);
                    refreshTimes = GameProxy.instance.GetRefreshCount(ERefershType.SearchDragonShop);
                    break;
                case EShopType.UnchartedShop:
                    refreshData = RefreshData.GetRefreshData((uint)ERefershType.UnchartedShop);
                    refreshTimes = GameProxy.instance.GetRefreshCount(ERefershType.UnchartedShop);
                    break;
            }
            // The number of refreshes already made picks the cost entry, so each refresh can move
            // to a different price.
            return refreshData.GetrefreshValueArrByIndex(refreshTimes);
        }

        /// <summary>
        /// 剩余刷新次数不足时提示
        /// </summary>
        /// <param name="count"></param>
        public bool CanRefresh(uint count)
        {
            // count is unsigned, so this is the zero case; false is returned whether or not
            // ShowVip lets the resource tip appear.
            if (count <= 0)
            {
                if (GameProxy.instance.ShowVip())
                {
                    ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 110);
                }
                return false;
            }
            return true;
        }

        #endregion


        #region 协议处理

        /// <summary>
        /// 商店信息返回
        /// </summary>
        private bool LOBBY2CLIENT_GETSHOPINFO_RET_Handler(INotification note)
        {
            // The body is cast with as, which relies on the observer id only ever carrying this
            // reply type.
            LOBBY2CLIENT_GetShopInfo_Ret retObj = note.Body as LOBBY2CLIENT_GetShopInfo_Ret;

            List<ShopInfo> curShopList = new List<ShopInfo>();
            for (int i = 0, max = retObj.shopList.Count; i < max; i++)
            {
                ClientShopInfo shopInfo = retObj.shopList[i];

                ShopInfo info = new ShopInfo(shopInfo.shopType);
                // Shop types with no local config data are logged and skipped, so they never reach
                // ShopProxy.
                if (info.data == null)
                {
                    GameBase.MDebug.LogError("ShopID:" + shopInfo.shopType + "Error");
                    continue;
                }
                info.SetData(shopInfo);

                // Goods are pre-sorted before storage so that used-up entries move back; views can
                // sort again with CustomSortForGoodsList.
                info.goodsList.Sort(CustomSortByCanBuyCount);
                curShopList.Add(info);
            }
            InitShops(curShopList);
            return true;
        }

        public void SendBuyGoodRequest(GoodsInfo goodsInfo, uint buyNum = 1)
        {
            // Only the first price entry is checked: its subId is read as a base resource type,
            // and its count times buyNum is the total needed. With a price of 50 and buyNum 3, 150
            // is needed; holding 120 shows a resource tip and sends nothing.
            uint resDataCount = GameProxy.instance.GetBaseRes((EBaseResType)goodsInfo.priceTypes[0].subId);
            uint needCount = goodsInfo.priceTypes[0].count * buyNum;
            //数量不足
            if (needCount > resDataCount)
            {
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, goodsInfo.priceTypes[0].subId);
                return;
            }

            // The server identifies the goods by shop type and goodIndex, which is the goods'
            // position as set when GoodsInfo was built.
            CLIENT2LOBBY_BuyGoods_Req buyGoodReq = new CLIENT2LOBBY_BuyGoods_Req();
            buyGoodReq.shopType = goodsInfo.shopType;
            buyGoodReq.goodsIndx = goodsInfo.goodIndex;
            buyGoodReq.num = buyNum;
            ProtocolProxy.Instance.SendProtocol(buyGoodReq);
        }

        /// <summary>
        /// 购买商品返回
        /// </summary>
        private bool LOBBY2CLIENT_BUYGOODS_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_BuyGoods_Ret retObj = note.Body as LOBBY2CLIENT_BuyGoods_Ret;

            // Only ret 0 is success; any other value is shown as an error text looked up in the
            // language table.
            if (retObj.ret == 0)
            {
                // Local counts are updated and views told before the sound plays and the purchase
                // is reported.
                TellGoodsSellOut(retObj.shopType, retObj.goodsIndx, retObj.source, retObj.num, retObj.globalNum);
                SoundMgr.PlayEff(gameObject, GameData.GetGameData().soundUIsoldout);
                Shop.Model.GoodsInfo goodsInfo = Shop.Model.ShopProxy.instance.GetGoodsInfoByShopIdAndGoodsIndex(retObj.shopType, retObj.goodsIndx);
                int eventType = -1;
                // The first price entry's resource decides the event type: diamonds report 1, the
                // listed other currencies report 0, and any other currency sends no report.
                switch ((EBaseResType)goodsInfo.priceTypes[0].subId)
                {
                    case EBaseResType.Diamond:
                        eventType = 1;
                        break;
                    case EBaseResType.Gold:
                    case EBaseResType.CoinJingJi:
                    case EBaseResType.CoinYuanZheng:
                    case EBaseResType.HeroSoul:
                    case EBaseResType.Exploits:
                    case EBaseResType.CoinGuild:
                        eventType = 0;
                        break;
                }
                if (eventType != -1)
                {
                    SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent",
                        string.Format("EventId=EVENT_NAME_PURCHASE_ITEM|Type={0}|Amount={1}|ItemId={2}",
                        eventType, goodsInfo.priceTypes[0].count, goodsInfo.resDatas[0].subId));
                }
            }
            else
            {
                Alert.FlyWordErr(Language.GetLanguageById(retObj.ret));
                GameBase.MDebug.Log("购买失败");
            }
            return true;
        }

        /// <summary>
        /// 清除某个商品的数据
        /// </summary>
        private void TellGoodsSellOut(uint shopType, uint goodsIndex, List<ClientSource> goodsList, uint buyNum, uint globalNum)
        {
            // An unknown shop and index pair is only logged; no counts change and no view is told.
            GoodsInfo currentGoods = ShopProxy.instance.GetGoodsInfoByShopIdAndGoodsIndex(shopType, goodsIndex);
            if (currentGoods != null)
            {
                #region 购买商品后显示文字
                List<GameResData> awardList = new List<GameResData>();
                for (var i = 0; i < goodsList.Count; i++)
                {
                    awardList.Add(GameResUtil.ConvertGameResDataFromClientSource(goodsList[i]));
                }
                // Remaining purchases drop by buyNum, and the global count is set from the reply.
                currentGoods.ReduceRemainNum(buyNum);
                currentGoods.ReduceGlobalNum(globalNum);

                // sale follows the remaining count so the sort treats used-up goods as sold out;
                // NO_LIMIT goods stay at uint.MaxValue and keep sale false.
                if (currentGoods.remainCanBuyNum <= 0)
                {
                    currentGoods.sale = true;
                }
                else
                {
                    currentGoods.sale = false;
                }

				if (refreshPurchaseGoodsHandler != null)
                {
                    refreshPurchaseGoodsHandler(currentGoods, awardList);
                }
                // Reminder state is recalculated for the function that owns this shop type.
                FunctionType type = ShopProxy.GetFuncTypeByShopType(shopType);
                RefreshShopGoodsRestrict(type);
                #endregion
            }
            else
            {
                MDebug.Log("错误消息");
            }
        }

        /// <summary>
        /// 刷新商店限次数指定商品标识
        /// 使其对应未计次数的商品重置数据
        /// </summary>
        public void RefreshShopGoodsRestrict(FunctionType type)
        {
            ShopProxy.instance.RefreshShopReminderStat(type);
        }

        public void SendRefreshGoodsListRequest()
        {
            if (_currentShop == null)
            {
                return;
            }

            bool haveEnoughItem = false;
            ShopData curShopData = null;

            // Free refreshes left are enough on their own; otherwise either a refresh item from
            // the shop config or enough of the shop's money is needed.
            if (CanRefresh(ShopProxy.instance.GetLeftRefreshCount()))
            {
                haveEnoughItem = true;
            }
            else
            {
                curShopData = ShopData.GetShopData(_currentShop.data.shopID);
                uint hasCoinCount = GameProxy.instance.PlayerInfo.GetBaseRes(curShopData.moneyType);

                GameResData curItemUsedToRefresh = null;
                // Only the first refresh-cost entry is considered, and holding at least one of
                // that item is enough.
                if (curShopData.refreshCost != null)
                {
                    curItemUsedToRefresh = curShopData.refreshCost[0];
                }
                if (curItemUsedToRefresh != null)
                {
                    ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(curItemUsedToRefresh.subId);
                    if (itemInfo != null)
                    {
                        haveEnoughItem = itemInfo.m_uiCount > 0;
                    }
                }

                // The money check is ORed in, so having the item or having enough coins allows the
                // refresh; the cost comes from Confirm with the shop's shopType, while the request
                // below carries shopID.
                haveEnoughItem |= (hasCoinCount >= Confirm(_currentShop.data.shopType));
            }

            if (haveEnoughItem)
            {
                CLIENT2LOBBY_RefreshShop_Req req = new CLIENT2LOBBY_RefreshShop_Req();
                req.shopType = _currentShop.data.shopID;
                ProtocolProxy.Instance.SendProtocol(req);
            }
            else
            {
                // This branch is reached only when free refreshes were used up, which is the only
                // path that loads curShopData.
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, (uint)curShopData.moneyType);
            }
        }

        /// <summary>
        /// 商品信息返回
        /// </summary>
        private bool LOBBY2CLIENT_REFRESHSHOP_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_RefreshShop_Ret retObj = note.Body as LOBBY2CLIENT_RefreshShop_Ret;
            if (retObj.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(retObj.ret));
                return true;
            }
            // The reply's shopType is incremented by one before being cast to EShopType to find
            // the refresh counter; the server's refresh count replaces the local one, and then
            // views refresh.
            ERefershType refreshType = ShopProxy.instance.GetRefreshType((EShopType)(retObj.shopType + 1));
            GameProxy.instance.SetRefreshCount(refreshType, retObj.refreshTimes);
            RefreshShop();
            return true;
        }
        #endregion
    }
}
