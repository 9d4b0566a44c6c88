/*
 * Holds team raid config rows, parsed lazily from config/raid on first access into a static list.
 * Rows can be looked up by list position or by id. A lookup by id scans the list and caches each
 * hit in a dictionary. TeamBattleMemberInfo is a plain holder for a member's name, fighting
 * capacity and id.
 */
using Zenlavio.Game.Model;
using Zenlavio.Util;
using System;
using System.Collections.Generic;

namespace Zenlavio.TeamBattle.Model
{
    class TeamBattleData
    {
        /// <summary>
        /// Created along with the dictionary on the first GetTeamBattleData call; Clear resets only
        /// this list.
        /// </summary>
        private static List<TeamBattleData> _teamBattleDataList;
        private static Dictionary<uint, TeamBattleData> _teamBattleDataDic; 

        [CSVElement("id")]
        public UInt32 id;
        [CSVElement("name")]
        public string name;
        [CSVElement("needlv")]
        public UInt32 needlv;
        [CSVElement("team")]
        public UInt32 team;
        [CSVElement("bossid")]
        public UInt32 bossid;
        public GameResData[] reward;
        [CSVElement("icon")]
        public UInt32 icon;
        [CSVElement("explain")]
        public UInt32 explain;
        [CSVElement("mapid")]
        public UInt32 mapId = 530070010;

        /// <summary>
        /// Write-only: a loot string other than "0" is parsed into reward, while "0" leaves reward
        /// unset.
        /// </summary>
        [CSVElement("loot")]
        public string loot
        {
            set
            {
                if(value !="0")
                    reward = CSVUtil.ParseGameResData(value);
            }
        }

        public static List<TeamBattleData> GetTeamBattleData()
        {
            if (_teamBattleDataList == null)
            {
                _teamBattleDataDic=new Dictionary<uint, TeamBattleData>();
                _teamBattleDataList = CSVUtil.Parse<TeamBattleData>("config/raid");
            }
            return _teamBattleDataList;
        }
        public static TeamBattleData GetTeamBattleDataByIndex(UInt32 index)
        {
            GetTeamBattleData();
            // index is a position in file order, not an id; an out-of-range index returns null.
            if (_teamBattleDataList.Count > index)
            {
                return _teamBattleDataList[(int)index];
            }
            return null;
        }
        public static TeamBattleData GetTeamBattleDataByid(UInt32 id)
        {
            GetTeamBattleData();
            // A cache hit returns the stored row. Otherwise the list is scanned and the first
            // matching row is cached and returned. Unknown ids return null and are not cached.
            if (_teamBattleDataDic.ContainsKey(id))
            {
                TeamBattleData inst = new TeamBattleData();
                _teamBattleDataDic.TryGetValue(id, out inst);
                return inst;
            }
            for (int i = 0, imax = _teamBattleDataList.Count; i < imax; i++)
            {

                if (_teamBattleDataList[i].id == id)
                {
                    _teamBattleDataDic.Add(id, _teamBattleDataList[i]);
                    return _teamBattleDataList[i];
                }
            }

            return null;
        }

        public static void Clear()
        {
            _teamBattleDataList = null;
        }
    }
    public class TeamBattleMemberInfo
    {
        public string memberName;
        public UInt32 fightingcapacity;
        public UInt64 charID;
    }
}
