/*
 * Runs one tutorial step that steers the player into a chapter 1 battle and makes them fire a
 * two-soldier combo skill there, skipping the whole step when the third normal map of chapter 1
 * (index 2) already has stars. Start sets the must-combo flag and listens for the main UI, battle
 * type, chapter list, chapter info and level-up views; each open highlights the next control to
 * tap. Entering battle subscribes the anger, combo and battle-end handlers, so the anger guidance
 * can only run inside a battle. The step ends when the level-up view opens, while battle end only
 * syncs the server step; OnDestroy removes every handler and observer added along the way.
 */
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Battle.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Levelup.View;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.MainUI;
using Zenlavio.NewHand.Model;
using Zenlavio.NewHand.View;
using Zenlavio.Story.Controller;
using Observers;
using Observers.Interfaces;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.UI;

namespace Zenlavio.NewHand.Controller
{
    //逻辑注释请查看Step01000.cs文件对应方法
    public class Step01200 : StepBase
    {
        /// <summary>
        /// Highlighted copy of the combo-activated bar, kept so each refresh can clear the previous
        /// highlight before adding a new one.
        /// </summary>
        private GameObject _lineListCamboSkillActivedGo;
        /// <summary>
        /// Starts true and is cleared the first time both guided soldiers reach full anger, so the
        /// freeze-and-drag guidance runs at most once per step.
        /// </summary>
        private bool _waitingAngerFull = true;

        public Step01200()
        {
        }

        void Start()
        {
            // Stars above zero on map index 2 mean the player has already cleared this map, so the
            // step is synced and finished at once without registering anything.
            List<MapInfo> mapInfoList = MapProxy.instance.GetMapInfoList(1, EMapSubType.Normal);
            if (mapInfoList[2].m_uiStar > 0)
            {
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.FinshStep(this);
                return;
            }

            // Left true until the player's own combo plays in PlayComboSkillActoin.
            NewHandProxy.instance.newHandMustComboSkill = true;

            MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            // If the main UI is already open, the handler is called straight away with a fake
            // "open" notification, since no further open event would arrive.
            if (mainUIView != null)
            {
                OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
            }
            else
            {
                Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
            }
            GameController.instance.enterBattleHandler += EnterBattleHandler;
            Facade.Instance.RegisterObserver(LevelupView.PrefabPath, OpenedLevelupView);
            Facade.Instance.RegisterObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
            Facade.Instance.RegisterObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
            Facade.Instance.RegisterObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
        }

        void OnDestroy()
        {
            // Unsubscribing is safe even if EnterBattleHandler never ran, because removing a
            // delegate that is absent does nothing.
            BattleProxy.instance.battleEndHandler -= BattleEndHandler;
            BattleProxy.instance.changeSoldierAngerHandler -= ChangeSoldierAngerHandler;
            BattleComboController.instance.playComboSkillActoin -= PlayComboSkillActoin;
            GameController.instance.enterBattleHandler -= EnterBattleHandler;
            // The observer removals are skipped when the Facade is already gone, which can happen
            // during shutdown.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
                Facade.Instance.RemoveObserver(LevelupView.PrefabPath, OpenedLevelupView);
                Facade.Instance.RemoveObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
                Facade.Instance.RemoveObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
                Facade.Instance.RemoveObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
                Facade.Instance.RemoveObserver("NEW_HAND_BATTLE_VIEW_LINELISTCAMBOSKILLACTIVED_CHANGE", ChangeLineListCamboSkillActived);
            }
        }

        /*关闭mainUI上copy按钮前的监听函数*/
        bool OpenedMainUIView(INotification note)
        {
            if (note.Type == "open")
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                NewHandController.instance.OpenNewHandView();
                // Leaves only the main UI copy button reachable through the tutorial mask.
                NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
            }
            return true;
        }

        /*关闭open战斗类型界面后的监听函数*/
        bool OpenedSelectBattleTypeView(INotification note)
        {
            if (note.Type == "open")
            {
                // The numeric leave point is passed through unchanged to record how far the player
                // got.
                NewHandController.instance.SyncLeavePoint(900900100);
                // Coroutines are started by name string, so renaming the coroutine method breaks
                // this call without a compile error.
                StartCoroutine("OpenedSelectBattleTypeViewCoroutine");
            }
            return true;
        }
        IEnumerator OpenedSelectBattleTypeViewCoroutine()
        {
            // Waits one frame so the view's battle type list is filled before index 0 is read.
            yield return new WaitForEndOfFrame();

            NewHandController.instance.OpenNewHandView();
            SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<SelectBattleTypeView>("ui/map/select_battle_type_view");
            BattleTypeTemplate battleType = selectBattleTypeView.battleTypes[0];
            // Highlights the first battle type entry, passing an offset vector of (0, -150) as the
            // second argument.
            NewHandController.instance.ExceptGameObject(battleType.gameObject, new Vector2(0, -150));
        }

        /*关闭open章节界面后的监听函数*/
        bool OpenedSelectChapterView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900900200);
                StartCoroutine("OpenedSelectChapterViewCoroutine");
            }
            return true;
        }
        IEnumerator OpenedSelectChapterViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();

            SelectChapterView selectChapterView = UIMgr.instance.Get<SelectChapterView>("ui/map/select_chapter_view");

            // Highlights the first child of the chapter list grid, which must have a
            // ChapterBtnView component.
            ChapterBtnView cbvRaw = selectChapterView.m_gdChapterList.GetChild(0).GetComponent<ChapterBtnView>();
            NewHandController.instance.ExceptGameObject(cbvRaw.gameObject);
        }

        /*关闭open章节详情界面后的监听函数*/
        bool OpenedChapterInfoView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900900300);
                StartCoroutine("OpenedChapterInfoViewCoroutine");
            }
            return true;
        }
        IEnumerator OpenedChapterInfoViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();

            ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
            // The chapter info view's own indicator is hidden, and the fight label's parent, not
            // the label itself, is highlighted so the whole button stays clickable.
            chapterInfoView.TutorialHideIndicator();
            NewHandController.instance.ExceptGameObject(chapterInfoView.m_lbFight.transform.parent.gameObject);
        }

        /*侦测到我方怒气值变化后，在两名士兵怒气值都满时，引导释放连携技*/
        void ChangeSoldierAngerHandler(SoldierInstance si, float oldAnger, float newAnger)
        {
            // Only allied anger changes matter; enemy soldiers are ignored.
            if (si.BattleSoldierInfo.isEnemy)
            {
                return;
            }

            BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);

            int soldierIndex_0;
            // Either branch picks soldier slots 1 and 3 of the battle view's soldier list.
            int soldierIndex_1; //战士是1和3，弓箭手是1和3
            if (GameProxy.instance.GetBaseRes(EBaseResType.PlayerGender) == 1)
            {
                soldierIndex_0 = 1;
                soldierIndex_1 = 3;
            }
            else
            {
                soldierIndex_0 = 1;
                soldierIndex_1 = 3;
            }
            if (_waitingAngerFull)
            {
                // Both soldiers must be at or above the configured anger maximum; e.g. with
                // angerMax 100, anger values of 100 and 80 keep waiting.
                if (battleView.battleSoldierItemList[soldierIndex_0].BattleSoldierInfo.Anger >= (float)GameData.GetGameData().angerMax && battleView.battleSoldierItemList[soldierIndex_1].BattleSoldierInfo.Anger >= (float)GameData.GetGameData().angerMax)
                {
                    _waitingAngerFull = false;
                    // Turns off automatic skill release so the combo is left to the player's drag.
                    battleView.AutoReleaseSkill(false);

                    NewHandController.instance.OpenNewHandView();
                    // ExceptGameObject returns the object shown above the mask, and the code reads
                    // its BattleSoldierItem component.
                    BattleSoldierItem battleSoldierItem = NewHandController.instance.ExceptGameObject(battleView.battleSoldierItemList[soldierIndex_0].gameObject).GetComponent<BattleSoldierItem>();
                    BattleSoldierItem battleSoldierItem1 = NewHandController.instance.ExceptGameObject(battleView.battleSoldierItemList[soldierIndex_1].gameObject).GetComponent<BattleSoldierItem>();

                    // The returned item is given the original slot's soldier info and its first
                    // press, release and drag-over delegates are bound to the returned item, so
                    // touches on it report that item.
                    battleSoldierItem.BattleSoldierInfo = battleView.battleSoldierItemList[soldierIndex_0].BattleSoldierInfo;
                    UIEventTrigger uieventTrigger = battleSoldierItem.GetComponent<UIEventTrigger>();
                    EventDelegate.Parameter parameter = new EventDelegate.Parameter(battleSoldierItem);
                    uieventTrigger.onPress[0].parameters[0] = parameter;
                    uieventTrigger.onRelease[0].parameters[0] = parameter;
                    uieventTrigger.onDragOver[0].parameters[0] = parameter;

                    battleSoldierItem1.BattleSoldierInfo = battleView.battleSoldierItemList[soldierIndex_1].BattleSoldierInfo;
                    UIEventTrigger uieventTrigger1 = battleSoldierItem1.GetComponent<UIEventTrigger>();
                    EventDelegate.Parameter parameter1 = new EventDelegate.Parameter(battleSoldierItem1);
                    uieventTrigger1.onPress[0].parameters[0] = parameter1;
                    uieventTrigger1.onRelease[0].parameters[0] = parameter1;
                    uieventTrigger1.onDragOver[0].parameters[0] = parameter1;

                    // The combo-ready line is also highlighted, so both soldiers and the line
                    // between them remain visible.
                    NewHandController.instance.ExceptGameObject(battleView.lineListComboSkillCan.gameObject);
                    NewHandController.instance.SetMaskAlphaDefault();
                    NewHandController.instance.ShowMask(true);
                    NewHandController.instance.HideArrow();
                    // Registered only now, so combo-activated changes are tracked only once the
                    // drag guidance is showing.
                    Facade.Instance.RegisterObserver("NEW_HAND_BATTLE_VIEW_LINELISTCAMBOSKILLACTIVED_CHANGE", ChangeLineListCamboSkillActived);
                    // Draws a drag arrow from slot 1's position to slot 3's position to show the
                    // gesture that links them.
                    NewHandController.instance.ShowDragArrow(battleView.battleSoldierItemList[soldierIndex_0].transform.position, battleView.battleSoldierItemList[soldierIndex_1].transform.position);
                    NewHandController.instance.GuiderTalk(900001106, new Vector3(-40, 20, 0));
                    // Freezes game time so the battle waits while the player performs the drag.
                    Time.timeScale = 0;
                }
            }
        }

        /// <summary>
        /// Swaps the highlighted combo-activated bar whenever the battle view announces a change,
        /// returning false without doing anything if the tutorial view or battle view is not open.
        /// </summary>
        bool ChangeLineListCamboSkillActived(INotification note)
        {
            GameObject gameObject = UIMgr.instance.Get(NewHandView.PrefabPath);
            if (gameObject == null)
            {
                return false;
            }

            BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
            if (battleView == null)
            {
                return false;
            }

            if (null != _lineListCamboSkillActivedGo)
            {
                // The old highlight is cleared first so repeated notifications do not stack
                // several highlights.
                NewHandController.instance.ClearExceptGameObject(_lineListCamboSkillActivedGo);
            }
            _lineListCamboSkillActivedGo = NewHandController.instance.ExceptGameObject(battleView.lineListCamboSkillActived.gameObject);
            NewHandController.instance.HideArrow();
            return true;
        }

        /*进入战斗*/
        void EnterBattleHandler()
        {
            // Clears the map-screen highlights and guider text left from the navigation phase
            // before battle guidance starts.
            NewHandController.instance.SyncLeavePoint(900900400);
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0);

            // The battle handlers are subscribed here rather than in Start because BattleProxy and
            // BattleComboController events matter only once a battle is entered.
            BattleProxy.instance.battleEndHandler += BattleEndHandler;
            BattleProxy.instance.changeSoldierAngerHandler += ChangeSoldierAngerHandler;
            BattleComboController.instance.playComboSkillActoin += PlayComboSkillActoin;

        }

        /*战斗结算*/
        void BattleEndHandler(EBattleEndType eBattleEndType, byte starNum)
        {
            NewHandController.instance.SyncLeavePoint(900900500);
            // The step is reported to the server at battle end, but it is finished only when the
            // level-up view opens.
            NewHandController.instance.SyncServerStep(stepIndex);
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0);
        }

        void PlayComboSkillActoin(bool isEnemy)
        {
            // Only the player's own combo counts; an enemy combo leaves the guidance in place.
            if (isEnemy)
            {
                return;
            }
            // Clears the mandatory-combo flag and stops tracking the combo-activated bar, since
            // the required combo has now been played.
            NewHandProxy.instance.newHandMustComboSkill = false;

            Facade.Instance.RemoveObserver("NEW_HAND_BATTLE_VIEW_LINELISTCAMBOSKILLACTIVED_CHANGE", ChangeLineListCamboSkillActived);
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ShowMask(false);

            int soldierIndex_0;
            int soldierIndex_1; //战士是1和3，弓箭手是1和3
            if (GameProxy.instance.GetBaseRes(EBaseResType.PlayerGender) == 1)
            {
                soldierIndex_0 = 1;
                soldierIndex_1 = 3;
            }
            else
            {
                soldierIndex_0 = 1;
                soldierIndex_1 = 3;
            }

            BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
            BattleSoldierItem battleSoldierItem = battleView.battleSoldierItemList[soldierIndex_0];
            BattleSoldierItem battleSoldierItem1 = battleView.battleSoldierItemList[soldierIndex_1];

            // Rebinds the first press, release and drag-over delegate parameters on the battle
            // view's own slot 1 and slot 3 items back to those items.
            UIEventTrigger uieventTrigger = battleSoldierItem.GetComponent<UIEventTrigger>();
            EventDelegate.Parameter parameter = new EventDelegate.Parameter(battleSoldierItem);
            uieventTrigger.onPress[0].parameters[0] = parameter;
            uieventTrigger.onRelease[0].parameters[0] = parameter;
            uieventTrigger.onDragOver[0].parameters[0] = parameter;

            UIEventTrigger uieventTrigger1 = battleSoldierItem1.GetComponent<UIEventTrigger>();
            EventDelegate.Parameter parameter1 = new EventDelegate.Parameter(battleSoldierItem1);
            uieventTrigger1.onPress[0].parameters[0] = parameter1;
            uieventTrigger1.onRelease[0].parameters[0] = parameter1;
            uieventTrigger1.onDragOver[0].parameters[0] = parameter1;
        }

        /*关闭open升级界面后的监听函数*/
        bool OpenedLevelupView(INotification note)
        {
            // Opening the level-up view is the completion condition for this step.
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900900600);
                NewHandController.instance.FinshStep(this);
            }
            return true;
        }
    }
}
