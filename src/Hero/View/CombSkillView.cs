/*
 * Shows a combo skill's name and description: the combo id is first mapped through ComboSkillData
 * to its SkillData. A collider is added so the entry can receive NGUI input.
 */
using UnityEngine;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using GameBase;
using Language = GameBase.Language;

namespace Zenlavio.Hero.View
{
    public class CombSkillView : TemplateView
    {
        public UILabel skillName;

        public override void SetInfo(uint skillID, HeroInfo hero)
        {
            ComboSkillData cd = ComboSkillData.GetComboSkillData(skillID);
            SkillData skillData = SkillData.GetSkillData(cd.skillID);
            skillName.text = Language.Language.GetLanguageById(skillData.nameWordsId);
            describe.text = Language.Language.GetLanguageById(skillData.descWordsId);
            NGUITools.AddWidgetCollider(gameObject);
        }
    }
}
