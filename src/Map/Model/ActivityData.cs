using System;
using System.Text;
using System.Collections.Generic;

using Zenlavio;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.Map;

using UnityEngine;

namespace Zenlavio.Map.Model
{

    /// <summary>
    /// Activity data
    /// </summary>
    public class ActivityData
    {
        /// <summary>
        /// A lazily built cache of config/festivity keyed by FestivityID. Clear() drops it so the
        /// next access reparses.
        /// </summary>
        private static Dictionary<uint, ActivityData> _activityDataDic;

        #region csv properties
        // festivity id
        [CSVElement("FestivityID")]
        public uint festivityID;
        // specific hero id of god challenge
        [CSVElement("FesModel")]
        public uint godChallengeSpecificHeroId;
        // festival icon name
        [CSVElement("FesIcon")]
        public string fesIcon;
        // ui words id
        [CSVElement("NotesUIWordsID")]
        public uint notesUIWordsID;
        // enter count
        [CSVElement("EnterCount")]
        public uint enterCount;
        // festival picture
        [CSVElement("FesDes")]
        public uint fesDes;
        // static functionId which list in sub_function.csv
        [CSVElement("FunctionId")]
        public uint functionId;
        #endregion

        // god challenge
        [CSVElement("Country")]
        public byte country;

        // id list mapped to index of _mapIDArr
        public uint[] heroIds;
        // advance level list mapped to index of _mapIDArr
        public byte[] heroAdvLevels;
        // final damage bonus of god heroes
        [CSVElement("GodHeroAtt")]
        public float godHeroFinalDamageBonus;
        // final damage bonus of other heroes
        [CSVElement("NotGodHeroAtt")]
        public float notGodHeroFinalDamageBonus;

        // cached value of GetMapID(int idx). 
        // It's include all challenge maps.
        // By indexing this array with a valid map's id, we can find out which one is the requested hero for challenge.
        private uint[] _getMapIDArr;

        // map id
        [CSVElement("MapList")]
        public string mapID {
            set {
                // Only the setter matters: it fills the map ID array from the CSV string. The
                // getter always returns an empty string.
                _getMapIDArr = CSVUtil.GetArrayByString(value);
            }
            get { return string.Empty; }
        }



        public override string ToString()
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append("ActivityID[id:");
            _sb.Append(festivityID);
            _sb.Append("]");
            return _sb.ToString();
        }

        // index start from 0
        public uint GetMapID(int idx) {
            // Out-of-range or unset returns 0 instead of throwing, so 0 must not be a real map ID.
            if (_getMapIDArr == null || idx < 0 || idx >= _getMapIDArr.Length) return 0;
            return _getMapIDArr[idx];
        }

        /// <summary>
        /// This throws if MapList was never set.
        /// </summary>
        public int GetMapCount() {
            return _getMapIDArr.Length;
        }

        /// <summary>
        /// Returns -1 when the ID is absent, and the first position when an ID repeats. It copies
        /// the array into a list on every call.
        /// </summary>
        public int GetMapIdx(uint uiMapID) {
            List<uint> collection = new List<uint>(_getMapIDArr);
            return collection.IndexOf(uiMapID);
        }

		// id list mapped to index of _mapIDArr
		// split heroIdList
		[CSVElement("GodHero")]
		public string heroIdString {
			set {
                // An empty cell leaves heroIds unchanged, which is null unless it was set earlier.
                // Indices line up with MapList, so index i holds the hero for map i.
                if (value != string.Empty) {
                    string[] valueArr = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
                    int len = valueArr.Length;
                    heroIds = new uint[len];
                    for (int i = 0; i < len; i++) {
                        heroIds[i] = uint.Parse(valueArr[i]);
                    }
                }
			}
        }

        /// <summary>
        /// An unknown map gives index -1, which GetRequiredHeroId turns into 0, meaning no hero
        /// required.
        /// </summary>
        public uint GetRequiredHeroIdByMapId(uint mapId)
        {
            return GetRequiredHeroId(GetMapIdx(mapId));
        }

        public uint GetRequiredHeroId(int index) {
			// Returns 0 when the index is negative or past the end. This covers a GodHero list
			// shorter than MapList.
			if (heroIds == null || index < 0 || heroIds.Length - 1 < index)
            {
                return 0;
            }
			return heroIds[index];
        }

		// advance level list mapped to index of _mapIDArr
		// split heroIdList
		[CSVElement("GAdvancedLv")]
		public string heroAdvLvString {
			set {
                // An empty cell leaves heroAdvLevels unchanged. Values above 255 make byte.Parse
                // throw.
                if (value != string.Empty) {
                    string[] valueArr = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
                    int len = valueArr.Length;
                    heroAdvLevels = new byte[len];
                    for (int i = 0; i < len; i++) {
                        heroAdvLevels[i] = byte.Parse(valueArr[i]);
                    }
                }
			}
		}

        /// <summary>
        /// Returns 0 when out of range, which amounts to no minimum level.
        /// </summary>
        public byte GetRequiredHeroStrengthenLv(int index) {
			if (heroAdvLevels == null || index < 0 || heroAdvLevels.Length - 1 < index)
            {
                return 0;
            }
			return heroAdvLevels[index];
        }

        /// <summary>
        /// Returns null for an unknown ID, or when the table could not be parsed.
        /// </summary>
        public static ActivityData GetActivityData(uint uiActivityID) {
            if (GetActivityDataDic() == null) {
                return null;
            }
            if (_activityDataDic.ContainsKey(uiActivityID)) {
                return _activityDataDic[uiActivityID];
            }
            return null;
        }

        public static void Clear() {
            _activityDataDic = null;
        }

        public static Dictionary<uint, ActivityData> GetActivityDataDic() {
            if (_activityDataDic == null) {
                _activityDataDic = CSVUtil.Parse<uint, ActivityData>("config/festivity", "FestivityID");
            }
            return _activityDataDic;
        }
    }
}
