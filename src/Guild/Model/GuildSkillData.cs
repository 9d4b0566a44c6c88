/*
 * Loads guild skill rows from the config/guildskill CSV and groups them by skill id in a lazily
 * built static cache. Each group is sorted by level, so a row's list position stands for its
 * level. Every static lookup first calls GetGuildSkillDataDic so the cache exists, and Clear drops
 * the cache so the next call parses again. The propString and costString setters parse compound
 * cells into property and cost arrays while a row loads.
 */
namespace Zenlavio.Guild.Model
{
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.Util;
    using System;
    using System.Collections.Generic;

    public class GuildSkillData
    {
        /// <summary>
        /// Maps skill id to that skill's rows in ascending level order. It stays null until the
        /// first lookup and again after Clear.
        /// </summary>
        private static Dictionary<byte, List<GuildSkillData>> _dataDic;
        private static byte _totalTechNum;
        [CSVElement("DisID", null)]
        public uint id;
        [CSVElement("skillid", null)]
        public byte skillid;
        [CSVElement("GuildSkillLv", null)]
        public uint level;
        [CSVElement("NameUIWordsID", null)]
        public uint nameUIWordsID;
        [CSVElement("DesUIWordsID", null)]
        public uint desUIWordsID;
        public PropertyData pdBaseValue;
        public PropertyData pdAddValue;
        public PropertyData pdBasePercent;
        public PropertyData pdAddPercent;
        public GameResData[] levelUpCost;
        [CSVElement("guildskillsexpend", null)]
        public uint unlockCost;
        [CSVElement("Skillicon", null)]
        public string skillIcon;

        /// <summary>
        /// Subtracts the unsigned levels, then casts to int. For example, levels 2 and 5 give 2 -
        /// 5, which wraps to 0xFFFFFFFD and casts to -3, so the order still comes out ascending.
        /// </summary>
        private static int CustomSortByTechLevel(GuildSkillData a, GuildSkillData b)
        {
            return (int) (a.level - b.level);
        }

        public static void Clear()
        {
            _dataDic = null;
        }

        public static Dictionary<byte, List<GuildSkillData>> GetGuildSkillDataDic()
        {
            if (_dataDic == null)
            {
                Dictionary<uint, GuildSkillData> dicFromCSVFile = CSVUtil.Parse<uint, GuildSkillData>("config/guildskill", "DisID");
                _dataDic = new Dictionary<byte, List<GuildSkillData>>();
                _totalTechNum = 0;
                foreach (GuildSkillData data in dicFromCSVFile.Values)
                {
                    List<GuildSkillData> list;
                    if (_dataDic.ContainsKey(data.skillid))
                    {
                        list = _dataDic[data.skillid];
                    }
                    else
                    {
                        list = new List<GuildSkillData>();
                        _dataDic[data.skillid] = list;
                        _totalTechNum = (byte) (_totalTechNum + 1);
                    }
                    list.Add(data);
                }
                // Sorts by keys 1 through _totalTechNum, so skill ids must run consecutively from
                // 1. An id missing from that range throws KeyNotFoundException.
                for (byte i = 1; i <= _totalTechNum; i = (byte) (i + 1))
                {
                    _dataDic[i].Sort(new Comparison<GuildSkillData>(GuildSkillData.CustomSortByTechLevel));
                }
            }
            return _dataDic;
        }

        /// <summary>
        /// Counts the skill's rows, one per level. An unknown skillId throws from the dictionary
        /// indexer.
        /// </summary>
        public static int GetMaxLevelForSkill(byte skillId)
        {
            GetGuildSkillDataDic();
            List<GuildSkillData> list = _dataDic[skillId];
            return list.Count;
        }

        public static byte GetTotalTechNum()
        {
            GetGuildSkillDataDic();
            return _totalTechNum;
        }

        /// <summary>
        /// Reads the unlock cost from the first row, which is the lowest level after sorting.
        /// </summary>
        public static uint GetUnlockCost(byte skillId)
        {
            GetGuildSkillDataDic();
            List<GuildSkillData> list = _dataDic[skillId];
            return list[0].unlockCost;
        }

        /// <summary>
        /// Clamps level into the list's range. For example, with 5 rows, level 0 or below returns
        /// index 0, level 7 returns index 4, and level 3 returns index 3.
        /// </summary>
        public static GuildSkillData GetSkillDataByIDAndLevel(byte skillId, int level)
        {
            GetGuildSkillDataDic();
            List<GuildSkillData> list = _dataDic[skillId];
            if (level <= 0)
            {
                return list[0];
            }
            if (level >= list.Count)
            {
                return list[list.Count - 1];
            }
            return _dataDic[skillId][level];
        }

        /// <summary>
        /// Setter-only: the SkillAddPro cell fills all four PropertyData fields through out
        /// parameters.
        /// </summary>
        [CSVElement("SkillAddPro", (string) null)]
        public string propString
        {
            set
            {
                PropertyData.PaseBasePvAddPvBasePpAddPpFromString(value, out this.pdBaseValue, out this.pdAddValue, out this.pdBasePercent, out this.pdAddPercent);
            }
        }

        [CSVElement("LvUpCost", (string) null)]
        public string costString
        {
            set
            {
                this.levelUpCost = CSVUtil.ParseGameResData(value);
            }
        }
    }
}
