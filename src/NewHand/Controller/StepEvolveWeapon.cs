/*
 * Runs a tutorial step that guides the player to evolve a weapon. After a story on the main UI it
 * highlights the hero button, selects a created hero in the hero bar and points at its first equip
 * slot. It then points at the evolve tab and the evolve control. Progress comes from view open and
 * close notifications and from the notification keyed by 100681.ToString(). Each handler opens the
 * guide overlay before highlighting. The step finishes when that keyed notification arrives, or
 * early when a visible material row fails its check.
 */
using UnityEngine;
using System.Collections;

using System;

using System.Collections.Generic;
using Zenlavio;
using Zenlavio.UI;
using Zenlavio.Recycle.View;
using Zenlavio.Hero.View;
using Zenlavio.EquipNew.View;
using Observers;
using Observers.Interfaces;
using Zenlavio.Game.Model;
using Zenlavio.Friend.View;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.EquipNew.Model;
using Zenlavio.Equip.View;
using Zenlavio.Story.Controller;

namespace Zenlavio.NewHand.Controller
{
    public class StepEvolveWeapon : StepBaseParallel
    {
        //==========================================================//
        // GamePlay

        protected override void OpenedMainUIView(Zenlavio.MainUI.MainUIView mainUIView)
        {
            this.PreOpenChildMainUIView();

            // PlayStory1Complate receives no view argument, so it fetches MainUIView again through
            // UIMgr before highlighting btnHero.
            StoryController.instance.PlayStory(700000052, this.PlayStory1Complate);
        }

        private void PlayStory1Complate()
        {
            Zenlavio.MainUI.MainUIView mainUIView = UIMgr.instance.Get<Zenlavio.MainUI.MainUIView>(Zenlavio.MainUI.MainUIView.PrefabPath);

            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ExceptGameObject(mainUIView.btnHero.gameObject);
        }

        //================================================================================//
        // unity monobehaviour

        protected override void Start()
        {
            base.Start();
            Facade.Instance.RegisterObserver(HeroView.PrefabPath, OpenedHeroView);
            Facade.Instance.RegisterObserver(EquipNewView.PrefabPath, OpenedEquipNewStrengthenRefineView);
            // Start and OnDestroy pass the same keys and method groups. Keep the two lists matched
            // when adding observers.
            Facade.Instance.RegisterObserver(100681.ToString(), LOBBY2CLIENT_EVOLVEEQUIP_RET_Handler);
            this.RegisterObserverEquipNewStrengthenRefineViewChangeToggle();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Facade.Instance.RemoveObserver(HeroView.PrefabPath, OpenedHeroView);
            Facade.Instance.RemoveObserver(EquipNewView.PrefabPath, OpenedEquipNewStrengthenRefineView);
            Facade.Instance.RemoveObserver(100681.ToString(), LOBBY2CLIENT_EVOLVEEQUIP_RET_Handler);
            this.RemoveObserverEquipNewStrengthenRefineViewChangeToggle();
            this.RestoreGuideToggle();
        }

        //========================================================================================//
        // process callback function

        private bool OpenedHeroView(INotification note)
        {
            if (note.Type == ObServerType.Open)
            {
                this.StartCoroutine("OpenedHeroViewCoroutine");
            }
            else if (note.Type == ObServerType.Close)
            {
                // On Close the guide moves back to the main UI: the overlay is reopened, a guider
                // line is shown at the origin and btnCopy is highlighted.
                Zenlavio.MainUI.MainUIView mainUIView = UIMgr.instance.Get<Zenlavio.MainUI.MainUIView>(Zenlavio.MainUI.MainUIView.PrefabPath);

                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.GuiderTalk(900001132, Vector3.zero);
                NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
            }
            return true;
        }

        private IEnumerator OpenedHeroViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();

            yield return new WaitForEndOfFrame();

            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            // Selects the first avatar whose hero guid equals createPlayerId[0] or
            // createPlayerId[1]. Avatars without HeroInfo are skipped, and if none match the
            // selection is left as it is. Example: index 0 empty, index 1 another hero, index 2
            // holding createPlayerId[1] gives SelectIndex(2).
            for (int i = 0, count = heroView._heroBarView.HeroAvatarViewList.Count; i < count; ++i)
            {
                HeroAvatarView hav = heroView._heroBarView.HeroAvatarViewList[i];
                if (hav.HeroInfo == null)
                {
                    continue;
                }

                if (hav.HeroInfo.guid == GameData.GetGameData().createPlayerId[0] ||
                        hav.HeroInfo.guid == GameData.GetGameData().createPlayerId[1])
                {
                    heroView._heroBarView.SelectIndex(i);
                    break;
                }
            }
            // A second frame wait separates SelectIndex from the read of heroEquipList[0].
            yield return new WaitForEndOfFrame();

            NewHandController.instance.ExceptGameObject(heroView.equip.heroEquipList[0].transform.gameObject);
        }

        private bool OpenedEquipNewStrengthenRefineView(INotification note)
        {
            if (note.Type == ObServerType.Open)
            {
                NewHandController.instance.OpenNewHandView();
                this.StartCoroutine("OpenedEquipNewStrengthenRefineViewCoroutine");
            }
            else if (note.Type == ObServerType.Close)
            {
                // On Close the borrowed tab is restored first, then the hero view's close button
                // is highlighted.
                this.RestoreGuideToggle();
                NewHandController.instance.OpenNewHandView();

                HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
                NewHandController.instance.ExceptGameObject(heroView.closeBtn.gameObject);
            }
            return true;
        }

        IEnumerator OpenedEquipNewStrengthenRefineViewCoroutine()
        {
            yield return new WaitForEndOfFrame();

            EquipNewView view = UIMgr.instance.Get<EquipNewView>(EquipNewView.PrefabPath);
            EquipNewStrengthenRefineView equipNewStrengthenRefineView = view.equipControlView;
            // The toggle is not cloned here, despite the name: the real tab at index 2 is
            // modified. Group 0 removes it from its radio group, and the added handler forces it
            // on; RestoreGuideToggle undoes both when the view closes or the step ends.
            GameObject goClone = equipNewStrengthenRefineView.toggleList[2].gameObject;
            TakeGuideToggle(goClone.GetComponent<UIToggle>(), new EventDelegate(this, "EquipNewStrengthenRefineViewChangeToggleSimulate"));

            NewHandController.instance.ExceptGameObject(goClone);
            NewHandController.instance.GuiderTalk(900001133, new Vector3(0, -100, 0));
        }

        void EquipNewStrengthenRefineViewChangeToggleSimulate()
        {
            EquipNewView equipNewView = UIMgr.instance.Get<EquipNewView>(EquipNewView.PrefabPath);
            EquipNewStrengthenRefineView equipNewStrengthenRefineView = equipNewView.equipControlView;
            equipNewStrengthenRefineView.toggleList[2].value = true;
        }

        protected override bool EquipNewStrengthenRefineViewChangeToggle(INotification note)
        {
            // Only the Evolved tab advances the guide. Every other tab returns false.
            if ((int)note.Body != (int)EquipNewStyleType.Evolved)
            {
                return false;
            }

            NewHandController.instance.OpenNewHandView();

            this.StartCoroutine("OpenEquipNewRefineCoroutine");
            return true;
        }

        IEnumerator OpenEquipNewRefineCoroutine()
        {
            NewHandController.instance.OpenNewHandView();

            yield return new WaitForEndOfFrame();

            EquipNewView view = UIMgr.instance.Get<EquipNewView>(EquipNewView.PrefabPath);
            EquipNewStrengthenRefineView equipNewStrengthenRefineView = view.equipControlView;
            // contentsList[2] is treated as the evolve panel.
            EquipNewEvolvedView equipNewEvolvedView = equipNewStrengthenRefineView.contentsList[2] as EquipNewEvolvedView;

            // With enough material the parent of lbEvolved is highlighted, and the step then waits
            // for the keyed notification. Otherwise the guide is cleared and the step finishes
            // without an evolve.
            if (ObtainedEnoughMaterial(equipNewEvolvedView.resList))
            {
                NewHandController.instance.ExceptGameObject(equipNewEvolvedView.lbEvolved.transform.parent.gameObject);
            }
            else
            {
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.FinishStep(this);
            }
        }

        /// <summary>
        /// Only active rows are checked, and CheckNeedRes is called with false. Hidden rows never
        /// block. An empty list, or one with every row hidden, returns true. Example: rows [active
        /// pass, hidden fail, active pass] give true; a single active failing row returns false at
        /// that row.
        /// </summary>
        private bool ObtainedEnoughMaterial(List<NeedResView> list)
        {
            for (int i = 0, count = list.Count; i < count; ++i)
            {
                if (list[i].gameObject.activeSelf)
                {
                    if (list[i].CheckNeedRes(false) == false)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool LOBBY2CLIENT_EVOLVEEQUIP_RET_Handler(INotification note)
        {
            // Any notification on the 100681 key finishes the step. Its contents are not
            // inspected.
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.FinishStep(this);

            return true;
        }
    }
}
