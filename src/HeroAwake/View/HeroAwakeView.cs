/*
 * Runs the awakening panel. Awake fills grid with one HeroAwakeTemplate clone per id in
 * HeroAwakeProxy.awakeHeroList and selects the first. Assigning the HeroData property redraws the
 * detail side (description with skills, body texture, awake state, requirement rows) from had and
 * _heroData, so had must be set first, as Init and ClickHeroHandler do. ClickAwake sends had.id to
 * HeroAwakeController, and the proxy's setAwakeHeroHandler callback marks the matching entry done.
 */
namespace Zenlavio.HeroAwake.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    using GameBase.Language;
    using Zenlavio.Util;
    using Zenlavio.Game;
    using Zenlavio.Game.Model;
    using Zenlavio.UI.Component;
    using Zenlavio.UI;
    using Zenlavio.Hero.Model;
    using Zenlavio.HeroAwake.Model;
    using Zenlavio.Hero;
    using Zenlavio.HeroAwake.Controller;

    public class HeroAwakeView : MonoBehaviour
    {
        public static string PrefabPath = "ui/heroawake/hero_awake_view";

        public GameObject core;

        public UILabel title;

        public UILabel heroDesc;

        public UILabel awake;

        public UILabel awakeLimitTitle;

        public UITexture heroTexture;

        public UIGrid grid;

        public UIScrollView scrollView;

        public HeroAwakeTemplate template;

        /// <summary>
        /// A fixed pool of requirement rows; requirements past its size are not shown.
        /// </summary>
        public List<HeroAwakeNeedResView> needLimitResList;

        /// <summary>
        /// Maps each awakening id to its list entry so that UpdateAwakeInfo can redraw just that
        /// entry.
        /// </summary>
        private Dictionary<uint, HeroAwakeTemplate> templateDic;

        HeroAwakeData had;

        HeroData _heroData;

        /// <summary>
        /// Write-only: a non-null value triggers SetInfo at once, while null is stored without
        /// redrawing.
        /// </summary>
        public HeroData HeroData
        {
            set
            {
                _heroData = value;
                if (_heroData != null)
                {
                    SetInfo();
                }
            }
        }

        public UITable table;

        void Awake()
        {
            this.title.text = Language.GetLanguageById(17850001);
            // The template is the prototype for the clones made in Init, so it stays hidden
            // itself.
            this.template.gameObject.SetActive(false);
            templateDic = new Dictionary<uint, HeroAwakeTemplate>();

            // The handler is removed again in OnDestroy, so the proxy does not keep calling into a
            // destroyed view.
            HeroAwakeProxy.instance.setAwakeHeroHandler += UpdateAwakeInfo;
            Init();
        }

        void OnDestroy()
        {
            HeroAwakeProxy.instance.setAwakeHeroHandler -= UpdateAwakeInfo;
        }

        private void Init()
        {
            for (int i = 0, max = HeroAwakeProxy.instance.awakeHeroList.Count; i < max; i++)
            {
                uint key = HeroAwakeProxy.instance.awakeHeroList[i];
                GameObject go = NGUITools.AddChild(grid.gameObject, this.template.gameObject);
                go.SetActive(true);
                HeroAwakeTemplate hat = go.GetComponent<HeroAwakeTemplate>();
                // herosAwakeDic is read as the done flag for every id in awakeHeroList.
                hat.SetInfo(key,HeroAwakeProxy.instance.herosAwakeDic[key]);
                templateDic.Add(key, hat);
            }
            this.grid.Reposition();
            this.scrollView.ResetPosition();
            // The first id is selected by default, so awakeHeroList must not be empty here.
            had = HeroAwakeData.GetHeroAwakeData(HeroAwakeProxy.instance.awakeHeroList[0]);

            this.HeroData = HeroData.GetHeroData(had.awakeHeroID);
        }

        private void UpdateAwakeInfo(uint id)
        {
            HeroAwakeTemplate hat = null;
            // Ids without a list entry are ignored.
            templateDic.TryGetValue(id, out hat);

            if (hat != null)
            {
                hat.SetInfo(id,true);
            }
        }

        private void SetInfo()
        {
            // The text is rebuilt from empty on each call, so switching heroes does not append to
            // the previous description.
            heroDesc.text = string.Empty;
            heroDesc.text += Language.GetLanguageById(_heroData.heroDescWordsId) + "\n";

            List<uint> skillIDList = new List<uint>(_heroData.skillIdArr);
            List<uint> skillcomboIdList = new List<uint>(_heroData.combosSkillIDArr);

            for (int i = 0, max = skillIDList.Count; i < max; i++)
            {
                SkillData sd = SkillData.GetSkillData(skillIDList[i]);
                // Skills of type Break or Null are left out; the combo skills below are filtered
                // only for missing data.
                if (sd == null || sd.uiSkillType == UiSkillType.Break || sd.uiSkillType == UiSkillType.Null)
                {
                    continue;
                }

                if (sd != null)
                {
                    heroDesc.text += Language.GetLanguageById(10100545,
                     Language.GetLanguageById(sd.nameWordsId), Language.GetLanguageById(sd.descWordsId)) + "\n";
                }
            }

            for (int i = 0, max = skillcomboIdList.Count; i < max; i++)
            {
                SkillData sd = SkillData.GetSkillData(skillcomboIdList[i]);

                if (sd != null)
                {
                    heroDesc.text += Language.GetLanguageById(10100545,
                    Language.GetLanguageById(sd.nameWordsId), Language.GetLanguageById(sd.descWordsId)) + "\n";
                }
            }

            // Repositioning after the text changes lets the table lay out its children against the
            // new description length.
            table.Reposition();


            awakeLimitTitle.text = Language.GetLanguageById(17850003, _heroData.NameWithColor);
            heroTexture.material = HeroUtil.LoadHeroBodyMat(_heroData.halfBody);

            if (had != null)
            {
                if (HeroAwakeProxy.instance.herosAwakeDic[had.id])
                {
                    awake.text = Language.GetLanguageById(17850006);
                }
                else
                {
                    awake.text = Language.GetLanguageById(17850004);
                }
            }

            // Every row is hidden first, so rows left over from a hero with more requirements do
            // not stay visible.
            for (int i = 0, max = needLimitResList.Count; i < max; i++)
            {
                needLimitResList[i].gameObject.SetActive(false);
            }

            if (had != null && had.heroStrengLimitList != null)
            {
                for (int i = 0, max = had.heroStrengLimitList.Count; i < max; i++)
                {
                    if (i >= needLimitResList.Count)
                    {
                        // Returning is enough here because nothing in SetInfo follows this loop.
                        return;
                    }
                    needLimitResList[i].gameObject.SetActive(true);
                    GameResData gResData = new GameResData();
                    gResData.eGameResType = EGameResType.HERO;
                    gResData.subId = had.heroStrengLimitList[i].heroID;
                    // count carries the required strengthen level, which HeroAwakeNeedResView
                    // compares with the level the player owns.
                    gResData.count = had.heroStrengLimitList[i].strengLimit;

                    needLimitResList[i].SetInfo(gResData);
                }
            }

        }

        public void ClickHeroHandler(uint id)
        {
            had = HeroAwakeData.GetHeroAwakeData(id);
            this.HeroData = HeroData.GetHeroData(had.awakeHeroID);
        }

        public void ClickAwake()
        {
            HeroAwakeController.instance.DoHeroAwake(had.id);
        }

        public void CloseHandler()
        {
            UIUtil.PlayCloseViewAni(core, this.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
