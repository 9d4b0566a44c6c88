/*
 * Holds config rows for treasures, parsed from the treasure CSV into a static list that is loaded
 * lazily and shared by every lookup. CSVElement attributes bind columns to fields, and two
 * write-only properties turn reward and component strings into GameResData arrays.
 */
using System.Collections.Generic;

using Zenlavio.Game.Model;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.Protocol;
using Zenlavio.Treasure.Controller;

namespace Zenlavio.Treasure.Model
{
    public class TreasureData
    {
        public static List<TreasureData> _treasureDataList;

        [CSVElement("TreasureID")]
        public uint id;

        public GameResData[] treasure;

        [CSVElement("TreasureCon")]
        public string treasureCon
        {
            // A value of "0" is not parsed, so for such rows treasure stays null; compose follows
            // the same rule for debris.
            set
            {
                if (value != "0")
                {
                    treasure = CSVUtil.ParseGameResData(value);
                }
            }
        }
        [CSVElement("IsOpen")]
        public bool isOpen;
        public GameResData[] debris;

        [CSVElement("Compose")]
        public string compose
        {
            set
            {
                if (value != "0")
                {
                    debris = CSVUtil.ParseGameResData(value);
                }
            }
        }

        [CSVElement("JingLi")]
        public uint jingLi;

        [CSVElement("TreasureLv")]
        public uint treasureLv;

        [CSVElement("MapID")]
        public uint mapID;

        public static List<TreasureData> GetTreasureData()
        {
            // The list loads once, and later calls return the same list until Clear sets it back
            // to null.
            if (_treasureDataList == null)
            {
                _treasureDataList = new List<TreasureData>();
                _treasureDataList = CSVUtil.Parse<TreasureData>("config/treasure");
            }
            return _treasureDataList;
        }

        public static TreasureData GetTreasureDataById(uint tid)
        {
            // Ensures the list is loaded, then scans it in order; the first row with a matching id
            // wins, and null means there is no match.
            GetTreasureData();
            int list_length = _treasureDataList.Count;
            for (int i = 0; i < list_length; i++)
            {
                if (_treasureDataList[i].id == tid)
                {
                    return _treasureDataList[i];
                }
            }
            return null;
        }

        public static void Clear()
        {
            _treasureDataList = null;
        }
    }
}
