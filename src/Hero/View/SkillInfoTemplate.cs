/*
 * Fills one skill row: it picks an icon sprite from the UI skill type and writes the skill's
 * localized name and description through one format text.
 */
using GameBase.Language;
using Zenlavio;
using Zenlavio.Game;
using Zenlavio.Hero.Model;
using UnityEngine;


namespace Zenlavio.Hero.View
{
	public class SkillInfoTemplate : MonoBehaviour
	{
		private const string NORMAL_SKILL = "icon_pugong";

		private const string UNIQUE_SKILL = "icon_bisha";

		private const string COMBINE_SKILL = "icon_zuheji";

		private const string ADDTITION_SKILL = "icon_jineng";

		public UISprite skillIcon;

		public UILabel skillDesc;

		public void SetInfo(SkillData skill)
		{
			UiSkillType uiSkillType = skill.uiSkillType;
			// Only these four types set a sprite; any other type keeps the sprite the row already
			// had.
			switch (uiSkillType)
			{
			case UiSkillType.Addition:
				this.skillIcon.spriteName = ADDTITION_SKILL;
				break;
			case UiSkillType.Normal:
				this.skillIcon.spriteName = NORMAL_SKILL;
				break;
			case UiSkillType.Unique:
				this.skillIcon.spriteName = UNIQUE_SKILL;
				break;
			case UiSkillType.Combine:
				this.skillIcon.spriteName = COMBINE_SKILL;
				break;
			}
			this.skillDesc.text = Language.GetLanguageById(10100545u, new object[]
			{
				Language.GetLanguageById(skill.nameWordsId),
				Language.GetLanguageById(skill.descWordsId)
			});
		}
	}
}
