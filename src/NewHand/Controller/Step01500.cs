/*
 * Walks the player from the main UI's hero button into the hero view, onto its second tab, to the
 * strengthen button, and finally out through the hero view's close button. Start skips the whole
 * step when the main hero is missing or already strengthened. Otherwise it drives the guide from
 * the main UI, at once if it is already open or else on its open notification, and subscribes to
 * hero view, tab change and strengthen success notifications plus the hero proxy's strengthen
 * level event. Each handler records a progress point and passes the next control to
 * ExceptGameObject. The server step is synced when strengthening succeeds, and the step finishes
 * only when the hero view closes.
 */
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Map.View;
using Zenlavio.MainUI;
using Zenlavio.Map.Model;
using Zenlavio.Platform.Sdk;
using Zenlavio.Story.Controller;
using Zenlavio.UI;
using Observers;
using System.Collections;
using UnityEngine;

namespace Zenlavio.NewHand.Controller
{
    public class Step01500 : StepBase
    {
        private void Start()
        {
            HeroInfo _mainHeroInfo = HeroProxy.instance.GetHero(GameUtil.GetMainHeroId());
            // Nothing is left to teach when there is no main hero or its StrengthenLevel is
            // already above zero (for example 1), so the step is synced and finished and Start
            // returns before any observer or event is registered.
            if (_mainHeroInfo == null || _mainHeroInfo.StrengthenLevel > 0)
            {
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.FinshStep(this);
                return;
            }
            // An already open main UI will send no further "open" notification, so the handler is
            // called directly with a built "open" notification instead of waiting for one.
            MainUIView _mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            if (_mainUIView != null)
            {
                OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
            }
            else
            {
                Observers.Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
            }

            // These subscriptions are made on both branches above, so the hero view steps work
            // whether or not the main UI was open when the step started.
            Observers.Facade.Instance.RegisterObserver(HeroView.PrefabPath, OpenedHeroView);
            Observers.Facade.Instance.RegisterObserver("NEW_HAND_HERO_VIEW_CHANGE_TOGGLE", HeroViewChangeToggle);
            Observers.Facade.Instance.RegisterObserver(StrengthenSuccessView.PrefabPath, OpenedStrengthenSuccessView);
            HeroProxy.instance.setStrengthenLevelHandler += SetStrengthenLevelHandler;
        }

        private void OnDestroy()
        {
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
                Observers.Facade.Instance.RemoveObserver(HeroView.PrefabPath, OpenedHeroView);
                Observers.Facade.Instance.RemoveObserver("NEW_HAND_HERO_VIEW_CHANGE_TOGGLE", HeroViewChangeToggle);
                Observers.Facade.Instance.RemoveObserver(StrengthenSuccessView.PrefabPath, OpenedStrengthenSuccessView);
            }

            HeroProxy.instance.setStrengthenLevelHandler -= SetStrengthenLevelHandler;
        }

        private bool OpenedMainUIView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                NewHandController.instance.OpenNewHandView();
                // Only the hero button is passed to ExceptGameObject, which makes it the next
                // control the player is led to.
                NewHandController.instance.ExceptGameObject(mainUIView.btnHero.gameObject);
                NewHandController.instance.GuiderTalk(900001117, new Vector3(-20f, -50f, 0f));
            }
            return true;
        }

        private bool OpenedHeroView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(901000100);
                StartCoroutine("OpenedHeroViewCoroutine");
            }
            else if (note.Type == "close")
            {
                NewHandController.instance.SyncLeavePoint(901000500);
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.GuiderTalk(0);
                NewHandController.instance.FinshStep(this);
            }
            return true;
        }

        private IEnumerator OpenedHeroViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            // The hero view has only just opened, so its toggle list is read one frame later
            // rather than in the notification itself.
            yield return new WaitForEndOfFrame();

            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            // ExceptGameObject returns a separate object, the clone, so clicks on it do not reach
            // the real tab by themselves.
            GameObject goClone = NewHandController.instance.ExceptGameObject(heroView.toggleList[1].gameObject);
            // The clone's change event calls HeroViewChangeHeroChain, which sets the real second
            // toggle so that the hero view actually switches tab.
            goClone.GetComponent<UIToggle>().onChange.Add(new EventDelegate(this, "HeroViewChangeHeroChain"));
            // In NGUI a toggle group of 0 means no group, so the clone cannot switch off the real
            // toggles that share its original group.
            goClone.GetComponent<UIToggle>().group = 0;
        }

        private void HeroViewChangeHeroChain()
        {
            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            heroView.toggleList[1].value = true;
        }

        private bool HeroViewChangeToggle(Observers.Interfaces.INotification note)
        {
            // The body must be a boxed int tab index or the cast throws; only tab 1 moves the
            // guide on, and any other tab returns false.
            if ((int)note.Body != 1)
            {
                return false;
            }
            NewHandController.instance.SyncLeavePoint(901000200);
            NewHandController.instance.OpenNewHandView();

            StartCoroutine("HeroViewChangeToggleCoroutine");
            return true;
        }

        private IEnumerator HeroViewChangeToggleCoroutine()
        {
            yield return new WaitForEndOfFrame();

            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            // contentList[1] is the panel that belongs to toggle 1, the tab selected in the
            // earlier step.
            HeroViewStrengthen hvs = heroView.contentList[1].GetComponent<HeroViewStrengthen>();
            NewHandController.instance.ExceptGameObject(hvs.btnLabel.transform.parent.gameObject);
        }

        private void SetStrengthenLevelHandler(ulong guid, ushort oldStrengthenLevel, ushort newStrengthenLevel, HeroInfo oldHeroInfo)
        {
            // The event fires for any hero, so the guid is narrowed to uint and changes to other
            // heroes are ignored.
            if (!GameUtil.IsMainHeroId((uint)guid))
            {
                return;
            }

            // A new level above zero ends the guidance and syncs the server step, but FinshStep
            // waits for the hero view's close notification. The order is: strengthen success view
            // opens, then closes, the close button is highlighted, and closing the hero view
            // finishes the step.
            if (newStrengthenLevel > 0)
            {
                NewHandController.instance.SyncLeavePoint(901000300);
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.GuiderTalk(0);
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.SyncServerStep(stepIndex);
            }
        }

        private bool OpenedStrengthenSuccessView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(901000400);
            }
            else if (note.Type == "close")
            {
                NewHandController.instance.OpenNewHandView();
                HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
                // Once the success view closes, the hero view's close button is the next control,
                // and pressing it raises the "close" notification that finishes the step.
                NewHandController.instance.ExceptGameObject(heroView.closeBtn.gameObject);
            }
            return true;
        }
    }
}
