/*
 * Shows a hero's fate detail under a localized title.
 */
using UnityEngine;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using Zenlavio.Game;
using GameBase;
using Language = GameBase.Language;

namespace Zenlavio.Hero.View
{
    public class FateView : TemplateView
    {
        public UILabel title;
        
        /// <summary>
        /// Sets the info.
        /// </summary>
        /// <param name="hero">Hero.</param>
        public void SetInfo(HeroInfo hero)
        {
            describe.text = string.Empty;
			describe.color = new Color (1, 1, 1);//default
            title.text = Language.Language.GetLanguageById(13380009u);//缘分
            // The detail is built from this hero and every hero in the maze sortie formation and
            // support formation.
            describe.text = UIUtil.GetHeroFateShowDetail(hero,GameUtil.GetAllHeroFormationAndSupportFormation(ESortieHeroType.maze));
        }
    }
}
