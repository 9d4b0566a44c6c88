/*
 * Holds suit rows loaded lazily from "config/suit", keyed by SuitID, into a static cache that
 * Clear resets. Each row lists the equipment ids that make up the suit. SuitEquipPropertyData is a
 * plain record of suit count, bonus value and property type, and is not filled anywhere in this
 * file.
 */
using System.Collections.Generic;
using GameBase;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Equip.Model
{
    /// <summary>
    /// 套装数据
    /// </summary>
    public class SuitData
    {
        private static Dictionary<uint, SuitData> _suitDataDic;

        [CSVElement("SuitID")]
        public uint id;

        public uint[] equipArr;

        /// <summary>
        /// 读取所有套装数据
        /// </summary>
        /// <returns></returns>
        private static Dictionary<uint, SuitData> GetSuitDataDic()
        {
            if (_suitDataDic == null)
                _suitDataDic = CSVUtil.Parse<uint, SuitData>("config/suit", "SuitID");
            return _suitDataDic;
        }

        public static SuitData GetSuitData(uint suitID)
        {
            GetSuitDataDic();

            // An unknown suit id returns null.
            if (_suitDataDic.ContainsKey(suitID)) return _suitDataDic[suitID];
            return null;
        }

        public static void Clear()
        {
            _suitDataDic = null;
        }

        [CSVElement("EquipID")]
        public string equipIDArr
        {
            set
            {
                // Entries are split on SYMBOL_FIRST with empty ones dropped, and each must parse
                // as uint or the table load throws.
                string[] arr = value.Split(CSVUtil.SYMBOL_FIRST, System.StringSplitOptions.RemoveEmptyEntries);
                int len = arr.Length;
                equipArr = new uint[len];
                for (int i = 0; i < len; i++)
                {
                    equipArr[i] = uint.Parse(arr[i]);
                }
            }
        }
    }

    /// <summary>
    /// 套装属性加成
    /// </summary>
    public class SuitEquipPropertyData
    {
        public uint suitCount;
        public uint additionValue;
        public EPropertyType property;
    }
}
