/*
 * Holds one fate row from "config/fate", cached in a static dictionary keyed by FateID. Lookups
 * return null for unknown IDs, and Clear forces a reload. The FateHero column becomes an array of
 * IDs, and the percent and flat-value property columns are each parsed into a PropertyData. All
 * three properties are write-only, so only the parsed fields can be read.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.Game;

namespace Zenlavio.Hero.Model {
    public class FateData {
        static Dictionary<uint, FateData> _fateDataDic;

        [CSVElement("FateID")]
        public UInt32 fateID;

        [CSVElement("FateHero")]
        public string FateHeroEquip {
            set {
                fateHeroEquipArr = CSVUtil.GetArrayByString(value);
            }
        }
        public UInt32[] fateHeroEquipArr;
        [CSVElement("FateType")]
        public EFateType fateType;

        [CSVElement("FateproPer")]
        public string FateProPercent
        {
            set {
                _propertyFatePercent = PropertyData.PaseCompoundPropertyDataFromString(value);
            }
        }
        public PropertyData _propertyFatePercent;

        [CSVElement("FateproVal")]
        public string FateProAdd {
            set {
                _propertyFateAdd = PropertyData.PaseCompoundPropertyDataFromString(value);
            }
        }
        public PropertyData _propertyFateAdd;

        [CSVElement("DesUIWordsID")]
        public UInt32 desUIWordID;
        
        [CSVElement("StarUIWordsId")]
        public UInt32 descStarUIWordsId;

        public static Dictionary<uint, FateData> GetFateDataDic() {
            if(_fateDataDic == null) {
                _fateDataDic = CSVUtil.Parse<uint, FateData>("config/fate", "FateID");
            }
            return _fateDataDic;
        }

        public static FateData GetFateData(uint fateID) {
            GetFateDataDic();
            if (_fateDataDic.ContainsKey(fateID)) {
                return _fateDataDic[fateID];
            }
            return null;
        }

        public static void Clear() {
            _fateDataDic = null;
        }
    }
}
