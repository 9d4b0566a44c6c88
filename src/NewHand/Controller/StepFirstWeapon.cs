/*
 * Guides the first-weapon tutorial, highlighting in turn: after a story, the hero button; the
 * created hero's first equip slot; the first entry in SelectItemView; the equip slot again after
 * setEquipFitOutHandler fires; and the group around btnStrengCount10 in the streng panel. Besides
 * view notifications it subscribes to two EquipNewProxy events. setEquipStrengLevelHandler closes
 * the guide and finishes the step. Start and OnDestroy add and remove the same four observers and
 * two event handlers. The select-battle-type, select-chapter and chapter-info overrides lead to a
 * second exit: closing the chapter info view also finishes the step.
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
using Zenlavio.EquipNew;
using Zenlavio.Map.View;
using Zenlavio.Story.Controller;

namespace Zenlavio.NewHand.Controller
{
    public class StepFirstWeapon : StepBaseParallel
    {
        //================================================================================//
        // unity monobehaviour

        protected override void Start()
        {
            base.Start();

            Facade.Instance.RegisterObserver(HeroView.PrefabPath, OpenedHeroView);
            Facade.Instance.RegisterObserver(SelectItemView.PrefabPath, OpenedSelectItemView);
            Facade.Instance.RegisterObserver(EquipNewStrengthenRefineView.PrefabPath, OpenedEquipNewStrengthenRefineView);
            // Both the EquipNewStrengthenRefineView and EquipNewView paths route to one handler,
            // so Open or Close from either view drives the same branches.
            Facade.Instance.RegisterObserver(EquipNewView.PrefabPath, OpenedEquipNewStrengthenRefineView);

            // Each += here has a matching -= in OnDestroy with the same method. Without it the
            // proxy's events would keep a reference to this component after it is destroyed.
            EquipNewProxy.instance.setEquipFitOutHandler += this.SetEquipFitOutHandler;
            EquipNewProxy.instance.setEquipStrengLevelHandler += this.SetEquipStrengLevelHandler;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            Facade.Instance.RemoveObserver(HeroView.PrefabPath, OpenedHeroView);
            Facade.Instance.RemoveObserver(SelectItemView.PrefabPath, OpenedSelectItemView);
            Facade.Instance.RemoveObserver(EquipNewStrengthenRefineView.PrefabPath, OpenedEquipNewStrengthenRefineView);
            Facade.Instance.RemoveObserver(EquipNewView.PrefabPath, OpenedEquipNewStrengthenRefineView);

            EquipNewProxy.instance.setEquipFitOutHandler -= this.SetEquipFitOutHandler;
            EquipNewProxy.instance.setEquipStrengLevelHandler -= this.SetEquipStrengLevelHandler;
        }

        //==========================================================//
        // GamePlay

        protected override void OpenedMainUIView(Zenlavio.MainUI.MainUIView mainUIView)
        {
            this.PreOpenChildMainUIView();

            StoryController.instance.PlayStory(700000003, this.PlayStory1Complate);
        }

        private void PlayStory1Complate()
        {
            Zenlavio.MainUI.MainUIView mainUIView = UIMgr.instance.Get<Zenlavio.MainUI.MainUIView>(Zenlavio.MainUI.MainUIView.PrefabPath);

            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ExceptGameObject(mainUIView.btnHero.gameObject);
        }

        //========================================================================================//
        // process callback function

        private bool OpenedHeroView(INotification note)
        {
            if (note.Type == ObServerType.Open)
            {
                // Only Open is acted on. The Close branch is empty.
                this.StartCoroutine("OpenedHeroViewCoroutine");
            }
            else if (note.Type == ObServerType.Close)
            {
               
            }
                return true;
        }

        private IEnumerator OpenedHeroViewCoroutine() 
        {
            NewHandController.instance.OpenNewHandView();

            yield return new WaitForEndOfFrame();

            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            // Picks the first avatar whose hero guid matches createPlayerId[0] or [1]. Null
            // HeroInfo entries are skipped, and with no match nothing is selected.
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
            // Waits one more frame after SelectIndex before heroEquipList[0] is read.
            yield return new WaitForEndOfFrame();

            NewHandController.instance.ExceptGameObject(heroView.equip.heroEquipList[0].transform.gameObject);
            NewHandController.instance.GuiderTalk(900001112, new Vector3(-160, 200, 0));
         }

        private bool OpenedSelectItemView(INotification note)
        {
            if (note.Type == ObServerType.Open)
            {
                NewHandController.instance.OpenNewHandView();
                this.StartCoroutine("OpenedSelectItemViewCoroutine");
            }
            return true;
            }

        private IEnumerator OpenedSelectItemViewCoroutine()
        {
            yield return new WaitForEndOfFrame();

            SelectItemView selectItemView = UIMgr.instance.Get<SelectItemView>(SelectItemView.PrefabPath);

            // The first entry of templetList is always the target, whatever order the list shows.
            NewHandController.instance.ExceptGameObject(selectItemView.templetList[0].gameObject);
            NewHandController.instance.GuiderTalk(900001113, new Vector3(-200, 90, 0));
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
                // On Close the player is pointed to the hero view's close button. There is no
                // toggle to restore in this step.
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
            EquipNewStrengView snv = equipNewStrengthenRefineView.contentsList[0] as EquipNewStrengView;
            // contentsList[0] is treated as the streng panel, and the parent of btnStrengCount10
            // is highlighted.
            NewHandController.instance.ExceptGameObject(snv.btnStrengCount10.parent.gameObject);
        }

        /// <summary>
        /// Both parameters are ignored. Any fit-out event while this step lives re-highlights the
        /// first equip slot a frame later, using the same guider offset as the hero-view stage.
        /// </summary>
        private void SetEquipFitOutHandler(ulong heroID, EquipNewInfo equip)
        {
            NewHandController.instance.OpenNewHandView();
            this.StartCoroutine("SetEquipFitOutHandlerCoroutine");
        }

        private IEnumerator SetEquipFitOutHandlerCoroutine()
        {
            yield return new WaitForEndOfFrame();

            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
 
            NewHandController.instance.ExceptGameObject(heroView.equip.heroEquipList[0].transform.gameObject);
            NewHandController.instance.GuiderTalk(900001114, new Vector3(-160, 200, 0));
        }

        private void SetEquipStrengLevelHandler(ulong equipID, uint oldLevel, uint newLevel, uint count, uint critCount)
        {
            // Any streng level change finishes the step, whatever its levels, count or crit count.
            // This exit uses CloseNewHandView instead of the ClearExceptGameObject and ShowMask
            // pair.
            NewHandController.instance.CloseNewHandView();
            NewHandController.instance.FinishStep(this);
        }

        protected override bool OpenSelectBattleTypeView(INotification note)
        {
            if (note.Type == ObServerType.Open)
            {
                // In this and the select-chapter handler the overlay opens only after the frame
                // wait, inside the coroutine.
                this.StartCoroutine("OpenedSelectBattleTypeViewCoroutine");
            }
            return true;
        }

        IEnumerator OpenedSelectBattleTypeViewCoroutine()
        {
            yield return new WaitForEndOfFrame();

            NewHandController.instance.OpenNewHandView();

            // This view and the two below are fetched by literal prefab path strings.
            SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<SelectBattleTypeView>("ui/map/select_battle_type_view");

            // Highlights battleTypes[0], passing a Vector2 offset of (0, -150) to
            // ExceptGameObject.
            NewHandController.instance.ExceptGameObject(selectBattleTypeView.battleTypes[0].gameObject, new Vector2(0, -150));
        }

        protected override bool OpenedSelectChapterView(INotification note)
        {
            if (note.Type == ObServerType.Open)
            {
                this.StartCoroutine("OpenedSelectChapterViewCoroutine");
            }
            return true;
        }

        IEnumerator OpenedSelectChapterViewCoroutine()
        {
            yield return new WaitForEndOfFrame();

            NewHandController.instance.OpenNewHandView();

            SelectChapterView selectChapterView = UIMgr.instance.Get<SelectChapterView>("ui/map/select_chapter_view");

            // GetChild(1) takes the second child of m_gdChapterList, which must carry a
            // ChapterBtnView.
            Zenlavio.Map.View.ChapterBtnView cbvRaw = selectChapterView.m_gdChapterList.GetChild(1).GetComponent<Zenlavio.Map.View.ChapterBtnView>();

            NewHandController.instance.ExceptGameObject(cbvRaw.gameObject);
        }

        protected override bool OpenedChapterInfoView(INotification note)
        {
            if (note.Type == ObServerType.Open)
            {
                this.StartCoroutine("OpenedChapterInfoViewCoroutine");
            }
            else if (note.Type == ObServerType.Close)
            {
                // Closing the chapter info view clears the guide and finishes the step.
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.FinishStep(this);
            }
            return true;
        }

        IEnumerator OpenedChapterInfoViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();

            yield return new WaitForEndOfFrame();

            ChapterInfoView chapterInfoView = UIMgr.instance.Get<ChapterInfoView>("ui/map/chapter_info_view");

            // Highlights the parent of m_lbFight, not the label itself.
            NewHandController.instance.ExceptGameObject(chapterInfoView.m_lbFight.transform.parent.gameObject);
        }
    }
}
