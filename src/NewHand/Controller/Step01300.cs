/*
 * Runs the tutorial step for claiming chapter 1's first chest, and only when that chest's state is
 * exactly 1; any other state syncs and finishes the step at once. A story plays first. It then
 * points at chest 0 on the chapter info view, or at the main UI copy button so the player can walk
 * through battle type, chapter list and chapter info to reach the chest. Opening the award view
 * starts a two-second auto close, and closing it syncs and finishes the step. OnDestroy removes
 * all five observers.
 */
using Observers;
using Observers.Interfaces;
using UnityEngine;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.Story.Controller;
using Zenlavio.Game;
using Zenlavio.Levelup.View;
using Zenlavio.UI;
using Zenlavio.MainUI;
using System.Collections;

namespace Zenlavio.NewHand.Controller
{
    public class Step01300 : StepBase
    {
        public Step01300()
        {
        }

        void Start()
        {
            ChapterInfo chapterInfo = MapProxy.instance.GetChapterInfo(1);
            // Reads the state of chest index 0 of chapter 1 in the normal map type; only a state
            // of 1 lets the step run.
            byte chestState = MapProxy.instance.ChapterChestStat(chapterInfo, EMapSubType.Normal, 0);
            if (1 != chestState)
            {
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.FinshStep(this);
                return;
            }
            // Registered before either branch, so the award view is tracked whether the player
            // starts on chapter info or the main UI.
            Facade.Instance.RegisterObserver("ui/get_award/get_award_view", OpenedGetAwardView);

            ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
            // When chapter info is already open, the story plays at once and the navigation
            // observers are never registered, since the chest is already on screen.
            if (chapterInfoView != null)
            {
                PlayStroy1Start();
            }
            else
            {
                Facade.Instance.RegisterObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
                Facade.Instance.RegisterObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
                Facade.Instance.RegisterObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                if (mainUIView != null)
                {
                    // An open main UI is treated as if its open event had just fired, which starts
                    // the story immediately.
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
                Facade.Instance.RemoveObserver("ui/get_award/get_award_view", OpenedGetAwardView);
                Facade.Instance.RemoveObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
                Facade.Instance.RemoveObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
                Facade.Instance.RemoveObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
                Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
            }
        }

        /*关闭mainUI上copy按钮前的监听函数*/
        bool OpenedMainUIView(INotification note)
        {
            if (note.Type == "open")
            {
                PlayStroy1Start();
            }
            return true;
        }

        /// <summary>
        /// Highlights the first chest on the chapter info view; the caller must make sure that view
        /// is open, because its result is not checked for null.
        /// </summary>
        void PointToStar()
        {
            ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ExceptGameObject(chapterInfoView.chests[0].gameObject);
        }

        void PlayStroy1Start()
        {
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ShowMask(false);
            // PlayStroy1End is passed as the callback, so the highlight only appears after the
            // story finishes.
            StoryController.instance.PlayStory(700000046, PlayStroy1End);
        }
        /*剧情结束回调*/
        void PlayStroy1End()
        {
            NewHandController.instance.OpenNewHandView();
            // Picks the highlight from whichever screen is open when the story ends: the chest if
            // chapter info is up, otherwise the main UI copy button.
            ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
            if (chapterInfoView != null)
            {
                PointToStar();
            }
            else
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
            }
        }

        /*关闭open战斗类型界面后的监听函数*/
        bool OpenedSelectBattleTypeView(INotification note)
        {
            if (note.Type == "open")
            {
                // Coroutines are started by name, so the string must match the method name
                // exactly.
                StartCoroutine("OpenedSelectBattleTypeViewCoroutine");
            }
            return true;
        }
        IEnumerator OpenedSelectBattleTypeViewCoroutine()
        {
            // Waits one frame so the battle type list exists before index 0 is read.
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
                StartCoroutine("OpenedSelectChapterViewCoroutine");
            }
            return true;
        }
        IEnumerator OpenedSelectChapterViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();

            SelectChapterView selectChapterView = UIMgr.instance.Get<SelectChapterView>("ui/map/select_chapter_view");

            // Highlights the first child of the chapter list grid, which must hold a
            // ChapterBtnView.
            ChapterBtnView cbvRaw = selectChapterView.m_gdChapterList.GetChild(0).GetComponent<ChapterBtnView>();
            NewHandController.instance.ExceptGameObject(cbvRaw.gameObject);
        }

        /*关闭open章节详情界面后的监听函数*/
        bool OpenedChapterInfoView(INotification note)
        {
            if (note.Type == "open")
            {
                StartCoroutine("OpenedChapterInfoViewCoroutine");
            }
            return true;
        }
        IEnumerator OpenedChapterInfoViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();

            ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");
            chapterInfoView.TutorialHideIndicator();
            // After the view's own indicator is hidden, the chest is highlighted instead of the
            // fight button.
            PointToStar();
        }

        /*关闭open领奖界面后的监听函数*/
        bool OpenedGetAwardView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900800100);
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ShowMask(false);

                // Any pending auto close is cancelled first, so a repeated open event restarts the
                // two-second timer instead of queuing a second close.
                CancelInvoke("GetAwardViewAutoClose");
                Invoke("GetAwardViewAutoClose", 2f);
            }
            else if (note.Type == "close")
            {
                // The "close" notification, from the auto close or the player, records the leave
                // point, syncs the step and finishes it.
                NewHandController.instance.SyncLeavePoint(900800200);
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.FinshStep(this);
            }
            return true;
        }

        /// <summary>
        /// Called through Invoke by name two seconds after the award view opens.
        /// </summary>
        void GetAwardViewAutoClose()
        {
            UIMgr.instance.Close("ui/get_award/get_award_view");
        }
    }
}
