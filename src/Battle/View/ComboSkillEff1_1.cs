/*
 * Shows one combo skill banner. PlayComboSkill sets the localized skill name, widens the black
 * background and clears old avatars. Update then adds one hero avatar to the grid at a time, in
 * the order of the skill's hero array. Spawning counts unscaled time, so it continues while
 * Time.timeScale is 0 or slowed.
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
    public class ComboSkillEff1_1: MonoBehaviour
    {
        public Transform skillNameT;
        public GameObject avatarAniTemplate;
        public UIGrid avatarParent;

        public UISprite blackBg;
        
        #region Private Fields.
        private ComboSkillInfo _csi;
        
        /// <summary>
        /// Zero until PlayComboSkill runs, which keeps Update idle before then.
        /// </summary>
        private int _heroTotalNum;
        private int _currentHeroIndex;
        private float _currentTime;
        #endregion Private Fields.
        #region UnityMessage
        public void PlayComboSkill(ComboSkillInfo comboSkillInfo)
        {
            this._csi = comboSkillInfo;
            // The skill's localized name is passed as the argument of a second localized text.
            UIUtil.SetText(skillNameT,GameBase.Language.Language.GetLanguageById(10310202,GameBase.Language.Language.GetLanguageById(_csi.data.nameWordID)));
            this._currentHeroIndex = 0;
            this._currentTime = 0;

            this._heroTotalNum = this._csi.data.heroArr.Length;
            TransformUtil.ClearChildren(this.avatarParent.transform, true);

            blackBg.width = Screen.width*2;
        }

        private void Update()
        {
            if (this._currentHeroIndex < this._heroTotalNum)
            {
                this._currentTime += Time.unscaledDeltaTime;
                // Each avatar waits until more than 0.2 s has built up since the previous one,
                // counting from PlayComboSkill, so three heroes appear at about 0.2, 0.4 and 0.6
                // s.
                if (this._currentTime > 0.2f)
                {
                    uint heroId = this._csi.data.heroArr[this._currentHeroIndex];
                    GameObject avatarAni = UnityEngine.Object.Instantiate(this.avatarAniTemplate) as GameObject;
                    avatarAni.gameObject.SetActive(true);
                    avatarAni.transform.SetParent(this.avatarParent.transform, false);
                    // The clone takes the grid's layer so it renders on the same layer as the rest
                    // of the banner.
                    TransformUtil.SetLayerRecursion(avatarAni.transform, this.avatarParent.gameObject.layer);
                    
                    HeroData heroData = HeroData.GetHeroData(heroId);
                    
                    GameObject aniEff =  HeroUtil.LoadHeroBodyB2(heroData.halfBody);
                    // The half-body model goes under the avatar's child named "ani" and takes the
                    // avatar's layer too.
                    aniEff.transform.SetParent(avatarAni.transform.Find("ani"), false);
                    TransformUtil.SetLayerRecursion(aniEff.transform,avatarAni.layer);
                    
                    // The grid is laid out again after each addition, so avatars are spaced as
                    // they arrive.
                    this.avatarParent.Reposition();

                    this._currentTime = 0;
                    this._currentHeroIndex += 1;
                }
            }
        }
        #endregion UnityMessage
    }
}
