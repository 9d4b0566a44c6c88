/*
 * Guides the player to one tab of the recharge shop. A story from the main UI leads to the charge
 * button, and opening the shop singles out toggle 2. A toggle-change notification whose body is 2
 * clears the guide and finishes the step after a second story. The highlighted tab has its
 * UIToggle replaced by a UIButton whose click switches the shop's real toggle 2 on.
 */
using Zenlavio.MainUI;
using Zenlavio.Story.Controller;
using Zenlavio.RechargeShop.View;
using Zenlavio.UI;
using Zenlavio.Util;

namespace Zenlavio.NewHand.Controller
{
    public class StepRechargeGift : StepBaseParallel
    {
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            PreOpenChildMainUIView();
            StoryController.instance.PlayStory(700000016, () => {
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnCharge.gameObject);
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
            Observers.Facade.Instance.RegisterObserver(RechargeShopView.PrefabPath, OpenRechargeShopView);
            Observers.Facade.Instance.RegisterObserver("NEW_HAND_RECHARGE_SHOP_VIEW_CHANGE_TOGGLE", RechargeShopViewChangeToggle);
        }
        
        private void UnRegisterStep()
        {
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(RechargeShopView.PrefabPath, OpenRechargeShopView);
                Observers.Facade.Instance.RemoveObserver("NEW_HAND_RECHARGE_SHOP_VIEW_CHANGE_TOGGLE", RechargeShopViewChangeToggle);
            }
        }
        
        private bool RechargeShopViewChangeToggle(Observers.Interfaces.INotification note)
        {
            // The body is unboxed as an int tab index; only index 2, the same index the coroutine
            // highlights, ends the step, and other tabs return false.
            if (((int)note.Body) != 2) {
                return false;
            }
            
            NewHandController.instance.OpenNewHandView();
            // The highlight and mask are cleared before the story plays, and FinishStep runs only
            // in the story's callback.
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.ShowMask(false);

            StoryController.instance.PlayStory(700000017, () =>
            {
                NewHandController.instance.FinishStep(this);
            });
            return true;
        }

        private bool OpenRechargeShopView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open") {
                NewHandController.instance.OpenNewHandView();
                StartCoroutine(OpenRechargeShopViewCoroutine());
            } else if (note.Type == "close") {
            }

            return true;
        }

        private System.Collections.IEnumerator OpenRechargeShopViewCoroutine()
        {
            // Waits for the end of the frame and then 0.5 seconds of scaled game time before
            // reading the shop's toggle list.
            yield return new UnityEngine.WaitForEndOfFrame();
            yield return new UnityEngine.WaitForSeconds(0.5f);

            RechargeShopView rechargeShopView = UIMgr.instance.Get<RechargeShopView>(RechargeShopView.PrefabPath);

            UnityEngine.GameObject go = rechargeShopView.m_toggleList[2].gameObject;
            // The returned object loses its UIToggle, which Object.Destroy removes later in the
            // frame rather than at once, and gains a UIButton whose click runs
            // RechargeShopViewTagsClickHandler.
            UnityEngine.GameObject goClone = NewHandController.instance.ExceptGameObject(go);
            UIToggle uiToggle = goClone.GetComponent<UIToggle>();
            UnityEngine.Object.Destroy(uiToggle);
            UIButton uiButton = goClone.AddComponent<UIButton>();
            uiButton.onClick.Add(new EventDelegate(RechargeShopViewTagsClickHandler));
        }

        /// <summary>
        /// Switches the shop's real toggle at index 2 on; this is the same index the step
        /// highlights and the one RechargeShopViewChangeToggle waits for.
        /// </summary>
        private void RechargeShopViewTagsClickHandler()
        {
            RechargeShopView rechargeShopView = UIMgr.instance.Get<RechargeShopView>(RechargeShopView.PrefabPath);
            rechargeShopView.m_toggleList[2].value = true;
        }
    }    
}
