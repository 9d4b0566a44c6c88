/*
 * Holds one row of the equipment config table. Rows are loaded lazily from "config/equip", keyed
 * by the EquipID column, into one static dictionary shared by every caller. CSVUtil fills the
 * public fields and the write-only string properties marked with CSVElement. The property setters
 * parse compound cells into arrays and dictionaries at load time, so lookups later do no parsing.
 * Compound cells split on SYMBOL_FIRST into entries and, where pairs are needed, on SYMBOL_SECOND
 * into the parts of each entry. Clear drops the cache, so the next lookup reparses the table.
 */
using System.Collections.Generic;
using GameBase;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Equip.Model
{  
    /// <summary>
    /// 装备表数据
    /// </summary>
    public class EquipData
    {
        /// <summary>
        /// Null until the first lookup, and again after Clear.
        /// </summary>
        private static Dictionary<uint, EquipData> _equipDataDic;

        //装备ID
        [CSVElement("EquipID")]
        public uint id;
        //装备名称文字Id
        [CSVElement("NameUIWordsID")]
        public uint equipNameWordsId;
        //装备描述文字Id
        [CSVElement("DesUIWordsID")]
        public uint descUIWordsID;
        //装备介绍文字Id
        [CSVElement("JokeUIWordsID")]
        public uint jokeUIWordsID;
        //装备品阶
        [CSVElement("EquipQuality")]
        public ushort quality;
		//强化所需英雄等级
		[CSVElement("NeedHeroLv")]
		public uint needHeroLv;

        //装备图标
        [CSVElement("EquipIcon")]
        public string equipIcon;
        //装备详情大图
        [CSVElement("CollectiveDrawings")]
        public string collectiveDrawings;
        //装备部位
        [CSVElement("EquipPart")]
        public uint equipPart;

        //强化属性
        public List<PropertyData> _propertyAddArr;
        /// <summary>
        /// Filled as the out parameter of the same parse that builds _propertyAddArr, so the list
        /// and the dictionary always come from one cell.
        /// </summary>
        public Dictionary<EPropertyType, float> _addDic;
        //强化百分比属性
        public List<PropertyData> _propertyPrecentArr;
        /// <summary>
        /// Filled together with _propertyPrecentArr from the TalentproPer cell.
        /// </summary>
        public Dictionary<EPropertyType, float> _precentDic;
        [CSVElement("UpEquipID")]
        public uint upEquipID;

        public GameResData[] _equipUpResData;

        [CSVElement("TalentproVal")]
        public string PropertyAdd
        {
            set
            {
                // Write-only property: it exists only so the CSV loader can hand over the raw
                // cell.
                _propertyAddArr = PropertyData.PaseSinglePropertyDataListFromString(value, out _addDic);
            }
        }

        [CSVElement("TalentproPer")]
        public string PropertyPercent
        {
            set
            {
                _propertyPrecentArr = PropertyData.PaseSinglePropertyDataListFromString(value, out _precentDic);
            }
        }

        [CSVElement("UpCost")]
        public string UpCost
        {
            set
            {
				// A cell of "0" means no cost and is replaced with an empty string before parsing.
				if(value == "0") {
					value = string.Empty;
				}
                _equipUpResData = CSVUtil.ParseGameResData(value);
            }
        }

        /// <summary>
        /// 读取所有装备数据
        /// </summary>
        /// <returns></returns>
        public static Dictionary<uint, EquipData> GetEquipDataDic()
        {
            if (_equipDataDic == null)
            {
                // The second argument names the column whose value becomes the dictionary key.
                _equipDataDic = CSVUtil.Parse<uint, EquipData>("config/equip", "EquipID");
            }
            return _equipDataDic;
        }

        public static EquipData GetEquipData(uint equipId)
        {
            // Ensures the cache is loaded. An unknown id returns null rather than throwing.
            GetEquipDataDic();

            if (_equipDataDic.ContainsKey(equipId))
            {
                return _equipDataDic[equipId];
            }
            return null;
        }

        public static void Clear()
        {
            _equipDataDic = null;
        }

        //--升星属性表------------------------------------
        [CSVElement("Eqstarcost")]
        public string Eqstarcost
        {
            set
            {
                costs = ParseUpCostArr(value);
            }
        }

        public UpStarCost[] costs;

        [CSVElement("Eqstargold")]
        public string Eqstargold
        {
            set
            {
                // Empty entries are dropped, so a trailing separator adds no element. For example,
                // a cell of three entries gives golds of length 3. Any entry that is not an
                // unsigned number throws while the table loads.
                string[] arr = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);

                int i = arr.Length;
                golds = new uint[i];
                for (int j = 0; j < i; j++)
                {
                    golds[j] = uint.Parse(arr[j]);
                }
            }
        }

        public uint[] golds;

        [CSVElement("Eqstarplus")]
        public string Eqstarplus
        {
            set
            {
                starPlus = ParseUpStarArr(value);
            }
        }

        public UpStarProperty[] starPlus; //星级数值百分比

        [CSVElement("AllUpCost")]
        public string allUpCost
        {
            set
            {
                // Unlike UpCost, a "0" here skips parsing entirely, so _allUpCost keeps its
                // previous value, which is null for a freshly created row.
                if (value != "0")
                    _allUpCost = CSVUtil.ParseGameResData(value);
            }
        }

        public GameResData[] _allUpCost;

        /// <summary>
        /// Each entry must have at least two parts: item id, then count. With fewer parts,
        /// strArr[1] throws IndexOutOfRangeException, and any extra parts are ignored.
        /// </summary>
        private UpStarCost[] ParseUpCostArr(string value)
        {
            string[] arr = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);
            int len = arr.Length;
            UpStarCost[] tempArr = new UpStarCost[len];
            for (int i = 0; i < len; i++)
            {
                string[] strArr = arr[i].Split(CSVUtil.SYMBOL_SECOND, System.StringSplitOptions.RemoveEmptyEntries);
                UpStarCost starCost = new UpStarCost();
                starCost.itemID = uint.Parse(strArr[0]);
                starCost.itemCount = uint.Parse(strArr[1]);
                tempArr[i] = starCost;
            }
            return tempArr;
        }

        /// <summary>
        /// Same entry shape as ParseUpCostArr: the first part becomes addValue and the second
        /// becomes addPercent.
        /// </summary>
        private UpStarProperty[] ParseUpStarArr(string value)
        {
            string[] arr = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);
            int len = arr.Length;
            UpStarProperty[] tempArr = new UpStarProperty[len];
            for (int i = 0; i < len; i++)
            {
                string[] strArr = arr[i].Split(CSVUtil.SYMBOL_SECOND, System.StringSplitOptions.RemoveEmptyEntries);
                UpStarProperty starProperty = new UpStarProperty();
                starProperty.addValue = uint.Parse(strArr[0]);
                starProperty.addPercent = uint.Parse(strArr[1]);
                tempArr[i] = starProperty;
            }
            return tempArr;
        }
    }

    /// <summary>
    /// One star-upgrade material: an item id and the count required, taken from one Eqstarcost
    /// entry.
    /// </summary>
    public class UpStarCost
    {
        public uint itemID;
        public uint itemCount;
    }

    public class UpStarProperty
    {
        public uint addValue;
        public uint addPercent;
    }
}
