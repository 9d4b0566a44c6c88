/*
 * Row of the config/hot CSV, keyed by BoxID. The whole table is parsed on first access and cached
 * in a static dictionary. Clear drops the cache so the next lookup parses the file again.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Util;

namespace Zenlavio.Lottery.Model
{
    public class HotData
    {
        [CSVElement("BoxID")]
        public uint boxId;

        [CSVElement("Icon")]
        public string strIcon;

        [CSVElement("CollectiveDrawings")]
        public string strAtlas;

        private static Dictionary<uint, HotData> _hotData;

        public static Dictionary<uint, HotData> GetHotData()
        {
            if (_hotData == null)
            {
                _hotData =  CSVUtil.ParseEx<uint, HotData>("config/hot", "BoxID");
            }
            return _hotData;
        }

        /// <summary>
        /// Calls the loader first so the cache exists, and returns null for an unknown id.
        /// </summary>
        public static HotData GetHotData(uint uiId)
        {
            GetHotData();
            if (_hotData.ContainsKey(uiId))
            {
                return _hotData[uiId];
            }
            return null;
        }

        public static void Clear()
        {
            _hotData = null;
        }
    }
}
