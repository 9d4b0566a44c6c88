/*
 * Runs a tutorial step for the guild feature, driven by observer notifications. When the main UI
 * opens and the player already has guild info, the step finishes at once. Otherwise a story plays,
 * and its callback opens the tutorial overlay with the army group button highlighted. Opening the
 * guild list view clears that highlight. A refreshed-guild-list notification then closes the
 * overlay and plays a second story, whose callback finishes the step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.MainUI;
using Zenlavio.Story.Controller;
using Zenlavio.Guild.Model;

namespace Zenlavio.NewHand.Controller
{
    public class StepGuild: StepBaseParallel
    {
        public StepGuild()
        {
        }
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {

            // Non-null guild info means FinishStep runs and returns before PreOpenChildMainUIView
            // or the story, so nothing is shown.
            if (GuildProxy.instance.MyGuildInfo != null)
            {
                NewHandController.instance.FinishStep(this);
                return;
            }

            PreOpenChildMainUIView();
            StoryController.instance.PlayStory(700000039, delegate()
            {
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnArmyGroup.gameObject);
            });
        }

        protected override void Start()
        {
            base.Start();
            // Observers are added only after base setup; OnDestroy removes the same two name and
            // handler pairs after base teardown.
            RegisterStep();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnRegisterStep();
        }

        private void RegisterStep()
        {
            Observers.Facade.Instance.RegisterObserver("ui/guild/guild_list_view", OpenGuildListView);
            Observers.Facade.Instance.RegisterObserver("NEW_HAND_REFRESHED_GUILD_LIST", OpenedGuildListView);
        }

        private void UnRegisterStep()
        {
            // Removal is skipped when the facade instance is null, so teardown does not
            // dereference a missing facade.
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver("ui/guild/guild_list_view", OpenGuildListView);
                Observers.Facade.Instance.RemoveObserver("NEW_HAND_REFRESHED_GUILD_LIST", OpenedGuildListView);
            }
        }

        private bool OpenGuildListView(Observers.Interfaces.INotification note)
        {
            // Only the "open" type clears the highlight; other notification types on this path
            // change nothing.
            if (note.Type == "open")
            {
                NewHandController.instance.ClearExceptGameObject();
            }
            return true;
        }

        private bool OpenedGuildListView(Observers.Interfaces.INotification note)
        {
            NewHandController.instance.CloseNewHandView();

            StartCoroutine(OpenGuildListViewCoroutine());
            return true;
        }

        private IEnumerator OpenGuildListViewCoroutine()
        {
            // The second story waits for the end of the frame in which the overlay was closed, so
            // it starts after this notification has been handled.
            yield return new WaitForEndOfFrame();
            StoryController.instance.PlayStory(700000040, delegate()
            {
                NewHandController.instance.FinishStep(this);
            });
        }
    }
}
