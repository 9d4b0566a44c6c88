/*
 * Loads the godweapon config table once into static caches and answers lookups by weapon id, level
 * and site. GenGodWeaponDataDic parses every row and groups the rows by weaponID into lists sorted
 * by level. It also groups the distinct weapon ids by site into ascending lists. Each public
 * getter calls it first, so the first lookup triggers the load. Level lookups read a weapon's
 * sorted list with level 1 at index 0, level 2 at index 1, and so on, and Clear drops all three
 * caches so the next lookup reloads the table.
 */
using System;
using System.Collections.Generic;


using Zenlavio.Game;
using static Zenlavio.Game.DelegatesDefine;
using Zenlavio.Game.Model;
using Zenlavio.Util;

using UnityEngine;

using Language = GameBase.Language.Language;

namespace Zenlavio.GodWeapon.Model
{
    public class GodWeaponData
    {
        /// <summary>
        /// Every parsed row keyed by its ID column; it also acts as the loaded flag, since
        /// GenGodWeaponDataDic only parses while it is null.
        /// </summary>
        private static Dictionary<uint, GodWeaponData> _dicData;
        /// <summary>
        /// Rows of each weaponID, sorted ascending by level after loading, so index i holds the
        /// level i+1 row when a weapon's levels run 1, 2, 3 without gaps.
        /// </summary>
        private static Dictionary<uint, List<GodWeaponData>> _dicDataDetail;
        /// <summary>
        /// Distinct weapon ids for each site value, each list sorted ascending after loading.
        /// </summary>
        private static Dictionary<byte, List<uint>> _dicKeys;

        [CSVElement("ID")]
        public uint dataId;

        [CSVElement("weaponID")]
        public uint weaponID;

        [CSVElement("lv")]
        public byte level;

        [CSVElement("name")]
        public uint nameWordId;

        [CSVElement("Drawings")]
        public string atlasName;

        [CSVElement("icon")]
        public string iconName;

        [CSVElement("quality")]
        public byte quality;

        [CSVElement("site")]
        public byte site;

        [CSVElement("explain")]
        public uint descWordId;

        /// <summary>
        /// Write-only: the CSV loader hands over the raw column text, which is parsed at once into
        /// promoteBaseCost.
        /// </summary>
        [CSVElement("materialnum")]
        public string promoteBaseCostString
        {
            set { this.promoteBaseCost = CSVUtil.ParseGameResData(value); }
        }

        [CSVElement("materialid")]
        public string promoteItemCostString
        {
            set { this.promoteItemCost = CSVUtil.ParseGameResData(value); }
        }

        public GameResData[] promoteBaseCost;
        public GameResData[] promoteItemCost;

        /// <summary>
        /// Write-only: the raw column text is split into the four PropertyData fields below in one
        /// call.
        /// </summary>
        [CSVElement("property")]
        public string propertyString
        {
            set
            {
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out this.pdBaseValue, out this.pdAddValue,
                    out this.pdBasePercent, out this.pdAddPercent);
            }
        }

        public PropertyData pdBaseValue;
        public PropertyData pdAddValue;
        public PropertyData pdBasePercent;
        public PropertyData pdAddPercent;

        [CSVElement("statusex")]
        public uint basePropDescWordId;

        #region static function
        public static void GenGodWeaponDataDic()
        {
            // If the parse yields null, _dicData stays null and the grouping dictionaries stay
            // empty, so the next call parses again.
            if (_dicData == null)
            {
                _dicData = CSVUtil.Parse<uint, GodWeaponData>("config/godweapon", "ID");
                _dicDataDetail = new Dictionary<uint, List<GodWeaponData>>();
                _dicKeys = new Dictionary<byte, List<uint>>();

                if (_dicData != null)
                {
                    List<GodWeaponData> detailList;
                    List<uint> weaponIds;

                    // One pass builds both groupings; a weapon's list is created when its first
                    // row appears, so every list in _dicDataDetail holds at least one row.
                    foreach (GodWeaponData d in _dicData.Values)
                    {
                        if (_dicDataDetail.ContainsKey(d.weaponID))
                        {
                            detailList = _dicDataDetail[d.weaponID];
                        }
                        else
                        {
                            detailList = new List<GodWeaponData>();
                            _dicDataDetail[d.weaponID] = detailList;
                        }

                        detailList.Add(d);

                        if (_dicKeys.ContainsKey(d.site))
                        {
                            weaponIds = _dicKeys[d.site];
                        }
                        else
                        {
                            weaponIds = new List<uint>();
                            _dicKeys[d.site] = weaponIds;
                        }

                        // Rows for different levels share a weaponID, so this check keeps each id
                        // once per site.
                        if (!weaponIds.Contains(d.weaponID))
                        {
                            weaponIds.Add(d.weaponID);
                        }
                    }

                    foreach (List<GodWeaponData> v in _dicDataDetail.Values)
                    {
                        // This sort lets GetWeaponDataByIdAndLevel index by level and lets
                        // GetWeaponDataByIdAndMaxLevel take the last element.
                        v.Sort(CustomSortByLevel);
                    }

                    foreach (List<uint> siteWeaponIds in _dicKeys.Values)
                    {
                        siteWeaponIds.Sort(CustomSortByWeaponId);
                    }
                }
            }
        }

        public static Dictionary<uint, List<GodWeaponData>> GetAllWeapons()
        {
            GenGodWeaponDataDic();

            return _dicDataDetail;
        }

        public static List<uint> GetWeaponIDsBySite(byte site)
        {
            GenGodWeaponDataDic();

            if (_dicKeys == null)
            {
                return null;
            }

            // Site 0 means every site: a new list is built by appending each site's sorted list,
            // so ids are ascending within each site while the sites follow dictionary order.
            if (site == 0)
            {
                List<uint> results = new List<uint>();

                foreach (List<uint> weaponIds in _dicKeys.Values)
                {
                    results.AddRange(weaponIds);
                }

                return results;
            }
            // A known site returns the cached list itself, so changes a caller makes to it show up
            // in later calls.
            if (_dicKeys.ContainsKey(site))
            {
                return _dicKeys[site];
            }

            return null;
        }

        public static GodWeaponData GetWeaponDataByIdAndLevel(uint weaponId, byte level)
        {
            GenGodWeaponDataDic();

            if (_dicDataDetail == null || !_dicDataDetail.ContainsKey(weaponId))
            {
                return null;
            }

            List<GodWeaponData> dataList = _dicDataDetail[weaponId];

            // Level 0 maps to the lowest-level row rather than to no row.
            if (level == 0)
            {
                return dataList[0];
            }
            // Example: rows at levels 1, 2, 3 give Count 3; level 3 returns index 2, while level 4
            // fails this test and returns null, which callers read as past the top level.
            if (dataList.Count >= level)
            {
                return dataList[level - 1]; // data levels start at 1
            }

            return null;
        }

        public static GodWeaponData GetWeaponDataByIdAndMaxLevel(uint weaponId)
        {
            GenGodWeaponDataDic();

            if (_dicDataDetail == null || !_dicDataDetail.ContainsKey(weaponId))
            {
                return null;
            }

            List<GodWeaponData> dataList = _dicDataDetail[weaponId];

            // The list is sorted by level, so the last element is the highest level row.
            return dataList[dataList.Count - 1];
        }

        private static int CustomSortByLevel(GodWeaponData a, GodWeaponData b)
        {
            // Both bytes widen to int before subtracting, so the result cannot overflow: levels 3
            // and 7 give -4, which places 3 first.
            return a.level - b.level;
        }

        /// <summary>
        /// Explicit comparison rather than subtraction, since a - b on uint values would wrap
        /// instead of going negative.
        /// </summary>
        private static int CustomSortByWeaponId(uint a, uint b)
        {
            if (a < b)
            {
                return -1;
            }
            if (a > b)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Setting the caches back to null makes the next getter call reload the table through
        /// GenGodWeaponDataDic.
        /// </summary>
        public static void Clear()
        {
            if (_dicData != null)
            {
                _dicData.Clear();
                _dicData = null;
            }

            if (_dicDataDetail != null)
            {
                _dicDataDetail.Clear();
                _dicDataDetail = null;
            }

            if (_dicKeys != null)
            {
                _dicKeys.Clear();
                _dicKeys = null;
            }
        }

        #endregion
    }
}
