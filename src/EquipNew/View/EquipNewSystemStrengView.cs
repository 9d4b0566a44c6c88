/*
 * Shows a hero's progress on the equipment master goals, in four tabs: equipment strengthen,
 * equipment refine, treasure strengthen and treasure refine. Open prepares the toggles and picks
 * the starting tab, then assigns Hero, which loads the hero's equipment from EquipNewProxy. Each
 * tab handler records the tab's goal type, reads the current goal from the hero and looks up the
 * next goal of the same type. SetInfo then fills the slot templates and the level and property
 * labels. Proxy events, subscribed in Awake and removed in OnDestroy, reload the equipment and
 * rerun the current tab's handler through UpdateEquipMaster. Slot clicks either show resource
 * tips, let the player pick a bag item to equip, or open the equipment view.
 */
namespace Zenlavio.EquipNew.View
{

    using UnityEngine;
    using System.Collections.Generic;
    using System;
    using Zenlavio.Game;
    using GameBase.Language;
    using Zenlavio.Util;
    using Zenlavio.Hero.Model;
    using Zenlavio.UI;
    using Zenlavio.EquipNew.Model;
    using Zenlavio.ResSystemTips;
    using Zenlavio.UI.Component;
    using Zenlavio.Recycle.View;
    using Zenlavio.EquipNew.Controller;
    using Zenlavio.Game.Model;
    using Zenlavio.Item.Model;

    public class EquipNewSystemStrengView : MonoBehaviour
    {

        /// <summary>
        /// RealClose passes this path to UIMgr.Close.
        /// </summary>
        public static string PrefabPath = "ui/equipnew/equip_new_streng_system_view";

        /// <summary>
        /// Slot templates for the selected tab. SetInfo uses the first four for equipment tabs and
        /// the first two for treasure tabs, so the list needs at least four entries.
        /// </summary>
        public List<EquipNewSystemTemplate> equipTemplateList;

        public GameObject core;

        public UILabel tip;

        public UILabel currLevel;

        public List<UILabel> currPropertyList;

        public UILabel nextLevel;

        public List<UILabel> nextPropertyList;

        public UILabel nextLevelTip;

        /// <summary>
        /// The last toggle whose handler was accepted. The refine handlers check it again when
        /// refining is locked, and UpdateEquipMaster reruns its handler after equipment changes.
        /// </summary>
        public UIToggle currToggle;

        /// <summary>
        /// The active tab. SetInfo reads it to choose the slot layout, and UpdateEquipMaster reads
        /// it to choose which handler to rerun; while it is Null no handler is rerun.
        /// </summary>
        public EEquipNewGoalType goalType = EEquipNewGoalType.Null;

        public List<UIToggle> toggleList;

        /// <summary>
        /// The hero's equipment. Init loads it, and the level-change handlers replace it.
        /// </summary>
        public List<EquipNewInfo> equipList;

        private HeroInfo _hero;

        /// <summary>
        /// The master goal the hero has already reached for the active tab. It is null when none is
        /// reached, and SetInfo then shows level 0.
        /// </summary>
        private EquipNewGoalData currData;

        /// <summary>
        /// The next goal of the same type, or null when currData is the last one.
        /// </summary>
        private EquipNewGoalData targetData;

        /// <summary>
        /// True on strengthen tabs and false on refine tabs; ClickEqiupHandler uses it to route
        /// clicks on owned slots.
        /// </summary>
        private bool isStreng;

        /// <summary>
        /// Only a non-null hero triggers Init. FitOutEquipHandler and UnEquipHandler assign the
        /// same hero again to reload equipList.
        /// </summary>
        public HeroInfo Hero
        {
            set
            {
                _hero = value;
                if (value != null)
                {
                    Init();
                }
            }
        }

        /// <summary>
        /// InitToggles sets every toggle's mValue to false when there are four, so it must run
        /// before the default toggle is checked. Index must be a valid position in toggleList. The
        /// hero is assigned last, so equipList is loaded after the toggles are ready.
        /// </summary>
        public void Open(HeroInfo hero, int index = 0)
        {
            InitToggles();
            DefaultIndex = index;
            toggleList[_defaultIndex].mValue = true;
            currToggle = toggleList[_defaultIndex];
            this.Hero = hero;
        }

        #region 传入选中视图
        private int _defaultIndex = 0;
        public int DefaultIndex
        {
            set
            {
                _defaultIndex = value;
            }
        }
        #endregion
        private void Init()
        {
            equipList = EquipNewProxy.instance.GetEquipNewByHeroID(_hero.guid);
        }

        /// <summary>
        /// Labels the toggles only when exactly four are present. All four get one group number
        /// from UIMgr, so checking one unchecks the others.
        /// </summary>
        private void InitToggles()
        {
            if (toggleList.Count == 4)
            {
                int group = UI.UIMgr.ToggleGroupIndex;

                UIToggle toggle = toggleList[0];
                toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10410021);
                toggle.group = group;
                toggle.mValue = false;

                toggle = toggleList[1];
                toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10410022);
                toggle.group = group;
                toggle.mValue = false;

                toggle = toggleList[2];
                toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10410023);
                toggle.group = group;
                toggle.mValue = false;

                toggle = toggleList[3];
                toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10410024);
                toggle.group = group;
                toggle.mValue = false;
            }


            // In a new game the second toggle is hidden, which takes that tab out of reach.
            if (GameData.GetGameData().isNewGame)
            {
                toggleList[1].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Toggle handlers are also called when a toggle is unchecked; that call is ignored so only
        /// the newly checked tab refreshes the view.
        /// </summary>
        public void ClickToggleEquipStrengHandler(UIToggle uiToggle)
        {
            if (!uiToggle.value)
            {
                return;
            }

            currToggle = uiToggle;
            goalType = EEquipNewGoalType.EquipStrengthen;
            isStreng = true;
            currData = _hero.GetMasterData(goalType);
            GetTargetNewGoalData(currData, EEquipNewGoalType.EquipStrengthen);
            SetInfo(equipList, currData, targetData, EEquipNewGoalType.EquipStrengthen);
        }


        public void ClickToggleEquipRefineHandler(UIToggle uiToggle)
        {
            if (!uiToggle.value)
            {
                return;
            }
            
            // While refining is locked, the previously accepted toggle is checked again and
            // currToggle, goalType and the data stay as they were.
            if (!GameProxy.instance.FunctionIsOpen(FunctionType.EquipRefine))
            {
                currToggle.value = true;
                return;
            }
            currToggle = uiToggle;
            goalType = EEquipNewGoalType.EquipRefine;
            isStreng = false;
            currData = _hero.GetMasterData(goalType);
            GetTargetNewGoalData(currData, EEquipNewGoalType.EquipRefine);
            SetInfo(equipList, currData, targetData, EEquipNewGoalType.EquipRefine);
        }

        public void ClickToggleTreasureStrengHandler(UIToggle uiToggle)
        {
            if (!uiToggle.value)
            {
                return;
            }

            currToggle = uiToggle;
            goalType = EEquipNewGoalType.TreasureStrengthen;
            isStreng = true;
            currData = _hero.GetMasterData(goalType);
            GetTargetNewGoalData(currData, EEquipNewGoalType.TreasureStrengthen);
            SetInfo(equipList, currData, targetData, EEquipNewGoalType.TreasureStrengthen);
        }

        public void ClickToggleTreasureRefineHandler(UIToggle uiToggle)
        {
            if (!uiToggle.value)
            {
                return;
            }
            // Treasure refining is gated by the same EquipRefine function as equipment refining.
            if (!GameProxy.instance.FunctionIsOpen(FunctionType.EquipRefine))
            {
                currToggle.value = true;
                return;
            }
            currToggle = uiToggle;
            goalType = EEquipNewGoalType.TreasureRefine;
            isStreng = false;
            currData = _hero.GetMasterData(goalType);
            GetTargetNewGoalData(currData, EEquipNewGoalType.TreasureRefine);
            SetInfo(equipList, currData, targetData, EEquipNewGoalType.TreasureRefine);
        }

        /// <summary>
        /// Hides every template, shows the ones needed for the tab and matches each template to
        /// equipment by part type. Templates with no matching equipment keep the empty state set by
        /// Init. Then it fills the level labels and the property lists.
        /// </summary>
        public void SetInfo(List<EquipNewInfo> equipList, EquipNewGoalData currGoal, EquipNewGoalData targetGoal, EEquipNewGoalType type)
        {
            for (int i = 0, imax = equipTemplateList.Count; i < imax; i++)
            {
                equipTemplateList[i].gameObject.SetActive(false);
            }

            // The slot layout follows the goalType field, while the labels below follow the type
            // parameter; every handler passes matching values.
            if (goalType == EEquipNewGoalType.EquipRefine || goalType == EEquipNewGoalType.EquipStrengthen)
            {
                // Template Init maps indexes 0 to 3 to weapon, helmet, armor and boots.
                for (int i = 0; i < 4; i++)
                {
                    equipTemplateList[i].gameObject.SetActive(true);
                    equipTemplateList[i].Init(true, i);

                    if (equipList != null)
                    {
                        for (int j = 0, jmax = equipList.Count; j < jmax; j++)
                        {
                            // If several items share a part type, the last match in equipList
                            // decides what the slot shows.
                            if (equipTemplateList[i].equipType == equipList[j].Data.partType)
                            {
                                equipTemplateList[i].SetInfo(equipList[j], targetGoal, type);
                            }
                        }
                    }
                }
            }
            else if (goalType == EEquipNewGoalType.TreasureRefine || goalType == EEquipNewGoalType.TreasureStrengthen)
            {
                // Indexes 0 and 1 map to horse and jewel in template Init.
                for (int i = 0; i < 2; i++)
                {
                    equipTemplateList[i].gameObject.SetActive(true);
                    equipTemplateList[i].Init(false, i);

                    if (equipList != null)
                    {
                        for (int j = 0, jmax = equipList.Count; j < jmax; j++)
                        {
                            if (equipTemplateList[i].equipType == equipList[j].Data.partType)
                            {
                                equipTemplateList[i].SetInfo(equipList[j], targetGoal, type);
                            }
                        }
                    }
                }
            }

            // Cleared first, so it stays empty whenever no next goal exists.
            nextLevelTip.text = string.Empty;
            switch (type)
            {
                case EEquipNewGoalType.Null:
                    break;
                case EEquipNewGoalType.EquipStrengthen:
                    tip.text = Language.GetLanguageById(10410029);
                    if (currGoal == null)
                    {
                        currLevel.text = Language.GetLanguageById(10410025, 0);
                    }
                    else
                    {
                        currLevel.text = Language.GetLanguageById(10410025, currGoal.goalLevel);
                    }
                    // A null target means the last goal of this type has been reached, so the
                    // next-level text is left blank.
                    if (targetGoal == null)
                    {
                        nextLevel.text = string.Empty;
                    }
                    else
                    {
                        nextLevel.text = Language.GetLanguageById(10410025, targetGoal.goalLevel);
                        nextLevelTip.text = Language.GetLanguageById(10410030, targetGoal.goalVal);
                    }
                    break;
                case EEquipNewGoalType.EquipRefine:
                    tip.text = Language.GetLanguageById(10410034);
                    if (currGoal == null)
                    {
                        currLevel.text = Language.GetLanguageById(10410026, 0);
                    }
                    else
                    {
                        currLevel.text = Language.GetLanguageById(10410026, currGoal.goalLevel);
                    }
                    if (targetGoal == null)
                    {
                        nextLevel.text = string.Empty;
                    }
                    else
                    {
                        nextLevel.text = Language.GetLanguageById(10410026, targetGoal.goalLevel);
                        nextLevelTip.text = Language.GetLanguageById(10410031, targetGoal.goalVal);
                    }
                    break;
                case EEquipNewGoalType.TreasureStrengthen:
                    tip.text = Language.GetLanguageById(10410036);
                    if (currGoal == null)
                    {
                        currLevel.text = Language.GetLanguageById(10410027, 0);
                    }
                    else
                    {
                        currLevel.text = Language.GetLanguageById(10410027, currGoal.goalLevel);
                    }
                    if (targetGoal == null)
                    {
                        nextLevel.text = string.Empty;
                    }
                    else
                    {
                        nextLevel.text = Language.GetLanguageById(10410027, targetGoal.goalLevel);
                        nextLevelTip.text = Language.GetLanguageById(10410032, targetGoal.goalVal);
                    }
                    break;
                case EEquipNewGoalType.TreasureRefine:
                    tip.text = Language.GetLanguageById(10410037);
                    if (currGoal == null)
                    {
                        currLevel.text = Language.GetLanguageById(10410028, 0);
                    }
                    else
                    {
                        currLevel.text = Language.GetLanguageById(10410028, currGoal.goalLevel);
                    }
                    if (targetGoal == null)
                    {
                        nextLevel.text = string.Empty;
                    }
                    else
                    {
                        nextLevel.text = Language.GetLanguageById(10410028, targetGoal.goalLevel);
                        nextLevelTip.text = Language.GetLanguageById(10410033, targetGoal.goalVal);
                    }
                    break;
            }


            // Every property label is hidden before filling, so rows left over from a previous
            // tab, which may have had more properties, do not remain.
            for (int i = 0, imax = currPropertyList.Count; i < imax; i++)
            {
                currPropertyList[i].gameObject.SetActive(false);
            }
            for (int i = 0, imax = nextPropertyList.Count; i < imax; i++)
            {
                nextPropertyList[i].gameObject.SetActive(false);
            }

            if (currGoal != null)//基本属性
            {
                PropertyData propertyAdd = currGoal._goalPropertyAdd;
                PropertyData propertyPercen = currGoal._goalPropertyPercent;
                var dicAdd = propertyAdd.GetPropertiesNotZero();
                var dicPercent = propertyPercen.GetPropertiesNotZero();
                List<string> names, values;
                // Converts the non-zero flat and percent properties into name and value lists read
                // at the same index. Properties beyond the available labels are not shown.
                UIUtil.GetPropertyValue(dicAdd, dicPercent,null,null, out names, out values,false,100000);
                for (int i = 0, imax = names.Count; i < imax; i++)
                {
                    if (i < currPropertyList.Count)
                    {
                        currPropertyList[i].gameObject.SetActive(true);
                        currPropertyList[i].text = Language.GetLanguageById(10410035, names[i], values[i]);
                    }
                }
            }
            if (targetGoal != null)
            {
                PropertyData propertyAdd = targetGoal._goalPropertyAdd;
                PropertyData propertyPercent = targetGoal._goalPropertyPercent;
                var dicAdd = propertyAdd.GetPropertiesNotZero();
                var dicPercent = propertyPercent.GetPropertiesNotZero();
                List<string> names, values;
                UIUtil.GetPropertyValue(dicAdd, dicPercent, null, null, out names, out values, false, 100000);
                for (int i = 0, imax = names.Count; i < imax; i++)
                {
                    if (i < nextPropertyList.Count)
                    {
                        nextPropertyList[i].gameObject.SetActive(true);
                        nextPropertyList[i].text = Language.GetLanguageById(10410035, names[i], values[i]);
                    }
                }
            }
        }

        /// <summary>
        /// With no current goal, the target is the first goal listed for the type. Otherwise the
        /// next goal ID is tried; if that entry belongs to another type, the current goal is the
        /// last of its type. For example, if goal 106 were of type EquipRefine, a current
        /// EquipStrengthen goal 105 would give a null target.
        /// </summary>
        private void GetTargetNewGoalData(EquipNewGoalData currData, EEquipNewGoalType type)
        {
            if (currData == null)
            {
                targetData = EquipNewGoalData.GetGoalDataList(type)[0];
                return;
            }

            EquipNewGoalData temp = EquipNewGoalData.GetEquipNewGoalDataDicByID(currData.goalID + 1);
            if (temp.goalType == type)//处于同一种类中
            {
                targetData = temp;
            }
            else
            {
                targetData = null;
            }
        }

        /// <summary>
        /// With a core object, a close animation plays and the method name "RealClose" is passed as
        /// a string, so that name must stay in step with the method below. Without a core object
        /// the view closes at once.
        /// </summary>
        public void CloseHandler()
        {
            if (core != null)
            {
                UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
            }
            else
            {
                RealClose();
            }
        }
        public void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// Opens the equipment view for this hero and item; EquipRefineHandler does the same.
        /// </summary>
        public void EquipStrengHandler(EquipNewInfo _equip)
        {
            EquipNewView go = UIMgr.instance.Open<EquipNewView>(EquipNewView.PrefabPath);

            EquipNewView view = go.GetComponent<EquipNewView>();
            view.OpenUI(_hero, _equip);
        }
        public void EquipRefineHandler(EquipNewInfo _equip)
        {
            EquipNewView go = UIMgr.instance.Open<EquipNewView>(EquipNewView.PrefabPath);

            EquipNewView view = go.GetComponent<EquipNewView>();
            view.OpenUI(_hero, _equip);
        }

        /// <summary>
        /// The slot state set by the template decides the action: empty slots show resource tips,
        /// slots with bag items open a selection list, and owned slots open the equipment view.
        /// </summary>
        public void ClickEqiupHandler(EEquipNewType type, EEquipSoltType soltState, EquipNewInfo _equip)
        {
            switch (soltState)
            {
                case EEquipSoltType.Null:
                    // The array is indexed by the part type minus one. An ID of 0 means no default
                    // item, and nothing happens.
                    uint id = GameData.GetGameData().defaultEquipNewIdArr[(int)type - 1];
                    if (id == 0)
                    {
                        return;
                    }

                    GameResData data = new GameResData();
                    data.subId = id;
                    data.eGameResType = EGameResType.EQUIP;
                    // A count of 0 with the Lack tips type shows the item as missing.
                    data.count = 0;
                    ResSystemTips.ShowResTips(data, ResTipsType.Lack);
                    break;
                case EEquipSoltType.HaveBag:
                    // Every item of this part is listed. Fate counts are set for this hero before
                    // sorting, then the items are converted to recycle data for the selection
                    // list, which reports the choice to SelectEquip.
                    SelectItemView selectItemView = UIMgr.instance.Open<SelectItemView>(SelectItemView.PrefabPath);
                    var itemList = EquipNewUtil.GetAllEquip(type);

                    for (int i = 0, imax = itemList.Count; i < imax; i++)
                    {
                        itemList[i].SetFateCount(_hero);
                    }
                    itemList.Sort(EquipNewUtil.CompareEquipNewFata);
                    var resList = EquipNewUtil.GetRecycleResData(itemList);

                    selectItemView.Open(resList, SelectEquip);
                    selectItemView.ShowEquipFateActivateCount(_hero);
                    break;
                case EEquipSoltType.HaveBagPerfect:
                // Both owned states open the equipment view; isStreng from the active tab decides
                // which handler runs.
                case EEquipSoltType.Have:
                    if (isStreng)
                    {
                        EquipStrengHandler(_equip);
                    }
                    else
                    {
                        EquipRefineHandler(_equip);
                    }
                    break;
            }
        }
        /// <summary>
        /// For each chosen item, any item already in that part slot is unequipped before the chosen
        /// item is equipped. If the hero already wears a chosen item, the method returns, and later
        /// entries in the list are not handled.
        /// </summary>
        public void SelectEquip(List<RecycleResData> resList)
        {
            for (int i = 0, imax = resList.Count; i < imax; i++)
            {
                EquipNewInfo _equip = EquipNewProxy.instance.GetEquipInfo(resList[i].guid);
                if (EquipNewProxy.instance.HeroNewEquipDic.ContainsKey(_hero.guid) && EquipNewProxy.instance.HeroNewEquipDic[_hero.guid].Contains(_equip))//英雄已装备的数据不需要刷新  只有是从背包装备的才需要刷新
                {
                    return;
                }

                EquipNewInfo _heroEquip = EquipNewUtil.CheckEquipSoltIsHaveByPart(_hero, _equip.Data.partType);
                if (_heroEquip != null)
                {
                    EquipNewController.instance.DoUnEquip((uint)_hero.guid, _heroEquip.Guid);
                }
                EquipNewController.instance.DoOutfitEquip((uint)_hero.guid, _equip.Guid);
            }
        }

        /// <summary>
        /// The subscriptions are removed in OnDestroy, so the proxy does not call back into a
        /// destroyed view.
        /// </summary>
        void Awake()
        {
            RegisterEquipChange();
        }

        void OnDestroy()
        {
            UnRegisterEquipChange();
        }

        void RegisterEquipChange()
        {
            EquipNewProxy.instance.setEquipStrengLevelHandler += EquipStrengLevelHandler;
            EquipNewProxy.instance.setRefineLevelHandler += RefineLevelHandler;
            EquipNewProxy.instance.setEquipFitOutHandler += FitOutEquipHandler;
            EquipNewProxy.instance.setUnEquipHandler += UnEquipHandler;
        }

        void UnRegisterEquipChange()
        {
            EquipNewProxy.instance.setEquipStrengLevelHandler -= EquipStrengLevelHandler;
            EquipNewProxy.instance.setRefineLevelHandler -= RefineLevelHandler;
            EquipNewProxy.instance.setEquipFitOutHandler -= FitOutEquipHandler;
            EquipNewProxy.instance.setUnEquipHandler -= UnEquipHandler;
        }

        /// <summary>
        /// Any strengthen-level change reloads the whole equipment list from the proxy, whatever
        /// the equipID, and then redraws the active tab.
        /// </summary>
        void EquipStrengLevelHandler(ulong equipID, uint oldLevel, uint newLevel, uint count, uint critCount)
        {
            if (_hero != null)
            {
                equipList = EquipNewProxy.instance.HeroNewEquipDic[_hero.guid];
                UpdateEquipMaster();
            }
        }


        /// <summary>
        /// Events for other heroes are ignored. Assigning Hero again runs Init to reload equipList
        /// before the tab is redrawn.
        /// </summary>
        void FitOutEquipHandler(ulong heroID, EquipNewInfo equip)
        {
            if (_hero != null)
                if (_hero.guid != heroID)
                {
                    return;
                }
            Hero = _hero;
            UpdateEquipMaster();
        }

        /// <summary>
        /// Same flow as FitOutEquipHandler, for unequip events.
        /// </summary>
        void UnEquipHandler(ulong heroID, EquipNewInfo equip)
        {
            if (_hero != null)
                if (_hero.guid != heroID)
                {
                    return;
                }
            Hero = _hero;
            UpdateEquipMaster();
        }

        /// <summary>
        /// The toggle is checked first, because each handler returns early on an unchecked toggle.
        /// The handler for goalType then recomputes the goals and redraws.
        /// </summary>
        private void UpdateEquipMaster()
        {
            if (currToggle != null)
            {
                currToggle.value = true;
                switch (goalType)
                {
                    case EEquipNewGoalType.EquipStrengthen:
                        ClickToggleEquipStrengHandler(currToggle);
                        break;
                    case EEquipNewGoalType.EquipRefine:
                        ClickToggleEquipRefineHandler(currToggle);
                        break;
                    case EEquipNewGoalType.TreasureStrengthen:
                        ClickToggleTreasureStrengHandler(currToggle);
                        break;
                    case EEquipNewGoalType.TreasureRefine:
                        ClickToggleTreasureRefineHandler(currToggle);
                        break;
                }
            }
        }
        /// <summary>
        /// Same flow as EquipStrengLevelHandler, for refine-level changes.
        /// </summary>
        void RefineLevelHandler(ulong equipID, uint oldLevel, uint newLevel)
        {
            if (_hero != null)
            {
                equipList = EquipNewProxy.instance.HeroNewEquipDic[_hero.guid];
                UpdateEquipMaster();
            }
        }

    }
}
