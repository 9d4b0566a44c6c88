/*
 * Loads the VIP table once into a static dictionary keyed by VIP level and records the highest
 * level found, so lookups can fall back to the top row. The numeric columns are copied by CSVUtil
 * by column name. The four battle columns are write-only string properties, whose setters hand the
 * cell to PropertyData to fill four base/added value/percent sets. Clear drops the cache, so the
 * next lookup reads the table again and recomputes the top level.
 */
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Vip.Model
{
    // One row of the VIP table: the daily limits, refresh and buy counts, and battle bonuses of a VIP level.
    public class VipData
    {
        /// <summary>
        /// Stays null until the first lookup. _maxLevel is only valid after GetVipDataDic has
        /// filled this.
        /// </summary>
        private static Dictionary<uint, VipData> _vipDataDic;
        private static uint _maxLevel;

        [CSVElement("vip")]
        public uint vipLevel;
        [CSVElement("buyval")]
        public uint buyVal;
        [CSVElement("herorefresh")]
        public uint heroRefresh;
        [CSVElement("bossrefresh")]
        public uint bossRefresh;
        [CSVElement("pvprefresh")]
        public uint PVPRefresh;
        [CSVElement("battlerefresh")]
        public uint battleRefresh;
        [CSVElement("guildshoprefresh")]
        public uint guildShopRefresh;
        [CSVElement("crossserverwarshoptimes")]
        public uint crossServerWarShopTimes;
        [CSVElement("spanservertimes")]
        public uint spanServerTimes;
        [CSVElement("searchdragontimes")]
        public uint searchDragonTimes;
        [CSVElement("unchartedshoprefreshtimes")]
        public uint unchartedShopRefreshTimes;
        [CSVElement("unchartedbattletimes")]
        public uint unchartedBattleTimes;
        [CSVElement("herobuytimes")]
        public uint heroBuyTimes;
        [CSVElement("heromaptimes")]
        public uint heroMapTimes;
        [CSVElement("godchallengemaptimes")]
        public uint godChallengeMapTimes;
        [CSVElement("elitemapmax")]
        public uint eliteMapMax;
        [CSVElement("epicmaptimes")]
        public uint epicMapTimes;
        [CSVElement("resethardmapmax")]
        public uint resetHardMapMax;
        [CSVElement("crusadecountmax")]
        public uint crusadeCountMax;
        [CSVElement("pvpresetjoinmax")]
        public uint pvpResetJoinMax;
        [CSVElement("pvpendjoincdmax")]
        public uint pvpEndJoinCDMax;
        [CSVElement("guildbattleaddtimes")]
        public uint guildBattleAddTimes;
        [CSVElement("guildwartimes")]
        public uint guildWarTimes;
        [CSVElement("treasuretimes")]
        public uint treasureTimes;
        [CSVElement("serverwarjifenrefreshcount")]
        public uint ServerWarJifenRefreshCount;
        [CSVElement("serverjifenfreetimes")]
        public uint serverJifenFreeTimes;
        [CSVElement("serverjifenrefreshopponenttimes")]
        public uint serverJifenRefreshOpponentTimes;
        [CSVElement("serverteamwarcanbuytimes")]
        public uint serverTeamWarCanBuyTimes;

        /// <summary>
        /// CSVUtil calls this setter with an empty string when the column exists but the cell is
        /// blank. When the column is absent the setter never runs.
        /// </summary>
        [CSVElement("bloodybattle")]
        public string bloodyBattle { set { PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out bloodyBattleBaseValue, out bloodyBattleAddValue, out bloodyBattleBasePercent, out bloodyBattleAddPercent); } }
        /// <summary>
        /// Created up front, so these stay non-null when the column is missing and the setter never
        /// runs.
        /// </summary>
        public PropertyData bloodyBattleBaseValue = new PropertyData(), bloodyBattleAddValue = new PropertyData(), bloodyBattleBasePercent = new PropertyData(), bloodyBattleAddPercent = new PropertyData();
        [CSVElement("arenabattle")]
        public string arenaBattle { set { PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out arenaBattleBaseValue, out arenaBattleAddValue, out arenaBattleBasePercent, out arenaBattleAddPercent); } }
        public PropertyData arenaBattleBaseValue = new PropertyData(), arenaBattleAddValue = new PropertyData(), arenaBattleBasePercent = new PropertyData(), arenaBattleAddPercent = new PropertyData();
        [CSVElement("worldbossbattle")]
        public string worldBossBattle { set { PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out worldBossBattleBaseValue, out worldBossBattleAddValue, out worldBossBattleBasePercent, out worldBossBattleAddPercent); } }
        public PropertyData worldBossBattleBaseValue = new PropertyData(), worldBossBattleAddValue = new PropertyData(), worldBossBattleBasePercent = new PropertyData(), worldBossBattleAddPercent = new PropertyData();
        [CSVElement("guildwar")]
        public string guildWar { set { PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out guildWarBaseValue, out guildWarAddValue, out guildWarBasePercent, out guildWarAddPercent); } }
        public PropertyData guildWarBaseValue = new PropertyData(), guildWarAddValue = new PropertyData(), guildWarBasePercent = new PropertyData(), guildWarAddPercent = new PropertyData();

        /// <summary>
        /// The top level is scanned from the keys, so gaps in the level numbers do not matter. An
        /// empty or missing table leaves _maxLevel at 0.
        /// </summary>
        private static Dictionary<uint, VipData> GetVipDataDic()
        {
            if (_vipDataDic == null)
            {
                _vipDataDic = CSVUtil.Parse<uint, VipData>("config/vip", "vip");
                _maxLevel = 0;
                foreach (uint level in _vipDataDic.Keys)
                {
                    if (level > _maxLevel)
                        _maxLevel = level;
                }
            }
            return _vipDataDic;
        }

        // A level above the table gives the top row, so limits never vanish for an unknown level.
        public static VipData GetVipData(uint vipLevel)
        {
            Dictionary<uint, VipData> dic = GetVipDataDic();
            VipData data;
            if (dic.TryGetValue(vipLevel, out data))
                return data;
            if (dic.TryGetValue(_maxLevel, out data) && vipLevel > _maxLevel)
                return data;
            return new VipData();
        }

        /// <summary>
        /// Calls GetVipDataDic first so _maxLevel is loaded before it is read.
        /// </summary>
        public static uint GetVipMaxLV()
        {
            GetVipDataDic();
            return _maxLevel;
        }

        // The lowest VIP level whose treasure open times exceed those of VIP 0.
        public static uint addTreasureTimesVipLevel
        {
            get
            {
                uint baseTimes = GetVipData(0).treasureTimes;
                for (uint level = 1; level <= GetVipMaxLV(); level++)
                {
                    if (GetVipData(level).treasureTimes > baseTimes)
                        return level;
                }
                return GetVipMaxLV();
            }
        }

        /// <summary>
        /// _maxLevel is left as is but is recomputed on the next load.
        /// </summary>
        public static void Clear()
        {
            _vipDataDic = null;
        }
    }
}
