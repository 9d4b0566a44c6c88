/*
 * Holds the smelting config, loaded lazily from "config/equipsmelt" and keyed by the SmeltAtt
 * column into a static cache that Clear resets. Each row gives a property type and an ordered list
 * of level and max pairs. GetSmeltRang picks the band that a smelt value falls into.
 */
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Util;

namespace Zenlavio.Equip.Model
{
    /// <summary>
    /// 装备熔炼数据
    /// </summary>
    public class EquipSmeltData
    {
        private static Dictionary<uint, EquipSmeltData> _equipSmeltDataDic;

        // 熔炼属性值
        public EPropertyType smeltAtt;
        // 熔炼等级加成值
        public SmeltLevelMax[] smeltLevelArr;

        /// <summary>
        /// 读取熔炼配置表数据
        /// </summary>
        /// <returns></returns>
        private static Dictionary<uint, EquipSmeltData> GetEquipSmeltDataDic()
        {
            if (_equipSmeltDataDic == null)
                _equipSmeltDataDic = CSVUtil.Parse<uint, EquipSmeltData>("config/equipsmelt", "SmeltAtt");
            return _equipSmeltDataDic;
        }

        public static EquipSmeltData GetEquipSmeltData(uint smeltAtt)
        {
            GetEquipSmeltDataDic();

            if (_equipSmeltDataDic.ContainsKey(smeltAtt)) return _equipSmeltDataDic[smeltAtt];
            return null;
        }

        /// <summary>
        /// Returns the first entry, in array order, whose level is greater than the value. For
        /// example, with levels 10, 20 and 30, a value of 5 gives the level-10 entry, 15 gives
        /// level 20, and 30 or more gives null. The result depends on the cell listing levels in
        /// ascending order.
        /// </summary>
        public SmeltLevelMax GetSmeltRang(uint smelValue)
        {
            for (int i = 0, len=smeltLevelArr.Length; i < len; i++)
            {
                if (smelValue < smeltLevelArr[i].level)
                    return smeltLevelArr[i];
            }
            return null;
        }

        public static void Clear()
        {
            _equipSmeltDataDic = null;
        }

        //--------------------------------------

        [CSVElement("SmeltAtt")]
        public uint SmeltAtt
        {
            set
            {
                // The raw number is cast straight to EPropertyType. Because SmeltAtt is also the
                // key column, the dictionary key equals the numeric property type.
                smeltAtt = (EPropertyType)value;
            }
        }

        [CSVElement("SmeltLevel")]
        public string smeltLevel
        {
            set
            {
                smeltLevelArr = ParsePropertyDataArr(value);
            }
        }

        /// <summary>
        /// Each entry must have at least two parts, level then max. With fewer parts, the row fails
        /// to load.
        /// </summary>
        private SmeltLevelMax[] ParsePropertyDataArr(string value)
        {

            string[] arr = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);

            int len = arr.Length;
            SmeltLevelMax[] tempArr = new SmeltLevelMax[len];
            for (int i = 0; i < len; i++)
            {
                string[] strArr = arr[i].Split(CSVUtil.SYMBOL_SECOND, System.StringSplitOptions.RemoveEmptyEntries);
                SmeltLevelMax data = new SmeltLevelMax();
                data.level = uint.Parse(strArr[0]);
                data.max = uint.Parse(strArr[1]);
                tempArr[i] = data;
            }
            return tempArr;
        }
    }

    /// <summary>
    /// 装备熔炼最大数值
    /// </summary>
    public class SmeltLevelMax
    {
        public uint level;
        public uint max;
    }
}
