/*
 * Fills a skill tip from a SkillInfo: the description text, plus an effect line whose format
 * receives the level-scaled buff value and the fixed hit value.
 */
using GameBase.Language;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using UnityEngine;
namespace Zenlavio.Tips.View
{
    public class SkillTipsView : MonoBehaviour
    {
        private SkillInfo m_SkillInfo;

        public UISprite m_spBackground;
        public UILabel m_lbDescribe;
        public UILabel m_lbJoke;

        public void SetTempletValue(SkillInfo si, bool bInHeroInfoUI = false)
        {
            m_SkillInfo = si;
            if (m_SkillInfo == null) { return; }

            // The background sprite is replaced only inside the hero info screen; elsewhere the
            // prefab's own sprite stays.
            if (bInHeroInfoUI)
            {
                m_spBackground.spriteName = UIUtil.GetTipsBackgroundSpriteName();
            }

            m_lbDescribe.text = Language.GetLanguageById(m_SkillInfo.data.descWordsId);
            // Base plus ratio times level, cast to uint; if these values are fractional the cast
            // drops the fraction, so 10 + 2.5 × 3 = 17.5 shows as 17.
            uint skillBuffPro = (uint)(m_SkillInfo.data.skillEffBaseValue + m_SkillInfo.data.skillEffAddRatio * m_SkillInfo.level);
            uint fixProbability = m_SkillInfo.data.buffFixHit;

            m_lbJoke.text = Language.GetLanguageById(m_SkillInfo.data.effDesUIWordsID,
                skillBuffPro,
                fixProbability
                );
        }
    }
}
