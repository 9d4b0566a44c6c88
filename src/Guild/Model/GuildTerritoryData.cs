/*
 * Describes guild territory chapters loaded from config/guildTerritory keyed by ChapterID, cached
 * statically on first access and dropped by Clear. Each row carries text ids, art names, the guild
 * level required, a recommended power, reward arrays and an ordered list of map ids parsed from
 * the MapID cell. Instance methods answer questions about that map sequence. Static helpers fetch
 * a chapter, the chapter before it, or the chapter count.
 */
namespace Zenlavio.Guild.Model
{
    using Zenlavio.Game.Model;
    using Zenlavio.Util;
    using System.Collections.Generic;

    public class GuildTerritoryData
    {
        private static Dictionary<uint, GuildTerritoryData> _dataDic;
        [CSVElement("ChapterID", null)]
        public uint chapterID;
        [CSVElement("NameUIWordsID", null)]
        public uint nameUIWordsID;
        [CSVElement("ChapterWordsID", null)]
        public uint descUIWordsID;
        [CSVElement("ChapterPicture", null)]
        public string chapterPic;
        [CSVElement("ChapterBackground", null)]
        public string chapterBG;
        [CSVElement("ChapterIcon", null)]
        public string chapterIcon;
        [CSVElement("GuildLv", null)]
        public uint requireGuildLv;
        [CSVElement("FightLim", null)]
        public uint recommendPower;
        /// <summary>
        /// Comes from the third value of the ChapterReward_2 cell rather than from a column of its
        /// own.
        /// </summary>
        public uint clearRewardGuildCoin;
        [CSVElement("BossMap", null)]
        public uint territoryMapID;
        public GameResData[] heroRewards;
        public GameResData[] itemRewards;
        /// <summary>
        /// Holds the chapter's map ids in play order. It stays null until the MapID cell is set.
        /// </summary>
        private uint[] _getMapIDArr;

        public static Dictionary<uint, GuildTerritoryData> GetGuildTerritoryDataDic()
        {
            if (_dataDic == null)
            {
                _dataDic = CSVUtil.Parse<uint, GuildTerritoryData>("config/guildTerritory", "ChapterID");
            }
            return _dataDic;
        }

        /// <summary>
        /// Assumes MapID was loaded: a null array throws here and in GetMapID, while GetMapIDByIdx
        /// returns 0 instead.
        /// </summary>
        public int GetMapCount()
        {
            return this._getMapIDArr.Length;
        }

        public uint GetMapID(int idx)
        {
            return this._getMapIDArr[idx];
        }

        private uint GetMapIDByIdx(int idx)
        {
            if (((this._getMapIDArr == null) || (idx < 0)) || (idx >= this._getMapIDArr.Length))
            {
                return 0;
            }
            return this._getMapIDArr[idx];
        }

        /// <summary>
        /// Returns a 1-based position, with 0 meaning the map is not found. For example, maps [301,
        /// 302, 303] and mapID 302 give 2.
        /// </summary>
        public int GetMapIndex(uint mapID)
        {
            for (int i = 0; i < this._getMapIDArr.Length; i++)
            {
                if (this._getMapIDArr[i] == mapID)
                {
                    return (i + 1);
                }
            }
            return 0;
        }

        public static int GetTerritoryCount()
        {
            GetGuildTerritoryDataDic();
            return _dataDic.Count;
        }

        public static GuildTerritoryData GetTerritoryData(uint chapterID)
        {
            GetGuildTerritoryDataDic();
            GuildTerritoryData data = null;
            _dataDic.TryGetValue(chapterID, out data);
            return data;
        }

        /// <summary>
        /// Looks up chapterID - 1. For chapter 0 the unsigned subtraction wraps to uint.MaxValue,
        /// which normally finds nothing and returns null.
        /// </summary>
        public static GuildTerritoryData GetPrevTerritoryData(uint chapterID)
        {
            GetGuildTerritoryDataDic();
            GuildTerritoryData data = null;
            _dataDic.TryGetValue(chapterID - 1, out data);
            return data;
        }

        public static void Clear()
        {
            _dataDic = null;
        }

        [CSVElement("MapID", (string) null)]
        public string mapID
        {
            get
            {
                return string.Empty;
            }
            set
            {
                this._getMapIDArr = CSVUtil.GetArrayByString(value);
            }
        }

        [CSVElement("ChapterReward_2", (string) null)]
        public string chapterReward2
        {
            set
            {
                // Splits the cell on CSVUtil.SYMBOL_SECOND and keeps the element at index 2. A
                // cell with fewer than three parts throws.
                uint[] arrayByString = CSVUtil.GetArrayByString(value, CSVUtil.SYMBOL_SECOND);
                this.clearRewardGuildCoin = arrayByString[2];
            }
        }

        [CSVElement("HEROReward", (string) null)]
        public string heroRewardString
        {
            set
            {
                this.heroRewards = CSVUtil.ParseGameResData(value);
            }
        }

        [CSVElement("ItemReward", (string) null)]
        public string itemRewardString
        {
            set
            {
                this.itemRewards = CSVUtil.ParseGameResData(value);
            }
        }
    }
}
