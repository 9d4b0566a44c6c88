/*
 * Runs a tutorial step that leads the player from the main UI, through the hero screen, to the
 * refine tab of the equipment view and back out. Each stage reacts to a view notification in the
 * same way: it opens the guide overlay, waits a frame, and hands the one control to press to
 * NewHandController.ExceptGameObject. Start registers the observers and OnDestroy removes them.
 * The step finishes early if CheckEquipSoltIsHaveByPart finds nothing in the weapon slot.
 * Otherwise it finishes after the equipment view closes and a follow-up story completes.
 */
using UnityEngine;
using System.Collections;

using System;

using System.Collections.Generic;
using Zenlavio;
using Zenlavio.UI;
using Zenlavio.Hero.View;
using Zenlavio.EquipNew.View;
using Observers;
using Observers.Interfaces;
using Zenlavio.Util;
using Zenlavio.EquipNew;
using Zenlavio.Game;
using Zenlavio.EquipNew.Model;
using Zenlavio.Story.Controller;

namespace Zenlavio.NewHand.Controller
{
    public class StepEquipNewRefine : StepBaseParallel
    {
        //==========================================================//
        // GamePlay

        protected override void OpenedMainUIView(Zenlavio.MainUI.MainUIView mainUIView)
        {
            this.PreOpenChildMainUIView();

            // The overlay and the hero-button highlight are set only in the story's completion
            // callback, so they appear after the story ends.
            StoryController.instance.PlayStory(700000025, () =>
            {
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnHero.gameObject);
            });
        }

        //================================================================================//
        // unity monobehaviour

        protected override void Start()
        {
            base.Start();
            // UnRegisterStep removes the same four observers with the same delegates. When a
            // handler is added here, add its removal there too.
            this.RegisterStep();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            this.UnRegisterStep();
        }  

        //================================================================================//
        // register

        private void RegisterStep()
        {
            this.RegisterObserverHeroInfoView();
            Facade.Instance.RegisterObserver(EquipNewView.PrefabPath, OpenedEquipNewStrengthenRefineView);
            this.RegisterObserverEquipNewStrengthenRefineViewChangeToggle();
            this.RegisterObserverClickEquipNewRefineHandler();
        }

        private void UnRegisterStep()
        {
            // All removals go through Facade.Instance, so they are skipped together when it is
            // null.
            if (Facade.Instance != null)
            {
                this.RemoveObserverHeroInfoView();
                Facade.Instance.RemoveObserver(EquipNewView.PrefabPath, OpenedEquipNewStrengthenRefineView);
                this.RemoveObserverEquipNewStrengthenRefineViewChangeToggle();
                this.RemoveObserverClickEquipNewRefineHandler();
            }
        }

        //========================================================================================//
        // process callback function

        protected override bool OpenHeroInfoView(INotification note)
        {
            // Open raises the overlay at once and picks the highlight target a frame later. Close
            // is accepted with no action. Both cases return true.
            if (note.Type == ObServerType.Open)
            {
                NewHandController.instance.OpenNewHandView();
                this.StartCoroutine(this.OpenHeroViewCoroutine());
            }
            else if (note.Type == ObServerType.Close)
            {
            }
            return true;
        }

        IEnumerator OpenHeroViewCoroutine()
        {
            // Reads HeroView at the end of the frame rather than inside the handler for its Open
            // notification.
            yield return new WaitForEndOfFrame();

            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            // If the current hero has something in the weapon slot, the first equip slot
            // (heroEquipList[0]) is highlighted. Otherwise the highlight and mask are cleared and
            // the step is finished at once, skipping the refine stages.
            if (EquipNewUtil.CheckEquipSoltIsHaveByPart(heroView.CurrentHeroInfo, EEquipNewType.Weapon) != null)
            {
                GameObject go = heroView.equip.heroEquipList[0].transform.gameObject;
                NewHandController.instance.ExceptGameObject(go);
            }
            else
            {
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.FinishStep(this);
            }
        }

        protected override bool EquipNewStrengthenRefineViewChangeToggle(INotification note)
        {
            // note.Body is compared as an int with the tab enum. Any tab other than Refine returns
            // false and leaves the guide unchanged.
            if ((int)note.Body != (int)EquipNewStyleType.Refine)
            {
                return false;
            }

            NewHandController.instance.OpenNewHandView();

            // The coroutine is started by its name string, so renaming OpenEquipNewRefineCoroutine
            // also requires changing this string.
            this.StartCoroutine("OpenEquipNewRefineCoroutine");
            return true;
        }

        IEnumerator OpenEquipNewRefineCoroutine()
        {
            NewHandController.instance.OpenNewHandView();

            yield return new WaitForEndOfFrame();

            EquipNewView equipNewStrengthenRefineView = UIMgr.instance.Get<EquipNewView>(EquipNewView.PrefabPath);
            // contentsList[1] is treated as the refine panel. The parent of btnRefine is
            // highlighted, not the button itself.
            EquipNewRefineView equipNewRefineView = equipNewStrengthenRefineView.equipControlView.contentsList[1] as EquipNewRefineView;

            NewHandController.instance.ExceptGameObject(equipNewRefineView.btnRefine.transform.parent.gameObject);
        }

        private bool OpenedEquipNewStrengthenRefineView(INotification note)
        {
            // Close ends the step: the highlight and mask are cleared, a story plays, and
            // FinishStep runs only in that story's completion callback.
            if (note.Type == ObServerType.Open)
            {
                NewHandController.instance.OpenNewHandView();
                this.StartCoroutine(this.OpenEquipNewStrengthRefineViewCoroutine());
            }
            else if (note.Type == ObServerType.Close)
            {
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                StoryController.instance.PlayStory(700000026, () =>
                {
                    NewHandController.instance.FinishStep(this);
                });
            }
            return true;
        }

        IEnumerator OpenEquipNewStrengthRefineViewCoroutine()
        {
            yield return new WaitForEndOfFrame();

            EquipNewView equipNewStrengthenRefineView = UIMgr.instance.Get<EquipNewView>(EquipNewView.PrefabPath);
            GameObject go = equipNewStrengthenRefineView.equipControlView.toggleList[1].gameObject;

            GameObject goClone = NewHandController.instance.ExceptGameObject(go);

            // The object returned by ExceptGameObject is changed, not the real tab. Its UIToggle
            // is destroyed and a UIButton added, so a press calls
            // EquipNewStrengthenRefineViewTagsClickHandler, which sets the real toggleList[1] on.
            UIToggle uiToggle = goClone.GetComponent<UIToggle>();
            UnityEngine.Object.Destroy(uiToggle);
            
            UIButton uiButton = goClone.AddComponent<UIButton>();
            uiButton.onClick.Add(new EventDelegate(this.EquipNewStrengthenRefineViewTagsClickHandler));
        }

        private void EquipNewStrengthenRefineViewTagsClickHandler()
        {
            EquipNewView equipNewStrengthenRefineView = UIMgr.instance.Get<EquipNewView>(EquipNewView.PrefabPath);
            equipNewStrengthenRefineView.equipControlView.toggleList[1].value = true;
        }


        protected override bool ClickEquipNewRefineHandler(INotification arg)
        {
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ShowMask(false);

            this.StartCoroutine(this.EquipNewRefineCoroutine());
            return true;
        }

        private IEnumerator EquipNewRefineCoroutine()
        {
            yield return new WaitForEndOfFrame();
            // After one frame plus two seconds the mask is shown again. The child named exactly
            // "closebtn" under core is then highlighted. Closing the view reaches the Close branch
            // above and finishes the step.
            yield return new WaitForSeconds(2);

            NewHandController.instance.ShowMask(true);

            EquipNewView equipNewStrengthenRefineView = UIMgr.instance.Get<EquipNewView>(EquipNewView.PrefabPath);
            Transform t = TransformUtil.FindChildAccurately(equipNewStrengthenRefineView.core.transform, "closebtn");

            NewHandController.instance.ExceptGameObject(t.gameObject);
        }
    }
}
