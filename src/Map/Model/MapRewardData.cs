/*
 * Holds one row of the map reward config table, keyed by reward ID, plus a static lookup of every
 * row that is built on first use. The three string setters receive raw CSV cells and parse each
 * one into an array of game resources, which the getters then expose. GetMapRewardData goes
 * through GetMapRewardDataDic, so the first lookup triggers the parse. Clear drops the cached
 * table so the next lookup parses the config again.
 */
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Map.Model
{
    public class MapRewardData
    {
        [CSVElement("RewardID")]
        public uint rewardID;

        /// <summary>
        /// Write-only: the CSV loader assigns the raw cell, and only the parsed array is kept.
        /// </summary>
        [CSVElement("FDReward")] public string FDReward
        {
            set { _fdRewardResData = CSVUtil.ParseGameResData(value); }
        }
        
        [CSVElement("StaticRewards")] public string StaticRewards
        {
            set { _normalRewardBaseResData = CSVUtil.ParseGameResData(value); }
        }	
        
        [CSVElement("ClassicReward")] public string ClassicReward
        {
            set { _normalRewardItemResData = CSVUtil.ParseGameResData(value); }
        }


        private GameResData[] _fdRewardResData;
        public GameResData[] FdRewardResData
        {
            get { return _fdRewardResData; }
        }

        private GameResData[] _normalRewardBaseResData;
        public GameResData[] NormalRewardBaseResData
        {
            get { return _normalRewardBaseResData; }
        }

        private GameResData[] _normalRewardItemResData;
        public GameResData[] NormalRewardItemResData
        {
            get { return _normalRewardItemResData; }
        }

        /// <summary>
        /// Builds a new list on each read, with the static rewards first and then the classic
        /// items. A null array is skipped, so if both arrays are null the result is an empty list.
        /// </summary>
        public List<GameResData> GetNormalDropResList
        {
            get
            {
                List<GameResData> normalDropDataList = new List<GameResData>();
                if (_normalRewardBaseResData != null)
                {
                    normalDropDataList.AddRange(_normalRewardBaseResData);
                }
                if (_normalRewardItemResData != null)
                {
                    normalDropDataList.AddRange(_normalRewardItemResData);
                }
                return normalDropDataList;
            }
        }

        private static Dictionary<uint, MapRewardData> _mapRewardDataDic;
        public static Dictionary<uint, MapRewardData> GetMapRewardDataDic()
        {
            if (null == _mapRewardDataDic)
            {
                _mapRewardDataDic = CSVUtil.Parse<uint, MapRewardData>("config/mapreward", "RewardID");
            }

            return _mapRewardDataDic;
        }

        public static MapRewardData GetMapRewardData(uint mapRewardID)
        {
            if (null == GetMapRewardDataDic())
            {
                return null;
            }

            // An unknown reward ID yields null rather than an exception, so callers must check the
            // result.
            if (_mapRewardDataDic.ContainsKey(mapRewardID))
            {
                return _mapRewardDataDic[mapRewardID];
            }
            return null;
        }

        /// <summary>
        /// After this call, the next GetMapRewardData or GetMapRewardDataDic call parses the table
        /// again.
        /// </summary>
        public static void Clear()
        {
            _mapRewardDataDic = null;
        }
    }
}
