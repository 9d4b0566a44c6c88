/*
 * Loads the strengthen cost table on the first lookup and keeps it in a static dictionary keyed by
 * level; Clear drops it, so the next lookup parses the file again. Each row splits its cost text
 * into groups numbered from 1, and GetStrengCost picks a group by cost id.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.EquipNew.Model
{
    /// <summary>
    /// One row of config/equipstreng, keyed by strengthen level: the cost of reaching that level for
    /// each cost group (EquipNewData.costID).
    /// </summary>
    public class EquipNewStrengData
    {
        private static Dictionary<uint, EquipNewStrengData> _equipNewStrengDataDic;

        [CSVElement("StrengLevel")]
        public uint strengLevel;

        // Cost groups are separated by SYMBOL_FOURTH; group n (from 1) is the cost for costID n.
        private Dictionary<int, GameResData[]> _strengCostDic = new Dictionary<int, GameResData[]>();
        [CSVElement("StrengCost")]
        public string strengCost
        {
            set
            {
                // RemoveEmptyEntries skips an empty group, which shifts later groups down: with
                // groups "a", "" and "b", "b" becomes cost id 2, not 3.
                string[] groups = value.Split(CSVUtil.SYMBOL_FOURTH, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < groups.Length; i++)
                {
                    _strengCostDic[i + 1] = CSVUtil.ParseGameResData(groups[i]);
                }
            }
        }

        public GameResData[] GetStrengCost(int costID)
        {
            GameResData[] cost;
            // An unknown cost id gives an empty array rather than null, so callers can loop over
            // the result without checking it.
            return _strengCostDic.TryGetValue(costID, out cost) ? cost : new GameResData[0];
        }

        private static Dictionary<uint, EquipNewStrengData> GetEquipNewStrengDataDic()
        {
            if (_equipNewStrengDataDic == null)
            {
                _equipNewStrengDataDic = CSVUtil.Parse<uint, EquipNewStrengData>("config/equipstreng", "StrengLevel");
            }
            return _equipNewStrengDataDic;
        }

        public static EquipNewStrengData GetEquipNewStrengData(uint level)
        {
            EquipNewStrengData data;
            // A level with no row gives null.
            return GetEquipNewStrengDataDic().TryGetValue(level, out data) ? data : null;
        }

        public static void Clear()
        {
            _equipNewStrengDataDic = null;
        }
    }
}
