/*
 * Loads set-bonus definitions from a CSV table once and serves lookups by set ID. The CSV loader
 * fills the tagged fields row by row; the tagged string properties are write-only and, when
 * assigned, parse their cell into an array of piece IDs or into lists of flat and percent bonuses.
 * The table stays cached in a static dictionary until Clear drops it, after which the next lookup
 * reloads it.
 */
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.EquipNew.Model
{
    /// <summary>
    /// One row of config/equipsuit, keyed by EquipSuitID: the pieces of a set and the bonus of each
    /// tier (tier n applies when n + 1 pieces are worn).
    /// </summary>
    public class EquipNewSuitData
    {
        private static Dictionary<uint, EquipNewSuitData> _equipNewSuitDataDic;

        [CSVElement("EquipSuitID")]
        public uint equipSuitID;

        [CSVElement("SuitName")]
        public uint suitName;

        [CSVElement("SuitQuality")]
        public EQuality quality;

        /// <summary>
        /// Starts empty so a row whose SuitEquip setter never runs still has a usable array.
        /// </summary>
        public uint[] suitArr = new uint[0];
        [CSVElement("SuitEquip")]
        public string suitEquip
        {
            set { suitArr = CSVUtil.GetArrayByString(value); }
        }

        /// <summary>
        /// Unlike suitArr this has no initial value, so it is null until the SuitAddProperty setter
        /// runs; the same holds for the percent list below.
        /// </summary>
        public List<PropertyData> _suitAddPropertyData;
        [CSVElement("SuitAddProperty")]
        public string suitAddProperty
        {
            set { _suitAddPropertyData = PropertyData.PasePropertyDataListFromString(value); }
        }

        public List<PropertyData> _suitPercentPropertyData;
        [CSVElement("SuitPercentProperty")]
        public string suitPercentProperty
        {
            set { _suitPercentPropertyData = PropertyData.PasePropertyDataListFromString(value); }
        }

        public static Dictionary<uint, EquipNewSuitData> GetEquipNewSuitDataDic()
        {
            if (_equipNewSuitDataDic == null)
            {
                _equipNewSuitDataDic = CSVUtil.Parse<uint, EquipNewSuitData>("config/equipsuit", "EquipSuitID");
            }
            return _equipNewSuitDataDic;
        }

        /// <summary>
        /// Overload taking an ID: loads the table if needed and returns null for an unknown set
        /// instead of throwing.
        /// </summary>
        public static EquipNewSuitData GetEquipNewSuitDataDic(uint suitID)
        {
            EquipNewSuitData data;
            return GetEquipNewSuitDataDic().TryGetValue(suitID, out data) ? data : null;
        }

        /// <summary>
        /// The next access reparses config/equipsuit.
        /// </summary>
        public static void Clear()
        {
            _equipNewSuitDataDic = null;
        }
    }
}
