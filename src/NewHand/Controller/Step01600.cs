/*
 * Guides the player from the main UI's copy button through the battle type view, the first chapter
 * in the chapter list and the chapter info fight button, and into a battle. Start skips the step
 * when the fifth normal map in the list for 1 already has stars. Otherwise it shows the main UI
 * guidance, registers observers for the three map views and the view move notification, and
 * subscribes to the game controller's battle entry event. Entering a battle clears the guide and
 * subscribes to the battle end event, and the server step is synced when that battle ends. The
 * step itself finishes when the battle type view sends "close". OnDestroy removes the observers
 * and both event subscriptions.
 */
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.MainUI;
using Zenlavio.UI;
using Observers;
using System.Collections;
using UnityEngine;

namespace Zenlavio.NewHand.Controller
{
    public class Step01600 : StepBase
    {
        private void Start()
        {
            // Index 4 is the fifth entry, so the list must hold at least five maps; any star count
            // above zero counts as that map being done, and the step is synced and finished
            // without registering anything.
            MapInfo mapInfoC5 = MapProxy.instance.GetMapInfoList(1, EMapSubType.Normal)[4];
            if (mapInfoC5.m_uiStar > 0)
            {
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.FinshStep(this);
                return;
            }
            MainUIView _mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            // An already open main UI sends no new "open" notification, so the handler is invoked
            // directly with a built one.
            if (_mainUIView != null)
            {
                OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
            }
            else
            {
                Observers.Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
            }

            Observers.Facade.Instance.RegisterObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
            Observers.Facade.Instance.RegisterObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
            Observers.Facade.Instance.RegisterObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
            Observers.Facade.Instance.RegisterObserver("OPEN_VIEW_START_MOVE", OpenViewStartMove);
            GameController.instance.enterBattleHandler += EnterBattleHandler;
        }

        private void OnDestroy()
        {
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
                Observers.Facade.Instance.RemoveObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
                Observers.Facade.Instance.RemoveObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
                Observers.Facade.Instance.RemoveObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
                Observers.Facade.Instance.RemoveObserver("OPEN_VIEW_START_MOVE", OpenViewStartMove);
            }

            // The battle end handler is added only in EnterBattleHandler, and BattleProxy may
            // already be gone during teardown, hence the null check.
            GameController.instance.enterBattleHandler -= EnterBattleHandler;
            if (BattleProxy.instance != null)
            {
                BattleProxy.instance.battleEndHandler -= BattleEndHandler;
            }
        }

        private void EnterBattleHandler()
        {
            // Entering battle hides the mask, clears the highlighted object and the guide's speech
            // so the battle can be played without the tutorial overlay.
            NewHandController.instance.SyncLeavePoint(901100400);
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0);

            BattleProxy.instance.battleEndHandler += BattleEndHandler;
        }

        /// <summary>
        /// Both the end type and the star count are ignored, so the server step is synced for any
        /// battle outcome, win or loss.
        /// </summary>
        private void BattleEndHandler(EBattleEndType eBattleEndType, byte starNum)
        {
            NewHandController.instance.SyncLeavePoint(901100500);
            NewHandController.instance.SyncServerStep(stepIndex);
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.GuiderTalk(0);
        }

        private bool OpenedMainUIView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
                NewHandController.instance.GuiderTalk(900001121, new Vector3(20f, -20f, 0f));
            }
            return true;
        }

        private bool OpenedSelectBattleTypeView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(901100100);
                StartCoroutine("OpenedSelectBattleTypeViewCoroutine");
            }
            else if (note.Type == "close")
            {
                // FinshStep is tied to the close notification of the battle type view, not to the
                // end of the battle.
                NewHandController.instance.FinshStep(this);
            }
            return true;
        }

        /// <summary>
        /// Unlike the other coroutines here, this one waits a frame before opening the tutorial
        /// view, then highlights the first battle type.
        /// </summary>
        private IEnumerator OpenedSelectBattleTypeViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            NewHandController.instance.OpenNewHandView();

            SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<SelectBattleTypeView>("ui/map/select_battle_type_view");
            NewHandController.instance.ExceptGameObject(selectBattleTypeView.battleTypes[0].gameObject, new Vector2(0f, -150f));
        }

        private bool OpenedSelectChapterView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(901100200);
                StartCoroutine("OpenedSelectChapterViewCoroutine");
            }
            return true;
        }

        private IEnumerator OpenedSelectChapterViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();

            SelectChapterView selectChapterView = UIMgr.instance.Get<SelectChapterView>("ui/map/select_chapter_view");
            // GetChild(0) is the first chapter button in the chapter grid, read after one frame so
            // the grid is filled.
            ChapterBtnView cbvRaw = selectChapterView.m_gdChapterList.GetChild(0).GetComponent<ChapterBtnView>();
            NewHandController.instance.ExceptGameObject(cbvRaw.gameObject);
        }

        private bool OpenedChapterInfoView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(901100300);
                StartCoroutine("OpenedChapterInfoViewCoroutine");
            }
            return true;
        }

        private IEnumerator OpenedChapterInfoViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();

            ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
            // The chapter info view hides its own indicator before its fight button's parent is
            // highlighted.
            chapterInfoView.TutorialHideIndicator();
            NewHandController.instance.ExceptGameObject(chapterInfoView.m_lbFight.transform.parent.gameObject);
        }

        private bool OpenViewStartMove(Observers.Interfaces.INotification note)
        {
            // The body carries a view path; only the battle type view's path is handled, and a
            // null body would throw on ToString. Other paths return false.
            if (note.Body.ToString() != "ui/map/select_battle_type_view")
            {
                return false;
            }
            NewHandController.instance.OpenNewHandView();
            // An alpha of 0.01 keeps the mask active but nearly invisible while the battle type
            // view starts to move.
            NewHandController.instance.SetMaskAlpha(0.01f);
            return true;
        }
    }
}
