/*
 * Pairs a skill's configuration row with a level for one hero. The name and description are
 * resolved through the language table, and the level-up cost comes from SkillLevelUpData using the
 * row's cost type and the current level.
 */
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using Zenlavio.UI;
using GameBase;
using Language = GameBase.Language;
using Zenlavio.Game;

namespace Zenlavio.Hero.Model
{
    public class SkillInfo
    {

        public SkillData data;
        /// <summary>
        /// 技能等级
        /// </summary>
        public ushort level;

        public short heroPos;

        /// <summary>
        /// Starts the skill at level 0.
        /// </summary>
        public SkillInfo(uint skillId) : this(skillId, 0)
        { }

        public SkillInfo(uint skillId, ushort level)
        {
            // Null when the id is unknown, and then the properties below cannot be read.
            data = SkillData.GetSkillData(skillId);
            this.level = level;
        }

        public string SkillName
        {
            get
            {
                return Language.Language.GetLanguageById(data.nameWordsId);
            }
        }

        public string SkillDesc
        {
            get
            {
                return Language.Language.GetLanguageById(data.descWordsId);
            }
        }

        public uint LevelUpCost
        {
            get
            {
                // The skill's skillLvUpID picks the cost column, and the current level picks the
                // row.
                return SkillLevelUpData.GetSkillLevelUpCost(data.skillLvUpID, level);
            }
        }
    }
}
