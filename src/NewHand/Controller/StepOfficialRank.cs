/*
 * Guides the player to promote their official rank. A story plays from the main UI, and then
 * mainUIView.btnRBMenu, the btnOfficialRank entry in the opened sub menu and the promote button
 * are singled out in turn. Handlers are registered in Start and removed in OnDestroy. The promote
 * notification, or opening the rank view while IsPromoteRequirementReached returns anything but 0,
 * plays a second story whose callback finishes the step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.Story.Controller;
using Zenlavio.MainUI;
using Zenlavio.OfficialRank.Model;
using Zenlavio.OfficialRank.View;
using Zenlavio.UI;

namespace Zenlavio.NewHand.Controller
{
    public class StepOfficialRank : StepBaseParallel
    {
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            PreOpenChildMainUIView();
            StoryController.instance.PlayStory(700000049, () =>
            {
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnRBMenu.gameObject);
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
            RegisterObserverMainUISubMenuOpened();
            Observers.Facade.Instance.RegisterObserver(OfficialRankView.PREFAB_PATH, OpenedOfficialRankViewHandler);
            Observers.Facade.Instance.RegisterObserver("NEW_HAND_PROMOTED_OFFICIAL_RANK", PromoteSucceedHandler);
        }

        private void UnRegisterStep()
        {
            if (Observers.Facade.Instance != null)
            {
                RemoveObserverMainUISubMenuOpened();
                Observers.Facade.Instance.RemoveObserver(OfficialRankView.PREFAB_PATH, OpenedOfficialRankViewHandler);
                Observers.Facade.Instance.RemoveObserver("NEW_HAND_PROMOTED_OFFICIAL_RANK", PromoteSucceedHandler);
            }
        }

        /// <summary>
        /// Points at btnOfficialRank once the sub menu reports open; close notifications change
        /// nothing.
        /// </summary>
        protected override bool OpenedMainUISubMenu(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open") {
                MainUIView mainView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                NewHandController.instance.ExceptGameObject(mainView.btnOfficialRank.gameObject);
            }
            return true;
        }
        
        private bool OpenedOfficialRankViewHandler(Observers.Interfaces.INotification note)
        {
            // The guide view is closed at once and reopened by the coroutine after the end of the
            // frame, and only then is the target chosen.
            if (note.Type == "open") {
                NewHandController.instance.CloseNewHandView();
                StartCoroutine(OpenedOfficialRankViewCoroutine());
            }
            return true;
        }

        private IEnumerator OpenedOfficialRankViewCoroutine()
        {
            yield return new UnityEngine.WaitForEndOfFrame();
            NewHandController.instance.OpenNewHandView();
            // A result of 0 leaves the step waiting on the promote button; any other result skips
            // straight to the ending through PromoteSucceedHandler.
            if (OfficialRankProxy.instance.IsPromoteRequirementReached() == 0) {
                OfficialRankView view = UIMgr.instance.Get<OfficialRankView>(OfficialRankView.PREFAB_PATH);
                NewHandController.instance.ExceptGameObject(view.promoteBtn.gameObject);
            } else {
                PromoteSucceedHandler(null);
            }
        }

        /// <summary>
        /// Never reads its argument, which is why the coroutine can pass null; it closes the guide
        /// view and finishes the step in the story callback.
        /// </summary>
        private bool PromoteSucceedHandler(Observers.Interfaces.INotification note)
        {
            NewHandController.instance.CloseNewHandView();
            StoryController.instance.PlayStory(700000050, () =>
            {
                NewHandController.instance.FinishStep(this);
            });

            return true;
        }
    }
}
