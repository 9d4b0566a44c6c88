/*
 * Guides the player into the treasure feature. A story from the main UI leads to
 * mainUIView.btnCopy, and the select-battle-type view plays a story and points at its Treasure
 * button. The treasure main view then points at its top chip button, and the list view's first
 * target is singled out once the treasure list arrives. Besides the view notifications, the step
 * subscribes to TreasureController.gotTreasureListHandler and GameController.enterBattleHandler,
 * and entering a battle finishes it. Registration happens in Start and removal in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zenlavio.Map.View;
using Zenlavio.MainUI;
using Zenlavio.Treasure.Controller;
using Zenlavio.Treasure.View;
using Zenlavio.Story.Controller;
using Zenlavio.Game;
using Zenlavio.UI;
using Zenlavio.Util;

namespace Zenlavio.NewHand.Controller
{
    public class StepTreasure : StepBaseParallel
    {
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            PreOpenChildMainUIView();
            StoryController.instance.PlayStory(700000041, () => {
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
            Observers.Facade.Instance.RegisterObserver(TreasureMainUiView.PrefabPath, OpenTreasureView);
            Observers.Facade.Instance.RegisterObserver(TreasureListView.PrefabPath, OpenTreasureListView);
            TreasureController.instance.gotTreasureListHandler += GotTreasureList;
            GameController.instance.enterBattleHandler += EnterBattleHandler;
        }

        private void UnRegisterStep()
        {
            if (Observers.Facade.Instance != null) {
                RemoveObserverSelectBattleTypeView();
                Observers.Facade.Instance.RemoveObserver(TreasureMainUiView.PrefabPath, OpenTreasureView);
                Observers.Facade.Instance.RemoveObserver(TreasureListView.PrefabPath, OpenTreasureListView);
            }
            // The event subscriptions are removed outside the facade check, so they are dropped
            // even when the facade instance is null.
            TreasureController.instance.gotTreasureListHandler -= GotTreasureList;
            GameController.instance.enterBattleHandler -= EnterBattleHandler;
        }

        protected override bool OpenSelectBattleTypeView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open") {
                StartCoroutine(OpenSelectBattleTypeViewCoroutine());
            }
            return true;
        }

        /// <summary>
        /// The guide view is closed inside the coroutine, before the wait. A story then plays
        /// before the Treasure button is singled out, with (0, -150) as the Vector2 argument.
        /// </summary>
        private IEnumerator OpenSelectBattleTypeViewCoroutine()
        {
            NewHandController.instance.CloseNewHandView();
            yield return new UnityEngine.WaitForEndOfFrame();

            StoryController.instance.PlayStory(700000042, () => {
                NewHandController.instance.OpenNewHandView();
                SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<SelectBattleTypeView>(SelectBattleTypeView.PREFAB_PATH);
                NewHandController.instance.ExceptGameObject(selectBattleTypeView.GetButtonByFunc(FunctionType.Treasure).gameObject, new UnityEngine.Vector2(0, -150));
            });
        }

        private bool OpenTreasureView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open") {
                StartCoroutine(OpenTreasureViewCoroutine());
            }
            return true;
        }

        /// <summary>
        /// Opens the guide view before waiting for the end of the frame, then singles out
        /// TutorialTopChipBtn on the view's m_treasureDebris.
        /// </summary>
        private IEnumerator OpenTreasureViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new UnityEngine.WaitForEndOfFrame();
            TreasureMainUiView view = UIMgr.instance.Get<TreasureMainUiView>(TreasureMainUiView.PrefabPath);
            NewHandController.instance.ExceptGameObject(view.m_treasureDebris.TutorialTopChipBtn.gameObject);
        }

        /// <summary>
        /// Only reopens the guide view; the highlight waits for GotTreasureList.
        /// </summary>
        private bool OpenTreasureListView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open") {
                NewHandController.instance.OpenNewHandView();
            }
            return true;
        }

        /// <summary>
        /// Runs on TreasureController's list event and takes TreasureListView.TutorialFirstTarget
        /// as the row to point at, with (300, -50) as the Vector2 argument.
        /// </summary>
        private void GotTreasureList()
        {
            TreasureListView treasureListView = UIMgr.instance.Get<TreasureListView>(TreasureListView.PrefabPath);
            TreasurePlayerTempletView treasurePlayerTempletView = treasureListView.TutorialFirstTarget;
            UnityEngine.GameObject goClone = NewHandController.instance.ExceptGameObject(treasurePlayerTempletView.gameObject, new UnityEngine.Vector2(300, -50));
            // On the returned object, m_btnFiveWarBtn is hidden and charId is set from the
            // original row, so both rows refer to the same character.
            TreasurePlayerTempletView treasurePlayerTempletViewClone = goClone.GetComponent<TreasurePlayerTempletView>();
            treasurePlayerTempletViewClone.m_btnFiveWarBtn.gameObject.SetActive(false);
            treasurePlayerTempletViewClone.charId = treasurePlayerTempletView.charId;
        }

        /// <summary>
        /// Any battle entry while the step is registered finishes it, not only one started from the
        /// treasure list.
        /// </summary>
        private void EnterBattleHandler()
        {
            NewHandController.instance.FinishStep(this);
        }
    }
}
