/*
 * Guides the player through the world boss views, with every stage branching on the base-class
 * flag _isFighted. While the flag is false, opening the notification view plays a story and then
 * points at its "btn_attack_now" child, the main view points at the first boss button in its grid,
 * and the detail view points at "btn_full_force_attack". Once the flag is true, opening the main
 * view plays a story whose callback finishes the step, and the other two views do nothing. The
 * three observers come from base-class register and remove helpers, called from Start and
 * OnDestroy.
 */
using System.Collections;
using Zenlavio.MainUI;
using Zenlavio.WorldBoss.Model;
using Zenlavio.Story.Controller;
using Zenlavio.Util;
using Zenlavio.WorldBoss.View;
using Zenlavio.UI;

namespace Zenlavio.NewHand.Controller
{
    class StepRebelArmy : StepBaseParallel
    {
        /// <summary>
        /// No story or highlight starts here; guidance begins with the world boss view
        /// notifications.
        /// </summary>
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            PreOpenChildMainUIView();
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
            RegisterObserverWorldBossNotificationView();
            RegisterObserverWorldBossMainView();
            RegisterObserverWorldBossDetailView();
        }

        private void UnRegisterStep()
        {
            if (Observers.Facade.Instance != null) {
                RemoveObserverWorldBossNotificationView();
                RemoveObserverWorldBossMainView();
                RemoveObserverWorldBossDetailView();
            }
        }

        protected override bool OpenWorldBossNotificationView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                StartCoroutine(OpenWorldBossNotificationViewCoroutine());
            }

            return true;
        }
        
        private IEnumerator OpenWorldBossNotificationViewCoroutine()
        {
            yield return new UnityEngine.WaitForEndOfFrame();

            // notificationView is looked up before the story starts and is captured by the
            // callback, which finds the attack button under it by its exact name.
            if (!_isFighted)
            {
                WorldBossNotificationView notificationView = UIMgr.instance.Get<WorldBossNotificationView>(WorldBossNotificationView.PREFAB_PATH);
                StoryController.instance.PlayStory(700000031, () =>
                {
                    NewHandController.instance.OpenNewHandView();
                    UnityEngine.Transform findGO = TransformUtil.FindChildAccurately(notificationView.transform, "btn_attack_now");
                    NewHandController.instance.ExceptGameObject(findGO.gameObject);
                });
            }
        }

        protected override bool OpenWorldBossMainView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                StartCoroutine(OpenWorldBossMainViewCoroutine());
            }

            return true;
        }
        
        private IEnumerator OpenWorldBossMainViewCoroutine()
        {
            // The guide view is opened before the wait, and the grid's children are read only
            // after the end of the frame.
            if (!_isFighted)
            {
                NewHandController.instance.OpenNewHandView();

                yield return new UnityEngine.WaitForEndOfFrame();
                
                WorldBossMainView worldBossMainView = UIMgr.instance.Get<WorldBossMainView>(WorldBossMainView.PREFAB_PATH);
                // Only the grid's first child is used. The returned object gets the raw button's
                // _WorldBossInfo through SetInfo, and the raw button is then deactivated.
                WorldBossButtonView wbbvRaw = worldBossMainView.grid.GetChild(0).GetComponent<WorldBossButtonView>();
                UnityEngine.GameObject goClone = NewHandController.instance.ExceptGameObject(wbbvRaw.gameObject, new UnityEngine.Vector2(0, 135));
                WorldBossButtonView wbbvClone = goClone.GetComponent<WorldBossButtonView>();
                wbbvClone.SetInfo(wbbvRaw._WorldBossInfo);
                wbbvRaw.gameObject.SetActive(false);
            }
            else
            {
                // When _isFighted is true, the coroutine still waits for the end of the frame,
                // then finishes the step in the story callback.
                yield return new UnityEngine.WaitForEndOfFrame();
                StoryController.instance.PlayStory(700000033, () =>
                {
                    NewHandController.instance.FinishStep(this);
                });
            }
        }

        protected override bool OpenWorldBossDetailView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                StartCoroutine(OpenWorldBossDetailViewCoroutine());
            }
            return true;
        }

        private IEnumerator OpenWorldBossDetailViewCoroutine()
        {
            // When _isFighted is true, nothing happens here and the coroutine ends without
            // yielding.
            if (!_isFighted)
            {
                NewHandController.instance.OpenNewHandView();

                yield return new UnityEngine.WaitForEndOfFrame();

                WorldBossDetailView detailView = UIMgr.instance.Get<WorldBossDetailView>(WorldBossDetailView.PREFAB_PATH);
                UnityEngine.GameObject attackBtn = TransformUtil.FindChildAccurately(detailView.transform, "btn_full_force_attack").gameObject;
                NewHandController.instance.ExceptGameObject(attackBtn);
            }
        }
    }
}
