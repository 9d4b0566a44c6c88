/*
 * Holds one buff row from the buff table, with an id, a star price, an icon and four property
 * groups parsed from a single status text. Rows load lazily into a static dictionary on the first
 * lookup, and Clear drops that dictionary so the next lookup parses the table again.
 */
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Util;

namespace Zenlavio.Uncharted.Model
{
    public class UnchartedBuffData
    {
        #region resources data
        private static Dictionary<int, UnchartedBuffData> _dataDic;
        private static List<int> _sortedKeys;

        [CSVElement("id")]
        public int id;

        [CSVElement("prize")]
        public uint requireStarCount;

        public PropertyData pdBaseValue;
        public PropertyData pdAddValue;
        public PropertyData pdBasePercent;
        public PropertyData pdAddPercent;

        [CSVElement("ICON")]
        public string iconName;

        public UnchartedBuffData() { }

        private static void GetDataDic()
        {
            if (_dataDic == null)
            {
                _dataDic = CSVUtil.Parse<int, UnchartedBuffData>("config/damijingbuff", "id");
            }
        }

        public static UnchartedBuffData GetDataById(int id)
        {
            // The dictionary indexer is used here, so an id missing from the table throws
            // KeyNotFoundException instead of returning null.
            GetDataDic();

            return _dataDic[id];
        }

        #endregion

        public static void Clear()
        {
            _dataDic = null;
        }

        [CSVElement("status")]
        public string propString
        {
            set
            {
                // One status string fills all four property groups while the row is parsed, but
                // the proxy and the buff templates read only the base value and the base percent.
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out pdBaseValue,
                    out pdAddValue, out pdBasePercent, out pdAddPercent);
            }
        }
    }
}
