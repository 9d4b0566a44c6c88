/*
 * Guides the player into team battle. A story from the main UI leads to mainUIView.btnCopy, and
 * the select-battle-type view then singles out its TeamBattle button. The team battle main view
 * plays a story and points at its "btn_create" child, and opening the create room view finishes
 * the step. The select view observer comes from base-class helpers; the other two are registered
 * directly in Start and removed in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.Map.View;
using Zenlavio.MainUI;
using Zenlavio.TeamBattle.View;
using Zenlavio.Story.Controller;
using Zenlavio.Game;
using Zenlavio.UI;
using Zenlavio.Util;

namespace Zenlavio.NewHand.Controller
{
    class StepTeamBattle : StepBaseParallel
    {
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            PreOpenChildMainUIView();
            StoryController.instance.PlayStory(700000037, () => {
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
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
            RegisterObserverSelectBattleTypeView();
            Observers.Facade.Instance.RegisterObserver(TeamBattleMainView.PrefabPath, OpenTeamBattleNotificationView);
            Observers.Facade.Instance.RegisterObserver(CreateTeamBattleRoomView.PrefabPath, OpenCreateTeamBattleNotificationView);
        }

        private void UnRegisterStep()
        {
            if (Observers.Facade.Instance != null) {
                RemoveObserverSelectBattleTypeView();
                Observers.Facade.Instance.RemoveObserver(TeamBattleMainView.PrefabPath, OpenTeamBattleNotificationView);
                Observers.Facade.Instance.RemoveObserver(CreateTeamBattleRoomView.PrefabPath, OpenCreateTeamBattleNotificationView);
            }
        }

        /// <summary>
        /// Closes the guide view right away; the coroutine reopens it after the end of the frame
        /// and looks up the button by FunctionType.TeamBattle.
        /// </summary>
        protected override bool OpenSelectBattleTypeView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open") {
                NewHandController.instance.CloseNewHandView();
                StartCoroutine(OpenSelectBattleTypeViewCoroutine());
            }

            return true;
        }

        private IEnumerator OpenSelectBattleTypeViewCoroutine()
        {
            yield return new UnityEngine.WaitForEndOfFrame();
            NewHandController.instance.OpenNewHandView();
            SelectBattleTypeView view = UIMgr.instance.Get<SelectBattleTypeView>(SelectBattleTypeView.PREFAB_PATH);
            NewHandController.instance.ExceptGameObject(view.GetButtonByFunc(FunctionType.TeamBattle).gameObject);
        }

        /// <summary>
        /// This handles TeamBattleMainView notifications, as registered in RegisterStep, not a
        /// notification view.
        /// </summary>
        private bool OpenTeamBattleNotificationView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.CloseNewHandView();
                StartCoroutine(OpenTeamBattleViewCoroutine());
            }

            return true;
        }

        private IEnumerator OpenTeamBattleViewCoroutine() 
        {
            yield return new UnityEngine.WaitForEndOfFrame();

            // The guide view stays closed while the story plays and is reopened in its callback,
            // with "btn_create" found by its exact name.
            StoryController.instance.PlayStory(700000038, () => {
                NewHandController.instance.OpenNewHandView();
                TeamBattleMainView view = UIMgr.instance.Get<TeamBattleMainView>(TeamBattleMainView.PrefabPath);
                UnityEngine.Transform trans = TransformUtil.FindChildAccurately(view.transform, "btn_create");
                NewHandController.instance.ExceptGameObject(trans.gameObject);
            });
        }

        /// <summary>
        /// Reacts only to open: the guide view is closed and the step finishes with no highlight,
        /// so reaching the create room view ends the step.
        /// </summary>
        private bool OpenCreateTeamBattleNotificationView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open") {
                NewHandController.instance.CloseNewHandView();

                NewHandController.instance.FinishStep(this);
            }

            return true;
        }
    }
}
