/*
 * Shows two combo skill banners at once: a top one that slides in from the left and a bottom one
 * that slides in from the right, each with its localized skill name and a row of hero avatars.
 * Start sets up both slide tweens. PlayComboSkill fills both rows in a single call and builds
 * every avatar immediately instead of staggering them. The first info feeds the top row and the
 * second feeds the bottom row, and each row has its own template, grid and background.
 */
using UnityEngine;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using System;
using Zenlavio.Battle.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.View;

namespace Zenlavio.Battle.View
{
    public class ComboSkillEff1_2:MonoBehaviour
    {
        public GameObject topGo;
        public UISprite topBlackBg;
        public Transform topSkillNameT;
        public GameObject topAvatarAniTemplate;
        public UIGrid topAvatarParent;
        
        public GameObject bottomGo;
        public UISprite bottomBlackBg;
        public Transform bottomSkillNameT;
        public GameObject bottomAvatarAniTemplate;
        public UIGrid bottomAvatarParent;
        /// <summary>
        /// TweenPosition.Begin makes the current local position the target, and the start is then
        /// moved half a screen width to the side. On a 1280-wide screen the top group starts 640
        /// units left and the bottom group 640 units right, and both settle over 0.5 s.
        /// </summary>
        private void Start()
        {
            float halfWidth = Screen.width*0.5f;
            this.topBlackBg.width = Screen.width*2;
            Vector3 pos = this.topGo.transform.localPosition;
            TweenPosition positionTween = TweenPosition.Begin(this.topGo, 0.5f, pos);
            pos.x = pos.x - halfWidth;
            positionTween.from = pos;

            this.bottomBlackBg.width = Screen.width*2;
            pos = this.bottomGo.transform.localPosition;
            positionTween = TweenPosition.Begin(this.bottomGo, 0.5f, pos);
            pos.x = pos.x + halfWidth;
            positionTween.from = pos;
        }
        public void PlayComboSkill(ComboSkillInfo comboSkillInfo1, ComboSkillInfo comboSkillInfo2)
        {
            UIUtil.SetText(this.topSkillNameT,GameBase.Language.Language.GetLanguageById(10310202,GameBase.Language.Language.GetLanguageById(comboSkillInfo1.data.nameWordID)));
            // Each avatar is cloned from the template, activated, placed in the grid with its
            // local transform kept, and given the grid's layer. The hero's half-body model then
            // goes under its "ani" child with the same layer.
            for (int i = 0, len = comboSkillInfo1.data.heroArr.Length; i < len; i += 1)
            {
                uint heroId = comboSkillInfo1.data.heroArr[i];
                GameObject topAvatarAni = UnityEngine.Object.Instantiate(this.topAvatarAniTemplate) as GameObject;
                topAvatarAni.gameObject.SetActive(true);
                topAvatarAni.transform.SetParent(this.topAvatarParent.transform, false);
                TransformUtil.SetLayerRecursion(topAvatarAni.transform, this.topAvatarParent.gameObject.layer);
                
                HeroData heroData = HeroData.GetHeroData(heroId);
                GameObject topAniEff = HeroUtil.LoadHeroBodyB2(heroData.halfBody);
                topAniEff.transform.SetParent(topAvatarAni.transform.Find("ani"), false);
                TransformUtil.SetLayerRecursion(topAniEff.transform, topAvatarAni.layer);
            }
            // A single Reposition after the loop lays out the whole row at once.
            this.topAvatarParent.Reposition();

            UIUtil.SetText(this.bottomSkillNameT,GameBase.Language.Language.GetLanguageById(10310202,GameBase.Language.Language.GetLanguageById(comboSkillInfo2.data.nameWordID)));
            for (int i = 0, len = comboSkillInfo2.data.heroArr.Length; i < len; i += 1)
            {
              uint heroId = comboSkillInfo2.data.heroArr[i];
              GameObject bottomAvatarAni = UnityEngine.Object.Instantiate(this.bottomAvatarAniTemplate) as GameObject;
              bottomAvatarAni.gameObject.SetActive(true);
              bottomAvatarAni.transform.SetParent(this.bottomAvatarParent.transform, false);
              TransformUtil.SetLayerRecursion(bottomAvatarAni.transform, this.bottomAvatarParent.gameObject.layer);
              
              HeroData heroData = HeroData.GetHeroData(heroId);
              GameObject bottomAniEff = HeroUtil.LoadHeroBodyB2(heroData.halfBody);
              bottomAniEff.transform.SetParent(bottomAvatarAni.transform.Find("ani"), false);
              TransformUtil.SetLayerRecursion(bottomAniEff.transform, bottomAvatarAni.layer);
            }
            this.bottomAvatarParent.Reposition();
        }
    }
}
