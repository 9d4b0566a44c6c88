/*
 * Fills the tip panel for a hero with an icon, star-coloured name, level, description, flavour
 * text, power, camp and hero type. SetTempletValue reads everything from one HeroInfo and does
 * nothing when given null. The icon view and its display flags are set up on the first call only,
 * and later calls just swap the hero shown.
 */
using System;
using UnityEngine;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Hero.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;

namespace Zenlavio.Tips.View
{
    public class HeroTipsView : MonoBehaviour
    {
        /// <summary>
        /// Hero shown by the last call; a null argument is still stored before the method returns.
        /// </summary>
        HeroInfo m_HeroInfo;
        //图标
        public Transform m_spIconRoot;

        //名字
        public UILabel m_lbName;
        //等级
        public UILabel m_lvLevel;
        //描述
        public UILabel m_lbDescribe;
        //获取方式
        public UILabel m_lbJoke;

        //战斗力
        public UILabel m_lbPower;

        public UILabel m_heroAttribute;

        //背景
        public UISprite m_backGround;
        public Transform m_camp;

        GameResBigView bigView;

        public void SetTempletValue(HeroInfo hi)
        {
            m_HeroInfo = hi;
            if (m_HeroInfo == null)
            {
                return;
            }
            Game.Model.GameResData gameResData = new Game.Model.GameResData();
            // The icon is keyed by the hero's template id as a HERO resource.
            gameResData.subId = hi.data.id;
            gameResData.eGameResType = Game.EGameResType.HERO;

            // Created once at scale 80 with details shown and the formation and support markers
            // hidden; later calls keep these settings.
            if (bigView == null)
            {
                bigView = m_spIconRoot.GetBaseResBigView(true);
                bigView.Scale = 80;
                bigView.IsShowDetail = true;
                bigView.heroRes.IsShowFormation = false;
                bigView.heroRes.IsShowSupport = false;
            }
            bigView.GameResData = gameResData;

            m_lbName.text = m_HeroInfo.ColorName;
            // The name colour comes from the hero's base star value, converted to ushort for
            // GameUtil.
            m_lbName.color = GameUtil.GetColorByHeroStar(Convert.ToUInt16(m_HeroInfo.data.baseStar));
            m_lvLevel.text = m_HeroInfo.level.ToString();
            m_lbDescribe.text = Language.GetLanguageById(m_HeroInfo.data.heroDescWordsId);
            m_lbJoke.text = Language.GetLanguageById(m_HeroInfo.data.jokeDescWordsId);
            m_lbPower.text = Language.GetLanguageById(10100020, m_HeroInfo.power);
            // The camp name is written through a SetText extension on a Transform, not on a label
            // field.
            m_camp.SetText(GameUtil.GetHeroCampName(m_HeroInfo.data.eCountry));
            m_heroAttribute.text = UIUtil.GetHeroType(m_HeroInfo.data.heroType);
        }
    }
}
