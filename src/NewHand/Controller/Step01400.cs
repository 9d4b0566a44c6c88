/*
 * Runs the tutorial step that sends the player into the fourth normal map of chapter 1 (index 3),
 * skipping it when that map already has stars. If chapter info is already open, its fight button
 * is highlighted directly; otherwise the main UI copy button, battle type, chapter list and
 * chapter info views are highlighted in turn as each opens. Entering battle clears the map
 * guidance and subscribes the battle-end handler, which syncs the server step, and opening the
 * level-up view finishes the step. OnDestroy removes the observers and both battle subscriptions.
 */
using Observers;
using Observers.Interfaces;
using UnityEngine;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Levelup.View;
using Zenlavio.UI;
using Zenlavio.MainUI;
using System.Collections;

namespace Zenlavio.NewHand.Controller
{
    public class Step01400 : StepBase 
    {
        public Step01400()
        {
        }

        void Start()
        {
            MapInfo mapInfo = MapProxy.instance.GetMapInfoList(1, EMapSubType.Normal)[3];
            if (mapInfo.m_uiStar > 0)
            {
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.FinshStep(this);
                return;
            }
            // The tutorial view is opened here once, so OpenedMainUIView can highlight without
            // opening it again.
            NewHandController.instance.OpenNewHandView();

            Facade.Instance.RegisterObserver(LevelupView.PrefabPath, OpenedLevelupView);

            // Subscribed in both branches, so the battle is caught however the player reaches the
            // fight button.
            GameController.instance.enterBattleHandler += EnterBattleHandler;
            ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
            if (chapterInfoView != null)
            {
                // The fight label's parent is highlighted so the whole fight button can be
                // clicked.
                NewHandController.instance.ExceptGameObject(chapterInfoView.m_lbFight.transform.parent.gameObject);
            }
            else
            {
                Facade.Instance.RegisterObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
                Facade.Instance.RegisterObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
                Facade.Instance.RegisterObserver("ui/map/chapter_info_view", OpenedChapterInfoView);

                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                if (mainUIView != null)
                {
                    // An open main UI is handled at once with a fake "open" notification, since
                    // its real open event has already passed.
                    OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
                }
                else
                {
                    Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
                }
            }            
        }

        void OnDestroy()
        {
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
                Facade.Instance.RemoveObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
                Facade.Instance.RemoveObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
                Facade.Instance.RemoveObserver(LevelupView.PrefabPath, OpenedLevelupView);
                Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
            }
            GameController.instance.enterBattleHandler -= EnterBattleHandler;
            // BattleProxy is checked for null before unsubscribing, because the battle-end handler
            // is only added after a battle is entered.
            if (BattleProxy.instance != null)
            {
                BattleProxy.instance.battleEndHandler -= BattleEndHandler;
            }
        }

        /*进入战斗*/
        void EnterBattleHandler()
        {
            NewHandController.instance.SyncLeavePoint(900900400);
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0);

            // Subscribed only on battle entry, so battle end is reported only for a battle started
            // during this step.
            BattleProxy.instance.battleEndHandler += BattleEndHandler;
        }

        /*战斗结算*/
        void BattleEndHandler(EBattleEndType eBattleEndType, byte starNum)
        {
            NewHandController.instance.SyncLeavePoint(900900500);
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0);

            // The server step is synced at battle end, while finishing the step waits for the
            // level-up view.
            NewHandController.instance.SyncServerStep(stepIndex);            
        }

        /*关闭open升级界面后的监听函数*/
        bool OpenedLevelupView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900900600);
                // Opening the level-up view completes the step.
                NewHandController.instance.FinshStep(this);
            }
            return true;
        }

        /*关闭mainUI上copy按钮前的监听函数*/
        bool OpenedMainUIView(INotification note)
        {
            if (note.Type == "open")
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                // Highlights the copy button and shows the guider line with a zero offset; this
                // relies on Start having opened the tutorial view already.
                NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
                NewHandController.instance.GuiderTalk(900001111, new Vector3(0, 0, 0));
            }
            return true;
        }

        /*关闭open战斗类型界面后的监听函数*/
        bool OpenedSelectBattleTypeView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900900100);
                // The coroutine is started by name, so the string has to match the method name.
                StartCoroutine("OpenedSelectBattleTypeViewCoroutine");
            }
            return true;
        }
        IEnumerator OpenedSelectBattleTypeViewCoroutine()
        {
            // Waits one frame so the battle type list is filled before index 0 is read.
            yield return new WaitForEndOfFrame();

            NewHandController.instance.OpenNewHandView();
            SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<SelectBattleTypeView>("ui/map/select_battle_type_view");
            BattleTypeTemplate battleType = selectBattleTypeView.battleTypes[0];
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

            // Highlights the first child of the chapter list grid, which must carry a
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

            ChapterInfoView civ = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
            // The view's own indicator is hidden, and the fight button's parent object is
            // highlighted instead.
            civ.TutorialHideIndicator();
            NewHandController.instance.ExceptGameObject(civ.m_lbFight.transform.parent.gameObject);
        }
    }
}
