/*
 * Fills the label from language entry 10100545, passing the combo skill's localized name and
 * description as its two arguments.
 */
using UnityEngine;
using Zenlavio.Hero.Model;
using GameBase.Language;

namespace Zenlavio.Lottery.View
{
	public class ComboSkillItemView : MonoBehaviour
	{
		public UILabel comboSkillDesLabel;

		public void SetInfo (ComboSkillData comboSkillData)
		{
			comboSkillDesLabel.text = Language.GetLanguageById (10100545, Language.GetLanguageById (comboSkillData.nameWordID), Language.GetLanguageById (comboSkillData.desWordID));
		}
	}
}
