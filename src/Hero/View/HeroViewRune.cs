/*
 * Keeps the hero passed through the AbstractHeroView HeroInfo override without drawing anything
 * from it.
 */
using UnityEngine;
using Zenlavio.Hero.Model;

namespace Zenlavio.Hero.View
{
    public class HeroViewRune : AbstractHeroView
    {
        private HeroInfo _heroInfo;
        public override HeroInfo HeroInfo
        {
            get { return _heroInfo; }
            set 
            { 
                _heroInfo = value;
            }
        }

    }
}
