/*
 * Loads the rank reward table from the "config/rankreward" CSV into a static dictionary keyed by
 * RankID and answers lookups against it. Every public lookup first calls GetRankRewardDic, which
 * parses the file on first use and then reuses the cache until Clear sets it back to null. The
 * bracket helpers copy the keys into a list and sort it in ascending order on every call. They
 * then treat each key as the upper end of a rank range that starts just above the previous key.
 */
using Zenlavio.Game.Model;
using Zenlavio.Util;
using System;
using System.Collections.Generic;

namespace Zenlavio.Arena.Model
{
    public class RankRewardData
    {
        /// <summary>
        /// Cache shared by all lookups; it stays null until the first GetRankRewardDic call.
        /// </summary>
        private static Dictionary<uint, RankRewardData> _RankRewardDic;

        [CSVElement("RankID")]
        public uint id = 0;

        [CSVElement("RewardRes")]
        public uint rewardRes = 0;

        /// <summary>
        /// The CSV column RankReward arrives as text, and the setter turns it into RewardRes.
        /// Reading this property always returns an empty string, so the parsed array is the only
        /// copy of the data.
        /// </summary>
        [CSVElement("RankReward")]
        public string RewardResString
        {
            set
            {
                this.RewardRes = CSVUtil.ParseGameResData(value);
            }
            get
            {
                return string.Empty;
            }
        }

        public GameResData[] RewardRes;

        public static Dictionary<uint, RankRewardData> GetRankRewardDic()
        {
            if (_RankRewardDic == null)
            {
                _RankRewardDic = CSVUtil.Parse<uint, RankRewardData>("config/rankreward", "RankID");
            }
            return _RankRewardDic;
        }

        public static RankRewardData GetRankRewardData(uint rankId)
        {
            GetRankRewardDic();

            // Exact match only: a rank that has no row of its own returns null.
            if (_RankRewardDic.ContainsKey(rankId))
            {
                return _RankRewardDic[rankId];
            }
            return null;
        }
        /// <summary>
        /// Finds the row whose range covers rankId. With keys 1, 10 and 50, rank 5 returns row 10,
        /// rank 10 returns row 10, and rank 70 returns row 50. A rank below the smallest key, such
        /// as 0, matches nothing and returns null.
        /// </summary>
        public static RankRewardData GetRankRewardDataEX(uint rankId)
        {
            GetRankRewardDic();
            if (_RankRewardDic.Count > 0)
            {
                List<uint> rankIDList = new List<uint>(_RankRewardDic.Keys);
                rankIDList.Sort((uint s1, uint s2) =>
                {
                    return s1.CompareTo(s2);
                }
                );
                int count = rankIDList.Count;
                if (count > 0)
                {
                    // Ranks at or beyond the last key are caught here. That guarantees rankId is
                    // below the last key in the loop, so the i + 1 access is only reached while i
                    // + 1 is still in range.
                    if (rankId >= rankIDList[count - 1])
                    {
                        return _RankRewardDic[rankIDList[count - 1]];
                    }
                    for (int i = 0; i < count; i++)
                    {
                        if (rankId == rankIDList[i])
                        {
                            return _RankRewardDic[rankIDList[i]];
                        }
                        else if (rankId > rankIDList[i]
                            && rankId < rankIDList[i + 1])
                        {
                            return _RankRewardDic[rankIDList[i + 1]];
                        }
                    }
                }
                else
                {
                    GameBase.MDebug.LogError("count is zero");
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the largest RankID, or 0 when the table has no rows.
        /// </summary>
        public static uint GetRankRewardLastKey()
        {
            GetRankRewardDic();
            if (_RankRewardDic.Count > 0)
            {
                List<uint> rankIDList = new List<uint>(_RankRewardDic.Keys);
                rankIDList.Sort((uint s1, uint s2) =>
                {
                    return s1.CompareTo(s2);
                }
                );

                return rankIDList[rankIDList.Count - 1];
            }
            return 0;
        }

        /// <summary>
        /// Returns the key just below the range holding rankId. With keys 1, 10 and 50, ranks 2 to
        /// 10 give 1 and ranks 11 to 50 give 10. Ranks at or past 50, and ranks at or below 1, give
        /// 0.
        /// </summary>
        public static uint GetRankMin(uint rankId)
        {
            GetRankRewardDic();
            if (_RankRewardDic.Count > 0)
            {
                List<uint> rankIDList = new List<uint>(_RankRewardDic.Keys);
                rankIDList.Sort((uint s1, uint s2) =>
                {
                    return s1.CompareTo(s2);
                }
                );
                int count = rankIDList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (rankId >= rankIDList[count - 1])
                    {
                        return 0;
                    }
                    if (rankId > rankIDList[i] && rankId <= rankIDList[i + 1])
                    {
                        return rankIDList[i];
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Mirrors GetRankMin but returns one less than the upper key. With keys 1, 10 and 50, rank
        /// 5 gives 9 and rank 20 gives 49. The same 0 cases apply.
        /// </summary>
        public static uint GetRankMax(uint rankId)
        {
            GetRankRewardDic();
            if (_RankRewardDic.Count > 0)
            {
                List<uint> rankIDList = new List<uint>(_RankRewardDic.Keys);
                rankIDList.Sort((uint s1, uint s2) =>
                {
                    return s1.CompareTo(s2);
                }
                );
                int count = rankIDList.Count;
                for (int i = 0; i < count; i++)
                {
                    if (rankId >= rankIDList[count - 1])
                    {
                        return 0;
                    }
                    if (rankId > rankIDList[i] && rankId <= rankIDList[i + 1])
                    {
                        return (uint)(rankIDList[i + 1] - 1);
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Drops the cache so the next lookup parses the CSV again.
        /// </summary>
        public static void Clear()
        {
            _RankRewardDic = null;
        }
    }

}
