/*
 * Fills the inherited describe label with the localized text for the given id, using only the id.
 */
using UnityEngine;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Game;

namespace Zenlavio.Hero.View
{
	public class TitleView : TemplateView
	{
		public override void SetInfo (uint id, HeroInfo hero)
		{
			describe.text = GameBase.Language.Language.GetLanguageById(id);
		}
	}
}
