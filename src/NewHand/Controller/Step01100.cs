/*
 * Walks the player through placing hero 33 into the maze formation, finishing when a formation
 * change includes that id. Start finishes at once if the formation already has it. Otherwise, once
 * the main UI is open, a story plays and the embattle button is exposed. Opening the arrange-hero
 * view, or each NEW_HAND_ARRANGE_ONE_HERO notification, runs one coroutine. It exposes the first
 * selectable hero button, or the close button when none is found. OnDestroy removes the observers
 * and the formation event handler.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.MainUI;
using Zenlavio.Story.Controller;
using Zenlavio.UI;
using Observers;
using Observers.Interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.NewHand.Controller
{
    public class Step01100 : StepBase
    {
        private void Start()
        {
            // This is the same test ChangeFormationHandler applies later: if 33 is already in the
            // maze formation, the step syncs and ends.
            List<uint> formation = GameProxy.instance.GetFormation(ESortieHeroType.maze);
            if (formation.Contains(33u))
            {
                NewHandController.instance.SyncServerStep(base.stepIndex);
                NewHandController.instance.FinshStep(this);
            }
            else
            {
                // An already-open main UI is handled at once with a built "open" notification;
                // otherwise the handler waits for the real one.
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                if (mainUIView != null)
                {
                    OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
                }
                else
                {
                    Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
                }
                Facade.Instance.RegisterObserver("ui/map/arrange_hero_main_view", OpenedArrangeHeroMainView);
                Facade.Instance.RegisterObserver("NEW_HAND_ARRANGE_ONE_HERO", ArrangeOneHeroHandler);
                // This formation event, not any view notification, is what finishes the step.
                MapProxy.instance.Event_ChangeFormationHandler += ChangeFormationHandler;
            }
        }

        private void OnDestroy()
        {
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
                Facade.Instance.RemoveObserver("ui/map/arrange_hero_main_view", OpenedArrangeHeroMainView);
                Facade.Instance.RemoveObserver("NEW_HAND_ARRANGE_ONE_HERO", ArrangeOneHeroHandler);
            }
            MapProxy.instance.Event_ChangeFormationHandler -= ChangeFormationHandler;
        }

        private bool OpenedMainUIView(INotification note)
        {
            if (note.Type == "open")
            {
                PlayStroy1Start();
            }
            return true;
        }

        private void PlayStroy1Start()
        {
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ShowMask(false);
            StoryController.instance.PlayStory(700000044u, PlayStroy1End);
        }

        private void PlayStroy1End()
        {
            MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            NewHandController.instance.OpenNewHandView();
            // Runs after story 700000044u ends and exposes the embattle button.
            NewHandController.instance.ExceptGameObject(mainUIView.btnEmbattle.gameObject);
        }

        private bool OpenedArrangeHeroMainView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900600700u);
                StartCoroutine("OpenedArrangeHeroMainViewCoroutine");
            }
            else if (note.Type == "close")
            {
                // Closing the view only syncs and reopens the new-hand view; the step stays active
                // unless the formation contains 33.
                NewHandController.instance.SyncLeavePoint(900600900u);
                NewHandController.instance.OpenNewHandView();
            }
            return true;
        }

        private IEnumerator OpenedArrangeHeroMainViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();
            ArrangeHeroMainView arrangeHeroMainView = UIMgr.instance.Get<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
            // GetComponentInChildren returns the first matching active component, so the first
            // hero button in hierarchy order is picked.
            ArrangeHeroView arrangeHeroView = arrangeHeroMainView.GetComponentInChildren<ArrangeHeroView>();
            SelectHeroBtnView selectHeroBtnView = arrangeHeroView.m_gdSelectHero.GetComponentInChildren<SelectHeroBtnView>();
            // When a hero button exists, the object returned by ExceptGameObject has the
            // original's cached combo and fate increments copied onto it. When none exists, the
            // close button is exposed instead.
            if (selectHeroBtnView != null)
            {
                SelectHeroBtnView component = NewHandController.instance.ExceptGameObject(selectHeroBtnView.gameObject).GetComponent<SelectHeroBtnView>();
                component.CloneSetValue(selectHeroBtnView.CachedComboSkillIncrement, selectHeroBtnView.CachedFateIncrement);
            }
            else
            {
                NewHandController.instance.ExceptGameObject(arrangeHeroMainView.btnClose);
            }
        }

        private bool ArrangeOneHeroHandler(INotification note)
        {
            NewHandController.instance.SyncLeavePoint(900600800u);
            // Reruns the same coroutine by string name, so after each hero is placed the next
            // button, or the close button, is exposed.
            StartCoroutine("OpenedArrangeHeroMainViewCoroutine");
            return true;
        }

        private void ChangeFormationHandler(List<uint> formation)
        {
            // Every formation change is checked, and the step ends on the first one that contains
            // 33.
            if (formation.Contains(33u))
            {
                NewHandController.instance.SyncServerStep(base.stepIndex);
                NewHandController.instance.FinshStep(this);
            }
        }
    }
}
