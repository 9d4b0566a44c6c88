/*
 * Guides the player through combining a hero from one specific item. After a story plays from the
 * main UI, the guide points in turn at the bag button, the bag's soul tab, the item whose config
 * id equals SOUL_ID, the item window's combine button, the combine confirm button, and then the
 * award or hero result views. Each stage is driven by a notification handler registered in Start
 * and removed in OnDestroy, and each handler has NewHandController show the guide view and single
 * out the next control through ExceptGameObject. NewHandController.SpeicificItemID carries SOUL_ID
 * from the story callback until the soul tab is reached, where it is reset to 0. Closing the bag,
 * closing the award view or finding no matching item ends the step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.MainUI;
using Zenlavio.Story.Controller;
using Zenlavio.Item.View;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.GetAward.View;

namespace Zenlavio.NewHand.Controller
{
    public class StepNewCombineHero : StepBaseParallel
    {
        /// <summary>
        /// Index into ItemBagView.m_listToggle of the tab the guide points at;
        /// ItemBagViewChangeToggle only acts when a notification's body equals this index.
        /// </summary>
        private const byte SOUL_TAB_INDEX = 1;
        /// <summary>
        /// Item config id that is compared with ItemBtnView.m_uiItemCfgId in the bag grid and with
        /// the body of the hero-soul click notification.
        /// </summary>
        private const uint SOUL_ID = 130002300;
        /// <summary>
        /// Starts at 0 and is raised by one each time OpenGetAwardView receives an open
        /// notification.
        /// </summary>
        private byte _getAwardSequence = 0;

        /// <summary>
        /// Prepares the child main UI view and plays the story first; SOUL_ID is handed to the
        /// controller and the bag button singled out only in the callback passed to PlayStory.
        /// </summary>
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            PreOpenChildMainUIView();
            StoryController.instance.PlayStory(700000053, () =>
            {
                NewHandController.instance.SpeicificItemID = SOUL_ID;
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnBag.gameObject);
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
        
        /// <summary>
        /// Each key registered here, including the two string keys, must be removed in
        /// UnRegisterStep with the same key and the same handler.
        /// </summary>
        private void RegisterStep()
        {
            Observers.Facade.Instance.RegisterObserver(ItemBagView.m_strPrefabPath, OpenItemBagView);
            Observers.Facade.Instance.RegisterObserver("NEW_HAND_ITEM_BAG_VIEW_CHANGE_TOGGLE", ItemBagViewChangeToggle);
            Observers.Facade.Instance.RegisterObserver("NEW_HAND_ITEM_HERO_SOUL_CLICK", HeroSoulClickHandler);
            Observers.Facade.Instance.RegisterObserver(CombineChipView.m_strPrefabPath, OpenCombineChipView);
            Observers.Facade.Instance.RegisterObserver(GetHeroView.m_strPrefabPath, OpenGetHeroView);
            Observers.Facade.Instance.RegisterObserver(GetAwardView.PrefabPath, OpenGetAwardView);
        }

        private void UnRegisterStep()
        {
            // With no facade instance there is nothing to remove the observers from, so removal is
            // skipped.
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(ItemBagView.m_strPrefabPath, OpenItemBagView);
                Observers.Facade.Instance.RemoveObserver("NEW_HAND_ITEM_BAG_VIEW_CHANGE_TOGGLE", ItemBagViewChangeToggle);
                Observers.Facade.Instance.RemoveObserver("NEW_HAND_ITEM_HERO_SOUL_CLICK", HeroSoulClickHandler);
                Observers.Facade.Instance.RemoveObserver(CombineChipView.m_strPrefabPath, OpenCombineChipView);
                Observers.Facade.Instance.RemoveObserver(GetHeroView.m_strPrefabPath, OpenGetHeroView);
                Observers.Facade.Instance.RemoveObserver(GetAwardView.PrefabPath, OpenGetAwardView);
            }
        }

        /// <summary>
        /// Shows the guide view for either notification type; an open defers the soul-tab highlight
        /// to a coroutine, while a close ends the step with the same three calls EndNewHand makes.
        /// </summary>
        private bool OpenItemBagView(Observers.Interfaces.INotification note)
        {
            NewHandController.instance.OpenNewHandView();
            if (note.Type == "open") {
                StartCoroutine(OpenItemBagViewCoroutine());
            } else if (note.Type == "close") {
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.FinishStep(this);
            }
            return true;
        }

        private IEnumerator OpenItemBagViewCoroutine()
        {
            // Waits until the end of the frame in which the bag opened before reading its toggle
            // list.
            yield return new WaitForEndOfFrame();
            ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
            GameObject go = itemBagView.m_listToggle[SOUL_TAB_INDEX].gameObject;
            // EventDelegate binds ItemBagChangeItemChain by name, so renaming that method breaks
            // the link; group 0 takes the returned toggle out of any NGUI toggle group.
            GameObject goClone = NewHandController.instance.ExceptGameObject(go);
            goClone.GetComponent<UIToggle>().onChange.Add(new EventDelegate(this, "ItemBagChangeItemChain"));
            goClone.GetComponent<UIToggle>().group = 0;
            NewHandController.instance.GuiderTalk(900001135, new UnityEngine.Vector3(0, -100, 0));
        }

        /// <summary>
        /// Passes a change on the highlighted toggle to the bag's own soul tab by setting its value
        /// to true.
        /// </summary>
        private void ItemBagChangeItemChain()
        {
            ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
            itemBagView.m_listToggle[SOUL_TAB_INDEX].value = true;
        }

        /// <summary>
        /// The body is unboxed as an int tab index; any tab other than SOUL_TAB_INDEX returns false
        /// and leaves the guide as it is.
        /// </summary>
        private bool ItemBagViewChangeToggle(Observers.Interfaces.INotification note)
        {
            if (((int)note.Body) != SOUL_TAB_INDEX)
            {
                return false;
            }

            NewHandController.instance.OpenNewHandView();
            ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
            UIGrid grid = itemBagView.m_gdItemList;
            List<UnityEngine.Transform> itemList = grid.GetChildList();
            // ibvRaw is reset to null after each mismatch, so after the loop it holds either the
            // first button whose config id is SOUL_ID or null. With children whose ids are 1,
            // SOUL_ID and 3, the loop stops at the second child; with none matching, or an empty
            // grid, it ends as null.
            ItemBtnView ibvRaw = null;
            for (int i = 0, count = itemList.Count; i < count; i++) {
                ibvRaw = itemList[i].GetComponent<ItemBtnView>();
                if (ibvRaw.m_uiItemCfgId == SOUL_ID) {
                    break;
                }
                ibvRaw = null;
            }
            // Cleared before either branch, so the controller no longer carries SOUL_ID once the
            // soul tab has been reached.
            NewHandController.instance.SpeicificItemID = 0;
            // With no matching item there is nothing to point at, so the step ends here.
            if (ibvRaw == null) {
                EndNewHand();
            } else {
                NewHandController.instance.ExceptGameObject(ibvRaw.gameObject);
            }

            return true;
        }

        /// <summary>
        /// On open, the mask is hidden and the award view itself is singled out, with (0, 190) as
        /// the Vector2 argument; closing the award view finishes the step.
        /// </summary>
        private bool OpenGetAwardView(Observers.Interfaces.INotification note)
        {
            NewHandController.instance.OpenNewHandView();
            if (note.Type == "open") {
                NewHandController.instance.ShowMask(false);

                ++_getAwardSequence;
                GetAwardView getAwardView = UIMgr.instance.Get<GetAwardView>(GetAwardView.PrefabPath);
                NewHandController.instance.ExceptGameObject(getAwardView.gameObject, new UnityEngine.Vector2(0, 190));
            }
            else if (note.Type == "close") {
                EndNewHand();
            }

            return true;
        }

        /// <summary>
        /// Removes the singled-out objects, hides the mask and reports the step finished; it is
        /// called when the award view closes or when the soul item is missing.
        /// </summary>
        private void EndNewHand()
        {
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.FinishStep(this);
        }

        private bool HeroSoulClickHandler(Observers.Interfaces.INotification note)
        {
            // The body is unboxed as a uint item config id; clicks on any other item return false.
            if (((uint)note.Body) != SOUL_ID) {
                return false;
            }

            NewHandController.instance.OpenNewHandView();
            ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
            // The lookup is by the exact child name "btn_combine" under the bag's item info
            // window, so it depends on that name in the view.
            UnityEngine.Transform btnCombine = TransformUtil.FindChildAccurately(itemBagView.m_spItemInfoWin.transform, "btn_combine");
            NewHandController.instance.ExceptGameObject(btnCombine.gameObject);

            return true;
        }

        private bool OpenCombineChipView(Observers.Interfaces.INotification note)
        {
            NewHandController.instance.OpenNewHandView();
            if (note.Type == "open") {
                CombineChipView combineChipView = UIMgr.instance.Get<CombineChipView>(CombineChipView.m_strPrefabPath);
                // Singles out the parent object of the confirm label, not the label itself.
                NewHandController.instance.ExceptGameObject(combineChipView.m_lbConfirmCombine.transform.parent.gameObject);
            }

            return true;
        }

        /// <summary>
        /// Every GetHeroView notification first closes the guide view. An open also hides the mask.
        /// A close reopens the guide and points at the bag's close button, whose close notification
        /// then ends the step in OpenItemBagView.
        /// </summary>
        private bool OpenGetHeroView(Observers.Interfaces.INotification note)
        {
            NewHandController.instance.CloseNewHandView();
            if (note.Type == "open") {
                NewHandController.instance.ShowMask(false);
            }
            else if (note.Type == "close") 
            {
                NewHandController.instance.OpenNewHandView();
                ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
                UnityEngine.Transform btnClose = TransformUtil.FindChildAccurately(itemBagView.m_goCore.transform, "btn_close");
                NewHandController.instance.ExceptGameObject(btnClose.gameObject);
            }
                
            return true;
        }
    }
}
