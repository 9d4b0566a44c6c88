/*
 * Caches guild technology rows from config/guildtechnology keyed by TechnologyLv. The cache is
 * loaded on first access and dropped by Clear, and each row's Reward cell is parsed into
 * techRewards as it loads.
 */
namespace Zenlavio.Guild.Model
{
    using Zenlavio.Game.Model;
    using Zenlavio.Util;
    using System.Collections.Generic;

    public class GuildTechData
    {
        private static Dictionary<uint, GuildTechData> _dataDic;
        [CSVElement("TechnologyLv", null)]
        public uint techLevel;
        [CSVElement("TechnologyExp", null)]
        public uint requireExp;
        [CSVElement("StrengEffect", null)]
        public uint bonusPowerPercent;
        public GameResData[] techRewards;

        public static void Clear()
        {
            _dataDic = null;
        }

        public static Dictionary<uint, GuildTechData> GetGuildTechDataDic()
        {
            if (_dataDic == null)
            {
                _dataDic = CSVUtil.Parse<uint, GuildTechData>("config/guildtechnology", "TechnologyLv");
            }
            return _dataDic;
        }

        public static GuildTechData GetGuildTechDataByLevel(uint techLv)
        {
            GetGuildTechDataDic();
            uint num = (uint) _dataDic.Count;
            if (techLv < 0)
            {
                techLv = 0;
            }
            // Caps the level at the row count. For example, with 10 rows, level 12 looks up key
            // 10, so the keys must run consecutively up to the count or the indexer throws.
            if (techLv > num)
            {
                techLv = num;
            }
            return _dataDic[techLv];
        }

        [CSVElement("Reward", (string) null)]
        public string rewardString
        {
            set
            {
                this.techRewards = CSVUtil.ParseGameResData(value);
            }
        }
    }
}
