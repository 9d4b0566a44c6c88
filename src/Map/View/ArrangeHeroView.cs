/*
 * Drives the hero arrangement screen, where the player picks up to six sortie heroes for a
 * challenge type and sees the effect on power, combo skills and fates. SetInfo stores the
 * challenge type, derives the sortie type, and runs Init, which clones one select button per owned
 * hero and builds every panel. ClickHero, ClickHeroModel and the drag-and-drop overrides change
 * the temporary lineups held by ArrangeHeroController and ArrangeSupportHeroController. After each
 * change, the Reset and Refresh methods recompute the panels from those lineups. Formation events
 * from MapProxy and ArenaProxy reload the temporary lineup from the saved formation.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.Helper;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Battle;
using Zenlavio.Battle.Soldier;
using Zenlavio.Hero.Model;
using Zenlavio.Map.Controller;
using Zenlavio.Hero;
using Zenlavio.Mgr;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.NewHand.Model;
using Zenlavio.UI;
using Zenlavio.Map.Model;
using Zenlavio.Arena.Model;
using Zenlavio.Arena.View;

namespace Zenlavio.Map.View
{
    /// <summary>
    /// Screen that owns the formation slots in heroItemViewList and the candidate button grid. As a
    /// drag-drop owner, it applies seat swaps and removals to both the controller's temporary
    /// lineup and the slot views.
    /// </summary>
    public class ArrangeHeroView : ArrangeHelper.AbstractHeroDragDropOwner
    {
        /// <summary>
        /// Prefab path that RealClose passes to UIMgr to close this screen.
        /// </summary>
        public static string m_strPrefabPath = "ui/map/arrange_hero_view";

        public GameObject m_goCore;
        /// <summary>
        /// Challenge type chosen in SetInfo; ClickHero and Proc_ChangeFormationSuccess branch on it
        /// directly.
        /// </summary>
        private EChallengeType m_ChallengeType;
        /// <summary>
        /// Sortie type derived from m_ChallengeType in SetInfo; it is the key for every temporary
        /// lineup lookup in this class.
        /// </summary>
        private ESortieHeroType m_SortieHeroType;
        private uint m_currentUIPower; /// 当前显示的战力值
        public UILabel m_lbPower;
        public UILabel m_lbClickHeroTips;
        public UILabel m_lbComboSkillTitle;
        public UITable m_tableComboSkill;
        public UILabel m_lbNoComboSkill;
        public UILabel m_lbComboSkillItemTemplate;
        public UILabel m_lbFate;
        public UILabel m_lbActivatedFate;
        public UILabel m_lbFateDetail;
        public UILabel m_lbTheGenerals;
        public UIScrollView m_svSelectHero;
        public UISprite m_spSliderHelper;
        public SelectHeroBtnView m_T_SelectHeroBtn;
        public UIGrid m_gdSelectHero;
        public Transform m_trTipsStartPoint;
        public UILabel noCandidateHeroHintLabel;

        /// <summary>
        /// 参战武将模型列表
        /// </summary>
        public List<ArrangeHeroItemView> heroItemViewList;

        /// <summary>
        /// Candidate buttons keyed by hero id. If a hero id repeats, only the first view is kept,
        /// so RefreshSelectHeroButtons refreshes one button per id.
        /// </summary>
        private Dictionary<ulong, SelectHeroBtnView> m_dictSelectHeroBtn = new Dictionary<ulong, SelectHeroBtnView>();

        /// <summary>
        /// Set at the end of Init. OnEnable refreshes only after this is set, so an enable that
        /// happens before SetInfo does nothing.
        /// </summary>
        private bool _isInitComplete = false;

        /// <summary>
        /// Owning main view, used only to recompute the sortie reminder; it may be null, and
        /// ResetSortieReminder checks for that.
        /// </summary>
        private ArrangeHeroMainView _ahmv;
        /// <summary>
        /// Both events route to Proc_ChangeFormationSuccess, so a saved maze, arena or guard
        /// formation resyncs the temporary lineup.
        /// </summary>
        void BindDelegates()
        {
            MapProxy.instance.Event_ChangeFormationHandler += Proc_ChangeFormationSuccess;
            ArenaProxy.instance.refreshArenaDefenceHandler += Proc_ChangeFormationSuccess;
        }

        /// <summary>
        /// Must mirror BindDelegates exactly so the proxies hold no handler for a destroyed view.
        /// </summary>
        void UnbindDelegates()
        {
            MapProxy.instance.Event_ChangeFormationHandler -= Proc_ChangeFormationSuccess;
            ArenaProxy.instance.refreshArenaDefenceHandler -= Proc_ChangeFormationSuccess;
        }

        /// <summary>
        /// Subscribes here and unsubscribes in OnDestroy, so the handlers live for the lifetime of
        /// this component.
        /// </summary>
        void Start()
        {
            BindDelegates();
            noCandidateHeroHintLabel.text = GameBase.Language.Language.GetLanguageById(10170059);
        }

        void OnDestroy()
        {
            ClearDictBtn(true);
            UnbindDelegates();
        }

        /// <summary>
        /// When the view is shown again, candidate visibility, the fate count and power are
        /// recomputed because the lineups may have changed while it was hidden. Power animates from
        /// the last displayed value.
        /// </summary>
        void OnEnable()
        {
            if (_isInitComplete)
            {
                RefreshSelectHeroButtons();
                ResetActivatedFate();
                ResetPower(true);
            }
        }

        /// <summary>
        /// Entry point, and it must be called before the screen is usable. The sortie type derived
        /// here selects which temporary lineup every later call reads and writes.
        /// </summary>
        public void SetInfo(ArrangeHeroMainView mainView, EChallengeType type = EChallengeType.maze,AreanEnemyView arena=null)
        {
            _ahmv = mainView;
            m_ChallengeType = type;
            m_SortieHeroType = ArrangeHeroUtil.GetSortieHeroTypeAccordingTo(m_ChallengeType);

            Init();
        }

        /// <summary>
        /// Fills the static labels, then clones a candidate button for each owned hero. The
        /// template is hidden afterwards because cloning activates it. The grid's custom sort is
        /// hooked up before any Reposition runs. The panels are rebuilt without the power
        /// animation, because there is no earlier value to tween from yet.
        /// </summary>
        private void Init()
        {
            m_lbClickHeroTips.text = Language.GetLanguageById(10170205);
            m_lbPower.text = Language.GetLanguageById(10170017);
            m_lbComboSkillTitle.text = Language.GetLanguageById(10170018);
            m_lbFate.text = Language.GetLanguageById(13380009);
            m_lbFateDetail.text = Language.GetLanguageById(13380006);
            m_lbNoComboSkill.text = Language.GetLanguageById(10170208);
            m_lbTheGenerals.text = Language.GetLanguageById(10170204);

            List<HeroInfo> lst = HeroProxy.instance.GetHeroesList();
            var tmpHeroCount = lst.Count;
            for (int i = 0; i < tmpHeroCount; i++)
            {
                CloneSelectHeroBtn(m_T_SelectHeroBtn.gameObject, lst[i]);
            }

            m_T_SelectHeroBtn.gameObject.SetActive(false);
            m_gdSelectHero.onCustomSort += sortHeroes;
            ResetSlideHelper();
            ResetHeroModel();
            RefreshSelectHeroButtons();
            ResetSlotLimitTips();
            ResetComboSkill();
            ResetPower(false);
            ResetActivatedFate();
            ResetSortieReminder();

            _isInitComplete = true;
        }

        /// <summary>
        /// Throws rather than skipping on a null template or hero. The template is activated first
        /// so the clone starts active. The clone is parented to the grid with worldPositionStays
        /// false, so it takes the grid's local layout.
        /// </summary>
        private void CloneSelectHeroBtn(GameObject goTemplet, HeroInfo heroInfo)
        {
            if (goTemplet == null || heroInfo == null)
            {
                throw new Exception("Clone hero btn failed: null hero info.");
            }

            if (goTemplet.activeSelf == false)
            {
                goTemplet.SetActive(true);
            }

            GameObject goClone = GameObject.Instantiate(goTemplet) as GameObject;
            goClone.transform.SetParent(m_gdSelectHero.transform, false);

            SelectHeroBtnView view = goClone.GetComponent<SelectHeroBtnView>();
            view.SetTempletValue(heroInfo, ArrangeHeroUtil.GetSortieHeroTypeAccordingTo(m_ChallengeType), EArrangeHeroType.Sortie);
            if (m_dictSelectHeroBtn.ContainsKey(heroInfo.data.id) == false)
            {
                m_dictSelectHeroBtn.Add(heroInfo.data.id, view);
            }
        }

        /// <summary>
        /// With bOnDestroy true the dictionary is dropped as well as cleared, so nothing may use
        /// m_dictSelectHeroBtn after OnDestroy.
        /// </summary>
        private void ClearDictBtn(bool bOnDestroy = false)
        {
            m_dictSelectHeroBtn.Clear();

            if (bOnDestroy)
            {
                m_dictSelectHeroBtn = null;
            }
        }

        /// <summary>
        /// A hero already in the sortie or support lineup is hidden from the candidates. In
        /// Expedition, a free hero below crusadeHeroLevelLimit is hidden too. Example: 10 buttons,
        /// 3 sortie heroes, 1 support hero and 2 low-level free heroes give
        /// visibleCandidateHeroCount 10-3-1-2 = 4.
        /// </summary>
        private void RefreshSelectHeroButtons()
        {
            // Copied to a list so the loop works over a fixed snapshot of the dictionary values.
            List<SelectHeroBtnView> btnList = new List<SelectHeroBtnView>(m_dictSelectHeroBtn.Values);
            int tempBtnCount = btnList.Count;
            List<uint> lstSortieHero = ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType);
            List<uint> lstSupportHero = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(m_SortieHeroType);

            bool isSortieHero = false;
            bool isSupportHero = false;
            // Starts at the total and is decremented for every hidden button, so it ends as the
            // number of visible candidates.
            int visibleCandidateHeroCount = tempBtnCount;

            for (int i = 0; i < tempBtnCount; i++)
            {
                SelectHeroBtnView btnView = btnList[i];

                isSortieHero = lstSortieHero.Contains(btnView.m_HeroInfo.data.id);
                isSupportHero = lstSupportHero.Contains(btnView.m_HeroInfo.data.id);

                btnView.Refresh(isSortieHero, isSupportHero, m_SortieHeroType);
                if (isSortieHero == false && isSupportHero == false)
                {
                    if (m_SortieHeroType == ESortieHeroType.Expedition)
                    {
                        if (btnView.m_HeroInfo.level < GameData.GetGameData().crusadeHeroLevelLimit)
                        {
                            btnView.gameObject.SetActive(false);
                            visibleCandidateHeroCount--;
                        }
                        else
                        {
                            btnView.gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        btnView.gameObject.SetActive(true);
                    }
                }
                else
                {
                    btnView.gameObject.SetActive(false);
                    visibleCandidateHeroCount--;
                }
            }

            // The no-candidate hint is only ever shown for Expedition, and only when every button
            // ended up hidden.
            if (m_SortieHeroType == ESortieHeroType.Expedition)
            {
                noCandidateHeroHintLabel.gameObject.SetActive(visibleCandidateHeroCount == 0);
            }
            else
            {
                noCandidateHeroHintLabel.gameObject.SetActive(false);
            }

            // Reposition lays out the grid again, which runs sortHeroes. The scroll view is then
            // reset so it matches the new set of active buttons.
            m_gdSelectHero.Reposition();
            m_svSelectHero.ResetPosition();
        }

        /// <summary>
        /// The six function entries line up with slots 0 to 5 in order, so heroItemViewList must
        /// hold at least six items. A slot opens when the player level reaches its entry's
        /// playerLevel. Example: at level 12, an entry needing 15 leaves its slot closed, and the
        /// tip text is formatted with 15.
        /// </summary>
        private void ResetSlotLimitTips()
        {
            FunctionData[] lstFun =
            {
                FunctionData.GetFunctionData(15u),
                FunctionData.GetFunctionData(16u),
                FunctionData.GetFunctionData(17u),
                FunctionData.GetFunctionData(18u),
                FunctionData.GetFunctionData(19u),
                FunctionData.GetFunctionData(74u),
            };
            uint mainPlayerLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            for (int i = 0, slotCount = lstFun.Length; i < slotCount; i++)
            {
                var funItem = lstFun[i];
                heroItemViewList[i].tipLabel.text = Language.GetLanguageById(10170202, new object[] { funItem.playerLevel });
                heroItemViewList[i].IsOpen = (mainPlayerLevel >= funItem.playerLevel);
            }
        }

        /// <summary>
        /// Slot i shows the hero at index i of the temporary lineup, and an id of zero clears the
        /// slot. It indexes heroItemViewList with the lineup index, so the lineup must not be
        /// longer than the slot list.
        /// </summary>
        private void ResetHeroModel()
        {
            List<uint> tempHeroList = ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType);
            uint heroId = 0;
            GameObject goHero = null;

            for (int i = 0; i < tempHeroList.Count; i++)
            {
                heroId = tempHeroList[i];
                if (heroId <= 0)
                {
                    heroItemViewList[i].SetSoldierInstance(null);
                }
                else
                {
                    // Models come from the controller. A model that has no RenderChanger gets one,
                    // with a sorting order one above this panel so it draws over the UI. A model
                    // that already has one only has ChangeSortingOrder reapplied.
                    goHero = ArrangeHeroController.instance.GetHeroModel(heroId, 0);
                    SoldierInstance hero = goHero.GetComponent<SoldierInstance>();
                    heroItemViewList[i].SetSoldierInstance(hero);

                    // 排布界面与 特占界面不一致修正
                    UIPanel up = gameObject.GetComponent<UIPanel>();
                    RenderChanger render = hero.gameObject.GetComponent<RenderChanger>();
                    if (render == null)
                    {
                        hero.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(up.sortingOrder + 1);
                    }
                    else
                    {
                        // 排布界面与 特占界面不一致修正
                        render.ChangeSortingOrder();
                    }
                }
            }
        }

        /// <summary>
        /// Places one model without rebuilding the others. An out-of-range position returns before
        /// any model is fetched, so no model or sound is produced. On success it plays the hero's
        /// battle-ready sound on the model.
        /// </summary>
        private void AddHeroModelToFormation(int position, uint heroID)
        {
            if (position < 0 || position >= heroItemViewList.Count)
            {
                return;
            }
            GameObject goHero = ArrangeHeroController.instance.GetHeroModel(heroID, 0);
            SoldierInstance hero = goHero.GetComponent<SoldierInstance>();
            heroItemViewList[position].SetSoldierInstance(hero);
            // 排布界面与 特占界面不一致修正
            UIPanel up = gameObject.GetComponent<UIPanel>();
            RenderChanger render = hero.gameObject.GetComponent<RenderChanger>();
            if (render == null)
            {
                hero.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(up.sortingOrder + 1);
            }
            else
            {
                // 排布界面与 特占界面不一致修正
                render.ChangeSortingOrder();
            }

            // 出战效果
            SoundMgr.PlayEff(goHero, hero.heroInfo.data.soundBattleReady);
        }

        /// <summary>
        /// Out-of-range positions, including the -1 that ClickHeroModel passes when nothing was
        /// removed, are ignored.
        /// </summary>
        private void RemoveHeroModelFromFormation(int position)
        {
            if (position < 0 || position >= heroItemViewList.Count)
            {
                return;
            }
            heroItemViewList[position].SetSoldierInstance(null);
        }

        /// <summary>
        /// Rebuilds the combo skill list from scratch and shows at most three names. Example: five
        /// combos give three entries, and zero combos show the no-combo label instead.
        /// </summary>
        private void ResetComboSkill()
        {
            // Create combo skill(s).
            TransformUtil.ClearChildren(m_tableComboSkill.transform, true);
            List<uint> lstSortieHero = ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType);
            List<ComboSkillData> comboSkillList = HeroUtil.CalComboSkillHero(lstSortieHero, true);
            int comboCount = comboSkillList.Count;
            int tempMax = Mathf.Min(comboCount, 3);
            if (tempMax > 0)
            {
                m_lbNoComboSkill.gameObject.SetActive(false);
                // The template is active only while cloning, so the clones come out active while
                // the template itself stays hidden.
                m_lbComboSkillItemTemplate.gameObject.SetActive(true);
                for (int i = 0; i < tempMax; i++)
                {
                    GameObject goSkillItem = NGUITools.AddChild(m_tableComboSkill.gameObject, m_lbComboSkillItemTemplate.gameObject);
                    UILabel skillItemLabel = goSkillItem.GetComponent<UILabel>();
                    skillItemLabel.text = Language.GetLanguageById(comboSkillList[i].nameWordID);
                }
                m_lbComboSkillItemTemplate.gameObject.SetActive(false);
                m_tableComboSkill.Reposition();
            } else
            {
                m_lbComboSkillItemTemplate.gameObject.SetActive(false);
                m_lbNoComboSkill.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// from is the last value shown. to is the capacity of the current sortie and support
        /// lineups. In both paths m_currentUIPower becomes to, so the next animated call starts
        /// from it.
        /// </summary>
        private void ResetPower(bool withFX)
        {
            List<uint> lstSortieHero = ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType);
            List<uint> lstSupportHero = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(m_SortieHeroType);

            uint from = m_currentUIPower;
            // The cast truncates the capacity to uint, and the result is the target for the next
            // animation.
            uint to = (uint)BattleUtil.BCalTotalFightCapacity(lstSortieHero, lstSupportHero, ESortieHeroType.maze);

            if (withFX)
            {
                // Stops running tweens on the label before starting new ones. Scale is reset to
                // one so the punch always starts from normal size.
                iTween.Stop(m_lbPower.gameObject);
                // ValueTo will call a GameObject method named "FunctionName" with the interpolated value.
                float tempFrom = (float)from;
                float tempTo = (float)to;
                // Example: going from 1200 to 1500 counts the label up over one second, and each
                // frame it calls OnPowerUpdate with the interpolated float.
                Hashtable tParams = new Hashtable();
                tParams.Add("from", tempFrom);
                tParams.Add("to", tempTo);
                tParams.Add("time", 1.0f);
                tParams.Add("onupdate", "OnPowerUpdate");
                tParams.Add("ignoretimescale", false);
                iTween.ValueTo(this.gameObject, tParams);

                m_lbPower.transform.localScale = Vector3.one;
                Vector3 punch = new Vector3(0.6f, 0.6f, 0.0f);
                iTween.PunchScale(m_lbPower.gameObject, punch, 1.0f);
            }
            else
            {
                // The non-animated path, used by Init, prints the player's PlayerEffect value
                // rather than the value from BCalTotalFightCapacity.
                m_lbPower.text = string.Format("{0}{1}", Language.GetLanguageById(10170017), GameProxy.instance.PlayerInfo.PlayerEffect.ToString());
            }
            m_currentUIPower = to;
        }

        /// <summary>
        /// Convert.ToUInt32 rounds the tweened float to the nearest integer, with ties to even, so
        /// 1349.5 shows as 1350 and 1350.5 shows as 1350.
        /// </summary>
        private void OnPowerUpdate(float uiPowerFloatValue)
        {
            uint tempPower = Convert.ToUInt32(uiPowerFloatValue);
            m_lbPower.text = string.Format("{0}{1}", Language.GetLanguageById(10170017), tempPower);
        }

        /// <summary>
        /// Computes fate details for the current sortie and support lineups. Only the activated
        /// fate count is used, formatted into the label.
        /// </summary>
        private void ResetActivatedFate()
        {
            List<uint> tempSortieHeroIDList = ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType);
            List<HeroInfo> heroInfoList = HeroProxy.instance.GetHeroesList(tempSortieHeroIDList);
            List<uint> tempSupportHeroIDList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(m_SortieHeroType);
            List<HeroInfo> supportHeroInfoList = HeroProxy.instance.GetHeroesList(tempSupportHeroIDList);

            Dictionary<uint, PropertyData> heroTempPropertyDataDic = null;
            Dictionary<uint, PropertyData> suppTempPropertyDataDic = null;
            List<FateData> activatedFateList = null;
            Dictionary<uint, List<FateData>> throughDaoFateDic = null;
            List<FateData> restFateList = null;

            HeroUtil.CalHeroFateDetail(heroInfoList, supportHeroInfoList,
                out heroTempPropertyDataDic, out suppTempPropertyDataDic, out activatedFateList, out throughDaoFateDic, out restFateList);

            // 缘分改成左面显示加成的类型，中间是选择的武将，右边展示的是提供加成的武将，需显示当前激活的缘分（角色缘分+职业缘分）
            int activatedFateCount = activatedFateList.Count;
            m_lbActivatedFate.text = Language.GetLanguageById(13380004, new object[] { activatedFateCount });
        }

        /// <summary>
        /// The main view recomputes its reminder about heroes that are sortied but do not meet the
        /// sortie conditions; this does nothing if SetInfo got no main view.
        /// </summary>
        private void ResetSortieReminder()
        {
            if (_ahmv != null)
            {
                // 判断当前活动武将是否可以出战 出战但不满足出战条件
                _ahmv.ResetReminder();
            }
        }

        /// <summary>
        /// The grid is laid out in two columns, so rows are the child count divided by two, rounded
        /// up. Example: 7 children give 3 plus 1 extra, so 4 rows. The cast applies to cellHeight
        /// before the multiply, so a 110.5 cell gives 110*4 = 440.
        /// </summary>
        private void ResetSlideHelper()
        {
            int isSurplus2 = m_gdSelectHero.transform.childCount % 2;
            int row = m_gdSelectHero.transform.childCount / 2;
            if (isSurplus2 != 0)
            {
                row++;
            }
            m_spSliderHelper.height = (int)m_gdSelectHero.cellHeight * row;
        }

        /// <summary>
        /// Toggles a candidate in or out of the sortie lineup, then refreshes power, models,
        /// candidates, combos, fates, change tips and the reminder. It also sends the new-hand
        /// notification.
        /// </summary>
        public void ClickHero(SelectHeroBtnView selectHeroBtnView)
        {
            HeroInfo heroInfo = selectHeroBtnView.m_HeroInfo;
            FunctionData[] lstFun =
            {
                FunctionData.GetFunctionData(15u),
                FunctionData.GetFunctionData(16u),
                FunctionData.GetFunctionData(17u),
                FunctionData.GetFunctionData(18u),
                FunctionData.GetFunctionData(19u),
                FunctionData.GetFunctionData(74u),
            };
            // Ends up as the locked slot entry with the lowest unlock level, which is quoted when
            // no slot is free. Example: at level 20 with unlock levels 1,1,5,10,25,30, it picks
            // the 25 entry.
            FunctionData _tempfun = null;
            FunctionData fun;
            uint mainPlayerLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            for (int i = 0, slotCount = lstFun.Length; i < slotCount; i++)
            {
                fun = lstFun[i];
                if (mainPlayerLevel < fun.playerLevel)
                {
                    if (_tempfun == null || _tempfun.playerLevel > fun.playerLevel)
                    {
                        _tempfun = fun;
                    }
                }
            }
            // Each challenge type checks its own lineup against a cap of six, and Null checks the
            // Guard lineup. A hero already selected passes, so a click that would remove it is
            // never blocked.
            switch (m_ChallengeType)
            {
                case EChallengeType.maze:
                    if (false == ArrangeHeroController.instance.IsSelected(heroInfo.data.id, ESortieHeroType.maze) &&
                        ArrangeHeroController.instance.GetTempSortieHeroCount(ESortieHeroType.maze) >= 6)
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(10170030));
                        return;
                    }

                    break;
                case EChallengeType.Arena:
                    if (false == ArrangeHeroController.instance.IsSelected(heroInfo.data.id, ESortieHeroType.Arena) &&
                        ArrangeHeroController.instance.GetTempSortieHeroCount(ESortieHeroType.Arena) >= 6)
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(10170030));
                        return;
                    }

                    break;
                case EChallengeType.Expedition:
                    if (false == ArrangeHeroController.instance.IsSelected(heroInfo.data.id, ESortieHeroType.Expedition) &&
                        ArrangeHeroController.instance.GetTempSortieHeroCount(ESortieHeroType.Expedition) >= 6)
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(10170030));
                        return;
                    }

                    break;
                case EChallengeType.Null:
                    if (false == ArrangeHeroController.instance.IsSelected(heroInfo.data.id, ESortieHeroType.Guard) &&
                        ArrangeHeroController.instance.GetTempSortieHeroCount(ESortieHeroType.Guard) >= 6)
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(10170030));
                        return;
                    }

                    break;
            }

            uint selectedHeroId = selectHeroBtnView.m_HeroInfo.data.id;
            ESortieHeroType sortieHeroType = ArrangeHeroUtil.GetSortieHeroTypeAccordingTo(m_ChallengeType);
            List<uint> tempIDList = ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType);  /// 出战武将编队
            int position = 0;
            // A hero already in the lineup is removed and position stays 0. Otherwise the
            // controller returns the slot it used, and a negative slot means every open slot is
            // taken.
            if (tempIDList.Contains(selectedHeroId))
            {
                ArrangeHeroController.instance.RemoveTempSortieHero(selectedHeroId, sortieHeroType);
            }
            else
            {
                position = ArrangeHeroController.instance.AddTempSortieHero(selectedHeroId, sortieHeroType);
                // 暂没有位置了
                if (position < 0)
                {
                    // The message reports the unlock level of the nearest locked slot from
                    // _tempfun.
                    string fullErrorInfo = Language.GetLanguageById(10170201, new object[] { _tempfun.playerLevel });
                    Alert.FlyWordErr(fullErrorInfo);
                    return;
                }
            }

            // 只刷新上场武将模型，不刷新界面全部模型，避免进度丢失，特效重置
            ResetPower(true);
            AddHeroModelToFormation(position, selectedHeroId);

            RefreshSelectHeroButtons();
            ResetComboSkill();
            ResetActivatedFate();
            OnTempSortieHeroListChanged(selectHeroBtnView.m_HeroInfo);
            ResetSortieReminder();

            m_gdSelectHero.Reposition();

            // 新手引导 参战武将 > 点击武将
            ((Observers.Interfaces.INotifier)Observers.Facade.Instance).SendNotification("NEW_HAND_ARRANGE_ONE_HERO");
        }

        /// 临时上阵武将变化时
        private void OnTempSortieHeroListChanged(HeroInfo changedHeroInfo)
        {
            List<uint> lstSortieHero = ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType);
            // 检查当前改变的武将是否在上阵武将列表，如果为下阵，仅提示当前武将下阵提示
            if (lstSortieHero.Contains(changedHeroInfo.data.id))
            {
                string titleTips = string.Empty;

                //1 上阵武将中是否有新的羁绊满足条件
                List<ComboSkillData> cskillList = HeroUtil.CalComboSkillHero(lstSortieHero, true);
                var tempComboCount = cskillList.Count;
                for (int comboIndex = 0; comboIndex < tempComboCount; comboIndex++)
                {
                    // A combo counts when its hero array includes the changed hero, and each such
                    // combo adds one formatted line to the tips.
                    List<uint> comboHeroArr = new List<uint>(cskillList[comboIndex].heroArr);
                    if (comboHeroArr.Contains(changedHeroInfo.data.id))
                    {
                        titleTips += Language.GetLanguageById(13380201, new object[]
                        {
                            Language.GetLanguageById(cskillList[comboIndex].nameWordID),
                        }) + "\n";
                    }
                }

                //2 上阵武将中是否有新的缘分满足条件
                // 加载当前展示武将上阵的武将
                List<HeroInfo> sortieHeroInfoList = HeroProxy.instance.GetHeroesList(lstSortieHero);
                // 加载当前展示武将对应上阵类型的支援武将
                List<uint> suppHeroArr = GameProxy.instance.GetSupportFormation(m_SortieHeroType);
                List<HeroInfo> suppHeroInfoList = HeroProxy.instance.GetHeroesList(suppHeroArr);

                Dictionary<uint, PropertyData> sortieHeroTempPropertyDataDic = null;
                Dictionary<uint, PropertyData> suppSuppHeroTempPropertyDataDic = null;
                List<FateData> sortieActivatedFateList = new List<FateData>();
                Dictionary<uint, List<FateData>> sortieThroughFateDic = null;
                List<FateData> sortieRestFateList = null;

                HeroUtil.CalHeroFateDetail(sortieHeroInfoList, suppHeroInfoList,
                    out sortieHeroTempPropertyDataDic, out suppSuppHeroTempPropertyDataDic, out sortieActivatedFateList, out sortieThroughFateDic, out sortieRestFateList);

                List<FateData> changedFateList = new List<FateData>();

                // Fate ids owned by the changed hero; any fate whose id is in this list is a fate
                // the changed hero benefits from.
                List<uint> sortieTempHeroFateIDArr = new List<uint>(changedHeroInfo.data.fateIDArr);
                List<uint> fateableHeroArr = new List<uint>(sortieThroughFateDic.Keys);
                int fateableHeroCount = fateableHeroArr.Count;
                for (int fateIndex = 0; fateIndex < fateableHeroCount; fateIndex++)
                {
                    uint fateableHeroId = fateableHeroArr[fateIndex];
                    List<FateData> tempFateDataList = sortieThroughFateDic[fateableHeroId];
                    var tempFateCount = tempFateDataList.Count;
                    for (int j = 0; j < tempFateCount; j++)
                    {
                        FateData tempFate = tempFateDataList[j];
                        // 1、查看当前缘分数据中是否有当前调整武将相关的缘分
                        // 2、检查当前缘分是否为激活状态，激活无新的提示武将
                        // 3、如果未激活，检查是否为激活条件
                        if (sortieTempHeroFateIDArr.Contains(tempFate.fateID))
                        {
                            changedFateList.Add(tempFate);
                            titleTips += UIUtil.GetFatePrompt(tempFate, changedHeroInfo.data);
                        }
                        else if (tempFate.fateType == EFateType.HeroFate)
                        {
                            List<uint> heroEquipArray = new List<uint>(tempFate.fateHeroEquipArr);
                            if (heroEquipArray.Contains(changedHeroInfo.data.id))
                            {
                                changedFateList.Add(tempFate);
                                titleTips += UIUtil.GetFatePrompt(tempFate, HeroData.GetHeroData(fateableHeroId));
                            }
                        }
                    }
                }
                // The additive and percent bonuses of every qualifying fate are collected
                // separately. Each list is merged by TidyPropertyAddtionList and then described as
                // text appended to the tips.
                List<PropertyData> propertyFateAdds = new List<PropertyData>();
                List<PropertyData> propertyFatePercents = new List<PropertyData>();
                int changedFateCount = changedFateList.Count;
                for (int i = 0; i < changedFateCount; i++)
                {
                    propertyFateAdds.Add(changedFateList[i]._propertyFateAdd);
                    propertyFatePercents.Add(changedFateList[i]._propertyFatePercent);
                }
                string propertyChangeTips = string.Empty;
                PropertyData propertyFateAddData = UIUtil.TidyPropertyAddtionList(propertyFateAdds);
                PropertyData propertyFatePercentData = UIUtil.TidyPropertyAddtionList(propertyFatePercents);
                propertyChangeTips = UIUtil.GetPropertyDataDescribe(propertyFateAddData, propertyFatePercentData, false, false);

                titleTips += propertyChangeTips;
                Alert.FlyWordsProperty(titleTips, m_trTipsStartPoint.localPosition);
            }
        }

        /// <summary>
        /// Comparator for the grid's custom sort; it orders candidates by the current sortie lineup
        /// and sortie type. While the new-hand step named by this string is active, the comparer
        /// also receives that name.
        /// </summary>
        private int sortHeroes(Transform transformA, Transform transformB)
        {
            HeroInfo heroInfoA = transformA.GetComponent<SelectHeroBtnView>().m_HeroInfo;
            HeroInfo heroInfoB = transformB.GetComponent<SelectHeroBtnView>().m_HeroInfo;
            // Compares HeroInfo references; the same instance sorts as equal without calling the
            // comparer.
            if (heroInfoA == heroInfoB)
            {
                return 0;
            }

            if (NewHandProxy.instance.CurrentFunctionOpenName == "FUNCTION_OPEN_HERO_LINEUP_SLOT4")
            {
                return ArrangeHeroUtil.CompareSortieHeroes(heroInfoA, heroInfoB, ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType), m_SortieHeroType, "FUNCTION_OPEN_HERO_LINEUP_SLOT4");
            }
            return ArrangeHeroUtil.CompareSortieHeroes(heroInfoA, heroInfoB, ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType), m_SortieHeroType);
        }

        /// <summary>
        /// Opens the fate detail window with the heroes of the current temporary sortie and support
        /// lineups.
        /// </summary>
        public void ClickFateDetail()
        {
            // 加载当前展示武将上阵的武将
            List<uint> tempSortieHeroIDList = ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType);
            List<HeroInfo> heroInfoList = HeroProxy.instance.GetHeroesList(tempSortieHeroIDList);
            // 加载当前展示武将对应上阵类型的支援武将
            List<uint> tempSupportHeroIDList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(m_SortieHeroType);
            List<HeroInfo> supportHeroInfoList = HeroProxy.instance.GetHeroesList(tempSupportHeroIDList);

            FateDetailView view = UIMgr.instance.Open<FateDetailView>("ui/map/fate_detail_view");
            view.SetFateDetail(heroInfoList, supportHeroInfoList);
        }

        /// <summary>
        /// Clicking a placed model removes that hero from the lineup. An empty slot, with id zero,
        /// is ignored. The main hero is refused with a message, so it can never be removed this
        /// way.
        /// </summary>
        public void ClickHeroModel(ArrangeHeroItemView arrangeHeroItemView)
        {
            uint heroId = arrangeHeroItemView.HeroId;
            if (heroId <= 0)
            {
                return;
            }
            HeroInfo hero = HeroProxy.instance.GetHero(heroId);
            if (hero.data.id == GameUtil.GetMainHeroId())
            {
                Alert.FlyWordErr(Language.GetLanguageById(10170039));
                return;
            }
            ESortieHeroType sortieHeroType = ArrangeHeroUtil.GetSortieHeroTypeAccordingTo(m_ChallengeType);
            List<uint> tempIDList = ArrangeHeroController.instance.GetTempSortieHeroIDList(m_SortieHeroType);  /// 出战武将编队
            // Stays -1 if the hero is not in the lineup. RemoveHeroModelFromFormation then ignores
            // it, but the panels are still refreshed.
            int position = -1;
            if (tempIDList.Contains(heroId))
            {
                position = ArrangeHeroController.instance.RemoveTempSortieHero(heroId, sortieHeroType);
            }

            // 只刷新上场武将模型，不刷新界面全部模型，避免进度丢失，特效重置
            ResetPower(true);
            RemoveHeroModelFromFormation(position);
            RefreshSelectHeroButtons();
            ResetComboSkill();
            ResetActivatedFate();
            OnTempSortieHeroListChanged(hero);
            ResetSortieReminder();
        }

        /// <summary>
        /// Reloads the temporary lineup from the saved formation for maze, Arena, or Guard when the
        /// challenge type is Null, and then recounts the activated fates. For other challenge types
        /// only the fate count is refreshed.
        /// </summary>
        private void Proc_ChangeFormationSuccess(List<uint> listSortieHeroID)
        {
            if (m_ChallengeType == EChallengeType.maze)
            {
                ArrangeHeroController.instance.SetTempSortieHeroList(GameProxy.instance.GetFormation(ESortieHeroType.maze), ESortieHeroType.maze);
            }
            else if (m_ChallengeType == EChallengeType.Arena)
            {
                ArrangeHeroController.instance.SetTempSortieHeroList(GameProxy.instance.GetFormation(ESortieHeroType.Arena), ESortieHeroType.Arena);
            }
            else if (m_ChallengeType == EChallengeType.Null)
            {
                ArrangeHeroController.instance.SetTempSortieHeroList(GameProxy.instance.GetFormation(ESortieHeroType.Guard), ESortieHeroType.Guard);
            }

            ResetActivatedFate();
        }

        private void RealClose()
        {
            UIMgr.instance.Close(m_strPrefabPath);
        }

        /// <summary>
        /// Dropping onto a closed slot gives each slot back its own model, which restores the
        /// dragged model. Otherwise the controller swaps the seats first and the two slot views
        /// exchange models to match.
        /// </summary>
        public override void ChangeHeroSeat(int seatFrom, int seatTo)
        {
            ArrangeHeroItemView itemFrom = heroItemViewList[seatFrom];
            ArrangeHeroItemView itemTo = heroItemViewList[seatTo];
            if (!itemTo.IsOpen)
            {
                itemFrom.SetSoldierInstance(itemFrom.SoldierInstance);
                itemTo.SetSoldierInstance(itemTo.SoldierInstance);
                return;
            }

            ArrangeHeroController.instance.ChangeSeatTempSortieHero(seatFrom, seatTo, m_SortieHeroType);
            SoldierInstance heroFrom = itemFrom.SoldierInstance;
            itemFrom.SetSoldierInstance(itemTo.SoldierInstance);
            itemTo.SetSoldierInstance(heroFrom);
        }

        /// <summary>
        /// Same path as clicking the model, so the main hero can't be removed by dragging either,
        /// and the panels refresh the same way.
        /// </summary>
        public override void RemoveHeroSeat(int seatTarget)
        {
            ClickHeroModel(heroItemViewList[seatTarget]);
        }
    }
}
