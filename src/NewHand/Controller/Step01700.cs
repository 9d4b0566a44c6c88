/*
 * Plays a story when the main UI is shown, then guides the player through the copy button, the
 * battle type view, the second chapter and the chapter info fight button. Unlike the two steps
 * before it, Start has no skip check, so the guidance starts every time this step starts. Opening
 * the battle type view calls the platform SDK with "new_hand_complete" and syncs the server step
 * at once. The step finishes when that view closes. The chapter button is highlighted only after
 * the new chapter animation notification arrives. OnDestroy removes the observers that Start
 * registers.
 */
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.MainUI;
using Zenlavio.Platform.Sdk;
using Zenlavio.Story.Controller;
using Zenlavio.UI;
using Observers;
using System.Collections;
using UnityEngine;

namespace Zenlavio.NewHand.Controller
{
    public class Step01700 : StepBase
    {
        private void Start()
        {
            MainUIView _mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            if (_mainUIView != null)
            {
                // An already open main UI sends no further "open" notification, so the handler is
                // called directly with a built one.
                OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
            }
            else
            {
                Observers.Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
            }

            Observers.Facade.Instance.RegisterObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
            Observers.Facade.Instance.RegisterObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
            Observers.Facade.Instance.RegisterObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
            Observers.Facade.Instance.RegisterObserver("NEW_HAND_OPEN_NEW_CHAPTER_ANI_COMP", NEW_HAND_OPEN_NEW_CHAPTER_ANI_COMP_Handler);
        }

        private void OnDestroy()
        {
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
                Observers.Facade.Instance.RemoveObserver("ui/map/select_battle_type_view", OpenedSelectBattleTypeView);
                Observers.Facade.Instance.RemoveObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
                Observers.Facade.Instance.RemoveObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
                Observers.Facade.Instance.RemoveObserver("NEW_HAND_OPEN_NEW_CHAPTER_ANI_COMP", NEW_HAND_OPEN_NEW_CHAPTER_ANI_COMP_Handler);
            }
        }

        private bool OpenedMainUIView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                PlayStroy1Start();
                MapProxy.instance.HasShownNewChapterUnlockEffect();
            }
            return true;
        }

        private void PlayStroy1Start()
        {
            // The copy button is highlighted only in the story's end callback, so the guide does
            // not appear while the story plays.
            StoryController.instance.PlayStory(700000036, PlayStroy1End);
        }

        private void PlayStroy1End()
        {
            NewHandController.instance.SyncLeavePoint(901200100);
            MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
        }

        private bool OpenedSelectBattleTypeView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                // The SDK call and the server step sync happen on opening the battle type view,
                // before the later guidance, so the step counts as done on the server from here
                // on.
                SdkBase.instance.CallSdkByFunctionName("new_hand_complete");
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.SyncLeavePoint(901200200);
                StartCoroutine("OpenedSelectBattleTypeViewCoroutine");
            }
            else if (note.Type == "close")
            {
                // Closing the battle type view finishes the step first and then reports the event
                // string through the SDK.
                NewHandController.instance.FinshStep(this);
                SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", "EventId=EVENT_NAME_MISSION|Type=0|Status=1|MissionID=0");
            }
            return true;
        }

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
                NewHandController.instance.SyncLeavePoint(901200300);
                StartCoroutine("OpenedSelectChapterViewCoroutine");
            }
            return true;
        }

        private IEnumerator OpenedSelectChapterViewCoroutine()
        {
            yield return new WaitForEndOfFrame();

            NewHandController.instance.OpenNewHandView();
            // The mask stays nearly invisible at 0.01 alpha until NewChapterCoroutine restores the
            // default alpha after the new chapter animation notification.
            NewHandController.instance.SetMaskAlpha(0.01f);
        }

        /// <summary>
        /// The notification's type and body are not checked; every notification with this name
        /// restarts the chapter highlight.
        /// </summary>
        private bool NEW_HAND_OPEN_NEW_CHAPTER_ANI_COMP_Handler(Observers.Interfaces.INotification note)
        {
            StartCoroutine(NewChapterCoroutine());
            return true;
        }

        private IEnumerator NewChapterCoroutine()
        {
            yield return new WaitForEndOfFrame();
            // In Unity, yielding a plain value such as 1 waits one more frame, so the chapter grid
            // is read two frames after the notification.
            yield return 1;
            NewHandController.instance.SetMaskAlphaDefault();

            SelectChapterView selectChapterView = UIMgr.instance.Get<SelectChapterView>("ui/map/select_chapter_view");
            // GetChild(1) picks the second chapter button, the one following the first chapter
            // that Step01600 used.
            ChapterBtnView cbvRaw = selectChapterView.m_gdChapterList.GetChild(1).GetComponent<ChapterBtnView>();
            NewHandController.instance.ExceptGameObject(cbvRaw.gameObject);
        }

        private bool OpenedChapterInfoView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(901200400);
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
    }
}
