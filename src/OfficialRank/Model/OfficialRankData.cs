/*
 * Holds one row of the rank table, plus static lookups built from the whole table on first use.
 * GenOfficialRankDataDic loads every row keyed by id and groups rows by degree into lists sorted
 * by rankIndex. It also takes each degree's icon and name from the first row seen for it and sums
 * each row's base bonus into table-wide totals. Getters that call it load lazily, and Clear drops
 * the main dictionary so that the next such call rebuilds all static state.
 */
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Hero;

namespace Zenlavio.OfficialRank.Model
{
    public class OfficialRankData
    {
        //静态对象
        static Dictionary<uint, OfficialRankData> _dataDic;
        /// <summary>
        /// Maps a degree id to its ranks, sorted ascending by rankIndex.
        /// </summary>
        static Dictionary<byte, List<OfficialRankData>> _dataDicDetail;
        /// <summary>
        /// Counts the distinct degree ids; the sort loop treats degrees as numbered 1 to this
        /// count.
        /// </summary>
        static byte _totalDegreeNum;
        static Dictionary<byte, string> _degreeIconName;
        static Dictionary<byte, uint> _degreeNameLangID;
        /// <summary>
        /// Sum of pdBaseValue over every row; the proxy uses its stats as the full-scale values for
        /// the stat bars.
        /// </summary>
        static PropertyData _totalBonusPropAdd;
        static PropertyData _totalBonusPropPercent;

        //数据
        [CSVElement("PostionId")]
        public uint id;

        [CSVElement("Degreeid")]
        public byte degreeId;

        [CSVElement("Position_name")]
        public uint rankNameLangID;

        [CSVElement("Position_index")]
        public uint rankIndex;

        [CSVElement("Position_icon")]
        public string iconName;

        [CSVElement("Reward_star")]
        public uint star;

        [CSVElement("PromoteCost")]
        public string promoteCostString
        {
            set
            {
                // Write-only: the cell text is parsed once on load and only the parsed array is
                // kept.
                promoteCost = CSVUtil.ParseGameResData(value);
            }
        }
        public GameResData[] promoteCost;

        [CSVElement("Reward_item")]
        public string rewardString
        {
            set
            {
                rewardItems = CSVUtil.ParseGameResData(value);
            }
        }
        public GameResData[] rewardItems;

        [CSVElement("Reward_Cha")]
        public string rewardPropString
        {
            set
            {
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out pdBaseValue, out pdAddValue, out pdBasePercent,out pdAddPercent);
                // The flag does not look at the parsed values: an empty or "0" cell means no
                // bonus, and any other text means a bonus.
                if (value == "0" || value == string.Empty)
                {
                    _hasPropBonus = false;
                }else
                {
                    _hasPropBonus = true;
                }
            }
        }

        public PropertyData pdBaseValue;
        public PropertyData pdAddValue;
        public PropertyData pdBasePercent;
        public PropertyData pdAddPercent;
        bool _hasPropBonus;

        public bool HasPropBonus
        {
            get { return _hasPropBonus; }
        }

        public static void GenOfficialRankDataDic()
        {
            if (_dataDic == null)
            {
                // The null check means the file is read once until Clear; if parsing yields null,
                // the other statics are still created, but empty.
                _dataDic = CSVUtil.Parse<uint, OfficialRankData>("config/position", "PostionId");


                _dataDicDetail = new Dictionary<byte, List<OfficialRankData>>();
                _totalDegreeNum = 0;

                _totalBonusPropAdd = new PropertyData();
                _totalBonusPropPercent = new PropertyData();

                _degreeIconName = new Dictionary<byte, string>();
                _degreeNameLangID = new Dictionary<byte, uint>();

                if (_dataDic != null)
                {
                    List<OfficialRankData> dataList;
                    OfficialRankData data;
                    foreach (var item in _dataDic.Values)
                    {
                        data = item;
                        // The first row met for a degree supplies its icon and name, so which row
                        // that is depends on _dataDic's enumeration order.
                        if (_dataDicDetail.ContainsKey(item.degreeId))
                        {
                            dataList = _dataDicDetail[data.degreeId];
                        }else
                        {
                            dataList = new List<OfficialRankData>();
                            _dataDicDetail[data.degreeId] = dataList;
                            _totalDegreeNum++;
                            _degreeIconName[data.degreeId] = data.iconName;
                            _degreeNameLangID[data.degreeId] = data.rankNameLangID;
                        }
                        dataList.Add(data);
                        // Only base value and base percent are summed; the add value and add
                        // percent fields take no part in the totals.
                        _totalBonusPropAdd += data.pdBaseValue;
                        _totalBonusPropPercent += data.pdBasePercent;
                    }

                    // Expects degree ids to run from 1 to _totalDegreeNum; for example, degrees 1,
                    // 2 and 3 give three lists, sorted in turn.
                    for (byte i = 1; i <= _totalDegreeNum; i++)
                    {
                        _dataDicDetail[i].Sort(CustomSortByRankIndex);
                    }
                }
            }
        }

        public static string GetDegreeIconNameByIndex(byte index)
        {
            // Does not load the table, so this returns empty until another getter or
            // GenOfficialRankDataDic has run.
            if (_degreeIconName != null && _degreeIconName.ContainsKey(index))
            {
                return _degreeIconName[index];
            }
            return string.Empty;
        }

        public static uint GetDegreeNameIDByIndex(byte index)
        {
            // Like the icon getter, this does not load the table; 0 means the degree is not found
            // or not yet loaded.
            if (_degreeNameLangID != null && _degreeNameLangID.ContainsKey(index))
            {
                return _degreeNameLangID[index];
            }
            return 0;
        }

        public static OfficialRankData GetOfficialRankData(uint rankId)
        {
            GenOfficialRankDataDic();
            if (_dataDic.ContainsKey(rankId))
            {
                return _dataDic[rankId];
            }
            return null;
        }

        public static List<OfficialRankData> GetOfficialRankDataByDegreeIndex(byte index)
        {
            GenOfficialRankDataDic();
            if (_dataDicDetail.ContainsKey(index))
            {
                return _dataDicDetail[index];
            }
            return null;
        }

        public static byte GetTotalDegreeNum()
        {
            GenOfficialRankDataDic();
            return _totalDegreeNum;
        }

        public static PropertyData TotalPropAdd
        {
            get
            {
                GenOfficialRankDataDic();
                return _totalBonusPropAdd;
            }
        }

        /// <summary>
        /// 按照rankIndex排序，越小则排越前
        /// </summary>
        static int CustomSortByRankIndex(OfficialRankData a, OfficialRankData b)
        {
            // The unsigned subtraction wraps and the cast back to int restores the sign for small
            // gaps. For example, rankIndex 2 against 5 gives 4294967293 as uint, which casts to
            // -3, so the lower index sorts first.
            return (int)(a.rankIndex - b.rankIndex);
        }

        public static void Clear()
        {
            // Only the main dictionary is dropped, but GenOfficialRankDataDic tests just that
            // field, so the next loading getter rebuilds every static lookup.
            _dataDic = null;
        }
    }
}
