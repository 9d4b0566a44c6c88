/*
 * Keeps the client-side state of the recharge shop as a scene singleton. It holds one dictionary
 * of shop records and one of goods entries, and outside callers fill both while the shop views
 * read them. Purchase counts arrive through AddRechargeShopGoodsInfos and
 * UpdateRechargeShopGoodsInfo, and platform-filtered configuration arrives through
 * SetRechargeConf; both go into the same goods dictionary, so later calls update objects created
 * earlier. After configuration, update or removal, SetRechargeActivity recomputes a cached flag
 * saying whether any activity offer can still be bought, and raises changeRechargeActicity when
 * the flag flips. Prices are computed on demand as a base price plus per-purchase surcharges from
 * RefreshData, and GetMaxCount uses those prices to size a bulk purchase.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.ChargeShop.Model;
using Zenlavio.Protocol;
using Zenlavio.GetAward.Controller;
using Zenlavio.Util;
using Zenlavio.Refresh.Model;

namespace  Zenlavio.RechargeShop.Model
{
    public class RechargeShopProxy : MonoBehaviour
    {
        #region 单例 和变量
        /// <summary>
        /// Set in Awake; other classes reach the proxy through it, and so do some of its own
        /// methods.
        /// </summary>
        public static RechargeShopProxy instance;
        /// <summary>
        /// Shop records keyed by shopId; AddRechargeShopInfo replaces an existing record that has
        /// the same id.
        /// </summary>
        private Dictionary<uint, ReChargeShopInfo> rechargeShopInfoDic;
        /// <summary>
        /// Goods entries for every shop type. The Add and Update paths key them by shopId, and
        /// SetRechargeConf keys them by the configuration's goodsid, so the two ids must agree for
        /// server counts and configuration to land on one object.
        /// </summary>
        private Dictionary<uint, RechargeShopGoodsInfo> rechargeShopGoodsInfoDic;
        #endregion

        #region 事件
        /// <summary>
        /// Raised by AddRechargeShopInfo when the shop id is already known; addRechargeShopHandler
        /// is raised instead when the id is new.
        /// </summary>
        public UpdateRechargeShopHandler updateRechargeShopHandler;
        public AddRechargeShopHandler addRechargeShopHandler;
        public UpdateRechargeShopGoodsInfoHandler updateRechargeShopGoodsInfoHandler;
        public RemoveRechargeShopGoodsInfoHandler removeRechargeShopGoodsInfoHandler;
        public ChangeRechargeActicity changeRechargeActicity;
        public RefreshDelegate refreshRechargeGoodsHandler;
        public Action DailyRefreshHandler;
        #endregion
            void Awake()
            {
                // A second instance throws instead of replacing the first, so instance keeps
                // pointing at the proxy that owns the data.
                if (instance != null) { throw new Exception("RechargeShopProxy must be singleton"); }
                instance = this;
            }
            void Start()
            {
                // The dictionaries exist only from Start on; a call that arrives before Start runs
                // meets null dictionaries and throws.
                rechargeShopInfoDic = new Dictionary<uint, ReChargeShopInfo>();
                rechargeShopGoodsInfoDic = new Dictionary<uint, RechargeShopGoodsInfo>();
            }
        #region 商店信息接口
            /// <summary>
            /// 新增商品信息
            /// </summary>
            /// <param name="rechargeShopInfo"></param>
            public void AddRechargeShopInfo(ReChargeShopInfo rechargeShopInfo, List<ClientSource> goodsList)
            {
                // The old record is removed before the new one is added because Dictionary.Add
                // throws on a duplicate key. The update handler runs in between, so a lookup made
                // from inside that handler does not find the shop id yet.
                if (rechargeShopInfoDic.ContainsKey(rechargeShopInfo.shopId))
                {
                    rechargeShopInfoDic.Remove(rechargeShopInfo.shopId);
                    if (updateRechargeShopHandler != null)
                        updateRechargeShopHandler(rechargeShopInfo);
                }
                else
                {
                    if(addRechargeShopHandler!=null)
                        addRechargeShopHandler(rechargeShopInfo);
                }
                rechargeShopInfoDic.Add(rechargeShopInfo.shopId, rechargeShopInfo);

                // The parsed goods go to GetAwardController only when there is at least one; an
                // empty list leaves the award display untouched.
                List<Game.Model.GameResData> list = Game.GameResUtil.ParseGameResDataList(goodsList);
                if (list.Count > 0)
                {
                    GetAwardController.instance.SetAwardList(list);
                }
            }

            /// <summary>
            /// The argument is matched against the shopId keys under which AddRechargeShopInfo
            /// stored the records; an unknown id gives null.
            /// </summary>
            public ReChargeShopInfo GetRechargeShopInfo(uint goodsId)
            {
                if (rechargeShopInfoDic.ContainsKey(goodsId))
                {
                    return rechargeShopInfoDic[goodsId];
                }
                return null;
            }
        #endregion

        #region 商店商品接口
            /// <summary>
            /// 初始化信息包括活动的更新
            /// </summary>
            /// <param name="ccss"></param>
            public void AddRechargeShopGoodsInfos(List<ClientChargeShop> ccss, bool isInit)
            {
                RechargeShopGoodsInfo goodsInfo = null;
                for (int i = 0; i < ccss.Count; i++)
                {
                    ClientChargeShop shop = ccss[i];
                    // The stored entry for the shop id is reused when one exists. Configuration
                    // already applied by SetRechargeConf therefore stays on the object, and only
                    // already and price are overwritten.
                    goodsInfo = GetRechargeShopGoodsInfo(shop.shopId);
                    if (goodsInfo == null)
                        goodsInfo = new RechargeShopGoodsInfo();
                    goodsInfo.shopId = shop.shopId;
                    goodsInfo.already = shop.already;
                    goodsInfo.price = shop.price;

                    // The update handler fires for every element, new or existing.
                    // SetRechargeActivity is not called here, so the cached activity flag keeps
                    // its previous value.
                    AddRechargeShopGoodsInfo(goodsInfo,isInit);
                    if (updateRechargeShopGoodsInfoHandler != null)
                        updateRechargeShopGoodsInfoHandler(goodsInfo);
                }
            }

            /// <summary>
            /// 设置充值信息
            /// </summary>
            /// <param name="list"></param>
            internal void SetRechargeConf(List<ClientChargeShopConf> list)
            {
                ClientChargeShopConf clientChargeShopConf;
                RechargeShopGoodsInfo rechargeShopGoodsInfo;
                for (int i = 0, count = list.Count; i < count; i++)
                {
                    // A platformtype of 0 applies to every platform. Any other value applies only
                    // when it equals the configured paysign, and rows that match neither are
                    // skipped.
                    if (list[i].platformtype == 0 || list[i].platformtype == (uint)GameProxy.instance.baseConfigVO.paysign)
                    {
                        clientChargeShopConf = list[i];

                        // An existing entry, for example one created from server counts, is
                        // updated in place rather than replaced, so anyone holding that object
                        // sees the new configuration.
                        if (rechargeShopGoodsInfoDic.ContainsKey(clientChargeShopConf.goodsid))
                        {
                            rechargeShopGoodsInfo = rechargeShopGoodsInfoDic[clientChargeShopConf.goodsid];
                        }
                        else
                        {
                            rechargeShopGoodsInfo = new RechargeShopGoodsInfo();
                            rechargeShopGoodsInfoDic.Add(clientChargeShopConf.goodsid, rechargeShopGoodsInfo);
                        }
                        rechargeShopGoodsInfo.SetServerConf(clientChargeShopConf);
                    }
                }
                // Configuration can change time windows, status and limits, so the activity flag
                // is recomputed once after the whole list has been applied.
                SetRechargeActivity();
            }

            /// <summary>
            /// Cached result of SetRechargeActivity, read through CanOpenRechargeActivity. It
            /// changes only when SetRechargeActivity runs, not as server time passes.
            /// </summary>
            bool _canOpenRechargeActivity = false;

            void SetRechargeActivity()
            {
                // The flag is reset and rebuilt from scratch; the old value is kept only to decide
                // whether to raise changeRechargeActicity.
                bool oldCanOpenRachargeActivity = _canOpenRechargeActivity;
                _canOpenRechargeActivity = false;

                RechargeShopGoodsInfo charInfo;
                List<RechargeShopGoodsInfo> list = new List<RechargeShopGoodsInfo>(rechargeShopGoodsInfoDic.Values);
                for (int i = 0, count = list.Count; i < count; i++)
                {
                    charInfo = list[i];
                    long current = GameProxy.instance.ServerTimeTicksSEC;
                    // The time window includes startTime and excludes endTime.
                    if (current >= charInfo.startTime && current < charInfo.endTime)
                    {
                        if (charInfo.status == 1 && charInfo.shopType == RechargeShopType.Activity && charInfo.platformtype == GameProxy.instance.baseConfigVO.paysign)
                        {
                            // An entry opens the activity when it has status 1, is an Activity
                            // offer for this paysign, and still has purchases left under the
                            // VIP-level limit. Example: limit 3 with already 2 gives leftCount 1
                            // and opens it, while already 3 gives 0 and does not.
                            int already = (int)(charInfo.already);
                            uint vipLv = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
                            int limit = charInfo.GetTimesLimitByIndex(vipLv);

                            int leftCount = limit - already;
                            if (leftCount > 0)
                                _canOpenRechargeActivity = true;
                        }
                    }
                }

                // The listener is told only on a change, so repeated recomputations that reach the
                // same result raise nothing.
                if (oldCanOpenRachargeActivity != _canOpenRechargeActivity)
                    if (changeRechargeActicity != null)
                    {
                        oldCanOpenRachargeActivity = _canOpenRechargeActivity;
                        changeRechargeActicity();
                    }
            }

            /// <summary>
            /// 新增商品信息
            /// </summary>
            /// <param name="rechargeShopGoodsInfo"></param>
            public void AddRechargeShopGoodsInfo(RechargeShopGoodsInfo rechargeShopGoodsInfo, bool isInit)
            {
                // With isInit false, an existing entry is replaced by the passed object. With
                // isInit true, an existing entry is kept and the passed object is not stored. A
                // missing id is added in both cases.
                if (!isInit && rechargeShopGoodsInfoDic.ContainsKey(rechargeShopGoodsInfo.shopId)) { rechargeShopGoodsInfoDic[rechargeShopGoodsInfo.shopId] = rechargeShopGoodsInfo; }

                if (!rechargeShopGoodsInfoDic.ContainsKey(rechargeShopGoodsInfo.shopId))
                    rechargeShopGoodsInfoDic.Add(rechargeShopGoodsInfo.shopId, rechargeShopGoodsInfo);
            }

            /// <summary>
            /// 活动或者限时商城的更新
            /// </summary>
            /// <param name="ccss"></param>
            public void UpdateRechargeShopGoodsInfo(List<ClientChargeShop> ccss)
            {
                RechargeShopGoodsInfo goodsInfo = null;
                for (int i = 0; i < ccss.Count; i++)
                {
                    ClientChargeShop shop = ccss[i];
                    // Ids that are not already in the dictionary are ignored, and their values are
                    // not stored.
                    if (rechargeShopGoodsInfoDic.ContainsKey(shop.shopId))
                    {
                        rechargeShopGoodsInfoDic[shop.shopId].already = shop.already;
                        rechargeShopGoodsInfoDic[shop.shopId].price = shop.price;
                        goodsInfo = rechargeShopGoodsInfoDic[shop.shopId];
                        goodsInfo.shopId = shop.shopId;
                        goodsInfo.already = shop.already;
                        goodsInfo.price = shop.price;
                    }
                    // The flag is recomputed and the handler raised once per list element,
                    // including ignored ids. The handler then receives the last matched entry, or
                    // null if none has matched yet, so listeners must accept null.
                    SetRechargeActivity();
                    if (updateRechargeShopGoodsInfoHandler != null)
                        updateRechargeShopGoodsInfoHandler(goodsInfo);
                }
            }

            /// <summary>
            /// Builds a new list on each call with the entries of one shop type, in dictionary
            /// enumeration order; it is empty when nothing matches.
            /// </summary>
            public List<RechargeShopGoodsInfo> GetGoodsInfos(RechargeShopType rechargeShopType)
            {
                List<RechargeShopGoodsInfo> list = new List<RechargeShopGoodsInfo>(rechargeShopGoodsInfoDic.Values);
                List<RechargeShopGoodsInfo> retList = new List<RechargeShopGoodsInfo>();
                for (int i = 0, count = list.Count; i < count; i++)
                {
                    if (list[i].shopType == rechargeShopType)
                    {
                        retList.Add(list[i]);
                    }
                }
                return retList;
            }

            public RechargeShopGoodsInfo GetRechargeShopGoodsInfo(uint shopId)
            {
                if (rechargeShopGoodsInfoDic.ContainsKey(shopId))
                {
                    return rechargeShopGoodsInfoDic[shopId];
                }
                return null;
            }

            /// <summary>
            /// Returns the first entry whose first goods item has the same resource type and subId
            /// and whose platform matches paysign. Later goods items are not compared, and when
            /// several entries match, the one returned depends on dictionary enumeration order.
            /// </summary>
            public RechargeShopGoodsInfo GetCardByGameResData(GameResData gameResData)
            {
                foreach (RechargeShopGoodsInfo item in rechargeShopGoodsInfoDic.Values)
                {
                    if (item.goods != null && item.goods != null && item.goods[0].eGameResType == gameResData.eGameResType && item.goods[0].subId == gameResData.subId && item.platformtype == GameProxy.instance.baseConfigVO.paysign)
                    {
                        return item;
                    }
                }
                return null;
            }

            /// <summary>
            /// Uses the same match as GetCardByGameResData, but only for Item entries and without
            /// the platform check.
            /// </summary>
            public RechargeShopGoodsInfo GetShopgoldenDataByGameResData(GameResData gameResData)
            {
                foreach (RechargeShopGoodsInfo item in rechargeShopGoodsInfoDic.Values)
                {
                    if (item.goods != null && item.goods[0].eGameResType == gameResData.eGameResType && item.goods[0].subId == gameResData.subId && item.shopType == RechargeShopType.Item)
                    {
                        return item;
                    }
                }
                return null;
            }

            /// <summary>
            /// Counts how many units can be bought before the cumulative price exceeds what the
            /// player holds of the price resource. The result is never less than 1, even when
            /// nothing is affordable.
            /// </summary>
            public uint GetMaxCount(Zenlavio.ChargeShop.Model.RechargeShopGoodsInfo shopInfo)
            {
                // Example with priceAdd 0, a base price of 10 and 35 held: buying 1, 2, 3 and 4
                // units costs 10, 20, 30 and 40, so the loop stops at 3.
                uint buyCount = 0;

                uint currentMoney = GameResUtil.GetGameResCount(shopInfo.basePrice);

                // The second test stops the loop once an extra unit adds nothing to the total, as
                // with a base price of 0 and no surcharge, where the first test alone would keep
                // passing.
                while (GetCurrentPrice(shopInfo, buyCount + 1) <= currentMoney && GetCurrentPrice(shopInfo, buyCount + 1) > GetCurrentPrice(shopInfo, buyCount))
                {
                    buyCount++;
                }

                // buyCount is unsigned, so this only turns 0 into 1.
                buyCount = buyCount <= 0 ? 1 : buyCount;
                return buyCount;

            }

            /// <summary>
            /// Returns the price of buying buyCount more units now: the base cost times the count,
            /// plus the surcharges for purchase numbers already through already + buyCount - 1.
            /// Example: base 10, already 2 and buyCount 3 give 30 plus the refresh values at
            /// indices 2, 3 and 4.
            /// </summary>
            public uint GetCurrentPrice(RechargeShopGoodsInfo shopInfo, uint buyCount)
            {
                //商品基础价格
                uint basePrice = shopInfo.basePrice.count;
                //商品已经卖出多少个
                uint alreadyBuyCount = shopInfo.already;

                uint refreshPrice = 0;
                // A priceAdd of 0 means no surcharge; any other value is passed on as the
                // RefreshData id.
                if (shopInfo.priceAdd != 0)
                    refreshPrice = GetCurrentRefreshPrice(shopInfo.priceAdd, alreadyBuyCount, buyCount);
                //通过商品的基础价格 * 购买个数+ 额外刷新价格           
                return basePrice * buyCount + refreshPrice;
            }

            public uint GetCurrentRefreshPrice(uint refreshType, uint alreadyBuyCount, uint buyCount)
            {
                //根据刷新类型ID 获取刷新类型
                RefreshData refreshData = RefreshData.GetRefreshData(refreshType);
                // Adds up the refresh values for the next buyCount purchase indices, continuing
                // from the purchases already made; a buyCount of 0 gives 0.
                uint lastBuyCount = alreadyBuyCount + buyCount;
                uint retValue = 0;
                for (uint i = alreadyBuyCount; i < lastBuyCount; i++)
                {
                    retValue += refreshData.GetrefreshValueArrByIndex(i);
                }
                return retValue;
            }

            /// <summary>
            /// 客户端本地计算
            /// </summary>
            public bool CanBuyVipGift()
            {
                // Returns true as soon as one Gift entry still has purchases left at the player's
                // VIP level. It returns false when the function is closed, when no shop record is
                // loaded (the guard checks the shop-record dictionary, not the goods dictionary),
                // or when every Gift entry is used up.
                if (GameProxy.instance.FunctionIsOpen(FunctionType.RechargeGift, false))
                {
                    //读取下当前vip充值礼包次数
                    if (rechargeShopInfoDic.Count > 0)
                    {
                        List<RechargeShopGoodsInfo> goodsInfoList = instance.GetGoodsInfos(RechargeShopType.Gift);

                        uint vipLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
                        // Checks every Gift entry against the current level's limit, so the
                        // dictionary order does not matter.
                        for (int i = 0, count = goodsInfoList.Count; i < count; i++)
                        {
                            //首先获取已经购买的次数

                            uint already = goodsInfoList[i].already;
                            //获取当前vipLevel 准许购买次数

                            int limitCount = goodsInfoList[i].GetTimesLimitByIndex(vipLevel);

                            // The int is compared with the uint by widening both to long, so a
                            // negative limit counts as nothing left.
                            if (limitCount > already) return true;

                        }
                    }
                }
                return false;
            }

            public bool CanBuyVipGift(uint shopID)
            {
                uint vipLevel = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
                // shopID must be in the goods dictionary, because the indexer throws
                // KeyNotFoundException otherwise; both lookups return the same entry.
                int already = (int)rechargeShopGoodsInfoDic[shopID].already;
                int limitCount = (int)instance.GetRechargeShopGoodsInfo(shopID).GetTimesLimitByIndex(vipLevel);
                return limitCount > already;
            }
            #endregion
        
            /// <summary>
            /// This and RefreshRechargeShopGoods only forward to their subscribers, if any; no
            /// proxy data changes.
            /// </summary>
            internal void DailyRefresh()
            {
                if (DailyRefreshHandler != null)
                {
                    DailyRefreshHandler();
                }
            }

            internal void RefreshRechargeShopGoods()
            {
                if (refreshRechargeGoodsHandler != null)
                {
                    refreshRechargeGoodsHandler();
                }
            }

            /// <summary>
            /// Unlike SetRechargeActivity, this keeps an entry whose endTime equals the current
            /// second. It also does not check remaining purchase counts, so a listed offer may
            /// already be used up.
            /// </summary>
            public List<RechargeShopGoodsInfo> GetChargeActivityList()
            {
                List<uint> keyList = new List<uint>();
                keyList.AddRange(rechargeShopGoodsInfoDic.Keys);
                RechargeShopGoodsInfo goodInfo = null;
                List<RechargeShopGoodsInfo> retList = new List<RechargeShopGoodsInfo>();

                long currentTimeTicksSec = GameProxy.instance.ServerTimeTicksSEC;

                for (int i = 0, count = keyList.Count; i < count; i++)
                {
                    goodInfo = rechargeShopGoodsInfoDic[keyList[i]];
                    if (currentTimeTicksSec < goodInfo.startTime || currentTimeTicksSec > goodInfo.endTime)
                        continue;
                    if (goodInfo.status == 1 && goodInfo.shopType == RechargeShopType.Activity && goodInfo.platformtype == GameProxy.instance.baseConfigVO.paysign)
                    {
                        retList.Add(goodInfo);
                    }
                }
                return retList;
            }

            public bool CanOpenRechargeActivity { get { return _canOpenRechargeActivity; } }

            internal void RemoveChargeActivity(uint shopid)
            {

                RechargeShopGoodsInfo goodsInfo;
                // The entry is removed whatever its shop type. The remove handler fires only when
                // something was removed, but the activity flag is recomputed in either case.
                if (rechargeShopGoodsInfoDic.TryGetValue(shopid, out goodsInfo))
                {
                    rechargeShopGoodsInfoDic.Remove(shopid);
                    if (removeRechargeShopGoodsInfoHandler != null)
                        removeRechargeShopGoodsInfoHandler(goodsInfo);
                }
                SetRechargeActivity();
            }

        #region 委托定义
            /// <summary>
            /// Signatures of the events above; the proxy checks each event for null before raising
            /// it.
            /// </summary>
            public delegate void UpdateRechargeShopHandler(ReChargeShopInfo rechargeShopInfo);
            public delegate void AddRechargeShopHandler(ReChargeShopInfo rechargeShopInfo);
            public delegate void UpdateRechargeShopGoodsInfoHandler(RechargeShopGoodsInfo rechargeShopGoodsInfo);
            public delegate void RemoveRechargeShopGoodsInfoHandler(RechargeShopGoodsInfo rechargeShopGoodsInfo);
            public delegate void ChangeRechargeActicity();
            public delegate void RefreshDelegate();
        #endregion
    }
}
