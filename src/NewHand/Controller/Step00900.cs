/*
 * Guides the player through the first map battle by exposing one control at a time, then finishes
 * when the level-up view opens. If the second entry of map list 1 already has stars, Start syncs
 * and finishes at once. Otherwise it registers Facade observers that move the highlight across
 * these screens in order: main UI, battle type, chapter list, chapter info. Battle-event handlers
 * are added only when GameController reports entering battle. The two counters hold state across
 * those battle callbacks, and OnDestroy removes every subscription.
 */
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Battle.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.View;
using Zenlavio.Levelup.View;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.MainUI;
using Zenlavio.NewHand.Model;
using Zenlavio.Story.Controller;
using Zenlavio.UI;
using Observers;
using Observers.Interfaces;
using System.Collections;
using UnityEngine;

namespace Zenlavio.NewHand.Controller
{
    public class Step00900 : StepBase
    {
        /// <summary>
        /// Counts full-anger prompts. As a byte starting at 0 and checked with &lt;= 1, it lets the
        /// prompt fire on the first and second qualifying events only.
        /// </summary>
        private byte _angerFullNum;

        /// <summary>
        /// Counts own-side DaZhao plays across the battle; PlayDaZhaoAction uses the count to pick
        /// which leave point to sync.
        /// </summary>
        private int _daZhaoIndex;

        private void Start()
        {
            // Index 1 is the second entry of the normal list for map 1. A star count above zero
            // means that stage was already cleared, so the step syncs and ends without hooking
            // anything.
            MapInfo mapInfo = MapProxy.instance.GetMapInfoList(1u, EMapSubType.Normal)[1];
            if (mapInfo.m_uiStar > 0u)
            {
                NewHandController.instance.SyncServerStep(base.stepIndex);
                NewHandController.instance.FinshStep(this);
            }
            else
            {
                NewHandProxy.instance.newHandMustComboSkill = false;
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                // If the main UI is already open, its open notification has passed, so the handler
                // is called directly with a built "open" notification; otherwise it waits for the
                // real one.
                if (mainUIView != null)
                {
                    OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
                }
                else
                {
                    Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
                }
                Facade.Instance.RegisterObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
                Facade.Instance.RegisterObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
                Facade.Instance.RegisterObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
                Facade.Instance.RegisterObserver(LevelupView.PrefabPath, OpenedLevelupView);
                Facade.Instance.RegisterObserver("OPEN_VIEW_START_MOVE", OpenViewStartMove);
                // Only the entry hook is added here; EnterBattleHandler subscribes to anger,
                // DaZhao and battle-end events once a battle actually starts.
                GameController.instance.enterBattleHandler += EnterBattleHandler;
            }
        }

        private void OnDestroy()
        {
            // Facade.Instance may already be gone during teardown, so the observer removals are
            // guarded.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
                Facade.Instance.RemoveObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
                Facade.Instance.RemoveObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
                Facade.Instance.RemoveObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
                Facade.Instance.RemoveObserver(LevelupView.PrefabPath, OpenedLevelupView);
                Facade.Instance.RemoveObserver("OPEN_VIEW_START_MOVE", OpenViewStartMove);
            }
            GameController.instance.enterBattleHandler -= EnterBattleHandler;
            // Runs whether or not a battle started; removing a delegate that was never added
            // leaves a C# event unchanged.
            if (BattleProxy.instance != null)
            {
                BattleProxy.instance.changeSoldierAngerHandler -= ChangeSoldierAngerHandler;
                BattleComboController.instance.playDaZhaoAction -= PlayDaZhaoAction;
                BattleProxy.instance.battleEndHandler -= BattleEndHandler;
            }
        }

        private void EnterBattleHandler()
        {
            // Entering battle drops the map-screen highlight and guider text before the battle
            // subscriptions are added.
            NewHandController.instance.SyncLeavePoint(900500400u);
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0u);
            BattleProxy.instance.battleEndHandler += BattleEndHandler;
            BattleProxy.instance.changeSoldierAngerHandler += ChangeSoldierAngerHandler;
            BattleComboController.instance.playDaZhaoAction += PlayDaZhaoAction;
        }

        private void BattleEndHandler(EBattleEndType eBattleEndType, byte starNum)
        {
            // Battle end only syncs the server step; the step itself finishes later, in
            // OpenedLevelupView.
            NewHandController.instance.SyncLeavePoint(900500700u);
            NewHandController.instance.SyncServerStep(base.stepIndex);
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0u);
        }

        private bool OpenedMainUIView(INotification note)
        {
            if (note.Type == "open")
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                NewHandController.instance.OpenNewHandView();
                // The copy button is the only exposed control, and the guider text is offset by
                // (20, -20).
                NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
                NewHandController.instance.GuiderTalk(900001111u, new Vector3(20f, -20f, 0f));
            }
            return true;
        }

        private bool OpenedSelectBattleTypeView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900500100u);
                // The coroutine is started by its string name, so renaming the method breaks this
                // call without a compile error; the same holds for the other StartCoroutine calls
                // here.
                StartCoroutine("OpenedSelectBattleTypeViewCoroutine");
            }
            return true;
        }

        private IEnumerator OpenedSelectBattleTypeViewCoroutine()
        {
            // The view is read only after the frame ends. Unlike the two chapter coroutines, this
            // one opens the new-hand view after the wait, not before it.
            yield return new WaitForEndOfFrame();
            NewHandController.instance.OpenNewHandView();
            SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<SelectBattleTypeView>("ui/map/select_battle_type_view");
            // Exposes the first battle type entry, passing an extra (0, -150) offset.
            NewHandController.instance.ExceptGameObject(selectBattleTypeView.battleTypes[0].gameObject, new Vector2(0f, -150f));
        }

        private bool OpenedSelectChapterView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900500200u);
                StartCoroutine("OpenedSelectChapterViewCoroutine");
            }
            return true;
        }

        private IEnumerator OpenedSelectChapterViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();
            SelectChapterView selectChapterView = UIMgr.instance.Get<SelectChapterView>("ui/map/select_chapter_view");
            // Takes the first child of the chapter list grid in hierarchy order as the chapter to
            // expose.
            ChapterBtnView cbvRaw = selectChapterView.m_gdChapterList.GetChild(0).GetComponent<ChapterBtnView>();
            NewHandController.instance.ExceptGameObject(cbvRaw.gameObject);
        }

        private bool OpenedChapterInfoView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900500300u);
                StartCoroutine("OpenedChapterInfoViewCoroutine");
            }
            return true;
        }

        private IEnumerator OpenedChapterInfoViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();
            ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
            chapterInfoView.TutorialHideIndicator();
            // Exposes the parent of the fight label, so the whole object that holds the label is
            // exposed, not just the text.
            NewHandController.instance.ExceptGameObject(chapterInfoView.m_lbFight.transform.parent.gameObject);
        }

        private bool OpenedLevelupView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900500800u);
                // The level-up view opening after battle is what ends this step.
                NewHandController.instance.FinshStep(this);
            }
            return true;
        }

        private void ChangeSoldierAngerHandler(SoldierInstance si, float oldAnger, float newAnger)
        {
            // Fires only for an own-side soldier whose anger is at or above angerMax while the
            // counter is 0 or 1. Example: with angerMax 100, an own soldier reaching 100 fires
            // with counter 0 → 1 and a second one fires with 1 → 2. After that, every event is
            // ignored, as are all enemy events.
            if (!si.BattleSoldierInfo.isEnemy && !(si.BattleSoldierInfo.Anger < (float)GameData.GetGameData().angerMax) && (_angerFullNum <= 1))
            {
                _angerFullNum++;
                NewHandController.instance.OpenNewHandView();
                // A near-invisible mask (alpha 0.01) goes up before the soldier slot is exposed.
                NewHandController.instance.SetMaskAlpha(0.01f);
                BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
                // The slot is found by formulaIndex. The object returned by ExceptGameObject gets
                // that slot's BattleSoldierInfo copied onto its BattleSoldierItem.
                BattleSoldierItem battleSoldierItem = NewHandController.instance.ExceptGameObject(battleView.battleSoldierItemList[si.BattleSoldierInfo.formulaIndex].gameObject).GetComponent<BattleSoldierItem>();
                battleSoldierItem.BattleSoldierInfo = battleView.battleSoldierItemList[si.BattleSoldierInfo.formulaIndex].BattleSoldierInfo;
                UIEventTrigger component = battleSoldierItem.GetComponent<UIEventTrigger>();
                EventDelegate.Parameter parameter = new EventDelegate.Parameter(battleSoldierItem);
                // The first press, release and drag-over delegates each get the returned item as
                // their first parameter, so their handlers receive that item.
                component.onPress[0].parameters[0] = parameter;
                component.onRelease[0].parameters[0] = parameter;
                component.onDragOver[0].parameters[0] = parameter;
                NewHandController.instance.ShowMask(true);
                NewHandController.instance.GuiderTalk(900001115u, new Vector3(-50f, 0f, 0f));
                // Setting the time scale to zero stops time-scaled updates while the prompt is
                // shown.
                Time.timeScale = 0f;
            }
        }

        private void PlayDaZhaoAction(SoldierInstance si)
        {
            // Enemy DaZhao plays are ignored and do not advance the counter.
            if (!si.BattleSoldierInfo.isEnemy)
            {
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.GuiderTalk(0u);
                BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
                BattleSoldierItem battleSoldierItem = battleView.battleSoldierItemList[si.BattleSoldierInfo.formulaIndex];
                UIEventTrigger component = battleSoldierItem.GetComponent<UIEventTrigger>();
                EventDelegate.Parameter parameter = new EventDelegate.Parameter(battleSoldierItem);
                // Points the original slot's first press, release and drag-over delegates back at
                // the original item.
                component.onPress[0].parameters[0] = parameter;
                component.onRelease[0].parameters[0] = parameter;
                component.onDragOver[0].parameters[0] = parameter;
                _daZhaoIndex++;
                // The first own-side DaZhao syncs 900500500u and the second syncs 900500600u. A
                // third or later one only clears the guide without syncing.
                switch (_daZhaoIndex)
                {
                    case 1:
                        NewHandController.instance.SyncLeavePoint(900500500u);
                        break;
                    case 2:
                        NewHandController.instance.SyncLeavePoint(900500600u);
                        break;
                }
            }
        }

        private bool OpenViewStartMove(INotification note)
        {
            // Start-move notifications for any other view return false and change nothing; only
            // the battle type view raises the faint mask.
            if (note.Body.ToString() != "ui/map/select_battle_type_view")
            {
                return false;
            }
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.SetMaskAlpha(0.01f);
            return true;
        }
    }
}
