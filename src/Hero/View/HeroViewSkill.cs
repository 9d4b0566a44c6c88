/*
 * Stores the hero passed through the overridden HeroInfo property; the setter only assigns the
 * field and updates no display.
 */
using UnityEngine;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Hero.Controller;

namespace Zenlavio.Hero.View
{
    /// <summary>
    /// 武将信息主动技能面板
    /// </summary>
    public class HeroViewSkill : AbstractHeroView
    {
        private HeroInfo _heroInfo;
        public override HeroInfo HeroInfo
        {
            get { return _heroInfo; }
            set { _heroInfo = value; }
        }
    }
}
