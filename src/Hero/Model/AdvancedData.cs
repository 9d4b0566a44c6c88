/*
 * Holds one row of the advancement table from "config/advanced", cached in a static dictionary
 * keyed by AdvancedID. The cache is built on the first lookup and dropped by Clear, so the next
 * lookup reloads it. GetAdvancedData returns null for an unknown ID.
 */
using System.Collections.Generic;
using System;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Hero.Model {
    public class AdvancedData {
        static Dictionary<UInt32, AdvancedData> _advanceDataDic;

        [CSVElement("AdvancedID")]
        public UInt32 advanceID;//进阶ID

        [CSVElement("HeroLv")]
        public UInt32 heroLv;

        [CSVElement("Cost")]
        public string cost {
            set {
                resArr = CSVUtil.ParseGameResData(value);
            }
            get { return string.Empty; }
        }
        public GameResData[] resArr;

        public static Dictionary<uint, AdvancedData> GetAdvanceDataDic() {
            if(_advanceDataDic == null) {
                _advanceDataDic = CSVUtil.Parse<uint, AdvancedData>("config/advanced", "AdvancedID");
            }
            return _advanceDataDic;
        }

        public static AdvancedData GetAdvancedData(uint advanceID) {
            GetAdvanceDataDic();
            if(_advanceDataDic.ContainsKey(advanceID)) {
                return _advanceDataDic[advanceID];
            }
            return null;
        }

        public static void Clear() {
            _advanceDataDic = null;
        }
    }
}
