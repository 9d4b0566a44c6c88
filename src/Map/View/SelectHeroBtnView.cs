/*
 * A list button for one hero on the hero-arrangement screen, showing the hero's icon, name, job
 * and a selected marker, plus hints for how many combo skills and fates the hero would add if
 * placed. SetTempletValue binds the hero and arrangement type and must run before Refresh, which
 * needs the icon view and the stored type. Refresh asks ArrangeHeroController and
 * ArrangeSupportHeroController for the temporary sortie and support lists and counts the
 * increments against them. It caches both counts and then switches labels and effects on or off.
 * CloneSetValue copies counts from elsewhere without recomputing them.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Battle;
using Zenlavio.EquipNew;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Map.Controller;
using Zenlavio.Map.Model;
using Zenlavio.UI.Component;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Map.View
{
    public class SelectHeroBtnView : MonoBehaviour
    {
        /// <summary>
        /// Bound by SetTempletValue; every increment calculation below matches lists against this
        /// hero's data.id.
        /// </summary>
        public HeroInfo m_HeroInfo;
        public UILabel m_lbHeroName;

        public UILabel m_lbActivatedComboSkill;
        public UILabel m_lbActivatedFate;

        public UISlider m_sldHpBar;
        public UISlider m_sldMpBar;
        public UISprite m_spSelected;

        public UISprite jobSprite;

        /// <summary>
        /// 英雄放在上阵中还是放在支援中
        /// </summary>
        private EArrangeHeroType _arrangeHeroType;

        /// <summary>
        /// The cached counts are read-only here; another view can pass them to CloneSetValue to
        /// show the same state.
        /// </summary>
        public int CachedComboSkillIncrement { get { return m_cachedComboSkillIncrement; } }
        public int CachedFateIncrement { get { return m_cachedFateIncrement; } }

        public EquipNewEffectManager effectManager;
        public EquipNewEffect effectCombinSkill;
        public EquipNewEffect effectFate;
        /// <summary>
        /// Created on the first SetTempletValue call and reused on later calls; Refresh calls
        /// SetGray or SetNormal on it, so it must exist by then.
        /// </summary>
        GameResBigView resView;
        public Transform iconRoot;
        public void SetTempletValue(HeroInfo hi, ESortieHeroType sortieHeroType, EArrangeHeroType arrangeHeroType)
        {
            m_HeroInfo = hi;
            
            // Describes a single hero resource whose subId is the hero id, which the icon view
            // draws.
            GameResData resd = new GameResData();
            resd.eGameResType = EGameResType.HERO;
            resd.subId = hi.data.id;
            resd.count = 1;
            // Building the icon only once keeps repeated binds from stacking extra icon objects
            // under iconRoot.
            if (resView == null)
            {
                resView = GameResUtil.GetBaseResBigView(iconRoot, true);
                resView.Scale = 80;
                resView.IsShowDetail = true;
            }
            resView.GameResData = resd;

            m_lbHeroName.text = m_HeroInfo.FullName;
            jobSprite.spriteName = hi.data.jobIcon;

            // The selected marker reflects the controller's state for this hero in the given
            // sortie type; Refresh can override it later.
            if (ArrangeHeroController.instance.IsSelected(m_HeroInfo.data.id, sortieHeroType))
            {
                m_spSelected.gameObject.SetActive(true);
            }
            else
            {
                m_spSelected.gameObject.SetActive(false);
            }

            // Both bars are always hidden on this button.
            m_sldHpBar.gameObject.SetActive(false);
            m_sldMpBar.gameObject.SetActive(false);

            // Stored last; Refresh and both increment methods branch on it.
            _arrangeHeroType = arrangeHeroType;
        }

        /// <summary>
        /// True when the hero id is in the controller's temporary sortie list for this sortie type.
        /// </summary>
        private bool InSortie(ESortieHeroType sortieType)
        {
            List<uint> heros = ArrangeHeroController.instance.GetTempSortieHeroIDList(sortieType);
            return heros.Contains(m_HeroInfo.data.id);
        }

        /// <summary>
        /// True when the hero id is in the temporary support list for this sortie type.
        /// </summary>
        private bool InSupport(ESortieHeroType sortieHeroType)
        {
            List<uint> supportHeroIDs = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(sortieHeroType);
            return supportHeroIDs.Contains(m_HeroInfo.data.id);
        }
        /// <summary>
        /// 如果哪阵型中没有这个英雄，则计算加上此英雄组合技的个数，和已经有此英雄的因缘数量
        /// </summary>
        private int GetComboSkillIncrement(ESortieHeroType sortieType = ESortieHeroType.maze)
        {
            // && binds tighter than ||, so the result is 0 only when the hero already sits in the
            // list that matches its own arrangement type; only unplaced heroes are counted.
            if (_arrangeHeroType == EArrangeHeroType.Sortie && InSortie(sortieType) || _arrangeHeroType == EArrangeHeroType.Support && InSupport(sortieType))
            {
                return 0;
            }
            int num = 0;

            // The copy lets the hero be added to a trial lineup without changing the controller's
            // list.
            List<uint> sorties = new List<uint>(ArrangeHeroController.instance.GetTempSortieHeroIDList(sortieType));
            sorties.Add(m_HeroInfo.data.id);

            // Combos are computed for the trial lineup and counted only when they involve this
            // hero; for lineup A, B plus this hero C, returned combos {A,B} and {B,C} give 1.
            List<ComboSkillData> skillList = HeroUtil.CalComboSkillHero(sorties, true);
            for (int i = skillList.Count, index = 0; index < i; index++)
            {
                List<uint> heros = new List<uint>(skillList[index].heroArr);
                if (heros.Contains(m_HeroInfo.data.id))
                {
                    num++;
                }
            }
            return num;
        }

        /// <summary>
        /// Returns 0 for a hero already placed. Otherwise it counts the sortie heroes' HeroFate
        /// fates whose hero list contains this hero, skipping fates that CalHeroFateDetail reports
        /// in listOthers. For Sortie arrangement it also counts the support heroes' fates that
        /// include this hero.
        /// </summary>
        private int GetFateIncrement(ESortieHeroType sortieType = ESortieHeroType.maze)
        {
            if (_arrangeHeroType == EArrangeHeroType.Sortie && InSortie(sortieType) ||
                _arrangeHeroType == EArrangeHeroType.Support && InSupport(sortieType))
            {
                return 0;
            }
            int num = 0;
            List<uint> sorties = new List<uint>(ArrangeHeroController.instance.GetTempSortieHeroIDList(sortieType));
            List<uint> supportHeroIDs = new List<uint>(ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(sortieType));
            List<HeroInfo> sortieHeroList = HeroProxy.instance.GetHeroesList(sorties);
            List<HeroInfo> supportHeroList = HeroProxy.instance.GetHeroesList(supportHeroIDs);

            //计算主角因缘
            Dictionary<uint, PropertyData> dicPropertyHero, dicPropertyOther;

            List<FateData> listFates = new List<FateData>();
            Dictionary<uint, List<FateData>> dicFateHero;
            List<FateData> listOthers;
            // Of these outputs only listOthers is used below, to exclude those fates from the
            // count.
            HeroUtil.CalHeroFateDetail(sortieHeroList, supportHeroList, out dicPropertyHero, out dicPropertyOther, out listFates, out dicFateHero, out listOthers);

            //获得所有因缘
            List<FateData> fateList = HeroUtil.GetFateList(sortieHeroList, EFateType.HeroFate);

            // Fate IDs gathered so the loop below can skip any fate already in listOthers.
            List<uint> listOthersId = new List<uint>();
            int skillCount, i1;
            for (skillCount = 0, i1 = listOthers.Count; skillCount < i1; skillCount++)
            {
                listOthersId.Add(listOthers[skillCount].fateID);
            }

            //计算符师因缘
            for (int index = 0, i = fateList.Count; index < i; index++)
            {
                if (listOthersId.Contains(fateList[index].fateID))
                {
                    continue;
                }
                List<uint> fateHeros = new List<uint>(fateList[index].fateHeroEquipArr);
                // A fate counts when this hero's id is among its fateHeroEquipArr entries.
                if (fateHeros.Contains(m_HeroInfo.data.id))
                {
                    num++;
                }
            }

            List<FateData> fateList2 = HeroUtil.GetFateList(supportHeroList, EFateType.HeroFate);

            // Support-side fates count only when the hero is being arranged into the sortie.
            if (_arrangeHeroType == EArrangeHeroType.Sortie)
            {
                for (int index = 0, i = fateList2.Count; index < i; index++)
                {
                    List<uint> fateHeros = new List<uint>(fateList2[index].fateHeroEquipArr);
                    if (fateHeros.Contains(m_HeroInfo.data.id))
                    {
                        num++;
                    }
                }
            }

            // Also written onto the shared HeroInfo, so each Refresh updates SortingFateCount on
            // the hero data itself.
            m_HeroInfo.SortingFateCount = num;
            return num;
        }

        public void Reset(ESortieHeroType type = ESortieHeroType.maze)
        {
        }

        /// <summary>
        /// Set by Refresh or CloneSetValue and read by Blink to decide what to show.
        /// </summary>
        int m_cachedComboSkillIncrement;
        int m_cachedFateIncrement;
        /// <summary>
        /// 设置缺省状态
        /// </summary>
        /// <param name="shouldBeGray">是否要变成灰色</param>
        public void Refresh(bool selected, bool shouldBeGray = false, ESortieHeroType sortieHeroType = ESortieHeroType.maze)
        {
            // The icon goes gray or back to normal on every Refresh, before the counts are
            // recomputed.
            if (shouldBeGray)
            {
                resView.SetGray();
            }
            else
            {
                resView.SetNormal();
            }

            m_spSelected.gameObject.SetActive(selected);

            // Support rows never count combo skills; their combo increment is always 0.
            m_cachedComboSkillIncrement = _arrangeHeroType != EArrangeHeroType.Support ? GetComboSkillIncrement(sortieHeroType) : 0;

            m_cachedFateIncrement = GetFateIncrement(sortieHeroType);

            // For sortie rows, both counts positive hands control to Blink; otherwise only the
            // label for the single positive count is shown, or neither.
            if (_arrangeHeroType == EArrangeHeroType.Sortie)
            {
                if (m_cachedComboSkillIncrement > 0 && m_cachedFateIncrement > 0)
                {
                    Blink();
                }
                else if (m_cachedComboSkillIncrement > 0)
                {
                    m_lbActivatedComboSkill.gameObject.SetActive(true);
                    m_lbActivatedFate.gameObject.SetActive(false);
                }
                else if (m_cachedFateIncrement > 0)
                {
                    m_lbActivatedComboSkill.gameObject.SetActive(false);
                    m_lbActivatedFate.gameObject.SetActive(true);
                }
                else
                {
                    m_lbActivatedComboSkill.gameObject.SetActive(false);
                    m_lbActivatedFate.gameObject.SetActive(false);
                }
            }
            else if (_arrangeHeroType == EArrangeHeroType.Support)
            {
                // Support rows hide the combo label and show the fate label only for a positive
                // count.
                m_lbActivatedComboSkill.gameObject.SetActive(false);
                m_lbActivatedFate.text = Language.GetLanguageById(13380210, m_cachedFateIncrement);
                m_lbActivatedFate.gameObject.SetActive(m_cachedFateIncrement > 0);
            }

            // For any arrangement type, a positive combo count moves its label to (40, -20)
            // keeping z and sets its text.
            if (m_cachedComboSkillIncrement > 0)
            {
                m_lbActivatedComboSkill.transform.localPosition = new Vector3(40, -20f, m_lbActivatedComboSkill.transform.localPosition.z);
                m_lbActivatedComboSkill.text = Language.GetLanguageById(13380203);
            }

            if (m_cachedFateIncrement > 0)
            {
                // A positive fate count moves the fate label the same way and sets its text with
                // the count as argument.
                m_lbActivatedFate.transform.localPosition = new Vector3(40, -20f, m_lbActivatedFate.transform.localPosition.z);
                m_lbActivatedFate.text = Language.GetLanguageById(13380204, m_cachedFateIncrement);
            }

            // ResizeFreely lets both labels grow to fit their text.
            m_lbActivatedFate.overflowMethod = UILabel.Overflow.ResizeFreely;
            m_lbActivatedComboSkill.overflowMethod = UILabel.Overflow.ResizeFreely;
        }

        /// <summary>
        /// Shows counts taken from elsewhere: only the cached values change before Blink runs, and
        /// label text is left as it is.
        /// </summary>
        public void CloneSetValue(int skillCount, int fateCount)
        {
            m_cachedComboSkillIncrement = skillCount;
            m_cachedFateIncrement = fateCount;
            Blink();
        }

        /// <summary>
        /// Clears the effect manager, then switches each label and effect on for a positive count
        /// and off otherwise. The two effects are registered with the manager only when both are
        /// open, so a single positive count shows just its label.
        /// </summary>
        private void Blink()
        {
            effectManager.Reset();
            if (m_cachedComboSkillIncrement > 0)
            {
                m_lbActivatedComboSkill.gameObject.SetActive(true);
                effectCombinSkill.isOpen = true;
            }
            else
            {
                m_lbActivatedComboSkill.gameObject.SetActive(false);
                effectCombinSkill.isOpen = false;
            }

            if (m_cachedFateIncrement > 0)
            {
                m_lbActivatedFate.gameObject.SetActive(true);
                effectFate.isOpen = true;
            }
            else
            {
                m_lbActivatedFate.gameObject.SetActive(false);
                effectFate.isOpen = false;
            }

            if (effectCombinSkill.isOpen && effectFate.isOpen)
            {
                effectManager.AddItem(effectCombinSkill);
                effectManager.AddItem(effectFate);
            }
        }
    }
}
