/*
 * Walks the player through opening an item from the bag and claiming its reward, then finishes
 * when the bag closes. If hero 33 already exists, Start syncs and finishes at once. Otherwise,
 * once the main UI is open, a story plays. The bag button is then exposed, with SpeicificItemID
 * set to the target item. Bag and award open/close notifications move the highlight from the bag's
 * multi-select control to the award popup (auto-closed after 2 seconds) and then to the bag's
 * close button. OnDestroy resets the item id and removes the observers.
 */
using Zenlavio.Hero.Model;
using Zenlavio.Item.View;
using Zenlavio.MainUI;
using Zenlavio.Story.Controller;
using Zenlavio.UI;
using Observers;
using Observers.Interfaces;
using System.Collections;
using UnityEngine;

namespace Zenlavio.NewHand.Controller
{
    public class Step01000 : StepBase
    {
        /// <summary>
        /// Assigned to SpeicificItemID when the bag button is exposed; OnDestroy sets it back to 0.
        /// </summary>
        private uint TARGET_ITEM_ID = 123009000u;

        private void Start()
        {
            // If hero 33 is present, this step's goal is already met, so it syncs and finishes.
            HeroInfo hero = HeroProxy.instance.GetHero(33ul);
            if (hero != null)
            {
                NewHandController.instance.SyncServerStep(base.stepIndex);
                NewHandController.instance.FinshStep(this);
            }
            else
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                if (mainUIView != null)
                {
                    OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
                }
                else
                {
                    Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
                }
                Facade.Instance.RegisterObserver(ItemBagView.m_strPrefabPath, OpenedItemBagView);
                Facade.Instance.RegisterObserver("ui/get_award/get_award_view", OpenedGetAwardView);
            }
        }

        private void OnDestroy()
        {
            // The reset runs on every destroy, including the early-finish path where the id was
            // never set.
            NewHandController.instance.SpeicificItemID = 0u;
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
                Facade.Instance.RemoveObserver(ItemBagView.m_strPrefabPath, OpenedItemBagView);
                Facade.Instance.RemoveObserver("ui/get_award/get_award_view", OpenedGetAwardView);
            }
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
            // PlayStroy1End runs as the story's completion callback and does the actual
            // highlighting.
            StoryController.instance.PlayStory(700000043u, PlayStroy1End);
        }

        private void PlayStroy1End()
        {
            NewHandController.instance.SyncLeavePoint(900600100u);
            MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            NewHandController.instance.OpenNewHandView();
            // The item id is set before the bag button is exposed, so it is already in place when
            // the bag opens.
            NewHandController.instance.SpeicificItemID = TARGET_ITEM_ID;
            NewHandController.instance.ExceptGameObject(mainUIView.btnBag.gameObject);
        }

        private bool OpenedItemBagView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900600200u);
                StartCoroutine("OpenedItemBagViewCoroutine");
            }
            else if (note.Type == "close")
            {
                // The bag closing ends the step. It is reached after the award popup closes and
                // the bag's close button is exposed.
                NewHandController.instance.SyncLeavePoint(900600600u);
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.GuiderTalk(0u);
                NewHandController.instance.FinshStep(this);
            }
            return true;
        }

        private IEnumerator OpenedItemBagViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();
            ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
            // Exposes the bag's multi-select control after a frame wait.
            NewHandController.instance.ExceptGameObject(itemBagView.m_multiNormalSelect.gameObject);
        }

        private bool OpenedGetAwardView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint(900600400u);
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ShowMask(false);
                // Invoke works by method name. Cancelling first leaves only one pending close, due
                // 2 seconds after the latest open.
                CancelInvoke("GetHeroViewAutoClose");
                Invoke("GetHeroViewAutoClose", 2f);
            }
            else if (note.Type == "close")
            {
                NewHandController.instance.SyncLeavePoint(900600500u);
                // When the award closes, the mask comes back and the bag's tutorial close button
                // is exposed, which leads to the bag close branch.
                NewHandController.instance.ShowMask(true);
                ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
                NewHandController.instance.ExceptGameObject(itemBagView.tutorialCloseBtn);
            }
            return true;
        }

        private void GetHeroViewAutoClose()
        {
            // Closes by GetHeroView's prefab path, not by the award view's path.
            UIMgr.instance.Close(GetHeroView.m_strPrefabPath);
        }
    }
}
