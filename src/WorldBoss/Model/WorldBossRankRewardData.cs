/*
 * Loads the rank reward table once, on first request, sorts its rows by openRank and serves them
 * filtered by board type. Each row's Reward cell is parsed as the row is read, keeping only the
 * first reward it lists. Clear drops the cache, so the next request reads the file again.
 */
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.WorldBoss.Model
{
    /// <summary>
    /// Daily rank rewards of the world boss boards. Type 1 rows reward the merit board, type 2
    /// rows the damage board; a row covers the ranks from openRank to finishRank.
    /// </summary>
    public class WorldBossRankRewardData
    {
        private const uint EXPLOIT_TYPE = 1;
        private const uint HARM_TYPE = 2;

        private static List<WorldBossRankRewardData> _dataList;

        [CSVElement("Id")]
        public uint id;

        [CSVElement("Type")]
        public uint type;

        [CSVElement("OpenRank")]
        public uint openRank;

        [CSVElement("FinishRank")]
        public uint finishRank;

        [CSVElement("Reward")]
        public string rewardString
        {
            set { rewardGameResData = CSVUtil.ParseGameResData(value)[0]; }
        }
        public GameResData rewardGameResData;

        private static List<WorldBossRankRewardData> GetDataList()
        {
            if (_dataList == null)
            {
                _dataList = CSVUtil.Parse<WorldBossRankRewardData>("config/rebelarmyrank");
                // After sorting, GetExploitRankRewardDataList returns rows in rank order, for
                // example ranks 1–1, 2–3, 4–10, whatever order the file lists them in.
                _dataList.Sort((a, b) => a.openRank.CompareTo(b.openRank));
            }
            return _dataList;
        }

        public static List<WorldBossRankRewardData> GetExploitRankRewardDataList()
        {
            return GetDataList().FindAll(d => d.type == EXPLOIT_TYPE);
        }

        public static WorldBossRankRewardData GetHarmRankDataRewardDataByOpenRange(uint openRank)
        {
            // Matches the exact openRank, not a rank inside a row's range. It returns null when no
            // damage row starts at that rank.
            return GetDataList().Find(d => d.type == HARM_TYPE && d.openRank == openRank);
        }

        public static void Clear()
        {
            _dataList = null;
        }
    }
}
