/*
 * Loads the win-count tier table from "config/yuanmen" on first use and keeps it in a static list
 * sorted by ascending win count until Clear drops it. GetCurrentRankId walks those sorted
 * thresholds to map a player's win count to the title text id of the highest tier reached.
 * ServerTeamMemberBattleInfo is a separate per-fighter snapshot built from a battle player and its
 * battle attributes. Its values are fixed at construction except CurrentHp, which callers may
 * change.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;

namespace Zenlavio.ServerTeamWar.Model {
    public class ServerTeamData {

        public ServerTeamData() {

        }

        /// <summary>
        /// Shared cache for every accessor; null means not yet loaded, and it stays filled until
        /// Clear resets it.
        /// </summary>
        private static List<ServerTeamData> _serverTeamDataList;

        /// <summary>
        /// Builds the cache only when it is null, so repeated calls parse the CSV once; the rows
        /// are sorted by winTimes because the dictionary's value order does not give that, and
        /// GetCurrentRankId depends on ascending thresholds.
        /// </summary>
        private static void GetServerTeamDataDic() {
            if (null == _serverTeamDataList) {
                Dictionary<uint, ServerTeamData> ccDic = CSVUtil.Parse<uint, ServerTeamData>("config/yuanmen", "id");
                _serverTeamDataList = new List<ServerTeamData>(ccDic.Values);
                _serverTeamDataList.Sort(CustomSort);
            }
        }

        /// <summary>
        /// After this, the next accessor call parses the CSV again.
        /// </summary>
        public static void Clear() {
            _serverTeamDataList = null;
        }

        /// <summary>
        /// Equal win counts compare as 0; the sort is not stable, so their order after sorting is not fixed.
        /// </summary>
        private static int CustomSort(ServerTeamData a, ServerTeamData b) {
            if (a.winTimes > b.winTimes) {
                return 1;
            } else if (a.winTimes == b.winTimes) {
                return 0;
            } else {
                return -1;
            }
        }

        public static int GetTotalCount() {
            GetServerTeamDataDic();
            return _serverTeamDataList.Count;
        }

        /// <summary>
        /// Indexes the sorted list, so index 0 is the lowest win threshold; an index outside
        /// 0..Count-1 throws.
        /// </summary>
        public static ServerTeamData GetDataByIndex(int index) {
            GetServerTeamDataDic();
            return _serverTeamDataList[index];
        }

        /// <summary>
        /// Returns the title of the last row whose win count is not above winTimes. With thresholds
        /// 0, 10 and 30, a count of 12 gives the second row's title and a count of 30 or more the
        /// last row's. The table must not be empty.
        /// </summary>
        public static uint GetCurrentRankId(uint winTimes) {
            GetServerTeamDataDic();
            // Zero wins always maps to the first row, whatever that row's threshold is.
            if (winTimes == 0) {
                return _serverTeamDataList[0].nameId;
            }
            for (int i = 0, n = _serverTeamDataList.Count; i < n; i++) {
                // The i > 0 guard means row 0 is never compared, so a count below the first
                // threshold still gets row 0's title: with thresholds 5 and 10, a count of 3 stops
                // at i = 1 and returns row 0.
                if (i > 0 && winTimes < _serverTeamDataList[i].winTimes) {
                    return _serverTeamDataList[i - 1].nameId;
                }
            }
            // Reached only when winTimes is at least every threshold from row 1 on.
            return _serverTeamDataList[_serverTeamDataList.Count - 1].nameId;
        }

        [CSVElement("id")]
        public uint id;

        [CSVElement("wincount")]
        public uint winTimes;

        [CSVElement("name")]
        public uint nameId;

        /// <summary>
        /// Write-only; each assignment from the CSV parses the string once and fills all four
        /// PropertyData fields below through out parameters.
        /// </summary>
        [CSVElement("property")]
        public string propString {
            set {
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out pdBaseValue, out pdAddValue, out pdBasePercent, out pdAddPercent);
            }
        }
        public PropertyData pdBaseValue;
        public PropertyData pdAddValue;
        public PropertyData pdBasePercent;
        public PropertyData pdAddPercent;
    }

    public class ServerTeamMemberBattleInfo {
        private ulong charId;
        private string charName;
        private uint charLevel;
        private uint heroId;
        private string serverName;
        private uint vipLevel;
        private uint power;
        private uint winTimes;
        private uint hpMax;

        /// <summary>
        /// Both CurrentHp and hpMax start at attr.hp, so a fresh snapshot is at full health; only
        /// CurrentHp can change afterwards.
        /// </summary>
        public ServerTeamMemberBattleInfo(ClientBattlePlayer player, ServerTeamBattle attr) {
            charId = player.charId;
            charName = player.charName;
            charLevel = player.charLevel;
            heroId = player.photo;
            serverName = player.server_name;
            vipLevel = player.vipLevel;
            power = player.effect;
            winTimes = player.steamwin;
            CurrentHp = attr.hp;
            hpMax = attr.hp;
        }

        /// <summary>
        /// The only mutable member, left for callers to lower during battle playback.
        /// </summary>
        public uint CurrentHp {
            get;
            set;
        }
        public ulong CharId {
            get {
                return charId;
            }
        }

        public string CharName {
            get {
                return charName;
            }
        }
        public uint CharLevel {
            get {
                return charLevel;
            }
        }
        public uint HeroId {
            get {
                return heroId;
            }
        }
        public string ServerName {
            get {
                return serverName;
            }
        }
        public uint VipLevel {
            get {
                return vipLevel;
            }
        }
        public uint Power {
            get {
                return power;
            }
        }
        public uint WinTimes {
            get {
                return winTimes;
            }
        }
        public uint HpMax {
            get {
                return hpMax;
            }
        }
    }
}
