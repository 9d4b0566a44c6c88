/*
 * Holds expedition chapter rows from config/crusade, parsed once into a dictionary keyed by
 * CrusadeID and cached in a static field.
 */
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Map;
using Zenlavio.Hero.Model;

namespace Zenlavio.Crusade.Model {
    public class CrusadeData {
        private static Dictionary<uint, CrusadeData> _crusadeDataDic;

        [CSVElement("CrusadeID")]
        public uint crusadeID;

        [CSVElement("RobotID")]
        public uint robotID;

        [CSVElement("MapID")]
        public uint mapID;

        [CSVElement("CrusadeName")]
        public string crusadeName;

        public static Dictionary<uint, CrusadeData> GetCrusadeDataDic() {
            if (_crusadeDataDic == null) {
                _crusadeDataDic = CSVUtil.Parse<uint, CrusadeData>("config/crusade", "CrusadeID");
            }
            return _crusadeDataDic;
        }

        /// <summary>
        /// Loads the table if needed, then returns the row, or null when the id is absent.
        /// </summary>
        public static CrusadeData GetCrusadeData(uint crusadeID) {
            CrusadeData.GetCrusadeDataDic();
            if (_crusadeDataDic.ContainsKey(crusadeID)) {
                return _crusadeDataDic[crusadeID];
            } else {
                return null;
            }
        }

        /// <summary>
        /// Dropping the cache makes the next lookup parse the CSV again.
        /// </summary>
        public static void Clear() {
            _crusadeDataDic = null;
        }

    }

}
