/*
 * Guides the player to claim the reward for task 610100010. Start finishes the step at once, after
 * syncing it, unless that task exists and is complete. The guide then highlights btnBWTreasures on
 * the main UI, then btnTask when the sub menu opens, then the first entry of the task list. The
 * award popup closes itself after 2 seconds, and closing it moves the highlight to the task view's
 * close button. Closing the task view finishes the step.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Observers;
using Observers.Interfaces;
using Zenlavio.UI;
using Zenlavio.Task.View;
using Zenlavio.Task.Model;
using Zenlavio.MainUI;

namespace Zenlavio.NewHand.Controller
{
    /// <summary>
    /// 封装领取任务
    /// </summary>
    public class Step00700 : StepBase
    {
        public Step00700()
        {
        }

        private void Start()
        {
            // For example, a null task or one with isComplete false takes the skip path; only a
            // completed task continues.
            TaskInfo taskInfo = TaskProxy.instance.GetTask(610100010);
            if (taskInfo == null || !taskInfo.isComplete)
            {
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.FinshStep(this);
                return;
            }

            MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            if (mainUIView != null)
            {
                // The main UI is already open, so the handler is called directly because no "open"
                // notification will come.
                OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
            }
            else
            {
                Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
            }

            Facade.Instance.RegisterObserver(TaskView.PrefabPath, OpenedTaskView);
            Facade.Instance.RegisterObserver("ui/get_award/get_award_view", OpenedGetAwardView);
            Facade.Instance.RegisterObserver("NEW_HAND_OPEN_MAIN_UI_SUB_MENU", OpenedSubMenu);
        }

        private void OnDestroy()
        {
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
                Facade.Instance.RemoveObserver(TaskView.PrefabPath, OpenedTaskView);
                Facade.Instance.RemoveObserver("ui/get_award/get_award_view", OpenedGetAwardView);
                Facade.Instance.RemoveObserver("NEW_HAND_OPEN_MAIN_UI_SUB_MENU", OpenedSubMenu);
            }
        }

        private bool OpenedMainUIView(INotification note)
        {
            if (note.Type == "open")
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);

                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnBWTreasures.gameObject);

                NewHandController.instance.GuiderTalk(900001107, new Vector3(-100, 90, 0));
            }
            return true;
        }

        private bool OpenedSubMenu(INotification note)
        {
            if (note.Type == "open")
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);

                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnTask.gameObject);

                NewHandController.instance.GuiderTalk(900001107, new Vector3(-100, 90, 0));
            }
            return true;
        }

        private bool OpenedTaskView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.OpenedTaskView);

                // The coroutine is started by name, so the string must match
                // OpenedTaskViewCoroutine exactly.
                StartCoroutine("OpenedTaskViewCoroutine");
            }
            else if(note.Type == "close")
            {
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.ClosedTaskView);

                NewHandController.instance.OpenNewHandView();
                // The overlay is opened before FinshStep, matching the order used when other views
                // close.
                NewHandController.instance.FinshStep(this);
            }
            return true;
        }

        private bool OpenedGetAwardView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.GetTaskAwardView);

                NewHandController.instance.OpenNewHandView();
                // The mask is hidden while the award popup shows.
                NewHandController.instance.ShowMask(false);

                // Cancelling first keeps only one pending auto-close if the popup opens again
                // within 2 seconds.
                CancelInvoke("GetAwardViewAutoClose");
                Invoke("GetAwardViewAutoClose", 2f);
            }
            else if (note.Type == "close")
            {
                // After the popup closes, the mask returns and only the task view's close button
                // stays usable.
                NewHandController.instance.ShowMask(true);

                TaskView taskView = UIMgr.instance.Get<TaskView>(TaskView.PrefabPath);
                NewHandController.instance.ExceptGameObject(taskView.closeBtn.gameObject);
            }
            return true;
        }

        private void GetAwardViewAutoClose()
        {
            // Invoked by name from OpenedGetAwardView; closing the popup sends the "close" handled
            // there.
            UIMgr.instance.Close("ui/get_award/get_award_view");
        }

        private IEnumerator OpenedTaskViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();

            yield return new UnityEngine.WaitForEndOfFrame();

            TaskView taskView = UIMgr.instance.Get<TaskView>(TaskView.PrefabPath);
            // Takes child 0 of the first grid's transform, meaning the first listed task entry.
            GameObject go = taskView.grid[0].transform.GetChild(0).gameObject;

            // Disables drag scrolling on that entry, so dragging it does not scroll the list under
            // the highlight.
            go.GetComponent<UIDragScrollView>().enabled = false;

            NewHandController.instance.ExceptGameObject(go);
            NewHandController.instance.GuiderTalk(900001108, new Vector3(-200, 20, 0));
        }
    }
}
