/*
 * Loads guild level settings from a CSV table into a dictionary keyed by level and builds a
 * client-side guild snapshot from a server message. The table is parsed on first use and kept in a
 * static cache until Clear empties it. GuildInfo's constructor copies the message fields, turns
 * the unlocked skill ids into one flag per technology, and reads the row for the guild's level to
 * fill the experience cap and the member limit.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;

namespace Zenlavio.Guild.Model
{
    public class GuildData
    {
        /// <summary>
        /// Static cache shared by all lookups; it stays null until the first GetGuildDataDic call
        /// and again after Clear.
        /// </summary>
        private static Dictionary<uint, GuildData> _guildDataDic;

        [CSVElement("GuildLv", null)]
        public uint guildLevel;//帮会等级
        [CSVElement("GuildExp", null)]
        public uint guildExp;//升级到该等级所需帮会经验
        [CSVElement("GuildNum", null)]
        public uint guildMemberLimit;//最大帮众数
        [CSVElement("GuildMapID", null)]
        public uint guildMapID;//帮会场景ID
        /// <summary>
        /// These three reward fields have no CSVElement attribute, and no shown code sets them.
        /// </summary>
        public GameResData[] robRewardItems;//掠夺奖励物品
        public uint robRewardDevote;//掠夺奖励门派贡献
        public uint robRewardGuildCoin;//掠夺奖励帮会资金

        public static Dictionary<uint, GuildData> GetGuildDataDic()
        {
            if (_guildDataDic == null)
            {
                // Rows are keyed by their GuildLv column and parsed only once, then reused.
                _guildDataDic = CSVUtil.Parse<uint, GuildData>("config/guild", "GuildLv");
            }
            return _guildDataDic;
        }

        public static GuildData GetGuildData(uint guildLv)
        {
            GetGuildDataDic();
            // Clamps the level into 1..Count, so with 10 rows a level of 0 reads row 1 and a level
            // of 15 reads row 10; a clamped level that is not a key makes the indexer throw.
            uint dataLv = (uint)_guildDataDic.Count;
            if (guildLv < 1)
            {
                guildLv = 1;
            }
            if (guildLv > dataLv)
            {
                guildLv = dataLv;
            }
            return _guildDataDic[guildLv];
        }

        public static void Clear()
        {
            // The next lookup parses the table again.
            _guildDataDic = null;
        }
    }

    public class GuildInfo
    {
        public GuildInfo()
        {

        }

        public GuildInfo(ClientGuildInfo info)
        {
            id = info.info.id;
            level = info.info.level;
            photo = info.info.photo;
            name = info.info.name;
            notice = info.info.notice;
            manifesto = info.info.manifesto;
            techExp = info.info.technology_exp;
            techLevel = info.info.technology_level;

            guildSkillUnlocked = new List<bool>();
            // Entry i stands for skill id i + 1, so with 3 technologies and unlocked ids {2} the
            // list is [false, true, false]; ids past the total are ignored.
            for (int i = 0, max = GuildSkillData.GetTotalTechNum(); i < max; i++) {
                if (info.info.unlocked_skill.Contains((uint)(i + 1))) {
                    guildSkillUnlocked.Add(true);
                }
                else {
                    guildSkillUnlocked.Add(false);
                }
            }

            // Because the level is clamped, a level outside the table still gets the nearest row's
            // experience cap and member limit.
            GuildData gData = GuildData.GetGuildData(info.info.level);
            exp = info.info.exp;
            maxExp = gData.guildExp;
            creater = info.info.creater;
            leader = info.info.leader;
            leaderName = info.leadername;
            memberCount = info.membernum;
            maxMemberCount = gData.guildMemberLimit;
            createtime = info.info.createtime;
            // A job of 0 leaves myPosition at 0.
            if (info.myjob != 0) {
                myPosition = info.myjob;
            }
            todayRitualProgress = info.info.ritual;
            warExp = info.info.guildwar_enemy_exp;
        }

        //ID
        public uint id { get; set; }
        //敌军经验
        public uint warExp { get; set; }
        //帮会等级
        public uint level { get; set; }
        //经验
        public uint exp { get; set; }
        //经验上限
        public uint maxExp { get; set; }
        //创建者
        public ulong creater { get; set; }
        //族长ID
        public ulong leader { get; set; }
        //族长名字
        public string leaderName { get; set; }
        //帮众人数
        public uint memberCount { get; set; }
        //帮众人数上限
        public uint maxMemberCount { get; set; }
        //创建时间戳
        public uint createtime { get; set; }
        //帮会形象（头像）
        public uint photo { get; set; }
        //帮会名称
        public string name { get; set; }
        //帮会公告
        public string notice { get; set; }
        //帮会宣言
        public string manifesto { get; set; }
        //我的帮会职务
        public uint myPosition { get; set; }
        //当天祭祀进度
        public uint todayRitualProgress { get; set; }
        //帮会科技等级
        public uint techLevel { get; set; }
        //帮会科技经验值
        public uint techExp { get; set; }
        //帮会科技解锁情况
        public List<bool> guildSkillUnlocked { get; set; }
    }
}
