/*
 * Keeps the single registry of live shops keyed by ShopID, the per-function ShopGroups built over
 * it, and an overall reminder flag that ORs every group's flag. Shops are registered with AddShop.
 * InitShopGroups then creates the ten groups, which read shops from the registry as they are
 * built, and computes the overall flag. RefreshShopReminderStat re-evaluates one group and then
 * the overall flag, raising ShopController callbacks. The remaining members map shop types to
 * function types and refresh categories, and count the refreshes the player has left in
 * ShopController's current shop.
 */
namespace Zenlavio.Shop.Model
{
    using Game;
    using Game.Model;
    using Guild.Model;
    using System.Collections.Generic;
    using UnityEngine;
    using Vip.Model;
    using Controller;
    using Protocol;

    public sealed class ShopProxy : MonoBehaviour
    {
        public static ShopProxy instance;
        private Dictionary<uint, ShopInfo> _shopDic;
        /// <summary>
        /// Filled only by InitShopGroups; any lookup by function type before that throws.
        /// </summary>
        Dictionary<FunctionType, ShopGroup> _shopGroups = new Dictionary<FunctionType, ShopGroup>();
        bool _allShopReminder;

        private void Awake()
        {
            // A second ShopProxy component throws here instead of replacing the one already
            // registered.
            if (instance != null)
                throw new System.Exception("ShopProxy must be singleton");

            instance = this;
            _shopDic = new Dictionary<uint, ShopInfo>();
        }

        public ShopInfo GetShop(uint id)
        {
            ShopInfo shop = null;
            _shopDic.TryGetValue(id, out shop);
            return shop;
        }

        public bool AddShop(ShopInfo shopInfo)
        {
            // Dictionary.Add throws on a repeated shopID, and a ShopInfo whose data is null fails
            // here. Only shops with a config row can therefore be registered.
            _shopDic.Add(shopInfo.data.shopID, shopInfo);
            return true;
        }
        
        public void InitShopGroups()
        {
            // Indexer assignment replaces any existing group, so calling this again rebuilds every
            // group from the shops registered at that moment.
            _shopGroups[FunctionType.GeneralShop] = new ShopGroup(FunctionType.GeneralShop);
            _shopGroups[FunctionType.ArenaShop] = new ShopGroup(FunctionType.ArenaShop);
            _shopGroups[FunctionType.CrusadeShop] = new ShopGroup(FunctionType.CrusadeShop);
            _shopGroups[FunctionType.GuildShop] = new ShopGroup(FunctionType.GuildShop);
            _shopGroups[FunctionType.CrossServerShop] = new ShopGroup(FunctionType.CrossServerShop);
            _shopGroups[FunctionType.RebelArmyShop] = new ShopGroup(FunctionType.RebelArmyShop);
            _shopGroups[FunctionType.ServerTeamWarShop] = new ShopGroup(FunctionType.ServerTeamWarShop);
            _shopGroups[FunctionType.SpanServerShop] = new ShopGroup(FunctionType.SpanServerShop);
            _shopGroups[FunctionType.SearchDragonShop] = new ShopGroup(FunctionType.SearchDragonShop);
            _shopGroups[FunctionType.UnchartedShop] = new ShopGroup(FunctionType.UnchartedShop);

            CheckMainShopReminderStat();
        }

        void CheckMainShopReminderStat()
        {
            // Cleared before the OR chain, so the result is true only if at least one of the ten
            // groups currently shows a reminder.
            _allShopReminder = false;
            _allShopReminder |= _shopGroups[FunctionType.GeneralShop].ShowReminder;
            _allShopReminder |= _shopGroups[FunctionType.ArenaShop].ShowReminder;
            _allShopReminder |= _shopGroups[FunctionType.CrusadeShop].ShowReminder;
            _allShopReminder |= _shopGroups[FunctionType.GuildShop].ShowReminder;
            _allShopReminder |= _shopGroups[FunctionType.CrossServerShop].ShowReminder;
            _allShopReminder |= _shopGroups[FunctionType.RebelArmyShop].ShowReminder;
            _allShopReminder |= _shopGroups[FunctionType.ServerTeamWarShop].ShowReminder;
            _allShopReminder |= _shopGroups[FunctionType.SpanServerShop].ShowReminder;
            _allShopReminder |= _shopGroups[FunctionType.SearchDragonShop].ShowReminder;
            _allShopReminder |= _shopGroups[FunctionType.UnchartedShop].ShowReminder;

            if(ShopController.instance.refreshMainShopReminder != null)
                ShopController.instance.refreshMainShopReminder();
        }

        public bool AllShopReminder { get { return _allShopReminder; } }
        public bool CheckReminder(FunctionType type)
        {
            // Throws KeyNotFoundException if InitShopGroups has not run, whereas
            // RefreshShopReminderStat logs a warning and returns.
            return _shopGroups[type].ShowReminder;
        }

        public void RefreshShopReminderStat(FunctionType type)
        {
            if (!_shopGroups.ContainsKey(type))
            {
                Debug.LogWarning("shop type not found : " + type);
                return;
            }

            _shopGroups[type].UpdateReminderStat();
            // The group has to be updated first, because the overall flag only reads each group's
            // stored ShowReminder.
            CheckMainShopReminderStat();

            if(ShopController.instance.refreshMainShopReminder != null)
                ShopController.instance.refreshMainShopReminder();
        }

        public bool RemoveShop(uint id)
        {
            // Removing an unknown id does nothing, and the result is true either way. Groups that
            // still hold the removed ShopInfo keep it.
            _shopDic.Remove(id);
            return true;
        }
        public GoodsInfo GetGoodsInfoByShopIdAndGoodsIndex(uint shopID, uint goodsIndex)
        {
            if (_shopDic.ContainsKey(shopID))
            {
                // Matches on each entry's goodIndex rather than its list position. Returns null
                // when the shop is not registered or no entry matches.
                for (int i = 0, max = _shopDic[shopID].goodsList.Count; i < max; i++)
                {
                    if (_shopDic[shopID].goodsList[i].goodIndex == goodsIndex)
                        return _shopDic[shopID].goodsList[i];
                }
            }
            return null;
        }

        public uint GetLeftRefreshCount()
        {
            bool isFreeRefresh;
            uint remainFreeRefreshCount, totalFreeRefreshCount;
            // Same computation as ReadLeftRefreshCount, with the out values thrown away.
            return ReadLeftRefreshCount(out isFreeRefresh, out remainFreeRefreshCount, out totalFreeRefreshCount);
        }


        /// <summary>
        /// Works on ShopController.instance.CurrentShop, which must be set. The VIP level picks a
        /// per-shop-type cap on refreshes, and the free refreshes configured in GameData for the
        /// shop's refresh category are used up first. Example: cap 10, 2 free, 5 already used gives
        /// remainFree 0, paid used 5-2=3, result 7. With only 1 used, remainFree is 1,
        /// isFreeRefresh is true, paid used is 0 and the result is 10.
        /// </summary>
        public uint ReadLeftRefreshCount(out bool isFreeRefresh, out uint remainFreeRefreshCount, out uint totalFreeRefreshCount)
        {
            isFreeRefresh = false;
            var level = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel);
            VipData vipData = VipData.GetVipData(level);
            uint leftRefreshCount = 0;
            GameData gameData = GameData.GetGameData();
            // Shop types without their own case, such as BlackShop, use the hero refresh cap.
            switch ((EShopType)ShopController.instance.CurrentShop.data.shopType)
            {
                case EShopType.RebelArmyShop:
                    leftRefreshCount = vipData.bossRefresh;
                    break;
                case EShopType.ArenaShop:
                case EShopType.ArenaRankingShop:
                    leftRefreshCount = vipData.PVPRefresh;
                    break;
                case EShopType.CrusadeShop:
                case EShopType.CrusadeSubShop:
                case EShopType.CrusadeSubShop2:
                case EShopType.CrusadeSubShop3:
                    leftRefreshCount = vipData.battleRefresh;
                    break;
                case EShopType.GuildShop:
                case EShopType.GuildSubShop:
                    leftRefreshCount = vipData.guildShopRefresh;
                    break;
                case EShopType.CrossServerWarShop:
                    leftRefreshCount = vipData.crossServerWarShopTimes;
                    break;
                case EShopType.ServerTeamWarShop:
                    leftRefreshCount = 0;
                    break;
                case EShopType.GeneralShop:
                    leftRefreshCount = vipData.heroRefresh;
                    break;
                case EShopType.SpanServerShop:
                    leftRefreshCount = vipData.spanServerTimes;
                    break;
                case EShopType.SearchDragonShop:
                    leftRefreshCount = vipData.searchDragonTimes;
                    break;
                case EShopType.UnchartedShop:
                    leftRefreshCount = vipData.unchartedShopRefreshTimes;
                    break;
                default:
                    leftRefreshCount = vipData.heroRefresh;
                    break;
            }
            var refreshType = GetRefreshType((EShopType)ShopController.instance.CurrentShop.data.shopType);
            // ServerTeamWarShop maps to Max, which means no refreshes at all. Every out value is
            // zeroed and 0 is returned before the free-refresh table is indexed.
            if (refreshType == ERefershType.Max)
            {
                isFreeRefresh = false;
                totalFreeRefreshCount = 0;
                remainFreeRefreshCount = 0;
                return 0;
            }
            totalFreeRefreshCount = gameData.shopFreeRefreshTimes[refreshType];

            uint alreadyRefreshCount = GameProxy.instance.GetRefreshCount(refreshType);

            if (alreadyRefreshCount < totalFreeRefreshCount)
            {
                remainFreeRefreshCount = totalFreeRefreshCount - alreadyRefreshCount;
                isFreeRefresh = true;
                // While free refreshes remain, none of the server's count is charged against the
                // VIP cap.
                alreadyRefreshCount = 0;
            }
            else
            {
                remainFreeRefreshCount = 0;
                isFreeRefresh = false;
                alreadyRefreshCount -= totalFreeRefreshCount;
            }
            uint res = leftRefreshCount - alreadyRefreshCount;

            return res;
        }
        /// <summary>
        /// Maps a shop type to the category used for the free-refresh limits and the server's
        /// refresh counter. Sub-shops share the category of the shop they are listed with, and
        /// unknown types count as GeneralShop.
        /// </summary>
        public ERefershType GetRefreshType(EShopType shopType)
        {
            switch (shopType)
            {
                case EShopType.RebelArmyShop:
                    return ERefershType.BattleAchievementsShop;
                case EShopType.ArenaShop:
                case EShopType.ArenaRankingShop:
                    return ERefershType.SportsShop;
                case EShopType.CrusadeShop:
                case EShopType.CrusadeSubShop:
                case EShopType.CrusadeSubShop2:
                case EShopType.CrusadeSubShop3:
                    return ERefershType.CrusadeShop;
                case EShopType.GuildShop:
                case EShopType.GuildSubShop:
                    return ERefershType.GuildShop;
                case EShopType.CrossServerWarShop:
                    return ERefershType.CrossServerWarShop;
                case EShopType.ServerTeamWarShop:
                    return ERefershType.Max;
                case EShopType.SpanServerShop:
                    return ERefershType.SpanServerShop;
                case EShopType.SearchDragonShop:
                    return ERefershType.SearchDragonShop;
                case EShopType.UnchartedShop:
                    return ERefershType.UnchartedShop;
                case EShopType.GeneralShop:
                default:
                    return ERefershType.GeneralShop;
            }
        }

        public List<ShopInfo> GetShopInfosByFunc(FunctionType funcType)
        {
            // Returns the group's own list, so any change a caller makes to it changes the group.
            return _shopGroups[funcType].Shops;
        }

        /// <summary>
        /// Matches ShopGroup's grouping. BlackShop, InterplanetaryShop and any unknown value land
        /// under GeneralShop, and sub-shops under the function of their main shop.
        /// </summary>
        public static FunctionType GetFuncTypeByShopType(uint shopType)
        {
            switch((EShopType)shopType)
            {
                case EShopType.GeneralShop:
                case EShopType.BlackShop:
                case EShopType.InterplanetaryShop:
                    return FunctionType.GeneralShop;
                case EShopType.ArenaShop:
                case EShopType.ArenaRankingShop:
                    return FunctionType.ArenaShop;
                case EShopType.CrusadeShop:
                case EShopType.CrusadeSubShop:
                case EShopType.CrusadeSubShop2:
                case EShopType.CrusadeSubShop3:
                    return FunctionType.CrusadeShop;
                case EShopType.GuildShop:
                case EShopType.GuildSubShop:
                    return FunctionType.GuildShop;
                case EShopType.RebelArmyShop:
                    return FunctionType.RebelArmyShop;
                case EShopType.CrossServerWarShop:
                    return FunctionType.CrossServerShop;
                case EShopType.ServerTeamWarShop:
                    return FunctionType.ServerTeamWarShop;
                case EShopType.SpanServerShop:
                    return FunctionType.SpanServerShop;
                case EShopType.SearchDragonShop:
                    return FunctionType.SearchDragonShop;
                case EShopType.UnchartedShop:
                    return FunctionType.UnchartedShop;
                default:
                    return FunctionType.GeneralShop;
            }
        }
        public static bool IsShopAllowAutoRefresh()
        {
            // An out-of-range index gives 0, so a shop with no configured refresh times counts as
            // auto-refreshing. Any first value below 24 passes.
            var refreshTime = ShopController.instance.CurrentShop.data.GetRefreshTimeArrByIndex(0);
            return 0 <= refreshTime &&
                   refreshTime < 24;
        }
        public static bool IsShopAllowManuallyRefresh(ShopData data)
        {
            // Manual refresh is allowed for any moneyType whose underlying value is above zero; a
            // value of 0 disallows it.
            return 0 < (int)data.moneyType;
        }

        internal static bool ShouldCheckReminder(EShopType type)
        {
            // Only these types raise reminders. GeneralShop, ArenaShop, CrusadeShop, GuildShop,
            // RebelArmyShop and every other type return false, so their goods never set the flag
            // in ShopInfo.SetData.
            switch(type)
            {
                case EShopType.ArenaRankingShop:
                case EShopType.CrusadeSubShop:
                case EShopType.GuildSubShop:
                case EShopType.CrusadeSubShop2:
                case EShopType.CrusadeSubShop3:
                case EShopType.CrossServerWarShop:
                case EShopType.ServerTeamWarShop:
                case EShopType.SpanServerShop:
                case EShopType.SearchDragonShop:
                case EShopType.UnchartedShop:
                    return true;
            }
            return false;
        }
    }
}
