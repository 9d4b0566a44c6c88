/*
 * Loads the ranking reward table from "config/yuanmenrank" on first use and keeps it in a static
 * list sorted by ascending rank until Clear drops it. Callers read it by count and index. Each
 * row's reward string is parsed into GameResData entries as the row is built.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Game.Model;

namespace Zenlavio.ServerTeamWar.Model {
    public class ServerTeamRankingData {
        /// <summary>
        /// null means not yet loaded; filled once by GetServerTeamRankingDataDic.
        /// </summary>
        private static List<ServerTeamRankingData> _serverTeamRankingDataList;
        public static void Clear() {
            _serverTeamRankingDataList = null;
        }

        /// <summary>
        /// Sorting by rank makes index order match rank order, whatever order the dictionary yields
        /// its values in.
        /// </summary>
        private static void GetServerTeamRankingDataDic() {
            if (null == _serverTeamRankingDataList) {
                Dictionary<uint, ServerTeamRankingData> ccDic = CSVUtil.Parse<uint, ServerTeamRankingData>("config/yuanmenrank", "id");
                _serverTeamRankingDataList = new List<ServerTeamRankingData>(ccDic.Values);
                _serverTeamRankingDataList.Sort(CustomSort);
            }
        }

        /// <summary>
        /// Equal ranks compare as 0; the sort is not stable, so their order after sorting is not fixed.
        /// </summary>
        private static int CustomSort(ServerTeamRankingData a, ServerTeamRankingData b) {
            if (a.rank > b.rank) {
                return 1;
            } else if (a.rank == b.rank) {
                return 0;
            } else {
                return -1;
            }
        }

        public static int GetTotalCount() {
            GetServerTeamRankingDataDic();
            return _serverTeamRankingDataList.Count;
        }

        /// <summary>
        /// Index 0 is the lowest rank value; an out-of-range index throws.
        /// </summary>
        public static ServerTeamRankingData GetDataByIndex(int index) {
            GetServerTeamRankingDataDic();
            return _serverTeamRankingDataList[index];
        }
        [CSVElement("id")]
        public uint id;
        [CSVElement("rank")]
        public uint rank;
        [CSVElement("type")]
        public uint type;
        /// <summary>
        /// Write-only; the CSV value is turned into rewardItems at load time.
        /// </summary>
        [CSVElement("onlineprize")]
        public string rewardString {
            set {
                rewardItems = CSVUtil.ParseGameResData(value);
            }
        }
        public GameResData[] rewardItems;
    }
}
