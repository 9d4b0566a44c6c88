/*
 * Holds one combo skill row from "config/comboskill", cached in a static dictionary keyed by
 * ComboSkillID. The first lookup builds the cache and Clear drops it. Besides the skill, name and
 * description word IDs and a priority level, each row lists hero IDs in one string, which the
 * setter parses into heroArr; reading heroID gives an empty string.
 */
using System.Collections.Generic;
using System;
using Zenlavio.Util;

namespace Zenlavio.Hero.Model {
    public class ComboSkillData {
        //key:combo ID
        static Dictionary<UInt32, ComboSkillData> _comboSkillDataDic;

        [CSVElement("ComboSkillID")]
        public UInt32 comboSkillID;

        [CSVElement("SkillID")]
        public UInt32 skillID;

        [CSVElement("NameWordID")]
        public UInt32 nameWordID;

        [CSVElement("DesWordID")]
        public UInt32 desWordID;

        [CSVElement("PriorityLv")]
        public UInt32 priorityLV;

        [CSVElement("HeroID")]
        public string heroID {
            set {
                heroArr = CSVUtil.GetArrayByString(value);
            }
            get { return string.Empty; }
        }
        public UInt32[] heroArr;

        [CSVElement("ComEffectRes")]
        public string effectRes;

        public static Dictionary<uint, ComboSkillData> GetComboSkillDataDic() {
            if(_comboSkillDataDic == null) {
                _comboSkillDataDic = CSVUtil.Parse<uint, ComboSkillData>("config/comboskill", "ComboSkillID");
            }

            return _comboSkillDataDic;
        }

        /// <summary>
        /// Calls GetComboSkillDataDic only to make sure the cache is loaded before the key test; an
        /// unknown ID returns null.
        /// </summary>
        public static ComboSkillData GetComboSkillData(uint comboSkillID) {
            GetComboSkillDataDic();
            if(_comboSkillDataDic.ContainsKey(comboSkillID)) {
                return _comboSkillDataDic[comboSkillID];
            }
            return null;
        }

        public static void Clear() {
            _comboSkillDataDic = null;
        }
    }
}
