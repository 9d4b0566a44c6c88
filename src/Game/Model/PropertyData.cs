/*
 * Holds one unit's combat stats as a fixed set of float values and builds them from delimited
 * config strings. A readonly flag chosen at construction decides how every stat is stored: in a
 * plain float field or in an EncryptValue<float> wrapper. Each public property reads and writes
 * whichever of the two the flag selects. The static parsers create instances with the
 * parameterless constructor and fill them by position or through AddProperty, keyed by
 * EPropertyType. The overloaded operators then combine stat sets one field at a time and always
 * return a new instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Zenlavio.Battle.Model;

using MDebug;
using GameBase.Core;

namespace Zenlavio.Game.Model
{
    /// <summary>
    /// 属性数据
    /// </summary>
    public class PropertyData
    {

        /// <summary>
        /// 是否是内存加密
        /// </summary>
        public readonly bool useEncryptMemory;

        #region //========================加密数据=========================
        /// <summary>
        /// Each stat has a pair of fields: an EncryptValue wrapper and a plain float. An instance
        /// uses only one of the pair, chosen by useEncryptMemory. The wrapper fields are allocated
        /// only in encrypted mode and stay null otherwise, which is safe only because every
        /// accessor checks the flag before touching them.
        /// </summary>
        private EncryptValue<float> _forceEV;
        /// <summary>
        /// Plain storage used when useEncryptMemory is false. In encrypted mode it keeps its
        /// default 0 and is never read.
        /// </summary>
        private float _forceFloat;
        private EncryptValue<float> _intelligenceEV;
        private float _intelligenceFloat;
        private EncryptValue<float> _commandEV;
        private float _commandFloat;
        private EncryptValue<float> _hpMaxEV;
        private float _hpMaxFloat;
        private EncryptValue<float> _baseHpEV;
        private float _baseHpFloat;
        private EncryptValue<float> _basePhyAtkEV;
        private float _basePhyAtkFloat;
        private EncryptValue<float> _basePhyDefEV;
        private float _basePhyDefFloat;
        private EncryptValue<float> _baseSkillDefEV;
        private float _baseSkillDefFloat;
        private EncryptValue<float> _baseDodgeEV;
        private float _baseDodgeFloat;
        private EncryptValue<float> _baseCritEV;
        private float _baseCritFloat;
        private EncryptValue<float> _baseCritDamEV;
        private float _baseCritDamFloat;
        private EncryptValue<float> _baseCritDefEV;
        private float _baseCritDefFloat;
        private EncryptValue<float> _baseHpRecEV;
        private float _baseHpRecFloat;
        private EncryptValue<float> _baseAngerRecEV;
        private float _baseAngerRecFloat;
        private EncryptValue<float> _baseStartAddAngerEV;
        private float _baseStartAddAngerFloat;
        private EncryptValue<float> _baseCureAtkEV;
        private float _baseCureAtkFloat;
        private EncryptValue<float> _baseCureDefEV;
        private float _baseCureDefFloat;
        private EncryptValue<float> _baseAtkSpeedEV;
        private float _baseAtkSpeedFloat;
        private EncryptValue<float> _baseHitEV;
        private float _baseHitFloat;
        private EncryptValue<float> _baseAddSkillLvEV;
        private float _baseAddSkillLvFloat;
        private EncryptValue<float> _baseHpEatEV;
        private float _baseHpEatFloat;
        private EncryptValue<float> _baseFatalEV;
        private float _baseFatalFloat;
        private EncryptValue<float> _basePhyReduceEV;
        private float _basePhyReduceFloat;
        private EncryptValue<float> _baseMagReduceEV;
        private float _baseMagReduceFloat;
        private EncryptValue<float> _baseTakeoffEquipEV;
        private float _baseTakeoffEquipFloat;
        private EncryptValue<float> _baseAtkHurtPVPEV;
        private float _baseAtkHurtPVPFloat;
        private EncryptValue<float> _baseDefHurtPVPEV;
        private float _baseDefHurtPVPFloat;
        private EncryptValue<float> _baseAtkHurtWeiEV;
        private float _baseAtkHurtWeiFloat;
        private EncryptValue<float> _baseAtkHurtShuEV;
        private float _baseAtkHurtShuFloat;
        private EncryptValue<float> _baseAtkHurtWuEV;
        private float _baseAtkHurtWuFloat;
        private EncryptValue<float> _baseAtkHurtQunxiongEV;
        private float _baseAtkHurtQunxiongFloat;
        private EncryptValue<float> _baseDefHurtWeiEV;
        private float _baseDefHurtWeiFloat;
        private EncryptValue<float> _baseDefHurtShuEV;
        private float _baseDefHurtShuFloat;
        private EncryptValue<float> _baseDefHurtWuEV;
        private float _baseDefHurtWuFloat;
        private EncryptValue<float> _baseDefHurtQunxiongEV;
        private float _baseDefHurtQunxiongFloat;
        private EncryptValue<float> _baseAngerAddEV;
        private float _baseAngerAddFloat;
        private EncryptValue<float> _baseDaZhaoLvEV;
        private float _baseDaZhaoLvFloat;
        #endregion



        /// <summary>
        /// Chains to the main constructor with false, so the object uses plain float storage. Every
        /// static parser below builds its results with this constructor, so parsed data is never in
        /// encrypted mode.
        /// </summary>
        public PropertyData() : this(false)
        {

        }

        /// <summary>
        /// Picks the storage mode for the whole life of the instance. Because the flag is readonly,
        /// an object cannot later switch between plain and encrypted storage. Copying into the
        /// other mode means creating a new instance and assigning the properties.
        /// </summary>
        public PropertyData(bool useEncryptMem)
        {
            // The flag has to be set before the wrappers are allocated and before any property
            // setter runs. The object initializers in the operators depend on this order, because
            // the constructor finishes before their assignments go through the setters.
            this.useEncryptMemory = useEncryptMem;
            // In plain mode nothing is allocated, and the float fields start at their default of
            // 0. In both modes a new instance therefore starts with every stat at zero.
            if(useEncryptMemory)
            {
                // Every wrapper starts at zero, so reads before the first write return 0 in both
                // modes.
                _forceEV = new EncryptValue<float>(0f);
                _intelligenceEV = new EncryptValue<float>(0f);
                _commandEV = new EncryptValue<float>(0f);
                // The int literal 0 converts to 0f, which is the same start value as the 0f
                // literals above.
                _hpMaxEV = new EncryptValue<float>(0);
                _baseHpEV = new EncryptValue<float>(0);
                _basePhyAtkEV = new EncryptValue<float>(0);
                _basePhyDefEV = new EncryptValue<float>(0);
                _baseSkillDefEV = new EncryptValue<float>(0);
                _baseDodgeEV = new EncryptValue<float>(0);
                _baseCritEV = new EncryptValue<float>(0);
                _baseCritDamEV = new EncryptValue<float>(0);
                _baseCritDefEV = new EncryptValue<float>(0);
                _baseHpRecEV = new EncryptValue<float>(0);
                _baseAngerRecEV = new EncryptValue<float>(0);
                _baseStartAddAngerEV = new EncryptValue<float>(0);
                _baseCureAtkEV = new EncryptValue<float>(0);
                _baseCureDefEV = new EncryptValue<float>(0);
                _baseAtkSpeedEV = new EncryptValue<float>(0);
                _baseHitEV = new EncryptValue<float>(0);
                _baseAddSkillLvEV = new EncryptValue<float>(0);
                _baseHpEatEV = new EncryptValue<float>(0);
                _baseFatalEV = new EncryptValue<float>(0);
                _basePhyReduceEV = new EncryptValue<float>(0);
                _baseMagReduceEV = new EncryptValue<float>(0);
                _baseTakeoffEquipEV = new EncryptValue<float>(0);
                _baseAtkHurtPVPEV = new EncryptValue<float>(0);
                _baseDefHurtPVPEV = new EncryptValue<float>(0);
                _baseAtkHurtWeiEV = new EncryptValue<float>(0);
                _baseAtkHurtShuEV = new EncryptValue<float>(0);
                _baseAtkHurtWuEV = new EncryptValue<float>(0);
                _baseAtkHurtQunxiongEV = new EncryptValue<float>(0);
                _baseDefHurtWeiEV = new EncryptValue<float>(0);
                _baseDefHurtShuEV = new EncryptValue<float>(0);
                _baseDefHurtWuEV = new EncryptValue<float>(0);
                _baseDefHurtQunxiongEV = new EncryptValue<float>(0);
                _baseAngerAddEV = new EncryptValue<float>(0);
                _baseDaZhaoLvEV = new EncryptValue<float>(0);
            }
        }

        /// <summary>
        /// Turns a single monster entry into a BattleMonsterData. The string is split on
        /// Util.CSVUtil.SYMBOL_THIRD into at least four positional fields: an id, a name word id, a
        /// property string and a skill string. Any fields after the fourth are ignored. Fewer than
        /// four fields throws IndexOutOfRangeException, and a non-integer in the first two fields
        /// throws from int.Parse.
        /// </summary>
        public static BattleMonsterData PaseBattleMonsterData(string value)
        {
            //0_sq_1_1_100_0_1_1_1_0_130_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_0_1_2_3_4_6_5;1000101;13;1;0;0,1,2,3,4,6,5
            BattleMonsterData bmd = null;
            // Null and empty input are treated the same way and give null instead of an exception.
            // Callers must check for null.
            if(string.IsNullOrEmpty(value))
            {
                return null;
            }

            // StringSplitOptions.None keeps empty fields, so each field stays at its fixed
            // position. An empty id or name field then fails in int.Parse instead of moving the
            // later fields forward.
            string[] strArray = value.Split(Util.CSVUtil.SYMBOL_THIRD, StringSplitOptions.None);
            // The first field goes to the BattleMonsterData constructor. The other fields are
            // assigned afterwards.
            bmd = new BattleMonsterData(int.Parse(strArray[0]));
            // The name word id is parsed as an integer. The property and skill fields below are
            // kept as raw text, which this method does not check.
            bmd.monsterNameWordId  = int.Parse(strArray[1]);
            bmd.propertyDataString = strArray[2];     //character表里的最后三位数代表怪物属性id
            bmd.skillIdString      = strArray[3];

            // The returned object holds only these four values. Anything else on BattleMonsterData
            // keeps whatever its constructor sets.
            return bmd;
        }

        /// <summary>
        /// Reads a full positional stat row, where each field's index decides which stat it fills.
        /// The index-to-property mapping below is the format in force. Index 2 is never read. At
        /// least 34 fields (indexes 0 to 33) are required, and a 35th field is optional.
        /// </summary>
        public static PropertyData PasePropertyDataFromString(string value)
        {
            // The instance is created before the empty check, so for null or empty input it is
            // dropped and null is returned.
            PropertyData tempPD = new PropertyData();

            // Null and empty rows both give null. Callers that combine the result with operator+
            // get null treated as zero there, but the other operators return null.
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            // RemoveEmptyEntries drops empty fields, so one blank field moves every later value
            // down one index into the wrong stat, and may leave too few fields.
            string[] arrays = value.Split(Util.CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);

            // The length is used only to decide whether the optional field at index 34 is present.
            int length = arrays.Length;

            //数据顺序：初始生命上限，物理攻击，未使用（伤害平方项），物防，魔防,闪避率，命中率，暴击率，暴击抗性，暴击伤害
            //自然回血，自然回怒，开幕怒气，治疗强度，受治疗强度，攻击速度，追加技能等级，吸血，必杀，物伤减免，魔伤减免
            //取下装备B，PVP攻伤，PVP防伤，对魏攻击伤害，对蜀攻击伤害，对吴攻击伤害，对群雄攻击伤害，受魏攻击伤害，受蜀攻击伤害
            //受吴攻击伤害，受群雄攻击伤害，伤害时怒气加成，大招几率

            //old：知力，统帅，勇武
            tempPD.force = 0;
            // These three stats are not in the row. They are already zero from the constructor,
            // and these writes keep them at zero.
            tempPD.intelligence = 0;
            tempPD.command = 0;

            // Index 0 fills hpMax. float.Parse(string) uses the current culture's number format,
            // so the decimal separator in the row must match that culture.
            tempPD.hpMax = float.Parse(arrays[0]);
            tempPD.basePhyAtk = float.Parse(arrays[1]);
            // The jump from index 1 to index 3 skips the field at index 2, which no stat reads.
            tempPD.basePhyDef = float.Parse(arrays[3]);
            tempPD.baseSkillDef = float.Parse(arrays[4]);
            tempPD.baseDodge = float.Parse(arrays[5]);
            tempPD.baseHit = float.Parse(arrays[6]);
            tempPD.baseCrit = float.Parse(arrays[7]);
            tempPD.baseCritDef = float.Parse(arrays[8]);
            tempPD.baseCritDam = float.Parse(arrays[9]);
            tempPD.baseHpRec = float.Parse(arrays[10]);
            tempPD.baseAngerRec = float.Parse(arrays[11]);
            tempPD.baseStartAddAnger = float.Parse(arrays[12]);
            tempPD.baseCureAtk = float.Parse(arrays[13]);
            tempPD.baseCureDef = float.Parse(arrays[14]);
            tempPD.baseAtkSpeed = float.Parse(arrays[15]);
            tempPD.baseAddSkillLv = float.Parse(arrays[16]);
            tempPD.baseHpEat = float.Parse(arrays[17]);
            // Index 18 fills baseHp, and index 19 onward fills the remaining stats in the order
            // below. This is the actual layout, whatever order the comment above gives.
            tempPD.baseHp = float.Parse(arrays[18]);
            // From here each index fills the next stat in turn: 19 baseFatal, 20 basePhyReduce, 21
            // baseMagReduce, 22 baseTakeoffEquip, then the two PVP values at 23 and 24.
            tempPD.baseFatal = float.Parse(arrays[19]);
            tempPD.basePhyReduce = float.Parse(arrays[20]);
            tempPD.baseMagReduce = float.Parse(arrays[21]);
            tempPD.baseTakeoffEquip = float.Parse(arrays[22]);
            tempPD.baseAtkHurtPVP = float.Parse(arrays[23]);
            tempPD.baseDefHurtPVP = float.Parse(arrays[24]);
            // Indexes 25 to 28 are the four attack-damage faction values and 29 to 32 are the four
            // matching defence values, in the same faction order.
            tempPD.baseAtkHurtWei = float.Parse(arrays[25]);
            tempPD.baseAtkHurtShu = float.Parse(arrays[26]);
            tempPD.baseAtkHurtWu  = float.Parse(arrays[27]);
            tempPD.baseAtkHurtQunxiong = float.Parse(arrays[28]);
            tempPD.baseDefHurtWei = float.Parse(arrays[29]);
            tempPD.baseDefHurtShu = float.Parse(arrays[30]);
            tempPD.baseDefHurtWu  = float.Parse(arrays[31]);
            tempPD.baseDefHurtQunxiong = float.Parse(arrays[32]);
            // Index 33 is the last required field. A row of 33 or fewer fields throws
            // IndexOutOfRangeException here or earlier.
            tempPD.baseAngerAdd   = float.Parse(arrays[33]);
            // Optional trailing field. A 34-field row has length 34, so the test is true and
            // baseDaZhaoLv stays 0. A 35-field row has length 35, so arrays[34] is parsed.
            tempPD.baseDaZhaoLv   = length <= 34 ? 0 : float.Parse(arrays[34]);

            // The result always uses plain storage because it came from the parameterless
            // constructor.
            return tempPD;
        }

        /// <summary>
        /// 值 气血上限=初始属性+((角色等级-1)*气血成长值+星级加成)*(1+装备百分比)+基础值+装备基础值
        /// </summary>
        /// <param name="value"></param>
        public static void PaseBasePvAddPvBasePpAddPpFromString(string value, out PropertyData pdBaseValue, out PropertyData pdAddValue, 
                                                                out PropertyData pdBasePercent,out PropertyData pdAddPercent)
        {
            //{基础值};{累加值};{基础百分比};{累加百分比}|{基础值2};{累加值2};{基础百分比};{累加百分比}
            //sq_4_30_8.5_569_10_95_10_970_10_450_10_450_10_1
            pdBaseValue = new PropertyData();
            // All four outputs are assigned before any check, so even on early return the caller
            // gets four non-null, all-zero objects, never null.
            pdAddValue = new PropertyData();
            pdBasePercent = new PropertyData();
            pdAddPercent = new PropertyData();
            // An empty string or the literal "0" means no stats, and the four zero objects are
            // returned. A null value does not match either test and goes on to the Split below.
            if (value == string.Empty || value == "0")
            {
                
                return ;
            }
            // Each entry between SYMBOL_FIRST separators describes one stat type together with its
            // four numbers.
            string[] va1 = value.Split(Util.CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
            int count = va1.Length;
            // Entries are handled in order, and each one adds into the four outputs. The same type
            // appearing twice is summed, not overwritten.
            for(int i = 0; i < count; i ++)
            {
                // An entry needs at least five SYMBOL_SECOND fields: type id, base value, added
                // value, base percent and added percent. Fewer fields throw
                // IndexOutOfRangeException, and extra fields are ignored.
                string[] values = va1[i].Split(Util.CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                // The integer is cast to the enum without a range check. An id with no case in
                // AddProperty parses without error but changes no stat.
                EPropertyType pt = (EPropertyType)int.Parse(values[0]);
                // Position 1 goes to pdBaseValue, 2 to pdAddValue, 3 to pdBasePercent and 4 to
                // pdAddPercent, all under the same type. For example, two entries for one type
                // with base values 10 and 20 leave 30 in that stat of pdBaseValue.
                pdBaseValue.AddProperty(pt, float.Parse(values[1]));
                pdAddValue.AddProperty(pt, float.Parse(values[2]));
                pdBasePercent.AddProperty(pt, float.Parse(values[3]));
                pdAddPercent.AddProperty(pt, float.Parse(values[4]));

            }
           
        }

        /// <summary>
        ///解析属性列表
        /// </summary>
        /// <param name="value">e.g. propertyType;valuestr|propertyType;valuestr|propertyType;valuestr</param>
        /// <returns>属性列表</returns>
        public static List<PropertyData> PasePropertyDataListFromString(string value)
        {
            // Parses a list of stat sets with three levels of splitting: SYMBOL_FIRST separates
            // sets, SYMBOL_SECOND separates the stats in a set, and SYMBOL_THIRD separates a type
            // id from its value. An empty string gives an empty list, not null.
            List<PropertyData> list = new List<PropertyData>();
            // RemoveEmptyEntries drops empty sets, so a doubled separator does not produce an
            // all-zero PropertyData in the list.
            string[] arrays = value.Split(Util.CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
            int arrayLen = arrays.Length;
            for (int i = 0; i < arrayLen; ++i)
            {
                // Each outer group becomes exactly one PropertyData, so list index i matches the
                // i-th non-empty group.
                string[] arr = arrays[i].Split(Util.CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                // A fresh zeroed instance for each group keeps the groups' values apart.
                PropertyData pd = new PropertyData();
                int arrLen = arr.Length;
                for(int j = 0;j<arrLen;++j)
                {
                    // Each item needs a type id and a value. An item without a value throws
                    // IndexOutOfRangeException, and anything after the value is ignored.
                    string[] propstrs = arr[j].Split(Util.CSVUtil.SYMBOL_THIRD, StringSplitOptions.RemoveEmptyEntries);
                    EPropertyType ept = (EPropertyType)int.Parse(propstrs[0]);
                    // AddProperty adds, so two items with the same type in one group are summed.
                    // Values 5 and 7 leave 12.
                    pd.AddProperty(ept, float.Parse(propstrs[1]));
                }
                // Groups are added in input order, so callers can rely on positions in the list.
                list.Add(pd);
            }
            return list;
        }

        /// <summary>
        /// 解析下属性数据  "1;物理攻击;200|2;生命;100|3;物理防御;100|4;魔法防御;100|5;闪避率;10|6;命中率;10|7;暴击率;10|8;暴击程度;10"
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static PropertyData PaseCompoundPropertyDataFromString(string value)
        {
            // Folds every type/value pair into one PropertyData. Unlike the list parser there is
            // no grouping level here: pairs are split on SYMBOL_FIRST and then SYMBOL_SECOND.
            PropertyData tempPD = new PropertyData();
            string[] arrays = value.Split(Util.CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);  //1;300|2;300|3;300|4;300|5;300|6;300|7;300|8;300|9;300|10;300
            // The count is read once when the loop starts. This is just a cached array length.
            for (int i = 0, count = arrays.Length; i < count; i++)
            {
                string[] arrays2 = arrays[i].Split(Util.CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                // Repeated type ids are summed by AddProperty. A pair for one type with 10 and
                // another with 5 leaves 15 in that stat. A missing value field throws
                // IndexOutOfRangeException.
                tempPD.AddProperty((EPropertyType)int.Parse(arrays2[0]), float.Parse(arrays2[1]));
            }
            return tempPD;
        }

        /// <summary>
        /// 解析下属性数据  "[属性值].[属性ID]"
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static List<PropertyData> PaseSinglePropertyDataListFromString(string value, out Dictionary<EPropertyType, float> pvDic)
        {
            // Makes one single-stat PropertyData per pair and also fills pvDic from type to value.
            // The list keeps every pair in input order, duplicates included.
            pvDic = new Dictionary<EPropertyType, float>();
            List<PropertyData> pdList = new List<PropertyData>();
            string[] arrays = value.Split(Util.CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);  //1;300|2;300|3;300|4;300|5;300|6;300|7;300|8;300|9;300|10;300
            for (int i = 0, count = arrays.Length; i < count; i++)
            {
                // As in the compound parser, each pair needs a type id and a value, separated by
                // SYMBOL_SECOND.
                string[] arrays2 = arrays[i].Split(Util.CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                PropertyData tempPD = new PropertyData();
                // The enum cast is not checked. For an unknown id, the PropertyData in the list
                // stays all zero, but the id still gets a dictionary entry under that raw enum
                // value.
                EPropertyType pt = (EPropertyType)int.Parse(arrays2[0]);
                tempPD.AddProperty(pt, float.Parse(arrays2[1]));
                // Only the first value for each type goes into the dictionary. Given type A with
                // 10 and then type A with 5, the list holds two objects and pvDic maps A to 10.
                if (!pvDic.ContainsKey(pt))
                {
                    pvDic.Add(pt, float.Parse(arrays2[1]));
                }
                // The list entry is added even when the type is already in the dictionary, so the
                // list and the dictionary can differ in length.
                pdList.Add(tempPD);
            }
            return pdList;
        }

        /// <summary>
        /// Computes stats at a level as base plus growth scaled by level. For example, basePhyAtk
        /// 100 with growth 12 at level 5 gives 100 + 12*5 = 160. At level 0 the result is a copy of
        /// the base. The ushort level is converted implicitly to float for the scalar operator.
        /// </summary>
        public static PropertyData CalProperty(PropertyData basePD, PropertyData growPD, ushort level = 1)
        {
            // Null handling comes from the operators. A null growPD makes the product null, and
            // operator+ then returns a copy of basePD. A null basePD returns the scaled growth.
            // When both are null the result is null.
            return basePD + (growPD) * level;
        }

        //属性_暂用
        public float force
        {
            // Every accessor in this class follows the same pattern: read or write the wrapper's
            // Value when useEncryptMemory is true, otherwise the plain float. Since the flag never
            // changes, the unused field of the pair is never read.
            get
            {
                // In encrypted mode the wrapper here is never null, because the constructor
                // allocates it whenever the flag is true.
                return useEncryptMemory ? _forceEV.Value : _forceFloat;
            }
            set
            {
                // The setter writes only the active field of the pair, so the inactive one keeps
                // its default 0.
                if(useEncryptMemory)
                {
                    _forceEV.Value = value;
                }
                else
                {
                    _forceFloat = value;
                }
            }
        }
        //属性_暂用
        public float intelligence
        {
            get
            {
                // Paired with EPropertyType.Intelligence in AddProperty and GetProperty. The
                // positional row parser always leaves it at zero.
                return useEncryptMemory ? _intelligenceEV.Value : _intelligenceFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _intelligenceEV.Value = value;
                }
                else
                {
                    _intelligenceFloat = value;
                }
            }
        }
        //属性_暂用
        public float command
        {
            get
            {
                // Paired with EPropertyType.Command. Like force and intelligence, it is set to
                // zero by the row parser and filled only through AddProperty or the operators.
                return useEncryptMemory ? _commandEV.Value : _commandFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _commandEV.Value = value;
                }
                else
                {
                    _commandFloat = value;
                }
            }
        }
        //属性_气血上限
        public float hpMax
        {
            get
            {
                // Paired with EPropertyType.HpMax, and filled from index 0 of the positional row.
                return useEncryptMemory ? _hpMaxEV.Value : _hpMaxFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _hpMaxEV.Value = value;
                }
                else
                {
                    _hpMaxFloat = value;
                }
            }
        }
        //属性_暂用
        public float baseHp
        {
            get
            {
                // Paired with EPropertyType.BaseHp. This stat is separate from hpMax and comes
                // from index 18 of the positional row.
                return useEncryptMemory ? _baseHpEV.Value : _baseHpFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseHpEV.Value = value;
                }
                else
                {
                    _baseHpFloat = value;
                }
            }
        }
        //属性_物理攻击
        public float basePhyAtk
        {
            get
            {
                // Paired with EPropertyType.PhyAtk, and filled from index 1 of the positional row.
                return useEncryptMemory ? _basePhyAtkEV.Value : _basePhyAtkFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _basePhyAtkEV.Value = value;
                }
                else
                {
                    _basePhyAtkFloat = value;
                }
            }
        }
        //属性_物理防御
        public float basePhyDef
        {
            get
            {
                // Paired with EPropertyType.PhyDef, and filled from index 3 of the positional row.
                return useEncryptMemory ? _basePhyDefEV.Value : _basePhyDefFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _basePhyDefEV.Value = value;
                }
                else
                {
                    _basePhyDefFloat = value;
                }
            }
        }
        //属性_魔法防御
        public float baseSkillDef
        {
            get
            {
                // Paired with EPropertyType.MagDef, even though the property is named
                // baseSkillDef. It is filled from index 4 of the positional row.
                return useEncryptMemory ? _baseSkillDefEV.Value : _baseSkillDefFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseSkillDefEV.Value = value;
                }
                else
                {
                    _baseSkillDefFloat = value;
                }
            }
        }
        //属性_闪避率_修改
        public float baseDodge
        {
            get
            {
                // Paired with EPropertyType.DodgeLv, and filled from index 5 of the positional
                // row.
                return useEncryptMemory ? _baseDodgeEV.Value : _baseDodgeFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseDodgeEV.Value = value;
                }
                else
                {
                    _baseDodgeFloat = value;
                }
            }
        }
        //属性_暴击率
        public float baseCrit
        {
            get
            {
                // Paired with EPropertyType.BaseCrit, and filled from index 7 of the positional
                // row.
                return useEncryptMemory ? _baseCritEV.Value : _baseCritFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseCritEV.Value = value;
                }
                else
                {
                    _baseCritFloat = value;
                }
            }
        }
        //属性_暴击伤害
        public float baseCritDam
        {
            get
            {
                // Paired with EPropertyType.BaseCritDam, and filled from index 9 of the positional
                // row, after crit defence at index 8.
                return useEncryptMemory ? _baseCritDamEV.Value : _baseCritDamFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseCritDamEV.Value = value;
                }
                else
                {
                    _baseCritDamFloat = value;
                }
            }
        }
        //属性_暴击抗性
        public float baseCritDef
        {
            get
            {
                // Paired with EPropertyType.BaseCritDef, and filled from index 8 of the positional
                // row.
                return useEncryptMemory ? _baseCritDefEV.Value : _baseCritDefFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseCritDefEV.Value = value;
                }
                else
                {
                    _baseCritDefFloat = value;
                }
            }
        }
        //属性_自然回血
        public float baseHpRec
        {
            get
            {
                // Paired with EPropertyType.HpRecover, and filled from index 10 of the positional
                // row.
                return useEncryptMemory ? _baseHpRecEV.Value : _baseHpRecFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseHpRecEV.Value = value;
                }
                else
                {
                    _baseHpRecFloat = value;
                }
            }
        }
        //属性_自然回怒
        public float baseAngerRec
        {
            get
            {
                // Paired with EPropertyType.AngerRecover, and filled from index 11 of the
                // positional row.
                return useEncryptMemory ? _baseAngerRecEV.Value : _baseAngerRecFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseAngerRecEV.Value = value;
                }
                else
                {
                    _baseAngerRecFloat = value;
                }
            }
        }
        //属性_开始怒气
        public float baseStartAddAnger
        {
            get
            {
                // Paired with EPropertyType.AngerBase, even though the property is named
                // baseStartAddAnger. It is filled from index 12 of the positional row.
                return useEncryptMemory ? _baseStartAddAngerEV.Value : _baseStartAddAngerFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseStartAddAngerEV.Value = value;
                }
                else
                {
                    _baseStartAddAngerFloat = value;
                }
            }
        }
        //属性_治疗强度
        public float baseCureAtk
        {
            get
            {
                // Paired with EPropertyType.CureAtk, and filled from index 13 of the positional
                // row.
                return useEncryptMemory ? _baseCureAtkEV.Value : _baseCureAtkFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseCureAtkEV.Value = value;
                }
                else
                {
                    _baseCureAtkFloat = value;
                }
            }
        }
        //属性_受疗强度
        public float baseCureDef
        {
            get
            {
                // Paired with EPropertyType.CureDef, and filled from index 14 of the positional
                // row.
                return useEncryptMemory ? _baseCureDefEV.Value : _baseCureDefFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseCureDefEV.Value = value;
                }
                else
                {
                    _baseCureDefFloat = value;
                }
            }
        }
        //属性_攻击速度
        public float baseAtkSpeed
        {
            get
            {
                // Paired with EPropertyType.AtkSpeed, and filled from index 15 of the positional
                // row.
                return useEncryptMemory ? _baseAtkSpeedEV.Value : _baseAtkSpeedFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseAtkSpeedEV.Value = value;
                }
                else
                {
                    _baseAtkSpeedFloat = value;
                }
            }
        }
        //属性_命中率
        public float baseHit
        {
            get
            {
                // Paired with EPropertyType.HitLv, and filled from index 6 of the positional row.
                return useEncryptMemory ? _baseHitEV.Value : _baseHitFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseHitEV.Value = value;
                }
                else
                {
                    _baseHitFloat = value;
                }
            }
        }
        //属性_追加技能等级
        public float baseAddSkillLv
        {
            get
            {
                // Paired with EPropertyType.SkillLv. It is stored as a float like every other
                // stat, and it is filled from index 16 of the positional row.
                return useEncryptMemory ? _baseAddSkillLvEV.Value : _baseAddSkillLvFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseAddSkillLvEV.Value = value;
                }
                else
                {
                    _baseAddSkillLvFloat = value;
                }
            }
        }
        //属性_吸血
        public float baseHpEat
        {
            get
            {
                // Paired with EPropertyType.EatHpLv, and filled from index 17 of the positional
                // row.
                return useEncryptMemory ? _baseHpEatEV.Value : _baseHpEatFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseHpEatEV.Value = value;
                }
                else
                {
                    _baseHpEatFloat = value;
                }
            }
        }
        //属性_必杀
        public float baseFatal
        {
            get
            {
                // Paired with EPropertyType.Fatal, and filled from index 19 of the positional row.
                return useEncryptMemory ? _baseFatalEV.Value : _baseFatalFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseFatalEV.Value = value;
                }
                else
                {
                    _baseFatalFloat = value;
                }
            }
        }
        //属性_物伤减免
        public float basePhyReduce
        {
            get
            {
                // Paired with EPropertyType.PhyReduce, and filled from index 20 of the positional
                // row.
                return useEncryptMemory ? _basePhyReduceEV.Value : _basePhyReduceFloat;

            }
            set
            {
                if(useEncryptMemory)
                {
                    _basePhyReduceEV.Value = value;
                }
                else
                {
                    _basePhyReduceFloat = value;
                }
            }
        }
        //属性_魔伤减免
        public float baseMagReduce
        {
            get
            {
                // Paired with EPropertyType.MagReduce, and filled from index 21 of the positional
                // row.
                return useEncryptMemory ? _baseMagReduceEV.Value : _baseMagReduceFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseMagReduceEV.Value = value;
                }
                else
                {
                    _baseMagReduceFloat = value;
                }
            }
        }
        //属性_取下装备成本
        public float baseTakeoffEquip
        {
            get
            {
                // Paired with EPropertyType.TakeoffEquip, and filled from index 22 of the
                // positional row.
                return useEncryptMemory ? _baseTakeoffEquipEV.Value : _baseTakeoffEquipFloat;

            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseTakeoffEquipEV.Value = value;
                }
                else
                {
                    _baseTakeoffEquipFloat = value;
                }
            }
        }
        //属性_PVP——攻击伤害
        public float baseAtkHurtPVP
        {
            get
            {
                // Paired with EPropertyType.AtkHurtPVP, and filled from index 23 of the positional
                // row.
                return useEncryptMemory ? _baseAtkHurtPVPEV.Value : _baseAtkHurtPVPFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseAtkHurtPVPEV.Value = value;
                }
                else
                {
                    _baseAtkHurtPVPFloat = value;
                }
            }
        }
        //属性_PVP——防御伤害
        public float baseDefHurtPVP
        {
            get
            {
                // Paired with EPropertyType.DefHurtPVP, and filled from index 24 of the positional
                // row.
                return useEncryptMemory ? _baseDefHurtPVPEV.Value : _baseDefHurtPVPFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseDefHurtPVPEV.Value = value;
                }
                else
                {
                    _baseDefHurtPVPFloat = value;
                }
            }
        }

        /// <summary>
        /// 属性_对魏攻击伤害
        /// </summary>
        public float baseAtkHurtWei
        {
            get
            {
                // Paired with EPropertyType.AtkHurtWei, and filled from index 25. The other three
                // attack faction values follow at 26 to 28.
                return useEncryptMemory ? _baseAtkHurtWeiEV.Value : _baseAtkHurtWeiFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseAtkHurtWeiEV.Value = value;
                }
                else
                {
                    _baseAtkHurtWeiFloat = value;
                }
            }
        }
        /// <summary>
        /// 属性_对蜀攻击伤害
        /// </summary>
        public float baseAtkHurtShu
        {
            get
            {
                return useEncryptMemory ? _baseAtkHurtShuEV.Value : _baseAtkHurtShuFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseAtkHurtShuEV.Value = value;
                }
                else
                {
                    _baseAtkHurtShuFloat = value;
                }
            }
        }
        /// <summary>
        /// 属性_对吴攻击伤害
        /// </summary>
        public float baseAtkHurtWu
        {
            get
            {
                return useEncryptMemory ? _baseAtkHurtWuEV.Value : _baseAtkHurtWuFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseAtkHurtWuEV.Value = value;
                }
                else
                {
                    _baseAtkHurtWuFloat = value;
                }
            }
        }
        /// <summary>
        /// 属性_对群雄攻击伤害
        /// </summary>
        public float baseAtkHurtQunxiong
        {
            get
            {
                // Paired with EPropertyType.AtkHurtQunxiong, and filled from index 28, the last of
                // the attack faction values.
                return useEncryptMemory ? _baseAtkHurtQunxiongEV.Value : _baseAtkHurtQunxiongFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseAtkHurtQunxiongEV.Value = value;
                }
                else
                {
                    _baseAtkHurtQunxiongFloat = value;
                }
            }
        }

        /// <summary>
        /// 属性_受魏攻击伤害减免
        /// </summary>
        public float baseDefHurtWei
        {
            get
            {
                // Paired with EPropertyType.DefHurtWei, and filled from index 29. The other
                // defence faction values follow at 30 to 32.
                return useEncryptMemory ? _baseDefHurtWeiEV.Value : _baseDefHurtWeiFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseDefHurtWeiEV.Value = value;
                }
                else
                {
                    _baseDefHurtWeiFloat = value;
                }
            }
        }
        /// <summary>
        /// 属性_受蜀攻击伤害减免
        /// </summary>
        public float baseDefHurtShu
        {
            get
            {
                return useEncryptMemory ? _baseDefHurtShuEV.Value : _baseDefHurtShuFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseDefHurtShuEV.Value = value;
                }
                else
                {
                    _baseDefHurtShuFloat = value;
                }
            }
        }

        /// <summary>
        /// 属性_受吴攻击伤害减免
        /// </summary>
        public float baseDefHurtWu
        {
            get
            {
                return useEncryptMemory ? _baseDefHurtWuEV.Value : _baseDefHurtWuFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseDefHurtWuEV.Value = value;
                }
                else
                {
                    _baseDefHurtWuFloat = value;
                }
            }
        }

        /// <summary>
        /// 属性_受群雄攻击伤害减免
        /// </summary>
        public float baseDefHurtQunxiong
        {
            get
            {
                // Paired with EPropertyType.DefHurtQunxiong, and filled from index 32 of the
                // positional row.
                return useEncryptMemory ? _baseDefHurtQunxiongEV.Value : _baseDefHurtQunxiongFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseDefHurtQunxiongEV.Value = value;
                }
                else
                {
                    _baseDefHurtQunxiongFloat = value;
                }
            }
        }

        /// <summary>
        /// 属性_伤害时怒气加成
        /// </summary>
        public float baseAngerAdd
        {
            get
            {
                // Paired with EPropertyType.AngerAdd, and filled from index 33, the last required
                // field of the positional row.
                return useEncryptMemory ? _baseAngerAddEV.Value : _baseAngerAddFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseAngerAddEV.Value = value;
                }
                else
                {
                    _baseAngerAddFloat = value;
                }
            }
        }
        /// <summary>
        /// 属性_大招几率
        /// </summary>
        public float baseDaZhaoLv
        {
            get
            {
                // Paired with EPropertyType.DaZhaoLv. This is the only optional field in the
                // positional row and is 0 when the row has 34 fields.
                return useEncryptMemory ? _baseDaZhaoLvEV.Value : _baseDaZhaoLvFloat;
            }
            set
            {
                if(useEncryptMemory)
                {
                    _baseDaZhaoLvEV.Value = value;
                }
                else
                {
                    _baseDaZhaoLvFloat = value;
                }
            }
        }

        /// <summary>
        /// 增加一项数据
        /// </summary>
        /// <param name="ePropertyType"></param>
        /// <param name="property"></param>
        public void AddProperty(EPropertyType ePropertyType, float property)
        {
            // Adds the value to the stat for the given type instead of replacing it, which is why
            // every parser sums repeated types. A type with no case here is ignored without error.
            // Adding a stat means updating the field pair, the constructor, the property, this
            // switch, GetProperty, GetPropertiesNotZero, Reset and all six operators.
            switch (ePropertyType) //Property
            {
                // Each += reads the current value through the getter and writes the sum through
                // the setter, so it works the same way in both storage modes.
                case EPropertyType.Force:
                    force += property;
                    break;
                case EPropertyType.Intelligence:
                    intelligence += property;
                    break;
                case EPropertyType.Command:
                    command += property;
                    break;
                case EPropertyType.HpMax:
                    hpMax += property;
                    break;
                case EPropertyType.BaseHp:
                    baseHp += property;
                    break;
                case EPropertyType.PhyAtk:
                    basePhyAtk += property;
                    break;
                case EPropertyType.PhyDef:
                    basePhyDef += property;
                    break;
                // MagDef maps to baseSkillDef. The enum names and property names do not line up
                // one-to-one, so check this switch before mapping a type by its name.
                case EPropertyType.MagDef:
                    baseSkillDef += property;
                    break;
                // DodgeLv and HitLv map to baseDodge and baseHit.
                case EPropertyType.DodgeLv:
                    baseDodge += property;
                    break;
                case EPropertyType.HitLv:
                    baseHit += property;
                    break;
                case EPropertyType.BaseCrit:
                    baseCrit += property;
                    break;
                case EPropertyType.BaseCritDef:
                    baseCritDef += property;
                    break;
                case EPropertyType.BaseCritDam:
                    baseCritDam += property;
                    break;
                case EPropertyType.HpRecover:
                    baseHpRec += property;
                    break;
                case EPropertyType.AngerRecover:
                    baseAngerRec += property;
                    break;
                // AngerBase maps to baseStartAddAnger.
                case EPropertyType.AngerBase:
                    baseStartAddAnger += property;
                    break;
                case EPropertyType.CureAtk:
                    baseCureAtk += property;
                    break;
                case EPropertyType.CureDef:
                    baseCureDef += property;
                    break;
                case EPropertyType.AtkSpeed:
                    baseAtkSpeed += property;
                    break;
                // SkillLv maps to baseAddSkillLv, and EatHpLv maps to baseHpEat.
                case EPropertyType.SkillLv:
                    baseAddSkillLv += property;
                    break;
                case EPropertyType.EatHpLv:
                    baseHpEat += property;
                    break;
                case EPropertyType.Fatal:
                    baseFatal += property;
                    break;
                case EPropertyType.PhyReduce:
                    basePhyReduce += property;
                    break;
                case EPropertyType.MagReduce:
                    baseMagReduce += property;
                    break;
                case EPropertyType.TakeoffEquip:
                    baseTakeoffEquip += property;
                    break;
                case EPropertyType.AtkHurtPVP:
                    baseAtkHurtPVP += property;
                    break;
                case EPropertyType.DefHurtPVP:
                    baseDefHurtPVP += property;
                    break;
                case EPropertyType.AtkHurtWei:
                    baseAtkHurtWei += property;
                    break;
                case EPropertyType.AtkHurtShu:
                    baseAtkHurtShu += property;
                    break;
                case EPropertyType.AtkHurtWu:
                    baseAtkHurtWu += property;
                    break;
                case EPropertyType.AtkHurtQunxiong:
                    baseAtkHurtQunxiong += property;
                    break;
                case EPropertyType.DefHurtWei:
                    baseDefHurtWei += property;
                    break;
                case EPropertyType.DefHurtShu:
                    baseDefHurtShu += property;
                    break;
                case EPropertyType.DefHurtWu:
                    baseDefHurtWu += property;
                    break;
                case EPropertyType.DefHurtQunxiong:
                    baseDefHurtQunxiong += property;
                    break;
                case EPropertyType.AngerAdd:
                    baseAngerAdd += property;
                    break;
                case EPropertyType.DaZhaoLv:
                    baseDaZhaoLv += property;
                    break;
            }
        }
        /// <summary>
        /// 获取一项数据
        /// </summary>
        /// <param name="ePropertyType"></param>
        public float GetProperty(EPropertyType ePropertyType)
        {
            // The default 0 is returned for any type with no case, so a caller cannot tell an
            // unknown type from a stat that is zero.
            float value = 0;
            // The type-to-property mapping must stay the same as in AddProperty, or a value stored
            // under one type would be read back under another.
            switch (ePropertyType) //Property
            {
                case EPropertyType.Force:
                    value = force;
                    break;
                case EPropertyType.Intelligence:
                    value = intelligence;
                    break;
                case EPropertyType.Command:
                    value = command;
                    break;
                case EPropertyType.HpMax:
                    value = hpMax;
                    break;
                case EPropertyType.BaseHp:
                    value = baseHp;
                    break;
                case EPropertyType.PhyAtk:
                    value = basePhyAtk;
                    break;
                case EPropertyType.PhyDef:
                    value = basePhyDef;
                    break;
                case EPropertyType.MagDef:
                    value = baseSkillDef;
                    break;
                case EPropertyType.DodgeLv:
                    value = baseDodge;
                    break;
                case EPropertyType.HitLv:
                    value = baseHit;
                    break;
                case EPropertyType.BaseCrit:
                    value = baseCrit;
                    break;
                case EPropertyType.BaseCritDef:
                    value = baseCritDef;
                    break;
                case EPropertyType.BaseCritDam:
                    value = baseCritDam;
                    break;
                case EPropertyType.HpRecover:
                    value = baseHpRec;
                    break;
                case EPropertyType.AngerRecover:
                    value = baseAngerRec;
                    break;
                case EPropertyType.AngerBase:
                    value = baseStartAddAnger;
                    break;
                case EPropertyType.CureAtk:
                    value = baseCureAtk;
                    break;
                case EPropertyType.CureDef:
                    value = baseCureDef;
                    break;
                case EPropertyType.AtkSpeed:
                    value = baseAtkSpeed;
                    break;
                case EPropertyType.SkillLv:
                    value = baseAddSkillLv;
                    break;
                case EPropertyType.EatHpLv:
                    value = baseHpEat;
                    break;
                case EPropertyType.Fatal:
                    value = baseFatal;
                    break;
                case EPropertyType.PhyReduce:
                    value = basePhyReduce;
                    break;
                case EPropertyType.MagReduce:
                    value = baseMagReduce;
                    break;
                case EPropertyType.TakeoffEquip:
                    value = baseTakeoffEquip;
                    break;
                case EPropertyType.AtkHurtPVP:
                    value = baseAtkHurtPVP;
                    break;
                case EPropertyType.DefHurtPVP:
                    value = baseDefHurtPVP;
                    break;
                case EPropertyType.AtkHurtWei:
                    value = baseAtkHurtWei;
                    break;
                case EPropertyType.AtkHurtShu:
                    value = baseAtkHurtShu;
                    break;
                case EPropertyType.AtkHurtWu:
                    value = baseAtkHurtWu;
                    break;
                case EPropertyType.AtkHurtQunxiong:
                    value = baseAtkHurtQunxiong;
                    break;
                case EPropertyType.DefHurtWei:
                    value = baseDefHurtWei;
                    break;
                case EPropertyType.DefHurtShu:
                    value = baseDefHurtShu;
                    break;
                case EPropertyType.DefHurtWu:
                    value = baseDefHurtWu;
                    break;
                case EPropertyType.DefHurtQunxiong:
                    value = baseDefHurtQunxiong;
                    break;
                case EPropertyType.AngerAdd:
                    value = baseAngerAdd;
                    break;
                case EPropertyType.DaZhaoLv:
                    value = baseDaZhaoLv;
                    break;
            }
            // This returns a value read through the getter. Changing it does not affect the
            // instance.
            return value;
        }

        /// <summary>
        /// 获取所有不为0的属性
        /// </summary>
        /// <returns></returns>
        public Dictionary<EPropertyType, float> GetPropertiesNotZero()
        {
            // Collects every stat whose value is not exactly zero into a new dictionary keyed by
            // EPropertyType. Each key is added once, so Add cannot throw on a duplicate. Negative
            // values and NaN are included, while 0 and -0 are left out.
            Dictionary<EPropertyType, float> dic = new Dictionary<EPropertyType, float>();
            //添加属性
            if (force != 0)
            {
                // The comparison is exact, so a tiny float remainder from operator arithmetic,
                // such as after subtracting two close values, still counts as non-zero and is
                // included.
                dic.Add(EPropertyType.Force, force);
            }
            if (intelligence != 0)
            {
                dic.Add(EPropertyType.Intelligence, intelligence);
            }
            if (command != 0)
            {
                dic.Add(EPropertyType.Command, command);
            }
            if (hpMax != 0)
            {
                dic.Add(EPropertyType.HpMax, hpMax);
            }
            if (baseHp != 0)
            {
                dic.Add(EPropertyType.BaseHp, baseHp);
            }
            if (basePhyAtk != 0)
            {
                dic.Add(EPropertyType.PhyAtk, basePhyAtk);
            }
            if (basePhyDef != 0)
            {
                dic.Add(EPropertyType.PhyDef, basePhyDef);
            }
            if (baseSkillDef != 0)
            {
                dic.Add(EPropertyType.MagDef, baseSkillDef);
            }
            if (baseDodge != 0)
            {
                dic.Add(EPropertyType.DodgeLv, baseDodge);
            }
            if (baseCrit != 0)
            {
                dic.Add(EPropertyType.BaseCrit, baseCrit);
            }
            // Crit damage is checked before crit defence here, unlike in GetProperty. Only which
            // keys end up present matters, not the order they are checked in.
            if (baseCritDam != 0)
            {
                dic.Add(EPropertyType.BaseCritDam, baseCritDam);
            }
            if (baseCritDef != 0)
            {
                dic.Add(EPropertyType.BaseCritDef, baseCritDef);
            }
            if (baseHpRec != 0)
            {
                dic.Add(EPropertyType.HpRecover, baseHpRec);
            }
            if (baseAngerRec != 0)
            {
                dic.Add(EPropertyType.AngerRecover, baseAngerRec);
            }
            if (baseStartAddAnger != 0)
            {
                dic.Add(EPropertyType.AngerBase, baseStartAddAnger);
            }
            if (baseCureAtk != 0)
            {
                dic.Add(EPropertyType.CureAtk, baseCureAtk);
            }
            if (baseCureDef != 0)
            {
                dic.Add(EPropertyType.CureDef, baseCureDef);
            }
            if (baseAtkSpeed != 0)
            {
                dic.Add(EPropertyType.AtkSpeed, baseAtkSpeed);
            }
            if (baseHit != 0)
            {
                dic.Add(EPropertyType.HitLv, baseHit);
            }
            if (baseAddSkillLv != 0)
            {
                dic.Add(EPropertyType.SkillLv, baseAddSkillLv);
            }
            if (baseHpEat != 0)
            {
                dic.Add(EPropertyType.EatHpLv, baseHpEat);
            }
            if (baseFatal != 0)
            {
                dic.Add(EPropertyType.Fatal, baseFatal);
            }
            if (basePhyReduce != 0)
            {
                dic.Add(EPropertyType.PhyReduce, basePhyReduce);
            }
            if (baseMagReduce != 0)
            {
                dic.Add(EPropertyType.MagReduce, baseMagReduce);
            }
            if (baseTakeoffEquip != 0)
            {
                dic.Add(EPropertyType.TakeoffEquip, baseTakeoffEquip);
            }
            if (baseAtkHurtPVP != 0)
            {
                dic.Add(EPropertyType.AtkHurtPVP, baseAtkHurtPVP);
            }
            if (baseDefHurtPVP != 0)
            {
                dic.Add(EPropertyType.DefHurtPVP, baseDefHurtPVP);
            }
            if (baseAtkHurtWei != 0)
            {
                dic.Add(EPropertyType.AtkHurtWei, baseAtkHurtWei);
            }
            if (baseAtkHurtShu != 0)
            {
                dic.Add(EPropertyType.AtkHurtShu, baseAtkHurtShu);
            }
            if (baseAtkHurtWu != 0)
            {
                dic.Add(EPropertyType.AtkHurtWu, baseAtkHurtWu);
            }
            if (baseAtkHurtQunxiong != 0)
            {
                dic.Add(EPropertyType.AtkHurtQunxiong, baseAtkHurtQunxiong);
            }
            if (baseDefHurtWei != 0)
            {
                dic.Add(EPropertyType.DefHurtWei, baseDefHurtWei);
            }
            if (baseDefHurtShu != 0)
            {
                dic.Add(EPropertyType.DefHurtShu, baseDefHurtShu);
            }
            if (baseDefHurtWu != 0)
            {
                dic.Add(EPropertyType.DefHurtWu, baseDefHurtWu);
            }
            if (baseDefHurtQunxiong != 0)
            {
                dic.Add(EPropertyType.DefHurtQunxiong, baseDefHurtQunxiong);
            }
            if (baseAngerAdd != 0)
            {
                dic.Add(EPropertyType.AngerAdd, baseAngerAdd);
            }
            if (baseDaZhaoLv != 0)
            {
                dic.Add(EPropertyType.DaZhaoLv, baseDaZhaoLv);
            }
            // A set with every stat at zero gives an empty dictionary, not null.
            return dic;
        }

        /// <summary>
        /// Puts every stat back to zero through the setters. The storage mode and the existing
        /// wrappers stay as they are, so the instance can be reused without allocating new ones.
        /// </summary>
        public void Reset()
        {
            // This list must name every stat property. Any stat left out here keeps its old value
            // after a reset.
            force = 0;
            intelligence = 0;
            command = 0;
            hpMax = 0;
            baseHp = 0;
            basePhyAtk = 0;
            basePhyDef = 0;
            baseSkillDef = 0;
            baseDodge = 0;
            baseCrit = 0;
            baseCritDam = 0;
            baseCritDef = 0;
            baseHpRec = 0;
            baseAngerRec = 0;
            baseStartAddAnger = 0;
            baseCureAtk = 0;
            baseCureDef = 0;
            baseAtkSpeed = 0;
            baseHit = 0;
            baseAddSkillLv = 0;
            baseHpEat = 0;
            baseFatal = 0;
            basePhyReduce = 0;
            baseMagReduce = 0;
            baseTakeoffEquip = 0;
            baseAtkHurtPVP = 0;
            baseDefHurtPVP = 0;
            baseAtkHurtWei = 0;
            baseAtkHurtShu = 0;
            baseAtkHurtWu = 0;
            baseAtkHurtQunxiong = 0;
            baseDefHurtWei = 0;
            baseDefHurtShu = 0;
            baseDefHurtWu = 0;
            baseDefHurtQunxiong = 0;
            baseAngerAdd = 0;
            baseDaZhaoLv = 0;
        }

        public override string ToString()
        {
            StringBuilder values = new StringBuilder();

            return values.ToString();
        }

        #region //===============================运算符重构=========================================
        /// <summary>
        /// Adds two stat sets field by field into a new instance, leaving both operands unchanged.
        /// The result uses encrypted storage if either operand does. For example, basePhyAtk 100
        /// plus 30 gives 130.
        /// </summary>
        public static PropertyData operator +(PropertyData one, PropertyData two)
        {
            // A null operand counts as zero: the other operand is copied through the scalar
            // operator, adding 0. When both are null, two + 0 also returns null.
            if (one == null)
            {
                // Adding 0 builds a new copy instead of returning the same reference, so changes
                // to the result do not affect the operand. The copy keeps the operand's storage
                // mode.
                return two + 0;
            }
            if(two == null)
            {
                // Same as above with the roles swapped: one + 0 copies the left operand.
                return one + 0;
            }
            PropertyData pd; 
            // The object initializer runs after the constructor, so the wrappers already exist
            // when these assignments go through the setters in encrypted mode.
            pd = new PropertyData(one.useEncryptMemory || two.useEncryptMemory)
            {
                force = one.force + two.force,
                intelligence = one.intelligence + two.intelligence,
                command = one.command + two.command,
                hpMax = one.hpMax + two.hpMax,
                baseHp = one.baseHp + two.baseHp,
                basePhyAtk = one.basePhyAtk + two.basePhyAtk,
                basePhyDef = one.basePhyDef + two.basePhyDef,
                baseSkillDef = one.baseSkillDef + two.baseSkillDef,
                baseDodge = one.baseDodge + two.baseDodge,
                baseCrit = one.baseCrit + two.baseCrit,
                baseCritDam = one.baseCritDam + two.baseCritDam,
                baseCritDef = one.baseCritDef + two.baseCritDef,
                baseHpRec = one.baseHpRec + two.baseHpRec,
                baseAngerRec = one.baseAngerRec + two.baseAngerRec,
                baseStartAddAnger = one.baseStartAddAnger + two.baseStartAddAnger,
                baseCureAtk = one.baseCureAtk + two.baseCureAtk,
                baseCureDef = one.baseCureDef + two.baseCureDef,
                baseAtkSpeed = one.baseAtkSpeed + two.baseAtkSpeed,
                baseHit = one.baseHit + two.baseHit,
                baseAddSkillLv = one.baseAddSkillLv + two.baseAddSkillLv,
                baseHpEat = one.baseHpEat + two.baseHpEat,
                baseFatal = one.baseFatal + two.baseFatal,
                basePhyReduce = one.basePhyReduce + two.basePhyReduce,
                baseMagReduce = one.baseMagReduce + two.baseMagReduce,
                baseTakeoffEquip = one.baseTakeoffEquip + two.baseTakeoffEquip,
                baseAtkHurtPVP = one.baseAtkHurtPVP + two.baseAtkHurtPVP,
                baseDefHurtPVP = one.baseDefHurtPVP + two.baseDefHurtPVP,
                baseAtkHurtWei = one.baseAtkHurtWei + two.baseAtkHurtWei,
                baseAtkHurtShu = one.baseAtkHurtShu + two.baseAtkHurtShu,
                baseAtkHurtWu = one.baseAtkHurtWu + two.baseAtkHurtWu,
                baseAtkHurtQunxiong = one.baseAtkHurtQunxiong + two.baseAtkHurtQunxiong,
                baseDefHurtWei = one.baseDefHurtWei + two.baseDefHurtWei,
                baseDefHurtShu = one.baseDefHurtShu + two.baseDefHurtShu,
                baseDefHurtWu = one.baseDefHurtWu + two.baseDefHurtWu,
                baseDefHurtQunxiong = one.baseDefHurtQunxiong + two.baseDefHurtQunxiong,
                baseAngerAdd = one.baseAngerAdd + two.baseAngerAdd,
                baseDaZhaoLv = one.baseDaZhaoLv + two.baseDaZhaoLv
            };
            // Always a new instance, even when one operand is all zero.
            return pd;
        }

        /// <summary>
        /// Adds the same scalar to every stat, including the ones that were zero. Adding 1 to an
        /// all-zero set makes every stat 1, so GetPropertiesNotZero would then report them all.
        /// </summary>
        public static PropertyData operator+(PropertyData one, float two)
        {
            // Null stays null here. This is the path that gives null when operator+ gets two null
            // operands.
            if(one == null)
            {
                return null;
            }
            PropertyData pd;
            // The result keeps the operand's storage mode, because there is no second PropertyData
            // to consider.
            pd = new PropertyData(one.useEncryptMemory) 
            {
                force = one.force + two,
                intelligence = one.intelligence + two,
                command = one.command + two,
                hpMax = one.hpMax + two,
                baseHp = one.baseHp + two,
                basePhyAtk = one.basePhyAtk + two,
                basePhyDef = one.basePhyDef + two,
                baseSkillDef = one.baseSkillDef + two,
                baseDodge = one.baseDodge + two,
                baseCrit = one.baseCrit + two,
                baseCritDam = one.baseCritDam + two,
                baseCritDef = one.baseCritDef + two,
                baseHpRec = one.baseHpRec + two,
                baseAngerRec = one.baseAngerRec + two,
                baseStartAddAnger = one.baseStartAddAnger + two,
                baseCureAtk = one.baseCureAtk + two,
                baseCureDef = one.baseCureDef + two,
                baseAtkSpeed = one.baseAtkSpeed + two,
                baseHit = one.baseHit + two,
                baseAddSkillLv = one.baseAddSkillLv + two,
                baseHpEat = one.baseHpEat + two,
                baseFatal = one.baseFatal + two,
                basePhyReduce = one.basePhyReduce + two,
                baseMagReduce = one.baseMagReduce + two,
                baseTakeoffEquip = one.baseTakeoffEquip + two,
                baseAtkHurtPVP = one.baseAtkHurtPVP + two,
                baseDefHurtPVP = one.baseDefHurtPVP + two,
                baseAtkHurtWei = one.baseAtkHurtWei + two,
                baseAtkHurtShu = one.baseAtkHurtShu + two,
                baseAtkHurtWu = one.baseAtkHurtWu + two,
                baseAtkHurtQunxiong = one.baseAtkHurtQunxiong + two,
                baseDefHurtWei = one.baseDefHurtWei + two,
                baseDefHurtShu = one.baseDefHurtShu + two,
                baseDefHurtWu = one.baseDefHurtWu + two,
                baseDefHurtQunxiong = one.baseDefHurtQunxiong + two,
                baseAngerAdd = one.baseAngerAdd + two,
                baseDaZhaoLv = one.baseDaZhaoLv + two
            };
            return pd;
        }

        /// <summary>
        /// Subtracts field by field into a new instance. Unlike operator+, either operand being
        /// null gives null instead of being treated as zero. For example, hpMax 1000 minus 250
        /// gives 750, and results can be negative.
        /// </summary>
        public static PropertyData operator-(PropertyData one, PropertyData two)
        {
            // Callers combining sets that may be null should note that a - b can be null even
            // though a + b is not.
            if(one == null || two == null)
            {
                return null;
            }
            PropertyData pd;
            // As with addition, the result is encrypted if either operand is.
            pd = new PropertyData(one.useEncryptMemory || two.useEncryptMemory) 
            {
                force = one.force - two.force,
                intelligence = one.intelligence - two.intelligence,
                command = one.command - two.command,
                hpMax = one.hpMax - two.hpMax,
                baseHp = one.baseHp - two.baseHp,
                basePhyAtk = one.basePhyAtk - two.basePhyAtk,
                basePhyDef = one.basePhyDef - two.basePhyDef,
                baseSkillDef = one.baseSkillDef - two.baseSkillDef,
                baseDodge = one.baseDodge - two.baseDodge,
                baseCrit = one.baseCrit - two.baseCrit,
                baseCritDam = one.baseCritDam - two.baseCritDam,
                baseCritDef = one.baseCritDef - two.baseCritDef,
                baseHpRec = one.baseHpRec - two.baseHpRec,
                baseAngerRec = one.baseAngerRec - two.baseAngerRec,
                baseStartAddAnger = one.baseStartAddAnger - two.baseStartAddAnger,
                baseCureAtk = one.baseCureAtk - two.baseCureAtk,
                baseCureDef = one.baseCureDef - two.baseCureDef,
                baseAtkSpeed = one.baseAtkSpeed - two.baseAtkSpeed,
                baseHit = one.baseHit - two.baseHit,
                baseAddSkillLv = one.baseAddSkillLv - two.baseAddSkillLv,
                baseHpEat = one.baseHpEat - two.baseHpEat,
                baseFatal = one.baseFatal - two.baseFatal,
                basePhyReduce = one.basePhyReduce - two.basePhyReduce,
                baseMagReduce = one.baseMagReduce - two.baseMagReduce,
                baseTakeoffEquip = one.baseTakeoffEquip - two.baseTakeoffEquip,
                baseAtkHurtPVP = one.baseAtkHurtPVP - two.baseAtkHurtPVP,
                baseDefHurtPVP = one.baseDefHurtPVP - two.baseDefHurtPVP,
                baseAtkHurtWei = one.baseAtkHurtWei - two.baseAtkHurtWei,
                baseAtkHurtShu = one.baseAtkHurtShu - two.baseAtkHurtShu,
                baseAtkHurtWu = one.baseAtkHurtWu - two.baseAtkHurtWu,
                baseAtkHurtQunxiong = one.baseAtkHurtQunxiong - two.baseAtkHurtQunxiong,
                baseDefHurtWei = one.baseDefHurtWei - two.baseDefHurtWei,
                baseDefHurtShu = one.baseDefHurtShu - two.baseDefHurtShu,
                baseDefHurtWu = one.baseDefHurtWu - two.baseDefHurtWu,
                baseDefHurtQunxiong = one.baseDefHurtQunxiong - two.baseDefHurtQunxiong,
                baseAngerAdd = one.baseAngerAdd - two.baseAngerAdd,
                baseDaZhaoLv = one.baseDaZhaoLv - two.baseDaZhaoLv
            };
            return pd;
        }

        /// <summary>
        /// Subtracts the same scalar from every stat, so stats that were zero become negative.
        /// Subtracting 5 from an all-zero set leaves every stat at -5.
        /// </summary>
        public static PropertyData operator-(PropertyData one, float two)
        {
            if(one == null)
            {
                return null;
            }
            PropertyData pd;
            // Keeps the operand's storage mode and builds a new instance.
            pd = new PropertyData(one.useEncryptMemory) 
            {
                force = one.force - two,
                intelligence = one.intelligence - two,
                command = one.command - two,
                hpMax = one.hpMax - two,
                baseHp = one.baseHp - two,
                basePhyAtk = one.basePhyAtk - two,
                basePhyDef = one.basePhyDef - two,
                baseSkillDef = one.baseSkillDef - two,
                baseDodge = one.baseDodge - two,
                baseCrit = one.baseCrit - two,
                baseCritDam = one.baseCritDam - two,
                baseCritDef = one.baseCritDef - two,
                baseHpRec = one.baseHpRec - two,
                baseAngerRec = one.baseAngerRec - two,
                baseStartAddAnger = one.baseStartAddAnger - two,
                baseCureAtk = one.baseCureAtk - two,
                baseCureDef = one.baseCureDef - two,
                baseAtkSpeed = one.baseAtkSpeed - two,
                baseHit = one.baseHit - two,
                baseAddSkillLv = one.baseAddSkillLv - two,
                baseHpEat = one.baseHpEat - two,
                baseFatal = one.baseFatal - two,
                basePhyReduce = one.basePhyReduce - two,
                baseMagReduce = one.baseMagReduce - two,
                baseTakeoffEquip = one.baseTakeoffEquip - two,
                baseAtkHurtPVP = one.baseAtkHurtPVP - two,
                baseDefHurtPVP = one.baseDefHurtPVP - two,
                baseAtkHurtWei = one.baseAtkHurtWei - two,
                baseAtkHurtShu = one.baseAtkHurtShu - two,
                baseAtkHurtWu = one.baseAtkHurtWu - two,
                baseAtkHurtQunxiong = one.baseAtkHurtQunxiong - two,
                baseDefHurtWei = one.baseDefHurtWei - two,
                baseDefHurtShu = one.baseDefHurtShu - two,
                baseDefHurtWu = one.baseDefHurtWu - two,
                baseDefHurtQunxiong = one.baseDefHurtQunxiong - two,
                baseAngerAdd = one.baseAngerAdd - two,
                baseDaZhaoLv = one.baseDaZhaoLv - two
            };
            return pd;
        }

        /// <summary>
        /// Multiplies field by field into a new instance. Either operand null gives null. A stat
        /// that is zero in either set is zero in the result. For example, hpMax 1000 times hpMax
        /// 1.2 gives 1200, while any stat the second set leaves at 0 is wiped out.
        /// </summary>
        public static PropertyData operator *(PropertyData one, PropertyData two)
        {
            if(one == null || two == null)
            {
                return null;
            }
            PropertyData pd;
            // The result is encrypted if either operand is, as with the other two-set operators.
            pd = new PropertyData(one.useEncryptMemory || two.useEncryptMemory)
            {
                force = one.force * two.force,
                intelligence = one.intelligence * two.intelligence,
                command = one.command * two.command,
                hpMax = one.hpMax * two.hpMax,
                baseHp = one.baseHp * two.baseHp,
                basePhyAtk = one.basePhyAtk * two.basePhyAtk,
                basePhyDef = one.basePhyDef * two.basePhyDef,
                baseSkillDef = one.baseSkillDef * two.baseSkillDef,
                baseDodge = one.baseDodge * two.baseDodge,
                baseCrit = one.baseCrit * two.baseCrit,
                baseCritDam = one.baseCritDam * two.baseCritDam,
                baseCritDef = one.baseCritDef * two.baseCritDef,
                baseHpRec = one.baseHpRec * two.baseHpRec,
                baseAngerRec = one.baseAngerRec * two.baseAngerRec,
                baseStartAddAnger = one.baseStartAddAnger * two.baseStartAddAnger,
                baseCureAtk = one.baseCureAtk * two.baseCureAtk,
                baseCureDef = one.baseCureDef * two.baseCureDef,
                baseAtkSpeed = one.baseAtkSpeed * two.baseAtkSpeed,
                baseHit = one.baseHit * two.baseHit,
                baseAddSkillLv = one.baseAddSkillLv * two.baseAddSkillLv,
                baseHpEat = one.baseHpEat * two.baseHpEat,
                baseFatal = one.baseFatal * two.baseFatal,
                basePhyReduce = one.basePhyReduce * two.basePhyReduce,
                baseMagReduce = one.baseMagReduce * two.baseMagReduce,
                baseTakeoffEquip = one.baseTakeoffEquip * two.baseTakeoffEquip,
                baseAtkHurtPVP = one.baseAtkHurtPVP * two.baseAtkHurtPVP,
                baseDefHurtPVP = one.baseDefHurtPVP * two.baseDefHurtPVP,
                baseAtkHurtWei = one.baseAtkHurtWei * two.baseAtkHurtWei,
                baseAtkHurtShu = one.baseAtkHurtShu * two.baseAtkHurtShu,
                baseAtkHurtWu = one.baseAtkHurtWu * two.baseAtkHurtWu,
                baseAtkHurtQunxiong = one.baseAtkHurtQunxiong * two.baseAtkHurtQunxiong,
                baseDefHurtWei = one.baseDefHurtWei * two.baseDefHurtWei,
                baseDefHurtShu = one.baseDefHurtShu * two.baseDefHurtShu,
                baseDefHurtWu = one.baseDefHurtWu * two.baseDefHurtWu,
                baseDefHurtQunxiong = one.baseDefHurtQunxiong * two.baseDefHurtQunxiong,
                baseAngerAdd = one.baseAngerAdd * two.baseAngerAdd,
                baseDaZhaoLv = one.baseDaZhaoLv * two.baseDaZhaoLv
            };
            return pd;
        }

        /// <summary>
        /// Scales every stat by the same factor. CalProperty uses this to multiply growth by level.
        /// For example, basePhyAtk 12 times 5 gives 60. A factor of 0 zeroes every stat.
        /// </summary>
        public static PropertyData operator *(PropertyData one, float two)
        {
            if(one == null)
            {
                return null;
            }
            PropertyData pd;
            // Keeps the operand's storage mode. The operand itself is not changed.
            pd = new PropertyData(one.useEncryptMemory) 
            {
                force = one.force * two,
                intelligence = one.intelligence * two,
                command = one.command * two,
                hpMax = one.hpMax * two,
                baseHp = one.baseHp * two,
                basePhyAtk = one.basePhyAtk * two,
                basePhyDef = one.basePhyDef * two,
                baseSkillDef = one.baseSkillDef * two,
                baseDodge = one.baseDodge * two,
                baseCrit = one.baseCrit * two,
                baseCritDam = one.baseCritDam * two,
                baseCritDef = one.baseCritDef * two,
                baseHpRec = one.baseHpRec * two,
                baseAngerRec = one.baseAngerRec * two,
                baseStartAddAnger = one.baseStartAddAnger * two,
                baseCureAtk = one.baseCureAtk * two,
                baseCureDef = one.baseCureDef * two,
                baseAtkSpeed = one.baseAtkSpeed * two,
                baseHit = one.baseHit * two,
                baseAddSkillLv = one.baseAddSkillLv * two,
                baseHpEat = one.baseHpEat * two,
                baseFatal = one.baseFatal * two,
                basePhyReduce = one.basePhyReduce * two,
                baseMagReduce = one.baseMagReduce * two,
                baseTakeoffEquip = one.baseTakeoffEquip * two,
                baseAtkHurtPVP = one.baseAtkHurtPVP * two,
                baseDefHurtPVP = one.baseDefHurtPVP * two,
                baseAtkHurtWei = one.baseAtkHurtWei * two,
                baseAtkHurtShu = one.baseAtkHurtShu * two,
                baseAtkHurtWu = one.baseAtkHurtWu * two,
                baseAtkHurtQunxiong = one.baseAtkHurtQunxiong * two,
                baseDefHurtWei = one.baseDefHurtWei * two,
                baseDefHurtShu = one.baseDefHurtShu * two,
                baseDefHurtWu = one.baseDefHurtWu * two,
                baseDefHurtQunxiong = one.baseDefHurtQunxiong * two,
                baseAngerAdd = one.baseAngerAdd * two,
                baseDaZhaoLv = one.baseDaZhaoLv * two
            };
            return pd;
        }

        /// <summary>
        /// Divides every stat by the same scalar. Float division does not throw: dividing by 0
        /// gives positive or negative infinity for non-zero stats and NaN for stats that are zero.
        /// For example, basePhyDef 90 divided by 3 gives 30.
        /// </summary>
        public static PropertyData operator/(PropertyData one, float two)
        {
            if(one == null)
            {
                return null;
            }
            PropertyData pd;
            // The result is a new instance in the operand's storage mode, so the operand can still
            // be used afterwards.
            pd = new PropertyData(one.useEncryptMemory) 
            {
                force = one.force / two,
                intelligence = one.intelligence / two,
                command = one.command / two,
                hpMax = one.hpMax / two,
                baseHp = one.baseHp / two,
                basePhyAtk = one.basePhyAtk / two,
                basePhyDef = one.basePhyDef / two,
                baseSkillDef = one.baseSkillDef / two,
                baseDodge = one.baseDodge / two,
                baseCrit = one.baseCrit / two,
                baseCritDam = one.baseCritDam / two,
                baseCritDef = one.baseCritDef / two,
                baseHpRec = one.baseHpRec / two,
                baseAngerRec = one.baseAngerRec / two,
                baseStartAddAnger = one.baseStartAddAnger / two,
                baseCureAtk = one.baseCureAtk / two,
                baseCureDef = one.baseCureDef / two,
                baseAtkSpeed = one.baseAtkSpeed / two,
                baseHit = one.baseHit / two,
                baseAddSkillLv = one.baseAddSkillLv / two,
                baseHpEat = one.baseHpEat / two,
                baseFatal = one.baseFatal / two,
                basePhyReduce = one.basePhyReduce / two,
                baseMagReduce = one.baseMagReduce / two,
                baseTakeoffEquip = one.baseTakeoffEquip / two,
                baseAtkHurtPVP = one.baseAtkHurtPVP / two,
                baseDefHurtPVP = one.baseDefHurtPVP / two,
                baseAtkHurtWei = one.baseAtkHurtWei / two,
                baseAtkHurtShu = one.baseAtkHurtShu / two,
                baseAtkHurtWu = one.baseAtkHurtWu / two,
                baseAtkHurtQunxiong = one.baseAtkHurtQunxiong / two,
                baseDefHurtWei = one.baseDefHurtWei / two,
                baseDefHurtShu = one.baseDefHurtShu / two,
                baseDefHurtWu = one.baseDefHurtWu / two,
                baseDefHurtQunxiong = one.baseDefHurtQunxiong / two,
                baseAngerAdd = one.baseAngerAdd / two,
                baseDaZhaoLv = one.baseDaZhaoLv / two
            };
            return pd;
        }

#endregion
    }
}
