/*
 * Loads "config/skilllvup" into a lazily built table keyed by SkillLv, with one row per skill
 * level. The ten LvUpCost columns go into a private dictionary under keys 0 to 9.
 * GetSkillLevelUpCost first finds the row for a level, then reads the cost for a cost type from
 * that row.
 */
using System.Collections.Generic;
using Zenlavio.Util;
using GameBase;

namespace Zenlavio.Hero.Model
{
    public class SkillLevelUpData
    {
        private static Dictionary<uint, SkillLevelUpData> _skillLevelUpDataDic;

        [CSVElement("SkillLv")]
        public uint skillLv;

        /// <summary>
        /// Keys 0 to 9 match columns LvUpCost_1 to LvUpCost_10, and each key is filled by its own
        /// setter.
        /// </summary>
        private Dictionary<byte, uint> _costDic = new Dictionary<byte, uint>();

        public static Dictionary<uint, SkillLevelUpData> GetSkillLevelUpDataDic()
        {
            if (_skillLevelUpDataDic == null)
            {
                _skillLevelUpDataDic = CSVUtil.Parse<uint, SkillLevelUpData>("config/skilllvup", "SkillLv");
            }
            return _skillLevelUpDataDic;
        }

        /// <summary>
        /// A missing level is logged and gives null.
        /// </summary>
        private static SkillLevelUpData GetSkillLevelUpData(uint skillLevel)
        {
            GetSkillLevelUpDataDic();
            if (_skillLevelUpDataDic.ContainsKey(skillLevel))
            {
                return _skillLevelUpDataDic[skillLevel];
            }
            MDebug.LogError("can not find skill level:" + skillLevel);
            return null;
        }

        public static uint GetSkillLevelUpCost(byte skillCostType, uint skillLevel)
        {
            SkillLevelUpData levelUpData = GetSkillLevelUpData(skillLevel);
            // Example: cost type 2 at level 5 reads the row with SkillLv 5, key 2, which is column
            // LvUpCost_3.
            return levelUpData._costDic[skillCostType];
        }

        public static void Clear()
        {
            SkillLevelUpData._skillLevelUpDataDic = null;
        }

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each cost setter may run only once per
        /// instance. The getters return 0, and GetSkillLevelUpCost is the way to read the cost.
        /// </summary>
        [CSVElement("LvUpCost_1")]
        public uint c1
        {
            set
            {
                _costDic.Add(0, value);
            }

            get
            {
                return 0;
            }
        }

        [CSVElement("LvUpCost_2")]
        public uint c2
        {
            set
            {
                _costDic.Add(1, value);
            }

            get
            {
                return 0;
            }
        }

        [CSVElement("LvUpCost_3")]
        public uint c3
        {
            set
            {
                _costDic.Add(2, value);
            }

            get
            {
                return 0;
            }
        }

        [CSVElement("LvUpCost_4")]
        public uint c4
        {
            set
            {
                _costDic.Add(3, value);
            }

            get
            {
                return 0;
            }
        }

        [CSVElement("LvUpCost_5")]
        public uint c5
        {
            set
            {
                _costDic.Add(4, value);
            }

            get
            {
                return 0;
            }
        }

        [CSVElement("LvUpCost_6")]
        public uint c6
        {
            set
            {
                _costDic.Add(5, value);
            }

            get
            {
                return 0;
            }
        }

        [CSVElement("LvUpCost_7")]
        public uint c7
        {
            set
            {
                _costDic.Add(6, value);
            }

            get
            {
                return 0;
            }
        }

        [CSVElement("LvUpCost_8")]
        public uint c8
        {
            set
            {
                _costDic.Add(7, value);
            }

            get
            {
                return 0;
            }
        }

        [CSVElement("LvUpCost_9")]
        public uint c9
        {
            set
            {
                _costDic.Add(8, value);
            }

            get
            {
                return 0;
            }
        }

        [CSVElement("LvUpCost_10")]
        public uint c10
        {
            set
            {
                _costDic.Add(9, value);
            }

            get
            {
                return 0;
            }
        }
    }
}
