/*
 * Loads chapter rows from the chapter config: name and reward text ids, stage count, level gate,
 * background hero, battle map, per-difficulty reward lists and per-stage robot ids. The static
 * cache and an ascending key list are built together on first access, so GetTotalCount and
 * GetIdByIndex walk chapters in id order. Clear resets only the cache, but both are rebuilt on the
 * next call because GetDataDic checks the cache alone. Column setters turn the raw text into
 * arrays while each row is parsed.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Uncharted.Model
{
    public class UnchartedChapterData
    {
        #region resources data
        private static Dictionary<int, UnchartedChapterData> _dataDic;
        private static List<int> _sortedKeys;

        [CSVElement("id")]
        public int id;

        [CSVElement("name")]
        public uint nameId;

        [CSVElement("step")]
        public int stageCount;

        [CSVElement("needlv")]
        public uint requiredLevel;

        [CSVElement("loot")]
        public uint rewardNameId;

        public GameResData[] rewardItemsDiff1;

        public GameResData[] rewardItemsDiff2;

        public GameResData[] rewardItemsDiff3;

        /// <summary>
        /// Holds one entry per stage, each with three robot ids indexed by difficulty 0 to 2. The
        /// chanllenge column setter fills it.
        /// </summary>
        List<uint[]> robotIds;

        [CSVElement("heroid")]
        public uint chapterBgHeroId;

        [CSVElement("mapid")]
        public uint battleMapId;

        public UnchartedChapterData() { }

        public static void Clear()
        {
            _dataDic = null;
        }

        private static void GetDataDic()
        {
            if (_dataDic == null)
            {
                _dataDic = CSVUtil.Parse<int, UnchartedChapterData>("config/damijing", "id");

                _sortedKeys = new List<int>(_dataDic.Keys);
                // CustomSort returns -1 when a is smaller and 1 otherwise, and dictionary keys are
                // distinct, so the list ends up ascending and index 0 holds the smallest chapter
                // id.
                _sortedKeys.Sort(CustomSort);
            }
        }

        private static int CustomSort(int a, int b)
        {
            if (a < b) return -1;
            return 1;
        }

        public static int GetTotalCount()
        {
            GetDataDic();

            return _sortedKeys.Count;
        }

        public static int GetIdByIndex(int index)
        {
            GetDataDic();

            return _sortedKeys[index];
        }

        public static UnchartedChapterData GetDataById(int id)
        {
            GetDataDic();
            return _dataDic[id];
        }

        [CSVElement("diff1")]
        public string diff1String
        {
            set
            {
                rewardItemsDiff1 = CSVUtil.ParseGameResData(value);
            }
        }

        [CSVElement("diff2")]
        public string diff2String
        {
            set
            {
                rewardItemsDiff2 = CSVUtil.ParseGameResData(value);
            }
        }

        [CSVElement("diff3")]
        public string diff3String
        {
            set
            {
                rewardItemsDiff3 = CSVUtil.ParseGameResData(value);
            }
        }

        // 读取指定关卡、指定难度的机器人ID
        public uint GetRobotIdAt(int stageIndex, int diff)
        {
            // A stage past the end of the list, or a difficulty outside 0 to 2, yields 0 instead
            // of throwing. For example, a chapter with 5 stage groups returns 0 for stageIndex 5.
            if (robotIds.Count <= stageIndex || diff < 0 || diff > 2)
            {
                return 0;
            }
            return robotIds[stageIndex][diff];
        }

        [CSVElement("chanllenge")]
        public string robotPowerString
        {
            set
            {
                // The outer split gives one group per stage, and each group is split again so its
                // first three numbers become the robot ids for difficulties 0, 1 and 2. Each group
                // must hold at least three numbers, or the indexing throws during load.
                string[] sa = value.Split(CSVUtil.SYMBOL_FOURTH, 
                    System.StringSplitOptions.RemoveEmptyEntries);
                robotIds = new List<uint[]>();
                string[] sa2;
                for (int i = 0, imax = sa.Length; i < imax; i++)
                {
                    sa2 = sa[i].Split(CSVUtil.SYMBOL_FIRST, 
                        System.StringSplitOptions.RemoveEmptyEntries);
                    robotIds.Add(new uint[] {
                        uint.Parse(sa2[0]), uint.Parse(sa2[1]), uint.Parse(sa2[2])
                    });
                }
                
            }
        }
        #endregion
    }
}
