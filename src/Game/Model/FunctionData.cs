/*
 * Holds one row of the function configuration table and a lazily built, process-wide cache of all
 * rows keyed by function id. The first call to any static lookup parses the table. That call also
 * builds a second list of only the rows flagged for main-UI display, sorted by unlock level, which
 * the count and index accessors read. Clear drops the dictionary, so the next lookup parses the
 * table again and rebuilds that list.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Game;

namespace Zenlavio.Game.Model
{
    public class FunctionData
    {
        private static Dictionary<uint, FunctionData> _functionDataDic = null;

        private static List<FunctionData> _functionIdListForRewardInMainUI;


        #region csv解析
        [CSVElement("FunctionId")]
        public uint functionId;

        [CSVElement("OpenConditionLv")]
        public ushort playerLevel;

        [CSVElement("OpenConditionVip")]
        public ushort vipLevel;

        [CSVElement("IconAtlas")]
        public string iconAtlas;

        [CSVElement("Iconid")]
        public string iconName;

        [CSVElement("IconName")]
        public uint functionNameWordsId;

        [CSVElement("Description")]
        public uint descriptionwWordsId;

        [CSVElement("GetUiText1")]
        public uint descriptionTitleWordsId;

        [CSVElement("GetUiText2")]
        public uint descriptionContentWordsId;

        [CSVElement("ISOrOpen")]
        public bool isOrOpen;

        [CSVElement("ISShow")]
        public bool isShow;

        [CSVElement("IsDisplay")]
        public bool isDisplayGuideInMainUI;

        [CSVElement("WordsID")]
        public uint guideDescInMainUI;

        /// <summary>
        /// Write-only: the CSV loader assigns the raw Reward text here, and it is parsed at once
        /// into rewardsInMainUI.
        /// </summary>
        [CSVElement("Reward")]
        public string rewardsInMainUIString
        {
            set
            {
                rewardsInMainUI = CSVUtil.ParseGameResData(value);
            }
        }
        public GameResData[] rewardsInMainUI;

        #endregion //csv解析
        
        public static Dictionary<uint, FunctionData> GetFunctionDataDic()
        {
            if (_functionDataDic == null)
            {
                // Rows are keyed by the FunctionId column. The display list is rebuilt together
                // with the dictionary, so both always come from the same parse.
                _functionDataDic = CSVUtil.Parse<uint, FunctionData>("config/function", "FunctionId");
                _functionIdListForRewardInMainUI = new List<FunctionData>();
                foreach (FunctionData data in _functionDataDic.Values)
                {
                    if (data.isDisplayGuideInMainUI)
                    {
                        _functionIdListForRewardInMainUI.Add(data);
                    }
                }

                // Sorted by ascending playerLevel. Rows with equal levels compare as 0, and
                // List.Sort does not keep their table order.
                _functionIdListForRewardInMainUI.Sort(CustomSortByUnlockLevel);
            }

            return _functionDataDic;
        }

        public static int GetFunctionIdListCount()
        {
            // Called only to make sure the list has been built; its return value is not needed
            // here.
            GetFunctionDataDic();

            return _functionIdListForRewardInMainUI.Count;
        }

        public static FunctionData GetFunctionDataForMainUIRewardByIndex(int index)
        {
            GetFunctionDataDic();

            // index must run from 0 to GetFunctionIdListCount() - 1; otherwise the list throws
            // ArgumentOutOfRangeException.
            return _functionIdListForRewardInMainUI[index];
        }

        private static int CustomSortByUnlockLevel(FunctionData a, FunctionData b)
        {
            if (a.playerLevel < b.playerLevel)
                return -1;

            if (a.playerLevel == b.playerLevel)
                return 0;

            return 1;
        }


        public static FunctionData GetFunctionData(uint functionId)
        {
            GetFunctionDataDic();

            // Unknown ids give null rather than an exception.
            if (_functionDataDic.ContainsKey(functionId))
                return _functionDataDic[functionId];

            return null;
        }

        public static void Clear() 
        {
            _functionDataDic = null;
        }
    }
}
