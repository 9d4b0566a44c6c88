/*
 * Adds hero details to a resource icon: star count, level, and formation and support marks for the
 * maze lineup. Two SetInfo overloads cover a hero the player may own and an enemy in battle. Each
 * IsShow setter stores a flag that later SetInfo calls read and also applies it at once to its
 * widget if assigned, so the flags can be set before or after SetInfo.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Protocol;
using UnityEngine;

namespace Zenlavio.UI.Component
{
    public class GameResBigHeroView : MonoBehaviour
    {
        /// <summary>
        /// 等级
        /// </summary>
        public UILabel lvLabel;
        /// <summary>
        /// 布阵
        /// </summary>
        public UISprite formationIcon;
        /// <summary>
        /// 支援
        /// </summary>
        public UILabel supportLabel;
        /// <summary>
        /// 星星
        /// </summary>
        public StarView starView;

        private bool _isShowSupport = false;
        /// <summary>
        /// Write-only: the stored flag is what SetInfo reads.
        /// </summary>
        public bool IsShowSupport
        {
            set
            {
                _isShowSupport = value;
                if (supportLabel)
                {
                    supportLabel.gameObject.SetActive(_isShowSupport);
                }
            }
        }
        private bool _isShowFormation = false;
        public bool IsShowFormation
        {
            set
            {
                _isShowFormation = value;
                if (formationIcon)
                {
                    formationIcon.gameObject.SetActive(_isShowFormation);
                }
            }
        }
        private bool _isShowStar = true;
        public bool IsShowStar
        {
            set
            {
                _isShowStar = value;
                if (starView)
                {
                    starView.gameObject.SetActive(_isShowStar);
                }
            }
        }

        public void SetInfo(HeroData hd)
        {
            // heroinfo is null when the player does not have this hero. The view then falls back
            // to the data's base star and hides the level.
            var heroinfo = HeroProxy.instance.GetHero(hd.id);
            if (starView)
            {
                starView.gameObject.SetActive(_isShowStar);
                if (heroinfo != null)
                {
                    // An owned hero's StarLevel takes precedence over baseStar.
                    starView.StarNum = heroinfo.StarLevel;
                }
                else
                {
                    starView.StarNum = (byte)hd.baseStar;
                }
            }

            lvLabel.gameObject.SetActive(heroinfo != null);
            if (heroinfo != null)
            {
                lvLabel.text = heroinfo.level.ToString();
            }
            formationIcon.gameObject.SetActive(false);
            // Cleared first so a hero outside the support formation shows no text.
            supportLabel.text = string.Empty;
            if (GameProxy.instance.GetFormation(ESortieHeroType.maze).Contains(hd.id))
            {
                // Formation and support marks only use the maze formations, each shown when its
                // flag (IsShowFormation, IsShowSupport) is set.
                formationIcon.gameObject.SetActive(_isShowFormation);
            }
            if (GameProxy.instance.GetSupportFormation(ESortieHeroType.maze).Contains(hd.id))
            {
                supportLabel.gameObject.SetActive(_isShowSupport);
                supportLabel.text = Language.GetLanguageById(10170206);
            }
            
        }

        /// <summary>
        /// Enemy heroes always show their level. The support text is always filled in, and it is
        /// shown whenever the support flag is on.
        /// </summary>
        public void SetInfo( ClientBattleHero enemy)
        {
            if( starView )
            {
                // Enemy stars come from evolutionLevel, cast to byte.
                starView.StarNum = (byte)enemy.evolutionLevel;
            }
            if (lvLabel)
            {
                lvLabel.text = enemy.level.ToString();
                lvLabel.gameObject.SetActive(true);
            }
            // Unlike the owned-hero overload, the formation icon here follows the flag alone, with
            // no maze formation check.
            formationIcon.gameObject.SetActive(_isShowFormation);

            supportLabel.gameObject.SetActive(_isShowSupport);
            supportLabel.text = Language.GetLanguageById(10170206);
        }

    }
}
