/*
 * Walks the player from the main UI into the first battle by highlighting one control at a time.
 * Start skips the whole step if the first normal map entry already has stars. Otherwise it
 * subscribes to open and close notifications keyed by view prefab paths, to two tutorial
 * notifications and to GameController.enterBattleHandler. Each view handler records a leave point
 * with NewHandController, then opens the new-hand overlay and passes the one GameObject the player
 * may use to ExceptGameObject, usually from a coroutine that first waits a frame. Entering battle
 * finishes the step, and OnDestroy undoes the subscriptions.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Observers;
using Observers.Interfaces;
using Zenlavio.MainUI;
using Zenlavio.UI;
using Zenlavio.Map.View;
using Zenlavio.Game;

namespace Zenlavio.NewHand.Controller
{
    /// <summary>
    /// 封装进入副本一系列动作
    /// </summary>
    public class Step00500 : StepBase
    {
        public Step00500()
        {
        }

        private void Start()
        {
            // If entry 0 of the list for id 1 and the normal sub type already has a star, the step
            // finishes at once and registers nothing.
            if (Map.Model.MapProxy.instance.GetMapInfoList(1, EMapSubType.Normal)[0].m_uiStar > 0)
            {
                NewHandController.instance.FinshStep(this);
                return;
            }

            // When the main UI is already open, no "open" notification will arrive for it, so the
            // handler is called directly with a built one; otherwise it waits for the real
            // notification.
            MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            if (mainUIView != null)
            {
                // The handler reads only note.Type, so the null body is never used.
                OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
            }
            else
            {
                Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
            }

            Facade.Instance.RegisterObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
            Facade.Instance.RegisterObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
            Facade.Instance.RegisterObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
            Facade.Instance.RegisterObserver("ui/map/arrange_hero_main_view", OpenedArrangeHeroMainView);
            Facade.Instance.RegisterObserver("NEW_HAND_ARRANGE_ONE_HERO", ArrangeOneHeroHandler);
            Facade.Instance.RegisterObserver("OPEN_VIEW_START_MOVE", OpenViewStartMove);

            // A plain C# event, unlike the facade observers above, so it is removed separately in
            // OnDestroy.
            GameController.instance.enterBattleHandler += EnterBattleHandler;
        }

        private void OnDestroy()
        {
            // Only the observer removals are skipped when Facade.Instance is null; the
            // enterBattleHandler removal below still runs.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
                Facade.Instance.RemoveObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
                Facade.Instance.RemoveObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
                Facade.Instance.RemoveObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
                Facade.Instance.RemoveObserver("ui/map/arrange_hero_main_view", OpenedArrangeHeroMainView);
                Observers.Facade.Instance.RemoveObserver("NEW_HAND_ARRANGE_ONE_HERO", ArrangeOneHeroHandler);
                Observers.Facade.Instance.RemoveObserver("OPEN_VIEW_START_MOVE", OpenViewStartMove);
            }

            GameController.instance.enterBattleHandler -= EnterBattleHandler;
        }

        /// <summary>
        /// The EnterBattle leave point is recorded before FinshStep, so it is stored under this
        /// step.
        /// </summary>
        private void EnterBattleHandler()
        {
            NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.EnterBattle);
            NewHandController.instance.FinshStep(this);
        }

        /// <summary>
        /// On "open", only the copy button of the main UI is left usable above the overlay. Other
        /// types do nothing, and the handler still returns true.
        /// </summary>
        private bool OpenedMainUIView(INotification note)
        {
            if (note.Type == "open")
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);

                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
            }
            return true;
        }

        private bool OpenedSelectBattleTypeView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.OpenedSelectBattleTypeView);

                // StartCoroutine with a string finds the method by name, so this string must match
                // the coroutine's name exactly. Renaming the method alone would stop the highlight
                // from appearing, with no compile error.
                StartCoroutine("OpenedSelectBattleTypeViewCoroutine");
            }
            return true;
        }

        private IEnumerator OpenedSelectBattleTypeViewCoroutine()
        {
            // Unlike the other coroutines here, this one waits for the end of the frame before it
            // opens the overlay as well as before it reads the view.
            yield return new UnityEngine.WaitForEndOfFrame();

            NewHandController.instance.OpenNewHandView();

            Map.View.SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<Map.View.SelectBattleTypeView>("ui/map/select_battle_type_view");
            // Highlights the first battle type entry. The Vector2 is passed through to
            // ExceptGameObject unchanged.
            NewHandController.instance.ExceptGameObject(selectBattleTypeView.battleTypes[0].gameObject, new Vector2(0, -150));
        }

        private bool OpenedSelectChapterView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.OpenedSelectChapterView);

                StartCoroutine("OpenedSelectChapterViewCoroutine");
            }
            return true;
        }

        private IEnumerator OpenedSelectChapterViewCoroutine()
        {
            // Opens the overlay at once but reads the chapter list only after the frame ends.
            NewHandController.instance.OpenNewHandView();

            yield return new UnityEngine.WaitForEndOfFrame();

            SelectChapterView selectChapterView = UIMgr.instance.Get<SelectChapterView>("ui/map/select_chapter_view");
            // Takes child 0 of the grid's transform, so the highlight follows the grid's child
            // order, not a chapter id.
            ChapterBtnView cbvRaw = selectChapterView.m_gdChapterList.GetChild(0).GetComponent<ChapterBtnView>(); // 取第一个节点
            NewHandController.instance.ExceptGameObject(cbvRaw.gameObject);
        }

        private bool OpenedChapterInfoView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.OpenedChapterInfo);

                StartCoroutine("OpenedChapterInfoViewCoroutine");
            }

            return true;
        }

        private IEnumerator OpenedChapterInfoViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();

            yield return new UnityEngine.WaitForEndOfFrame();

            ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
            // The view's own indicator is hidden so that only the tutorial's highlight points at a
            // control.
            chapterInfoView.TutorialHideIndicator();

            if (Game.Model.GameProxy.instance.GetFormation(ESortieHeroType.maze).Count >= 2)
            {
                NewHandController.instance.ExceptGameObject(chapterInfoView.m_lbFight.transform.parent.gameObject);
            }
            else
            {
                NewHandController.instance.ExceptGameObject(chapterInfoView.m_lbSetHero.transform.parent.parent.gameObject);
                NewHandController.instance.GuiderTalk(900001104, new Vector3(-100, -20, 0));
            }
        }

        /// <summary>
        /// Handles both "open" and "close". Closing the arrange view returns the player to the
        /// chapter info view with the fight button highlighted.
        /// </summary>
        private bool OpenedArrangeHeroMainView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.OpenedArrangeHeroMainView);

                StartCoroutine("OpenedArrangeHeroMainViewCoroutine");
            }
            else if (note.Type == "close")
            {
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.ClosedArrangeHeroMainView);

                NewHandController.instance.OpenNewHandView();

                // Assumes the chapter info view is still open beneath the arrange view when it
                // closes.
                ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
                NewHandController.instance.ExceptGameObject(chapterInfoView.m_lbFight.transform.parent.gameObject);
                NewHandController.instance.GuiderTalk(900001105, new Vector3(-100, -20, 0));
            }

            return true;
        }

        /// <summary>
        /// Also started by ArrangeOneHeroHandler, so it runs again after each hero is placed.
        /// </summary>
        private IEnumerator OpenedArrangeHeroMainViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();

            yield return new UnityEngine.WaitForEndOfFrame();

            ArrangeHeroMainView arrangeHeroMainView = UIMgr.instance.Get<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
            ArrangeHeroView arrangeHeroView = arrangeHeroMainView.GetComponentInChildren<ArrangeHeroView>();
            // GetComponentInChildren returns the first SelectHeroBtnView under the grid. It
            // returns null once none remains, which moves the highlight to the close button.
            SelectHeroBtnView selectHeroBtnView = arrangeHeroView.m_gdSelectHero.GetComponentInChildren<SelectHeroBtnView>();
            if (selectHeroBtnView != null)
            {
                NewHandController.instance.ExceptGameObject(selectHeroBtnView.gameObject);
            }
            else
            {
                NewHandController.instance.ExceptGameObject(arrangeHeroMainView.btnClose);
            }
        }

        /// <summary>
        /// Ignores the notification type and reruns the arrange coroutine. For example, after one
        /// hero is placed, the highlight moves to the next remaining hero button, or to btnClose if
        /// the grid has none left.
        /// </summary>
        private bool ArrangeOneHeroHandler(INotification note)
        {
            StartCoroutine("OpenedArrangeHeroMainViewCoroutine");
            return true;
        }

        /// <summary>
        /// Reacts only when the body's string equals the select battle type view path, and returns
        /// false otherwise. The overlay is opened with mask alpha 0.01, so it is nearly invisible
        /// during the view's start move.
        /// </summary>
        private bool OpenViewStartMove(INotification note)
        {
            if (note.Body.ToString() != "ui/map/select_battle_type_view") return false;

            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.SetMaskAlpha(0.01f);
            return true;
        }
    }
}
