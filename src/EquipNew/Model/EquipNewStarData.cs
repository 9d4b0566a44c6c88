/*
 * Loads equipment star rows from config/equipstar on first use, keyed by Indexid, into a static
 * cache. Column setters turn text cells into parsed structures: the star property into four
 * PropertyData parts, the cost into resource entries, and the fate column into hero and fate ID
 * pairs. Rows are found by index directly or by a scan on Rstarid and star level.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Game.Model;

namespace Zenlavio.EquipNew.Model
{
    public class EquipNewStarData
    {
        public PropertyData starBaseValue = null;
        public PropertyData starAddValue = null;
        public PropertyData starBasePercent = null;
        public PropertyData starAddPercent = null;
        private static Dictionary<uint, EquipNewStarData> _equipNewStarDataDic;

        public static Dictionary<uint, EquipNewStarData> GetEquipNewStarDataDic()
        {
            if (_equipNewStarDataDic == null)
            {
                _equipNewStarDataDic = CSVUtil.Parse<uint, EquipNewStarData>("config/equipstar", "Indexid");
            }

            return _equipNewStarDataDic;

        }
        
        [CSVElement("Indexid")]
        public uint Indexid;

        [CSVElement("Rstarid")]
        public uint Rstarid;

        [CSVElement("Equipstar")]
        public uint Equipstar;

        [CSVElement("Starproperty")]
        public string Starproperty
        {
            set
            {
                // Splits one cell into base value, per-level value, base percent and per-level
                // percent, filling the four public fields declared above.
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out starBaseValue, out starAddValue, out starBasePercent, out starAddPercent);
            }
        }

        [CSVElement("Starname")]
        public uint starNameUIWordID;

        [CSVElement("equipdes")]
        public uint desc;

        public GameResData[] _starCostArr = null;
        [CSVElement("rstarcost")]
        public string rstarcost
        {
            set
            {
                _starCostArr = CSVUtil.ParseGameResData(value);
            }
        }

        [CSVElement("EquipFate")]
        public string EquipFate 
        {
            set
            {
                equipFateArray = ParseGameResData(value);
            }
        }

        public static EquipFateData[] ParseGameResData(string value)
        {
            // Entries split on SYMBOL_FIRST and fields on SYMBOL_SECOND, dropping empty pieces, so
            // an empty cell gives an empty array. Only the first two fields are read, hero ID then
            // fate ID; an entry with fewer than two fields or a non-numeric field throws.
            string[] arr = value.Split(CSVUtil.SYMBOL_FIRST, StringSplitOptions.RemoveEmptyEntries);
            int lenght = arr.Length;
            EquipFateData[] resArr = new EquipFateData[lenght];
            for (int i = 0; i < lenght; ++i)
            {
                string[] oneArr = arr[i].Split(CSVUtil.SYMBOL_SECOND, StringSplitOptions.RemoveEmptyEntries);
                EquipFateData temp = new EquipFateData();
                temp.heroID = uint.Parse(oneArr[0]);
                temp.fateID = uint.Parse(oneArr[1]);
                resArr[i] = temp;
            }
            return resArr;
        }

        [CSVElement("EquipIcon")]
        public string equipIcon;
        
        [CSVElement("CollectiveDrawings")]
        public string atlasName;

        public EquipFateData[] equipFateArray;

        public static EquipNewStarData GetEquipNewStarData(uint indexid)
        {
            GetEquipNewStarDataDic();
            if (_equipNewStarDataDic.ContainsKey(indexid))
            {
                return _equipNewStarDataDic[indexid];
            }

            return null;
        }

        public static EquipNewStarData GetEquipNewStarData(uint rstarid, uint star)
        {
            // Linear scan returning the first row, in dictionary enumeration order, whose Rstarid
            // and Equipstar both match; null if none.
            GetEquipNewStarDataDic();
            foreach (var item in _equipNewStarDataDic)
            {
                if (item.Value.Rstarid == rstarid && item.Value.Equipstar == star)
                {
                    return item.Value;
                }
            }
            return null;
        }

        public static void Clear()
        {
            // Drops the cache; the next lookup reparses the file.
            _equipNewStarDataDic = null;
        }
    }
}
