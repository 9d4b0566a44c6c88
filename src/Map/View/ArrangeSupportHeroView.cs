/*
 * Builds and runs the support-hero arrangement screen for one sortie type. SetInfo stores the
 * owning main view and the challenge type, maps the challenge type to a sortie type, and calls
 * Init once. Init clones one selectable button per owned hero into the grid, hooks the grid's
 * custom sort, and fills in slot models, slot lock tips, power, active fate count, fate-addition
 * text and the reminder. The working lineups live in ArrangeHeroController (main) and
 * ArrangeSupportHeroController (support), keyed by sortie type; every refresh reads them again
 * rather than caching. Each lineup change updates the controller first and then re-runs the
 * refreshes, and ClickClose sends both lists to the server before the close animation ends in
 * RealClose.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Map.Controller;
using Zenlavio.Mgr;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Battle.Soldier;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Effect;
using Zenlavio.Helper;
using Zenlavio.Protocol;
using Zenlavio.Map.View.ArrangeHelper;
namespace Zenlavio.Map.View
{
    public class ArrangeSupportHeroView : AbstractHeroDragDropOwner
    {
        public GameObject m_goCore;
        /// <summary>
        /// Used as the UIMgr key when RealClose closes this view.
        /// </summary>
        public static string m_strPrefabPath = "ui/map/arrange_support_hero_view";
        EChallengeType _challengeType;
        ESortieHeroType _sortieHeroType;
        /// <summary>
        /// Power from the last ResetPower call; it is the start value of the next count-up tween
        /// and the value ResetSupportFateAddition compares against thresholds.
        /// </summary>
        uint _currentSupportPower;
        public UILabel m_lbSupportPower;
        public UILabel m_lbActiveFateCount;
        public UILabel m_lbSupportAddition;

        //全部将领列表ScrollView
        public UIScrollView selectHeroButtonScrollView;

        //全部将领列表Grid
        public UIGrid selectHeroButtonGrid;

        //全部将领列表模板
        public SelectHeroBtnView selectHeroButtonViewTemplate;

        //缘分页面
        public UILabel fateDetailLabel;

        public UIButton fateDetailButton;

        //全部将领
        public UILabel theGeneralsTitleLabel;
        /// <summary>
        /// Keyed by hero id, one button per id; RefreshSelectHeroButtons walks only the buttons
        /// stored here.
        /// </summary>
        Dictionary<ulong, SelectHeroBtnView> _selectHeroButtonDictionary = new Dictionary<ulong, SelectHeroBtnView>();

        /// <summary>
        /// Indexed by support slot position; ResetSlotLimitTips writes six entries, so the list
        /// must hold at least six items.
        /// </summary>
        public List<ArrangeHeroItemView> heroItemViewList;

        public Transform promptPosTransform;

        /// <summary>
        /// OnEnable can run before SetInfo has supplied the sortie type, so its refresh waits until
        /// Init has finished.
        /// </summary>
        bool _isInitComplete = false;

        private ArrangeHeroMainView _ahmv;
        #region 界面操作
        private void OnDestroy()
        {
            _selectHeroButtonDictionary.Clear();
            _selectHeroButtonDictionary = null;
        }

        /// <summary>
        /// When the view is shown again, the lineups may have changed since it was hidden, so the
        /// button visibility and the fate count are recomputed.
        /// </summary>
        private void OnEnable()
        {
            if (_isInitComplete)
            {
                // 刷新上阵武将的UI显示
                RefreshSelectHeroButtons();

                // 刷新激活缘分的数量
                ResetActivateFateCount();
            }
        }

        /// <summary>
        /// Must run before any click or refresh, because every controller lookup uses the sortie
        /// type set here; calling it a second time would clone a second set of buttons and add the
        /// sort handler again.
        /// </summary>
        public void SetInfo(EChallengeType challengeType, ArrangeHeroMainView mainView)
        {
            _ahmv = mainView;
            _challengeType = challengeType;
            _sortieHeroType = ArrangeHeroUtil.GetSortieHeroTypeAccordingTo(_challengeType);
            Init();
        }

        void Init()
        {
            //获取将领列表
            List<HeroInfo> allHeroList = HeroProxy.instance.GetHeroesList();
            // Buttons are cloned for all owned heroes; RefreshSelectHeroButtons later hides the
            // ones already in a lineup instead of destroying them.
            for (int i = 0, max = allHeroList.Count; i < max; i++)
            {
                // 克隆一个可选武将按钮
                CloneSelectHeroButton(allHeroList[i]);
            }

            // 对可选武将按钮列表进行排序
            selectHeroButtonGrid.onCustomSort += compareSupportHeroes;

            // The template is hidden only after cloning, so the clones start out active and the
            // template takes no space in the grid.
            selectHeroButtonViewTemplate.gameObject.SetActive(false);

            fateDetailLabel.text = GameBase.Language.Language.GetLanguageById(13380006u);
            theGeneralsTitleLabel.text = GameBase.Language.Language.GetLanguageById(10170204u);

            // 刷新（清除并重新添加）列表按钮
            RefreshSelectHeroButtons();

            // 刷新阵型中的武将Model
            ResetHeroModel();

            // 刷新阵型位置解开提示
            ResetSlotLimitTips();

            // 刷新阵容战力
            ResetPower(false);

            // 刷新激活缘分的数量
            ResetActivateFateCount();

            // 刷新副将缘分提升加成
            ResetSupportFateAddition();

            // 刷新红点状态
            ResetSupportReminder();

            // Set last so that OnEnable refreshes only a fully built view.
            _isInitComplete = true;
        }
        // 对将领排序
        int compareSupportHeroes(Transform aTransform, Transform bTransform)
        {
            // Called by the grid during Reposition; it reads the current lineups on every
            // comparison and leaves the ordering rules to ArrangeHeroUtil.CompareSupportHeroes.
            HeroInfo a = aTransform.GetComponent<SelectHeroBtnView>().m_HeroInfo;
            HeroInfo b = bTransform.GetComponent<SelectHeroBtnView>().m_HeroInfo;
            List<uint> mainHeroIDList = ArrangeHeroController.instance.GetTempSortieHeroIDList(_sortieHeroType);
            List<uint> supportHeroIDList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);
            return ArrangeHeroUtil.CompareSupportHeroes(a, b, mainHeroIDList, supportHeroIDList, _sortieHeroType);
        }

        // 刷新武将的UI显示
        void ResetHeroModel()
        {
            // Slot i of the support id list is drawn in heroItemViewList[i], so the item list must
            // be at least as long as the id list.
            List<uint> tempSupportHeroIDList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);
            uint heroId = 0;
            int max = tempSupportHeroIDList.Count;
            GameObject heroModel = null;
            for (int i = 0; i < max; i++)
            {
                heroId = tempSupportHeroIDList[i];

                // 位置为空
                if (heroId <= 0)
                {
                    heroItemViewList[i].SetSoldierInstance(null);
                }
                else
                {
                    // 添加武将Model
                    heroModel = ArrangeHeroController.instance.GetHeroModel(heroId, 1);
                    SoldierInstance soldierInstance = heroModel.GetComponent<SoldierInstance>();
                    heroItemViewList[i].SetSoldierInstance(soldierInstance);
                    // 将Model的层级变为当前Panel的层级+1
                    UIPanel panel = gameObject.GetComponent<UIPanel>();
                    // Raising the sorting order one above this panel draws the model over the
                    // panel's widgets; a new RenderChanger is added on each call.
                    soldierInstance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(panel.sortingOrder + 1);
                }
            }
        }
        // 将英雄的Model添加到阵型中
        void AddHeroModelToFormation(int position, uint heroID)
        {
            // Out-of-range positions are ignored, including negative ones.
            if (position < 0 || position >= heroItemViewList.Count)
            {
                return;
            }
            // 添加武将Model
            GameObject heroModel = ArrangeHeroController.instance.GetHeroModel(heroID, 1);
            SoldierInstance soldierInstance = heroModel.GetComponent<SoldierInstance>();
            heroItemViewList[position].SetSoldierInstance(soldierInstance);
            // 将Model的层级变为当前Panel的层级+1
            UIPanel panel = gameObject.GetComponent<UIPanel>();
            soldierInstance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(panel.sortingOrder + 1);
            // 播放音效
            SoundMgr.PlayEff(heroModel, soldierInstance.heroInfo.data.soundBattleReady);
        }

        // 将Model从阵型上移除
        void RemoveHeroModelFromFormation(int position)
        {
            // ClickHeroModel passes -1 when the hero was not in the support list, and this check
            // turns that into no change.
            if (position < 0 || position >= heroItemViewList.Count)
            {
                return;
            }
            heroItemViewList[position].SetSoldierInstance(null);
        }

        // 刷新列表按钮
        void RefreshSelectHeroButtons()
        {
            // Copies the buttons into a list so the dictionary is not touched while it is walked.
            List<SelectHeroBtnView> selectHeroButtonList = new List<SelectHeroBtnView>(_selectHeroButtonDictionary.Values);
            int selectHeroButtonListCount = selectHeroButtonList.Count;
            List<uint> tempSortieHeroIDList = ArrangeHeroController.instance.GetTempSortieHeroIDList(_sortieHeroType);
            List<uint> tempSupportHeroIDList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);
            bool isSorted = false;
            bool isSupport = false;
            for (int i = 0; i < selectHeroButtonListCount; i++)
            {
                SelectHeroBtnView btnView = selectHeroButtonList[i];
                isSorted = tempSortieHeroIDList.Contains(btnView.m_HeroInfo.data.id);
                isSupport = tempSupportHeroIDList.Contains(btnView.m_HeroInfo.data.id);
                // A hero in either the main or the support lineup cannot be picked again, so its
                // button is hidden; only the visible buttons are refreshed.
                btnView.gameObject.SetActive(!(isSorted || isSupport));

                if (btnView.gameObject.activeSelf)
                {
                    btnView.Refresh(isSupport, false, _sortieHeroType);
                }
            }

            // 重置Grid和Drapper的位置
            selectHeroButtonGrid.Reposition();
            // Reposition re-sorts through compareSupportHeroes, and ResetPosition scrolls the list
            // back to its start.
            selectHeroButtonScrollView.ResetPosition();
        }

        // 从原型克隆新的SelectHeroButton
        void CloneSelectHeroButton(HeroInfo heroInfo)
        {
            // 添加克隆对象
            GameObject newGo = NGUITools.AddChild(selectHeroButtonGrid.gameObject, selectHeroButtonViewTemplate.gameObject);
            // 设置克隆对象的数据
            SelectHeroBtnView newBtnView = newGo.GetComponent<SelectHeroBtnView>();
            // Buttons are tagged as Support arrangement buttons for the same sortie type that
            // SetInfo derived.
            newBtnView.SetTempletValue(heroInfo, ArrangeHeroUtil.GetSortieHeroTypeAccordingTo(_challengeType), EArrangeHeroType.Support);

            // 记录新的SelectHeroButton
            if (!_selectHeroButtonDictionary.ContainsKey(heroInfo.data.id))
            {
                _selectHeroButtonDictionary.Add(heroInfo.data.id, newBtnView);
            }
        }

        /// <summary>
        /// Shows a floating prompt only when the hero is now in the support list, which is the case
        /// right after an add. After a removal nothing is shown, so callers must update the
        /// controller before calling this.
        /// </summary>
        private void OnTempSupportHeroListChanged(HeroInfo changedHeroInfo)
        {
            List<uint> tempSupportHeroIDList = Zenlavio.Map.Controller.ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);

            if (tempSupportHeroIDList.Contains(changedHeroInfo.data.id))
            {
                string prompt = string.Empty;
                List<uint> tempSortieHeroIDList = Zenlavio.Map.Controller.ArrangeHeroController.instance.GetTempSortieHeroIDList(_sortieHeroType);
                // The fates are computed for the main lineup plus the changed hero, with no
                // support list, so that a fate linking a main hero to this hero counts as active.
                List<uint> checkIDList = new List<uint>(tempSortieHeroIDList);
                checkIDList.Add(changedHeroInfo.data.id);
                List<HeroInfo> heroInfoList = Zenlavio.Hero.Model.HeroProxy.instance.GetHeroesList(checkIDList);
                Dictionary<uint, PropertyData> heroProperty;
                Dictionary<uint, PropertyData> teamAddProperty;
                List<Zenlavio.Hero.Model.FateData> teamFateAttribute = new List<Zenlavio.Hero.Model.FateData>();
                Dictionary<uint, List<Zenlavio.Hero.Model.FateData>> ownerHeroFateAttribute;
                List<Zenlavio.Hero.Model.FateData> activeFateAttribute;
                Zenlavio.Hero.HeroUtil.CalHeroFateDetail(heroInfoList, null, out heroProperty, out teamAddProperty, out teamFateAttribute, out ownerHeroFateAttribute, out activeFateAttribute);

                List<FateData> analyzeFateDataList = new List<FateData>();
                // Keeps only the active fates that belong to a main hero's own fate list and that
                // name the changed hero. For example, if main hero A has a fate that needs this
                // hero, A's fate prompt is appended and that fate's bonuses are added to the
                // totals.
                for (int i = 0, max = tempSortieHeroIDList.Count; i < max; i++)
                {
                    // Empty main slots hold 0 and have no hero data to read.
                    if (tempSortieHeroIDList[i] <= 0)
                    {
                        continue;
                    }
                    HeroData heroData = HeroData.GetHeroData(tempSortieHeroIDList[i]);
                    List<uint> fateIDList = new List<uint>(heroData.fateIDArr);
                    for (int j = 0, max2 = activeFateAttribute.Count; j < max2; j++)
                    {
                        FateData fateData = activeFateAttribute[j];
                        List<uint> fateHeroEquipIDList = new List<uint>(fateData.fateHeroEquipArr);
                        if (fateIDList.Contains(fateData.fateID) && fateHeroEquipIDList.Contains(changedHeroInfo.data.id))
                        {
                            analyzeFateDataList.Add(fateData);

                            prompt += UIUtil.GetFatePrompt(fateData, heroData);
                        }
                    }
                }

                List<PropertyData> propertyFateAddList = new List<PropertyData>();
                List<PropertyData> propertyFatePercentList = new List<PropertyData>();
                // Each matched fate contributes one flat bonus and one percent bonus; these are
                // merged into one total of each kind so the prompt lists each property once.
                for (int k = 0, max3 = analyzeFateDataList.Count; k < max3; k++)
                {
                    propertyFateAddList.Add(analyzeFateDataList[k]._propertyFateAdd);
                    propertyFatePercentList.Add(analyzeFateDataList[k]._propertyFatePercent);
                }
                string percentStr = string.Empty;
                PropertyData tidyPropertyAdd = UIUtil.TidyPropertyAddtionList(propertyFateAddList);
                PropertyData tidyPropertyPercent = UIUtil.TidyPropertyAddtionList(propertyFatePercentList);
                percentStr = UIUtil.GetPropertyDataDescribe(tidyPropertyAdd, tidyPropertyPercent, false, false); //每项属性信息;
                prompt += percentStr;
                // The prompt is shown even when no fate matched; in that case it contains only the
                // description of the empty totals.
                Alert.FlyWordsProperty(prompt, promptPosTransform.localPosition);
            }
        }

        // 重置Panel的位置使其上部对齐 
        void ResetPanelPos(UIScrollView scrollview)
        {
            scrollview.ResetPosition();
        }

        /// <summary>
        /// Item i shows the unlock level of the i-th entry below, so items 0 to 4 follow
        /// SupportSlot2 to SupportSlot6 and item 5 follows SupportSlot1. For example, if
        /// SupportSlot2 needs level 20 and the player is level 25, item 0 shows that level and is
        /// open.
        /// </summary>
        void ResetSlotLimitTips()
        {
            Zenlavio.Game.Model.FunctionData[] functionData = new FunctionData[]
            {
                FunctionData.GetFunctionData((uint)FunctionType.SupportSlot2),
                FunctionData.GetFunctionData((uint)FunctionType.SupportSlot3),
                FunctionData.GetFunctionData((uint)FunctionType.SupportSlot4),
                FunctionData.GetFunctionData((uint)FunctionType.SupportSlot5),
                FunctionData.GetFunctionData((uint)FunctionType.SupportSlot6),
                FunctionData.GetFunctionData((uint)FunctionType.SupportSlot1)
            };
            uint playerLevel = GameProxy.instance.GetBaseRes(EBaseResType.Level);
            for (int i = 0, max = functionData.Length; i < max; i++)
            {
                heroItemViewList[i].tipLabel.text = Language.GetLanguageById(13380208, functionData[i].playerLevel);
                heroItemViewList[i].IsOpen = playerLevel >= functionData[i].playerLevel;
            }
        }
        // 刷新阵容战力
        void ResetPower(bool withFx)
        {
            List<uint> tempSupportHeroIDList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);
            List<HeroInfo> heroInfoList = HeroProxy.instance.GetHeroesList(tempSupportHeroIDList);
            // Power comes from the support heroes only; the main lineup is not included.
            uint newSupportPower = (uint)ArrangeHeroUtil.GetSupportTeamPower(heroInfoList, _sortieHeroType);
            if (withFx)
            {
                // Stops a running punch on the label so a new one starts from the unit scale set
                // below.
                iTween.Stop(m_lbSupportPower.gameObject);
                float fromValue = _currentSupportPower;
                float endValue = newSupportPower;
                Hashtable ht = new Hashtable();
                ht.Add("from", fromValue);
                ht.Add("to", endValue);
                ht.Add("time", 0.8f);
                // iTween calls OnPowerUpdate by name on this view's object with each intermediate
                // value, so the label counts from the old power to the new one over 0.8 seconds.
                ht.Add("onupdate", "OnPowerUpdate");
                ht.Add("ignoretimescale", false);
                iTween.ValueTo(gameObject, ht);
                m_lbSupportPower.transform.localScale = Vector3.one;
                Vector3 punch = new Vector3(0.6f, 0.6f, 0.0f);
                iTween.PunchScale(m_lbSupportPower.gameObject, punch, 1f);
            }
            else
            {
                m_lbSupportPower.text = Language.GetLanguageById(13380002, newSupportPower);
            }
            // Stored after the tween is set up, so the tween still starts from the previous value.
            _currentSupportPower = newSupportPower;
        }
        void OnPowerUpdate(float powerFloatValue)
        {
            // Convert.ToUInt32 rounds the float to the nearest whole number instead of cutting off
            // the fraction.
            uint powerUint = Convert.ToUInt32(powerFloatValue);
            m_lbSupportPower.text = Language.GetLanguageById(13380002, powerUint);
        }
        // 刷新缘分激活数量
        void ResetActivateFateCount()
        {
            List<uint> tempMainHeroIDList = ArrangeHeroController.instance.GetTempSortieHeroIDList(_sortieHeroType);
            List<HeroInfo> mainHeroInfoList = HeroProxy.instance.GetHeroesList(tempMainHeroIDList);
            List<uint> tempSupportHeroIDList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);
            List<HeroInfo> supportHeroInfoList = HeroProxy.instance.GetHeroesList(tempSupportHeroIDList);
            Dictionary<uint, PropertyData> heroProperty;
            Dictionary<uint, PropertyData> teamAddProperty;
            List<Zenlavio.Hero.Model.FateData> teamFateAttribute;
            Dictionary<uint, List<Zenlavio.Hero.Model.FateData>> ownerHeroFateAttribute;
            List<Zenlavio.Hero.Model.FateData> activeFateAttribute;
            Zenlavio.Hero.HeroUtil.CalHeroFateDetail(mainHeroInfoList, supportHeroInfoList, out heroProperty, out teamAddProperty, out teamFateAttribute, out ownerHeroFateAttribute, out activeFateAttribute);
            // The label shows the number of team fates that the main and support lineups activate
            // together.
            int activeFateCount = teamFateAttribute.Count;
            m_lbActiveFateCount.text = Language.GetLanguageById(13380004, activeFateCount);
        }
        void ResetSupportFateAddition()
        {
            // Each pair holds a power threshold and an addition fraction. Of the pairs whose
            // threshold is at or below the current power, the one kept is the last in list order;
            // of the pairs above it, the one kept is the first. For an ascending list (1000,
            // 0.05), (5000, 0.1) and power 3000, the texts show 1000 with 5 and 5000 with 10.
            List<KeyValuePair<uint, float>> supportFateAdditionList = GameData.GetGameData().supportFateAdditionList;
            KeyValuePair<uint, float> nearestLevelSmallerThanPower = new KeyValuePair<uint, float>();
            KeyValuePair<uint, float> nearestLevelBiggerThanPower = new KeyValuePair<uint, float>();
            bool isFindSmaller = false;
            bool isFindBigger = false;

            for (int i = 0, max = supportFateAdditionList.Count; i < max; i++)
            {
                KeyValuePair<uint, float> pair = supportFateAdditionList[i];
                if (_currentSupportPower >= pair.Key)
                {
                    nearestLevelSmallerThanPower = pair;
                    isFindSmaller = true;
                }
                if (!isFindBigger && _currentSupportPower < pair.Key)
                {
                    nearestLevelBiggerThanPower = supportFateAdditionList[i];
                    isFindBigger = true;
                }
            }

            string smallerPromotion = string.Empty;
            string biggerPromotion = string.Empty;

            if (isFindSmaller)
            {
                // Multiplying by 100 turns the fraction into a percent for display.
                smallerPromotion = Language.GetLanguageById(13380205, nearestLevelSmallerThanPower.Key, nearestLevelSmallerThanPower.Value * 100);
            }

            if (isFindBigger)
            {
                biggerPromotion = Language.GetLanguageById(13380206, nearestLevelBiggerThanPower.Key, nearestLevelBiggerThanPower.Value * 100);
            }

            // Below the first threshold only the next-tier text is shown, and above the last
            // threshold only the reached-tier text is shown.
            m_lbSupportAddition.text = smallerPromotion + biggerPromotion;
        }

        void ResetSupportReminder()
        {
            // The main view may be null, so the red-dot refresh is skipped when it is missing.
            if (_ahmv != null)
            {
                _ahmv.ResetReminder();
            }
        }
        #endregion 界面操作

        #region 逻辑方法
        // 离场动画执行完毕后回调此方法
        void RealClose()
        {
            // Called by name when the close animation started in ClickClose ends.
            UIMgr.instance.Close(m_strPrefabPath);
        }

        // 点击武将(上阵)
        public void ClickHero(SelectHeroBtnView selectHeroBtnView)
        {
            uint heroId = selectHeroBtnView.m_HeroInfo.data.id;
            int headerIDPosition = 0;
            // 如果目前已经是选中的 则（卸下）
            if (ArrangeSupportHeroController.instance.IsSelected(heroId, _sortieHeroType))
            {
                ArrangeSupportHeroController.instance.RemoveTempSupportHero(heroId, _sortieHeroType);
            }
            else
            {
                // The six-hero cap is checked only for these challenge types; Null is checked
                // against the Guard lineup, and any other type goes straight to the slot search.
                switch (_challengeType)
                {
                    case EChallengeType.maze:
                        if (!ArrangeSupportHeroController.instance.IsSelected(heroId, ESortieHeroType.maze)
                            && ArrangeSupportHeroController.instance.GetTempSupportHeroCount(ESortieHeroType.maze) >= 6)
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(13380211));
                            return;
                        }
                        break;
                    case EChallengeType.Arena:
                        if (!ArrangeSupportHeroController.instance.IsSelected(heroId, ESortieHeroType.Arena)
                            && ArrangeSupportHeroController.instance.GetTempSupportHeroCount(ESortieHeroType.Arena) >= 6)
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(13380211));
                            return;
                        }
                        break;
                    case EChallengeType.Expedition:
                        if (!ArrangeSupportHeroController.instance.IsSelected(heroId, ESortieHeroType.Expedition)
                            && ArrangeSupportHeroController.instance.GetTempSupportHeroCount(ESortieHeroType.Expedition) >= 6)
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(13380211));
                            return;
                        }
                        break;
                    case EChallengeType.Null:
                        if (!ArrangeSupportHeroController.instance.IsSelected(heroId, ESortieHeroType.Guard)
                            && ArrangeSupportHeroController.instance.GetTempSupportHeroCount(ESortieHeroType.Guard) >= 6)
                        {
                            Alert.FlyWordErr(Language.GetLanguageById(13380211));
                            return;
                        }
                        break;
                }
                FunctionData[] functionData = new FunctionData[]
					{
						FunctionData.GetFunctionData((uint)FunctionType.SupportSlot2), 
						FunctionData.GetFunctionData((uint)FunctionType.SupportSlot3),
						FunctionData.GetFunctionData((uint)FunctionType.SupportSlot4),
						FunctionData.GetFunctionData((uint)FunctionType.SupportSlot5),
						FunctionData.GetFunctionData((uint)FunctionType.SupportSlot6),
						FunctionData.GetFunctionData((uint)FunctionType.SupportSlot1)
					};
                FunctionData firstUnlocked = null;
                // Finds the locked slot with the lowest unlock level, which is used for the error
                // text. For example, with slot levels 10, 20, 30, 40, 50, 5 and player level 25,
                // the slot needing 30 is chosen.
                for (int i = 0, max = functionData.Length; i < max; i++)
                {
                    FunctionData tempFunctionData = functionData[i];
                    if (GameProxy.instance.GetBaseRes(EBaseResType.Level) < tempFunctionData.playerLevel)
                    {
                        if (firstUnlocked == null || firstUnlocked.playerLevel > tempFunctionData.playerLevel)
                        {
                            firstUnlocked = tempFunctionData;
                        }
                    }
                }

                // The controller picks the slot and returns its index, which then tells
                // AddHeroModelToFormation where to place the model.
                headerIDPosition = ArrangeSupportHeroController.instance.AddTempSupportHero(heroId, _sortieHeroType);
                // A negative position means no open slot; firstUnlocked is null when every slot is
                // already unlocked, and the full-formation prompt is shown instead.
                if (headerIDPosition < 0)
                {
                    string str = firstUnlocked != null ? Language.GetLanguageById(13380207, firstUnlocked.playerLevel) : Language.GetLanguageById(13380211);
                    Alert.FlyWordErr(str);
                    return;
                }

            }

            // Runs after the controller update, because the prompt checks whether the hero is now
            // in the support list.
            OnTempSupportHeroListChanged(selectHeroBtnView.m_HeroInfo);

            // 将武将的Model上阵
            AddHeroModelToFormation(headerIDPosition, heroId);

            // 刷新英雄按钮
            RefreshSelectHeroButtons();

            // 刷新阵容战力
            ResetPower(true);

            // 刷新缘分激活数量
            ResetActivateFateCount();

            ResetSupportFateAddition();
            ResetSupportReminder();
        }

        /// <summary>
        /// Removes the hero shown in a formation slot; RemoveHeroSeat also uses this path for
        /// drag-off removal.
        /// </summary>
        public void ClickHeroModel(ArrangeHeroItemView arrangeHeroItemView)
        {
            uint heroId = arrangeHeroItemView.HeroId;
            // An empty slot has hero id 0, and clicking it does nothing.
            if (heroId <= 0)
            {
                return;
            }
            HeroInfo clickHeroInfo = HeroProxy.instance.GetHero(heroId);

            List<uint> formationHero = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);
            // Stays -1 when the hero is not in the support list, so no model is removed.
            int position = -1;
            if (formationHero.Contains(heroId))
            {
                position = ArrangeSupportHeroController.instance.RemoveTempSupportHero(heroId, _sortieHeroType);
            }

            // The hero has just been removed, so this shows no prompt.
            OnTempSupportHeroListChanged(clickHeroInfo);

            // 卸下武将的Model显示
            RemoveHeroModelFromFormation(position);

            // 刷新英雄按钮
            RefreshSelectHeroButtons();

            // 刷新阵容战力
            ResetPower(true);

            // 刷新缘分激活数量
            ResetActivateFateCount();

            ResetSupportFateAddition();
            ResetSupportReminder();
        }

        //缘分详情 
        public void ClickFateDeatail()
        {
            // Opens the fate detail view with the current working lineups rather than the saved
            // ones.
            List<uint> tempMainHeroIDList = ArrangeHeroController.instance.GetTempSortieHeroIDList(_sortieHeroType);
            List<HeroInfo> mainHeroInfoList = HeroProxy.instance.GetHeroesList(tempMainHeroIDList);
            List<uint> tempSupportHeroIDList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);
            List<HeroInfo> supportHeroInfoList = HeroProxy.instance.GetHeroesList(tempSupportHeroIDList);
            FateDetailView fateDetailView = UIMgr.instance.Open<FateDetailView>("ui/map/fate_detail_view");
            fateDetailView.SetFateDetail(mainHeroInfoList, supportHeroInfoList);
        }

        // 点击关闭编队
        public void ClickClose()
        {
            List<uint> mainSortieHeroIDList = ArrangeHeroController.instance.GetTempSortieHeroIDList(_sortieHeroType);
            List<uint> supportSortieHeroIDList = ArrangeSupportHeroController.instance.GetTempSupportHeroIDList(_sortieHeroType);
            // The sortie type is cast straight to ChangeFormationType, so both enums must share
            // the same numeric values.
            MapController.instance.SendMsg_C2S_ChangeFormation(mainSortieHeroIDList, supportSortieHeroIDList, (ChangeFormationType)_sortieHeroType);
            // The view closes only when this animation calls RealClose.
            UIUtil.PlayCloseViewAni(m_goCore, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }
        #endregion 逻辑方法

        #region 重写AbstractHeroDragDropOwner类的方法
        // 交换英雄位置
        public override void ChangeHeroSeat(int seatFrom, int seatTo)
        {
            // The seat indexes are used without a range check, so callers must pass valid slot
            // positions.
            ArrangeHeroItemView heroItemFrom = heroItemViewList[seatFrom];
            ArrangeHeroItemView heroItemTo = heroItemViewList[seatTo];
            if (!heroItemTo.IsOpen)
            {
                // Dropping onto a locked slot leaves the lineup unchanged; each item is given back
                // its own model.
                heroItemFrom.SetSoldierInstance(heroItemFrom.SoldierInstance);
                heroItemTo.SetSoldierInstance(heroItemTo.SoldierInstance);
            }
            else
            {
                // The controller swaps the ids first, then the two models are swapped so the
                // display matches the new order.
                ArrangeSupportHeroController.instance.ChangeSeatTempSortieHero(seatFrom, seatTo, _sortieHeroType);
                SoldierInstance tempSoldierInstance = heroItemFrom.SoldierInstance;
                heroItemFrom.SetSoldierInstance(heroItemTo.SoldierInstance);
                heroItemTo.SetSoldierInstance(tempSoldierInstance);
            }
        }

        // 将英雄从编队中移除
        public override void RemoveHeroSeat(int seatTarget)
        {
            // Uses the same path as clicking the model, so a dragged-off hero gets the same
            // refreshes as a clicked one.
            ClickHeroModel(heroItemViewList[seatTarget]);
        }
        #endregion 重写AbstractHeroDragDropOwner类的方法
    }
}
