/*
 * Writes a hero's break skills into one label, one line per skill, each marked active or locked. A
 * skill counts as active when the hero's strengthen level is at least the skill's required level.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.Hero.Model;
using Zenlavio.Game;
using GameBase;
using Language = GameBase.Language;
using System;
namespace Zenlavio.Hero.View
{
    public class BreakTemplateView : TemplateView
    {
        public UILabel content;
        public UILabel title;
        private bool isActivate;

        public void SetInfo(List<uint> skillIDList, HeroInfo hero)
        {
            content.text = string.Empty;
            content.color = new Color(1, 1, 1);//default
            string str = string.Empty;
            string contentStr=string.Empty;
            title.text = Language.Language.GetLanguageById(10100554u);//突破技能
            for (int i = 0, length = skillIDList.Count; i < length; ++i)
            {
                // Id 0 is an empty slot and is skipped.
                if (skillIDList[i] == 0)
                {
                    continue;
                }
                var skillData = SkillData.GetSkillData(skillIDList[i]);
                if (skillData == null||skillData.uiSkillType != UiSkillType.Break)
                {
                    continue;
                }
                // Example: if the skill needs level 5, a hero at level 5 is active and one at
                // level 4 is locked.
                isActivate = skillData.needHeroStrengthenLv > hero.StrengthenLevel ? false : true;

                contentStr = Language.Language.GetLanguageById(10100557u,skillData.needHeroStrengthenLv);
                // Passive skills put their localized description before the break details, while
                // other skills show only the break details.
                if (skillData.eSkillType == ESkillType.Passive)
                {
                    str = Language.Language.GetLanguageById(10100571u, (Language.Language.GetLanguageById(skillData.descWordsId) + UIUtil.BreakSkillDesc(skillData)).TrimStart(new char[] { }), contentStr);
                }
                else
                {
                    str = Language.Language.GetLanguageById(10100571u,UIUtil.BreakSkillDesc(skillData).Trim(),contentStr);
                }
                if (isActivate)
                {
                    content.text += Language.Language.GetLanguageById(10100563u,str);
                }
                else
                {
                    content.text += Language.Language.GetLanguageById(10100562u,str);
                }

                // The separator depends on the index in skillIDList, not on how many lines were
                // written.
                if(i<length-1)
                    content.text += "\n";
               
            }


        }
    }
}
