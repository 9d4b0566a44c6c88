/*
 * Walks the player through a long tutorial chain: claim a task reward, turn an item into treasure
 * at the recycle view, buy a soul item in the shop, combine it in the bag into a hero, and place
 * that hero in the lineup. Each handler reacts to a view's open or close notification by
 * highlighting the next control through NewHandController.ExceptGameObject. It usually defers the
 * lookup to a coroutine that waits for the end of the frame. Two counters and a flag keep state
 * shared across notifications so that repeated sub-menu opens and award-view closes lead to
 * different controls. If the task entry, the soul item or the hero can't be found, the step
 * finishes early. Otherwise it finishes after the arrange view closes and a final story plays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Observers;
using Zenlavio.MainUI;
using Zenlavio.UI;
using Zenlavio.Story.Controller;
using Zenlavio.Shop.View;
using Zenlavio.Shop.Model;
using Zenlavio.Item.View;
using Zenlavio.Task.View;
using Zenlavio.GetAward.View;
using Zenlavio.Util;
using Zenlavio.Recycle.View;
using Zenlavio.Map.View;

namespace Zenlavio.NewHand.Controller
{
    public class StepHeroLineupAndSlot4 : StepBaseParallel
    {
        /// <summary>
        /// Index into ItemBagView.m_listToggle, and the only boxed int body that
        /// ItemBagViewChangeToggle acts on.
        /// </summary>
        private const byte SOUL_TAB_INDEX = 1;
        /// <summary>
        /// Index into RecycleView.toggleList, and the only boxed int body that
        /// RecycleViewChangeToggle acts on.
        /// </summary>
        private const byte RECYCLE_TAB_INDEX = 1;
        /// <summary>
        /// The item subId searched for in the recycle select list and the only uint body that
        /// ChosenHeroOrder accepts. It is set as SpeicificItemID before the recycle button is
        /// highlighted.
        /// </summary>
        private const uint HERO_ORDER = 141000300;
        /// <summary>
        /// Matched against shop goods, bag item config ids and the soul-click body. It is set as
        /// SpeicificItemID before the shop and bag buttons are highlighted.
        /// </summary>
        private const uint SOUL_ID = 130002400;
        /// <summary>
        /// Compared with m_HeroInfo.data.id to find the hero button in the arrange view.
        /// </summary>
        private const uint HERO_ID = 24;

        /// <summary>
        /// Counts "open" notifications from the award view. On "close", the values 1 to 3 each pick
        /// a different close button to highlight, and any higher count highlights nothing.
        /// </summary>
        private byte _getAwardSequence;
        /// <summary>
        /// Counts handled sub-menu opens. It stops at 2 because only cases 0 and 1 increment it.
        /// </summary>
        private byte _openedMainUISubMenuTimes;

        /// <summary>
        /// Set on the first award-view close while the sequence is 1. A later close at that same
        /// sequence then highlights the bag's close button instead of the task view's.
        /// </summary>
        private bool hasGotTastReward = false;

        public StepHeroLineupAndSlot4()
        {

        }

        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            // PreOpenChildMainUIView runs before the story. The overlay and the treasure button
            // highlight wait for the story callback, and no early-finish check exists here.
            PreOpenChildMainUIView();
            StoryController.instance.PlayStory(700000008, delegate()
            {
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnBWTreasures.gameObject);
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
            // Every observer added in this method is removed in UnRegisterStep, so a new handler
            // needs a matching removal there.
            RegisterObserverMainUISubMenuOpened();
            RegisterObserverTaskView();

            Facade.Instance.RegisterObserver("ui/get_award/get_award_view", OpenGetAwardView);
            Facade.Instance.RegisterObserver(ItemBagView.m_strPrefabPath, OpenItemBagView);
            Facade.Instance.RegisterObserver("NEW_HAND_ITEM_BAG_VIEW_CHANGE_TOGGLE", ItemBagViewChangeToggle);
            Facade.Instance.RegisterObserver("NEW_HAND_ITEM_HERO_SOUL_CLICK", HeroSoulClickHandler);
            Facade.Instance.RegisterObserver(CombineChipView.m_strPrefabPath, OpenCombineChipView);
            Facade.Instance.RegisterObserver(GetHeroView.m_strPrefabPath, OpenGetHeroView);
            Facade.Instance.RegisterObserver("ui/map/arrange_hero_main_view", OpenArrangeHeroView);
            Facade.Instance.RegisterObserver("NEW_HAND_ARRANGE_ONE_HERO", ArrangeOneHeroHandler);
            Facade.Instance.RegisterObserver(RecycleView.PrefabPath, OpenRecycleView); 
            Facade.Instance.RegisterObserver(SelectItemView.PrefabPath, OpenRecycleSelectItemView);
            Facade.Instance.RegisterObserver("NEW_HAND_RECYCLE_SELECT_VIEW_SELECTED", ChosenHeroOrder);
            Facade.Instance.RegisterObserver(RecycleGetRewardView.PrefabPath, OpenGetRewardConfirmView);

            RegisterObserverShopView();
            RegisterObserverBuyGoodChooseNumView();
            Facade.Instance.RegisterObserver("NEW_HAND_RECYCLE_VIEW_CHANGE_TOGGLE", RecycleViewChangeToggle);
        }

        private void UnRegisterStep()
        {
            // Removal is skipped entirely when the facade instance is null, so teardown does not
            // dereference a missing facade.
            if (Facade.Instance != null)
            {
                RemoveObserverMainUISubMenuOpened();
                RemoveObserverTaskView();
                
                Facade.Instance.RemoveObserver("ui/get_award/get_award_view", OpenGetAwardView);
                Facade.Instance.RemoveObserver(ItemBagView.m_strPrefabPath, OpenItemBagView);
                Facade.Instance.RemoveObserver("NEW_HAND_ITEM_BAG_VIEW_CHANGE_TOGGLE", ItemBagViewChangeToggle);
                Facade.Instance.RemoveObserver("NEW_HAND_ITEM_HERO_SOUL_CLICK", HeroSoulClickHandler);
                Facade.Instance.RemoveObserver(CombineChipView.m_strPrefabPath, OpenCombineChipView);
                Facade.Instance.RemoveObserver(GetHeroView.m_strPrefabPath, OpenGetHeroView);
                Facade.Instance.RemoveObserver("ui/map/arrange_hero_main_view", OpenArrangeHeroView);
                Facade.Instance.RemoveObserver("NEW_HAND_ARRANGE_ONE_HERO", ArrangeOneHeroHandler);
                Facade.Instance.RemoveObserver(RecycleView.PrefabPath, OpenRecycleView);
                Facade.Instance.RemoveObserver(SelectItemView.PrefabPath, OpenRecycleSelectItemView);
                Facade.Instance.RemoveObserver("NEW_HAND_RECYCLE_SELECT_VIEW_SELECTED", ChosenHeroOrder);
                Facade.Instance.RemoveObserver(RecycleGetRewardView.PrefabPath, OpenGetRewardConfirmView);

                RemoveObserverShopView();
                RemoveObserverBuyGoodChooseNumView();
                Facade.Instance.RemoveObserver("NEW_HAND_RECYCLE_VIEW_CHANGE_TOGGLE", RecycleViewChangeToggle);
            }
        }

        protected override bool OpenedMainUISubMenu(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                // Example: the first "open" (count 0) highlights the task button and moves the
                // count to 1. The second highlights the general shop button. Any later open falls
                // through the switch with nothing highlighted.
                switch (_openedMainUISubMenuTimes)
                {
                    case 0:
                        var mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                        NewHandController.instance.ExceptGameObject(mainUIView.btnTask.gameObject);
                        _openedMainUISubMenuTimes++;
                        break;
                    case 1:
                        var mainUIView1 = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                        NewHandController.instance.ExceptGameObject(mainUIView1.btnGeneralShop.gameObject);
                        _openedMainUISubMenuTimes++;
                        break; 
                }
            }
            return true;
        }

        protected override bool OpenTaskView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                // The overlay opens at once, while finding the task entry waits for the coroutine.
                NewHandController.instance.OpenNewHandView();
                StartCoroutine(OpenTaskViewCoroutine());
            }
            else if (note.Type == "close")
            {
                NewHandController.instance.CloseNewHandView();
                // After the task view closes, the overlay stays closed until this story ends. The
                // callback then points SpeicificItemID at HERO_ORDER and highlights the recycle
                // button.
                StoryController.instance.PlayStory(700000047, delegate()
                {
                    NewHandController.instance.OpenNewHandView();
                    NewHandController.instance.SpeicificItemID = HERO_ORDER;
                    MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                    NewHandController.instance.ExceptGameObject(mainUIView.btnRecycle.gameObject);
                });
            }
            return true;
        }

        private bool OpenRecycleView(Observers.Interfaces.INotification note)
        {
            // The overlay is opened for every notification type, including "close", where it is
            // closed again right before the story.
            NewHandController.instance.OpenNewHandView();
            if (note.Type == "open")
            {
                StartCoroutine(OpenRecycleViewCoroutine());
            }
            else if (note.Type == "close")
            {
                NewHandController.instance.CloseNewHandView();

                StoryController.instance.PlayStory(700000048, delegate()
                {
                    // After the recycle view closes, the story callback switches SpeicificItemID
                    // to SOUL_ID and highlights the shop button.
                    NewHandController.instance.SpeicificItemID = SOUL_ID;
                    NewHandController.instance.OpenNewHandView();
                    MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                    NewHandController.instance.ExceptGameObject(mainUIView.btnShop.gameObject);
                });
            }
            return true;
        }

        private IEnumerator OpenRecycleViewCoroutine()
        {
            // Waiting for the end of the frame moves the tab lookup after the rest of this frame's
            // work, so it runs after the open notification has been handled.
            yield return new WaitForEndOfFrame();
            RecycleView view = UIMgr.instance.Get<RecycleView>(RecycleView.PrefabPath);
            var go = view.toggleList[RECYCLE_TAB_INDEX].gameObject;
            // The object returned by ExceptGameObject gets an onChange delegate that names
            // RecycleChangeItemChain. NGUI's EventDelegate resolves that method by its name
            // string, so renaming the method breaks the link without a compile error. The returned
            // toggle also takes the real toggle's group.
            var goClone = NewHandController.instance.ExceptGameObject(go);
            goClone.GetComponent<UIToggle>().onChange.Add(new EventDelegate(this, "RecycleChangeItemChain"));
            goClone.GetComponent<UIToggle>().group = go.GetComponent<UIToggle>().group;
        }

        private void RecycleChangeItemChain()
        {
            RecycleView view = UIMgr.instance.Get<RecycleView>(RecycleView.PrefabPath);
            // Forwards a change on the highlighted toggle to the view's own toggle at
            // RECYCLE_TAB_INDEX.
            view.toggleList[RECYCLE_TAB_INDEX].value = true;
        }

        private bool RecycleViewChangeToggle(Observers.Interfaces.INotification note)
        {
            // The body must be a boxed int, since unboxing anything else throws. Any other tab
            // index returns false and changes nothing.
            if ((int)note.Body != RECYCLE_TAB_INDEX)
                return false;
            NewHandController.instance.OpenNewHandView();
            RecycleView view = UIMgr.instance.Get<RecycleView>(RecycleView.PrefabPath);
            NewHandController.instance.ExceptGameObject(view.tutorialChooseItemBtn);

            return true;
        }

        private bool OpenRecycleSelectItemView(Observers.Interfaces.INotification note)
        {
            // The overlay is opened for both "open" and "close".
            NewHandController.instance.OpenNewHandView();
            if (note.Type == "open")
            {
                StartCoroutine(OpenRecycleSelectItemViewCoroutine());
            }
            else if (note.Type == "close")
            {
                // When the select view closes, the highlight moves to the recycle view's operation
                // button.
                RecycleView view = UIMgr.instance.Get<RecycleView>(RecycleView.PrefabPath);
                NewHandController.instance.ExceptGameObject(view.tutorialOperBtn);
            }
            return true;
        }

        private IEnumerator OpenRecycleSelectItemViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            SelectItemView view = UIMgr.instance.Get<SelectItemView>(SelectItemView.PrefabPath);
            // Highlights only the first entry whose resource subId equals HERO_ORDER. If none
            // match, nothing is highlighted, yet the overlay opened by the handler stays up.
            for (int i = 0, count = view.templetList.Count; i < count; i++)
            {
                if (view.templetList[i].CurrRes.subId == HERO_ORDER)
                {
                    GameObject cloneObj = NewHandController.instance.ExceptGameObject(view.templetList[i].gameObject);
                    // The templet id is copied onto the returned object's SelectItemTempletView,
                    // so it carries the same id as the original entry.
                    cloneObj.GetComponent<SelectItemTempletView>().templetID = view.templetList[i].gameObject.GetComponent<SelectItemTempletView>().templetID;
                    
                    break;
                }
            }
        }

        private bool ChosenHeroOrder(Observers.Interfaces.INotification note)
        {
            // The body must be a boxed uint. Any item other than HERO_ORDER returns false and
            // leaves the current highlight in place.
            if ((uint)note.Body != HERO_ORDER)
                return false;
            // The highlight on the chosen entry is cleared before the select view's close button
            // becomes the only highlighted target.
            NewHandController.instance.ClearExceptGameObject();
            SelectItemView view = UIMgr.instance.Get<SelectItemView>(SelectItemView.PrefabPath);
            NewHandController.instance.ExceptGameObject(view.tutorialCloseBtn);
            return true;
        }

        /// <summary>
        /// 点击转换后 获得宝物
        /// </summary>
        private bool OpenGetRewardConfirmView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                // Both "open" and "close" clear the highlights; only "open" schedules the
                // confirm-button highlight.
                NewHandController.instance.ClearExceptGameObject();
                StartCoroutine(OpenGetRewardConfirmViewCoroutine());
            }
            else if (note.Type == "close")
            {
                NewHandController.instance.ClearExceptGameObject();
            }
            return true;
        }

        private IEnumerator OpenGetRewardConfirmViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            RecycleGetRewardView view = UIMgr.instance.Get<RecycleGetRewardView>(RecycleGetRewardView.PrefabPath);
            NewHandController.instance.ExceptGameObject(view.tutorialConfirmBtn);
        }

        protected override bool OpenShopView(Observers.Interfaces.INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.OpenNewHandView();
                // The mask is hidden while the shop view opens. The coroutine shows it again at
                // the end of the frame, before its half-second wait.
                NewHandController.instance.ShowMask(false);
                StartCoroutine(OpenShopViewCoroutine());
            }
            else if (note.Type == "close")
            {
                NewHandController.instance.OpenNewHandView();
                // Closing the shop shows a guider line at a fixed position and highlights the bag
                // button, with SpeicificItemID set to SOUL_ID again.
                NewHandController.instance.GuiderTalk(900001128, new Vector3(-200f, 90f, 0));

                NewHandController.instance.SpeicificItemID = SOUL_ID;
                var mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                NewHandController.instance.ExceptGameObject(mainUIView.btnBag.gameObject);
            }
            return true;
        }

        private IEnumerator OpenShopViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            NewHandController.instance.ShowMask(true);
            // The half-second wait comes before the grid is read; the goods are searched only
            // after it ends.
            yield return new WaitForSeconds(0.5f);
            var shopView = UIMgr.instance.Get<ShopView>(ShopView.PrefabPath);
            for (int i = 0, count = shopView.goods.gridTrans.childCount; i < count; i++)
            {
                var info = shopView.goods.gridTrans.GetChild(i).GetComponent<GoodView>()._goodInfo;
                // Picks the first grid child whose first reward is SOUL_ID and whose first price
                // type subId is not 104. Both lists are read at index 0, so each good needs at
                // least one entry in each.
                if (info.resDatas[0].subId == SOUL_ID
                        && info.priceTypes[0].subId != 104)
                {
                    var originObj = shopView.goods.gridTrans.GetChild(i).gameObject;
                    // The highlight uses an offset of 160 on x. CloneGoodsInfo receives the
                    // returned object by ref, together with the original grid child.
                    var targetObj = NewHandController.instance.ExceptGameObject(originObj, new Vector2(160,0));
                    NewHandController.CloneGoodsInfo(ref targetObj, originObj);
                    break;
                }
            }
        }

        protected override bool OpenBuyGoodChooseNumView(Observers.Interfaces.INotification note)
        {
            // The overlay opens for every notification type before either branch runs.
            NewHandController.instance.OpenNewHandView();
            if (note.Type == "open")
            {
                var chooseView = UIMgr.instance.Get<BuyGoodChooseNumView>(BuyGoodChooseNumView.PrefabPath);
                // The parent of the confirm button is highlighted, not the button itself.
                NewHandController.instance.ExceptGameObject(chooseView.btnConfim.transform.parent.gameObject);
            }
            else if (note.Type == "close")
            {
                // Closing the choose-number view moves the highlight to the shop's close button.
                var shopView = UIMgr.instance.Get<ShopView>(ShopView.PrefabPath);
                NewHandController.instance.ExceptGameObject(shopView.closeBtn.gameObject);
            }
            return true;
        }

        private IEnumerator OpenTaskViewCoroutine()
        {
            // Both an end-of-frame wait and a half-second wait run before the task grid is read.
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(0.5f);
            var taskView = UIMgr.instance.Get<TaskView>(TaskView.PrefabPath);
            var uiScrollView = taskView.scrollView;
            var uiGrid = uiScrollView.GetComponentInChildren<UIGrid>();
            var child = uiGrid.GetChildList();
            GameObject go = null;
            int index = 0;
            bool isExist = false;

            // Scans the grid children in order for the one with the fixed name, and records its
            // position in index.
            for (int i = 0, count = child.Count; i < count; i++)
            {
                go = child[i].gameObject;
                if (go.name == "610130010")
                {
                    isExist = true;
                    index = i;
                    break;
                }
            }
            if (isExist)
            {
                // Example: with cellHeight 100 and the entry at index 3, the scroll view moves by
                // 300 on y before the entry is highlighted.
                uiScrollView.MoveRelative(new Vector3(0, uiGrid.cellHeight * index));
                NewHandController.instance.ExceptGameObject(go);
            }
            else
            {
                // If the task entry is missing, the step ends right away: highlights are cleared,
                // the mask is hidden and FinishStep is called.
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.FinishStep(this);
            }
        }

        private bool OpenGetAwardView(Observers.Interfaces.INotification note)
        {
            NewHandController.instance.OpenNewHandView();
            if (note.Type == "open")
            {
                // The counter rises before the highlight, so the first open gives 1, the second 2
                // and so on. Closes never change it.
                _getAwardSequence++;
                var getAwardView = UIMgr.instance.Get<GetAwardView>("ui/get_award/get_award_view");
                // The whole award view is highlighted, with an offset of 190 on y.
                NewHandController.instance.ExceptGameObject(getAwardView.gameObject, new Vector2(0, 190));
            }
            else if (note.Type == "close")
            {
                // Trace: the first close at sequence 1 sets the flag and highlights the task
                // view's close button. Another close while still at 1 highlights the bag's close
                // button instead.
                if (_getAwardSequence == 1)
                {
                    if (!hasGotTastReward)
                    {
                        hasGotTastReward = true;
                        var taskView = UIMgr.instance.Get<TaskView>(TaskView.PrefabPath);
                        NewHandController.instance.ExceptGameObject(taskView.closeBtn.gameObject);
                    }
                    else
                    {
                        var itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
                        var closeBtn = TransformUtil.FindChildAccurately(itemBagView.m_goCore.transform, "btn_close");
                        NewHandController.instance.ExceptGameObject(closeBtn.gameObject);
                    }
                }
                else if (_getAwardSequence == 2)
                {
                    // At sequence 2 the highlight goes to the recycle view's close button.
                    RecycleView view = UIMgr.instance.Get<RecycleView>(RecycleView.PrefabPath);
                    NewHandController.instance.ExceptGameObject(view.tutorialCloseBtn);
                }
                else if (_getAwardSequence == 3)
                {
                    // At sequence 3 the bag's close button is highlighted. It is found by the
                    // exact child name under m_goCore, as in the other bag-close paths.
                    var itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
                    var closeBtn = TransformUtil.FindChildAccurately(itemBagView.m_goCore.transform, "btn_close");
                    NewHandController.instance.ExceptGameObject(closeBtn.gameObject);
                }
            }
            return true;
        }

        private bool OpenItemBagView(Observers.Interfaces.INotification note)
        {
            NewHandController.instance.OpenNewHandView();
            if (note.Type == "open")
            {
                StartCoroutine(OpenItemBagViewCoroutine());
            }
            else if (note.Type == "close")
            {
                // Closing the bag shows a guider line and highlights the embattle button, which
                // leads to the arrange view.
                NewHandController.instance.GuiderTalk(900001129, new Vector3(-200f, 90f, 0));

                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
                NewHandController.instance.ExceptGameObject(mainUIView.btnEmbattle.gameObject);
            }
            return true;
        }

        private IEnumerator OpenItemBagViewCoroutine()
        {
            // Waiting for the end of the frame moves the tab lookup after the open notification
            // has been handled.
            yield return new WaitForEndOfFrame();
            ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
            var go = itemBagView.m_listToggle[SOUL_TAB_INDEX].gameObject;
            var goClone = NewHandController.instance.ExceptGameObject(go);
            goClone.GetComponent<UIToggle>().onChange.Add(new EventDelegate(this, "ItemBagChangeItemChain"));
            // Here the returned toggle's group is set to 0 rather than copied; in NGUI a group of
            // 0 means the toggle belongs to no group. Its onChange names ItemBagChangeItemChain as
            // a string, so that method must keep its name.
            goClone.GetComponent<UIToggle>().group = 0;
        }

        private void ItemBagChangeItemChain()
        {
            ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
            // Forwards a change on the highlighted toggle to the bag's own toggle at
            // SOUL_TAB_INDEX.
            itemBagView.m_listToggle[SOUL_TAB_INDEX].value = true;
        }

        private bool ItemBagViewChangeToggle(Observers.Interfaces.INotification note)
        {
            // The body must be a boxed int. Other tab indices return false and change nothing.
            if ((int)note.Body != SOUL_TAB_INDEX)
                return false;
            NewHandController.instance.OpenNewHandView();
            ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
            UIGrid itemContainer = itemBagView.m_gdItemList;
            var allItemBtnGo = itemContainer.GetChildList();
            ItemBtnView itemBtnView = null;
            // On a match the loop breaks before the reset to null, so after the loop a non-null
            // itemBtnView always holds the first button with SOUL_ID.
            for (int i = 0, count = allItemBtnGo.Count; i < count; i++)
            {
                itemBtnView = allItemBtnGo[i].GetComponent<ItemBtnView>();

                if (itemBtnView.m_uiItemCfgId == SOUL_ID)
                {
                    break;
                }
                itemBtnView = null;
            }

            // If no soul item is in the bag, the step ends early: highlights are cleared, the mask
            // is hidden and FinishStep is called.
            if (itemBtnView == null)
            {
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.FinishStep(this);
            }
            else
                NewHandController.instance.ExceptGameObject(itemBtnView.gameObject);

            return true;
        }

        private bool HeroSoulClickHandler(Observers.Interfaces.INotification note)
        {
            // The body must be a boxed uint. Clicks on any other item return false and leave the
            // highlight unchanged.
            if ((uint)note.Body != SOUL_ID)
                return false;
            NewHandController.instance.OpenNewHandView();
            ItemBagView itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
            // The combine button is looked up by its exact child name under the item info window.
            var combineBtnTrans = TransformUtil.FindChildAccurately(itemBagView.m_spItemInfoWin.transform, "btn_combine");
            NewHandController.instance.ExceptGameObject(combineBtnTrans.gameObject);
            return true;
        }

        private bool OpenCombineChipView(Observers.Interfaces.INotification note)
        {
            NewHandController.instance.OpenNewHandView();
            // Only "open" highlights the combine confirm control. A close just leaves the overlay
            // open with whatever highlight remains.
            if (note.Type == "open")
            {
                CombineChipView combineChipView = UIMgr.instance.Get<CombineChipView>(CombineChipView.m_strPrefabPath);
                NewHandController.instance.ExceptGameObject(combineChipView.m_lbConfirmCombine.transform.parent.gameObject);
            }
            return true;
        }

        private bool OpenGetHeroView(Observers.Interfaces.INotification note)
        {
            // The overlay is closed for every notification type first. On "open" only the mask is
            // hidden, and on "close" the overlay reopens over the bag's close button.
            NewHandController.instance.CloseNewHandView();
            if (note.Type == "open")
            {
                NewHandController.instance.ShowMask(false);
            }
            else if (note.Type == "close")
            {
                NewHandController.instance.OpenNewHandView();
                var itemBagView = UIMgr.instance.Get<ItemBagView>(ItemBagView.m_strPrefabPath);
                var closeBtn = TransformUtil.FindChildAccurately(itemBagView.m_goCore.transform, "btn_close");
                NewHandController.instance.ExceptGameObject(closeBtn.gameObject);
            }
            return true;
        }

        private bool OpenArrangeHeroView(Observers.Interfaces.INotification note)
        {
            NewHandController.instance.OpenNewHandView();
            if (note.Type == "open")
            {
                StartCoroutine(OpenedArrangeHeroViewCoroutine());
            }
            else if (note.Type == "close")
            {
                // Closing the arrange view clears highlights and hides the mask. FinishStep then
                // runs only from the final story's callback.
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);

                StoryController.instance.PlayStory(700000009, delegate()
                {
                    NewHandController.instance.FinishStep(this);
                });
            }

            return true;
        }

        private IEnumerator OpenedArrangeHeroViewCoroutine()
        {
            // The overlay is opened here as well as in the handler that starts this coroutine,
            // before the end-of-frame wait.
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();
            var arrangeHeroMainView = UIMgr.instance.Get<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
            var arrangeHeroView = arrangeHeroMainView.arrangeHeroView;
            bool heroIsInList = false;

            // Null children are skipped. The first button whose hero id equals HERO_ID is
            // highlighted and the scan stops.
            for (int i = 0, count = arrangeHeroView.m_gdSelectHero.transform.childCount; i < count; i++)
            {
                Transform gTrans = arrangeHeroView.m_gdSelectHero.GetChild(i);
                if (gTrans == null)
                {
                    continue;
                }
                SelectHeroBtnView selectHeroBtnView = gTrans.GetComponent<SelectHeroBtnView>();

                if (selectHeroBtnView.m_HeroInfo.data.id == HERO_ID)
                {
                    NewHandController.instance.ExceptGameObject(selectHeroBtnView.gameObject);
                    heroIsInList = true;
                    break;
                }
            }

            // If the hero isn't in the list, the overlay closes and the step finishes without the
            // final story.
            if (!heroIsInList)
            {
                NewHandController.instance.CloseNewHandView();
                NewHandController.instance.FinishStep(this);
            }
        }

        private bool ArrangeOneHeroHandler(Observers.Interfaces.INotification note)
        {
            // Any arrange-one-hero notification moves the highlight to the arrange view's close
            // button; the body is not checked.
            NewHandController.instance.OpenNewHandView();

            var arrangeHeroMainView = UIMgr.instance.Get<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
            NewHandController.instance.ExceptGameObject(arrangeHeroMainView.btnClose.gameObject);
            return true;
        }
    }
}
