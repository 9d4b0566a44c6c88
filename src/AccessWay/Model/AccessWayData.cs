/*
 * Loads the "config/systemget" table on first lookup and caches each row under a key built from
 * its resource type and resource id. Callers look up a row with GetAccessWayData, read its
 * produceList of number pairs, and can call Clear to drop the cache so the next lookup reads the
 * table again.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Game;

namespace Zenlavio.AccessWay.Model
{
    public class AccessWayData
    {
        /// <summary>
        /// Null until the first lookup, and again after Clear. Keys take the form "type_resId"; a
        /// row whose type converts to 3 with resId 1001 is stored under "3_1001".
        /// </summary>
        private static Dictionary<string, AccessWayData> _accessWayDataDic;

        [CSVElement("ResID")]
        public UInt32 resId;

        /// <summary>
        /// 类型
        /// </summary>
        [CSVElement("Type")]
        public EGameResType type;

		/// <summary>
		/// Filled only through the ProduceLibraryStr setter when a row is parsed.
		/// </summary>
		private List<KeyValuePair<UInt32, UInt32>> _produceList;

        private static Dictionary<string, AccessWayData> GetAccessWayDataList()
        {
            if (null == _accessWayDataDic)
            {
                _accessWayDataDic = new Dictionary<string,AccessWayData>();
                List<AccessWayData> list = CSVUtil.Parse<AccessWayData>("config/systemget");
                AccessWayData data = null;
                int i = 0, len = list.Count;
                for (; i < len; i++)
                {
                    data = list[i];
                    string str = ((int)data.type).ToString() + "_" + data.resId.ToString();
                    // If two rows share type and id, the later row replaces the earlier one.
                    _accessWayDataDic[str] = data;
                }
                list.Clear();
            }
            return _accessWayDataDic;
        }
        /// <summary>
        /// 获取AccessWayData
        /// </summary>
        /// <param name="id">资源Id</param>
        /// <param name="resType">资源类型</param>
        public static AccessWayData GetAccessWayData(UInt32 id, EGameResType resType)
        {
            // Makes sure the cache is built before the dictionary is read below.
            AccessWayData.GetAccessWayDataList();
            string tempKey = ((int)resType).ToString() + "_" + id.ToString();
            if (_accessWayDataDic.ContainsKey(tempKey))
            {
                return _accessWayDataDic[tempKey];
            }
            // A type and id pair with no row gives null, not an exception.
            return null;
        }

        public static void Clear()
        {
            _accessWayDataDic = null;
        }

        [CSVElement("ProduceList")]
        public String ProduceLibraryStr
        {
            // The getter returns an empty string and does not give back the parsed column.
            private get { return String.Empty; }
            set { _produceList = CSVUtil.GetArrayByString<uint, uint>(value); }
        }

        public List<KeyValuePair<UInt32, UInt32>> produceList
        {
            get { return _produceList; }
        }

    }
}
