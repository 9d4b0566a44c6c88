using System;
using System.Text;
using System.Collections.Generic;

using Zenlavio;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.Model;

namespace Zenlavio.Map.Model {

    /// <summary>
    /// Chapter data 
    /// </summary>
    public class ChapterData {
        /// <summary>
        /// A lazily built cache of config/chapter keyed by ChapterID. Clear() resets it so the next
        /// access reparses.
        /// </summary>
        private static Dictionary<uint, ChapterData> _chapterDataDic;

        #region csv properties

        // chapter id
        [CSVElement("ChapterID")]
        public uint chapterID;
        // ui words id of chapter name
        [CSVElement("NameUIWordsID")]
        public uint nameUIWordsID;
        // picture of main ui of last chapter
        [CSVElement("ChapterPicture")]
        public string chapterPic;
        // background of chapter loading
        [CSVElement("ChapterBackground")]
        public string chapterBG;
        // icon in chapter panel
        [CSVElement("ChapterIcon")]
        public string chapterIcon;


        // for normal copper chest 
        public int normalCopperChestRequiredStarCount;
        // for normal copper chest
        public List<GameResData> normalCopperChestRewardResList;

        // for normal silver chest
        public int normalSilverChestRequiredStarCount;
        // for normal silver chest
        public List<GameResData> normalSilverChestRewardResList;

        // for normal gold chest
        public int normalGoldChestRequiredStarCount;
        // for normal gold chest
        public List<GameResData> normalGoldChestRewardResList;

        // for hard copper chest
        public int hardCopperChestRequiredStarCount;
        // for hard copper chest
        public List<GameResData> hardCopperChestRewardResList;

        // for hard silver chest
        public int hardSilverChestRequiredStarCount;
        // for hard silver chest
        public List<GameResData> hardSilverChestRewardResList;

        // for hard gold chest
        public int hardGoldChestRequiredStarCount;
        // for hard gold chest
        public List<GameResData> hardGoldChestRewardResList;

        // for epic copper chest
        public int epicCopperChestRequiredStarCount;
        // for epic silver chest
        public int epicSilverChestRequiredStarCount;
        // for epic gold chest
        public int epicGoldChestRequiredStarCount;
        // for epic copper chest
        public List<GameResData> epicCopperChestRewardResList;
        // for epic silver chest
        public List<GameResData> epicSilverChestRewardResList;
        // for epic gold chest
        public List<GameResData> epicGoldChestRewardResList;
        #endregion

        public override string ToString()
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append("ChapterData[id:");
            _sb.Append(chapterID);
            _sb.Append(",ChapterPicture:");
            _sb.Append(chapterPic);
            _sb.Append(",ChapterBg:");
            _sb.Append(chapterBG);
            _sb.Append("]");
            return _sb.ToString();
        }

        public static Dictionary<uint, ChapterData> GetChapterDataDic() {
            if (_chapterDataDic == null) {
                _chapterDataDic = CSVUtil.Parse<uint, ChapterData>("config/chapter", "ChapterID");
            }
            return _chapterDataDic;
        }

        public static ChapterData GetChapterData(uint uiChapterID) {
            if (GetChapterDataDic() == null) {
                return null;
            }
            if (_chapterDataDic.ContainsKey(uiChapterID)) {
                return _chapterDataDic[uiChapterID];
            }
            return null;
        }

        public static void Clear() {
            _chapterDataDic = null;
        }

        /// <summary>
        /// Get the map id from normal mode by specifiying the index.
        /// </summary>
        /// <param name="idx">Index.</param>
        private uint GetNormalMapIDByIdx(int idx) {
            // Returns 0 when out of range or unset, so a caller must treat 0 as no map.
            if (_getNormalMapIDArr == null || idx < 0 || idx >= _getNormalMapIDArr.Length) return 0;
            return _getNormalMapIDArr[idx];
        }

        /// <summary>
        /// This count throws if the MapID column was never set. The hard and epic counts likewise
        /// throw if HardMapID and EpicMapID were never set.
        /// </summary>
        private int GetNormalMapCount() {
            return _getNormalMapIDArr.Length;
        }

        /// <summary>
        /// Returns -1 when the ID is absent. It allocates a copy of the array on each call.
        /// </summary>
        private int GetNormalMapIdx(uint uiMapID) {
            List<uint> collection = new List<uint>(_getNormalMapIDArr);
            return collection.IndexOf(uiMapID);
        }

        /// <summary>
        /// Get the map id from hard mode by specifiying the index.
        /// </summary>
        /// <param name="idx">Index.</param>
        private uint GetHardMapIDByIdx(int idx) {
            if (_getHardMapIDArr == null || idx < 0 || idx >= _getHardMapIDArr.Length) return 0;
            return _getHardMapIDArr[idx];
        }

        private uint GetEpicMapIDByIdx(int idx) {
            if (_getEpicMapIDArr == null || idx < 0 || idx >= _getEpicMapIDArr.Length) return 0;
            return _getEpicMapIDArr[idx];
        }

        private int GetHardMapCount() {
            return _getHardMapIDArr.Length;
        }

        private int GetEpicMapCount() {
            return _getEpicMapIDArr.Length;
        }

        private int GetHardMapIdx(uint uiMapID) {
            List<uint> collection = new List<uint>(_getHardMapIDArr);
            return collection.IndexOf(uiMapID);
        }

        private int GetEpicMapIdx(uint uiMapID) {
            List<uint> collection = new List<uint>(_getEpicMapIDArr);
            return collection.IndexOf(uiMapID);
        }

        /// <summary>
        /// Any sub type other than Normal, Hard or Epic gives 0.
        /// </summary>
        public int GetMapCount(EMapSubType subType) {
            int result = 0;
            switch (subType) {
                case EMapSubType.Normal:
                    result = GetNormalMapCount();
                    break;
                case EMapSubType.Hard:
                    result = GetHardMapCount();
                    break;
                case EMapSubType.Epic:
                    result = GetEpicMapCount();
                    break;
            }

            return result;
        }

        // index start from 0
        public uint GetMapID(EMapSubType subType, int idx) {
            uint result = 0;
            switch (subType) {
                case EMapSubType.Normal:
                    result = GetNormalMapIDByIdx(idx);
                    break;
                case EMapSubType.Hard:
                    result = GetHardMapIDByIdx(idx);
                    break;
                case EMapSubType.Epic:
                    result = GetEpicMapIDByIdx(idx);
                    break;
            }

            return result;
        }

        /// <summary>
        /// An unknown sub type returns 0. That is a valid index, unlike the -1 returned for a
        /// missing ID.
        /// </summary>
        public int GetMapIdx(EMapSubType subType, uint uiMapID) {
            int result = 0;
            switch (subType) {
                case EMapSubType.Normal:
                    result = GetNormalMapIdx(uiMapID);
                    break;
                case EMapSubType.Hard:
                    result = GetHardMapIdx(uiMapID);
                    break;
                case EMapSubType.Epic:
                    result = GetEpicMapIdx(uiMapID);
                    break;
            }

            return result;
        }

        #region map

        // cached value of GetMapID(int idx). each class should define 
        // all stages for call GetMapID(int idx), otherwise crashed.
        private uint[] _getNormalMapIDArr;
        // map id
        [CSVElement("MapID")]
        public string mapID {
            set {
                // The MapID setter only fills the normal-mode array, and its getter always returns
                // an empty string. HardMapID and EpicMapID follow the same pattern for their
                // arrays.
                _getNormalMapIDArr = CSVUtil.GetArrayByString(value);
            }
            get { return String.Empty; }
        }

        // cached value of GetMapID(int idx). each class should define 
        // all stages for call GetMapID(int idx), otherwise crashed.
        private uint[] _getHardMapIDArr;

        // map id
        [CSVElement("HardMapID")]
        public string hardMapID {
            set {
                _getHardMapIDArr = CSVUtil.GetArrayByString(value);
            }
            get { return String.Empty; }
        }

        // cached value of GetMapID(int idx). each class should define 
        // all stages for call GetMapID(int idx), otherwise crashed.
        private uint[] _getEpicMapIDArr;

        // map id
        [CSVElement("EpicMapID")]
        public string epicMapID {
            set {
                _getEpicMapIDArr = CSVUtil.GetArrayByString(value);
            }
            get { return String.Empty; }
        }

        #endregion

        #region chest

        /// <summary>
        /// Expects "stars|rewards", where the first field is an integer star count. Fewer than two
        /// non-empty fields throw an IndexOutOfRange, and a non-numeric star count throws. Example:
        /// "15|..." gives requiredStarCount 15 and passes the remainder to ParseGameResData.
        /// </summary>
        private void parseChestData(string chestDataStr, out int requiredStarCount, out List<GameResData> rewardResList) {
            char[] charSeparators = new char[] { '|' };
            // RemoveEmptyEntries means a leading "|" shifts the fields, so "|15|x" still reads 15
            // as the star count.
            string[] resultStrArr = chestDataStr.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
            string requiredStarCountStr = resultStrArr[0];
            string rewardResStr = resultStrArr[1];

            if (!Int32.TryParse(requiredStarCountStr, out requiredStarCount)) {
                throw new Exception("Invalid string for required star count");
            }

            GameResData[] tempRewardResArr = CSVUtil.ParseGameResData(rewardResStr);
            rewardResList = new List<GameResData>(tempRewardResArr);
        }
        
        // normal copper chest
        [CSVElement("CopperChest")]
        public string copperChest {
            set {
                parseChestData(value, out normalCopperChestRequiredStarCount,
                    out normalCopperChestRewardResList);
            }
        }

        // normal silver chest
        [CSVElement("SilverChest")]
        public string silverChest {
            set {
                parseChestData(value, out normalSilverChestRequiredStarCount,
                    out normalSilverChestRewardResList);
            }
        }

        // normal gold chest
        [CSVElement("GoldChest")]
        public string goldChest {
            set {
                parseChestData(value, out normalGoldChestRequiredStarCount,
                    out normalGoldChestRewardResList);
            }
        }

        // hard copper chest
        [CSVElement("CopperChestPro")]
        public string copperChestPro {
            set {
                parseChestData(value, out hardCopperChestRequiredStarCount,
                    out hardCopperChestRewardResList);
            }
        }

        // hard silver chest
        [CSVElement("SilverChestPro")]
        public string silverChestPro {
            set {
                parseChestData(value, out hardSilverChestRequiredStarCount,
                    out hardSilverChestRewardResList);
            }
        }

        // hard gold chest
        [CSVElement("GoldChestPro")]
        public string goldChestPro {
            set {
                parseChestData(value, out hardGoldChestRequiredStarCount,
                    out hardGoldChestRewardResList);
            }
        }

        // epic copper chest
        [CSVElement("CopperChestEpic")]
        public string copperChestEpic {
            set {
                parseChestData(value, out epicCopperChestRequiredStarCount,
                    out epicCopperChestRewardResList);
            }
        }

        // epic silver chest
        [CSVElement("SilverChestEpic")]
        public string silverChestEpic {
            set {
                parseChestData(value, out epicSilverChestRequiredStarCount,
                    out epicSilverChestRewardResList);
            }
        }

        // epic gold chest
        [CSVElement("GoldChestEpic")]
        public string goldChestEpic {
            set {
                parseChestData(value, out epicGoldChestRequiredStarCount,
                    out epicGoldChestRewardResList);
            }
        }

        #endregion
    }
}
