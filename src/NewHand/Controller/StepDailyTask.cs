/*
 * Guides the player from the main UI to the daily task panel. After story 700000020 the
 * btnBWTreasures button is highlighted; opening the sub menu moves the highlight to btnDailyTask,
 * and the first task-tab change ends the step after story 700000021. Observers are added in Start
 * and removed in OnDestroy while Facade.Instance exists.
 */
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.MainUI;
using Zenlavio.Story.Controller;
using Zenlavio.Task.Model;
using Zenlavio.Task.View;
using Zenlavio.UI;
using Observers;
using Observers.Interfaces;
using System;

namespace Zenlavio.NewHand.Controller
{
    /// <summary>
    /// 新手指引-每日任务
    /// </summary>
    public class StepDailyTask : StepBaseParallel
    {

        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            PreOpenChildMainUIView();

            StoryController.instance.PlayStory(700000020u, () =>
            {
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnBWTreasures.gameObject);
            });
        }

        protected override void Start()
        {
            base.Start();
            RegisterStep();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterStep();
        }

        private void RegisterStep()
        {
            RegisterObserverTaskViewChangeToggle();
            RegisterObserverMainUISubMenuOpened();
        }

        private void UnRegisterStep()
        {
            if (Facade.Instance != null)
            {
                RemoveObserverTaskViewChangeToggle();
                RemoveObserverMainUISubMenuOpened();
            }
        }

        protected override bool OpenedMainUISubMenu(INotification note)
        {
            if (note.Type == _open)
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                NewHandController.instance.ExceptGameObject(mainUIView.btnDailyTask.gameObject);
            }
            return true;
        }
        /// <summary>
        /// Ignores the note's type and body, so any tab change clears the highlight and hides the
        /// mask. FinishStep runs only from the story callback.
        /// </summary>
        protected override bool TaskViewChangeToggle(INotification note)
        {
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.ShowMask(false);
            //剧情提示
            StoryController.instance.PlayStory(700000021u, () =>
            {
                NewHandController.instance.FinishStep(this);
            });
            return true;
        }
        /// <summary>
        /// Switches the task view to its second tab by turning on toggleList[1].
        /// </summary>
        private void TaskViewTagsClickHandler()
        {
            TaskView taskView = UIMgr.instance.Get<TaskView>(TaskView.PrefabPath);
            taskView.toggleList[1].value = true;
        }
    }
}
