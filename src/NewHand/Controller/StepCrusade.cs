/*
 * Walks the player from the main UI's copy button through battle-type selection, the crusade view
 * and its shop to the buy-quantity dialog for item 125000070, and ends the step when that dialog
 * closes. Each handler reacts to a view's open or close notification, often waits one frame, then
 * looks the view up through UIMgr and highlights the next control with ExceptGameObject.
 * _isFighted chooses between a story-led path and a shorter one that skips the opening stories.
 * Observers added in Start are removed in OnDestroy, and only while Facade.Instance still exists.
 */
using Zenlavio.Crusade.View;
using Zenlavio.MainUI;
using Zenlavio.Shop.View;
using Zenlavio.Story.Controller;
using Zenlavio.UI;
using Observers;
using System;
using System.Collections.Generic;
using Observers.Interfaces;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Map.View;
using MDebug;
using Zenlavio.Map.Model;
using Zenlavio.Task.View;
using Zenlavio.Hero.View;
using Zenlavio.Hero.Model;
using Zenlavio.Equip.View;
using Zenlavio.Game.Model;
using Zenlavio.Equip.Model;
using Zenlavio.Guild.Model;
using Zenlavio.EquipNew.View;
using Zenlavio.Recycle.View;
using UnityEngine;

namespace Zenlavio.NewHand.Controller
{
    /// <summary>
    /// 新手指引-碎片商店
    /// </summary>
    public class StepCrusade : StepBaseParallel
    {
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            // Before a fight, story 700000027 plays first and the copy button is highlighted only
            // in its callback. Afterwards the battle-type view opens at once and its callback
            // opens CrusadeView, so the copy button is skipped.
            if (!_isFighted)
            {
                PreOpenChildMainUIView();

                StoryController.instance.PlayStory(700000027u, () =>
                {
                    NewHandController.instance.OpenNewHandView();
                    NewHandController.instance.ExceptGameObject(mainUIView.btnCopy.gameObject);
                });
            }
            else
            {
                UIUtil.OpenSelectBattleTypeView(()=> {
                    UIMgr.instance.Open<CrusadeView>(CrusadeView.PrefabPath);
                });
            }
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
            RegisterObserverCrusadeView();
            RegisterObserverShopView();
            RegisterObserverBuyGoodChooseNumView();
        }

        private void UnRegisterStep()
        {
            if (Facade.Instance != null)
            {
                RemoveObserverSelectBattleTypeView();
                RemoveObserverCrusadeView();
                RemoveObserverShopView();
                RemoveObserverBuyGoodChooseNumView();
            }
        }

        /// <summary>
        /// Returns true for every note, but only an open note that arrives before a fight starts
        /// the guide here.
        /// </summary>
        protected override bool OpenSelectBattleTypeView(INotification note)
        {
            if (note.Type == _open && !_isFighted)
            {
                StartCoroutine(OpenSelectBattleTypeViewCoroutine());
            }
            return true;
        }

        private System.Collections.IEnumerator OpenSelectBattleTypeViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            // Waiting to the end of the frame lets the view that sent the notification finish its
            // frame before UIMgr is asked for it and for its crusade button.
            yield return new WaitForEndOfFrame();
            SelectBattleTypeView selectBattleTypeView = UIMgr.instance.Get<SelectBattleTypeView>(SelectBattleTypeView.PREFAB_PATH);
            NewHandController.instance.ExceptGameObject(selectBattleTypeView.GetButtonByFunc(FunctionType.Crusade).gameObject, new Vector2(0, -150f));

        }

        protected override bool OpenCrusadeView(INotification note)
        {
            if (note.Type == _open)
            {
                NewHandController.instance.OpenNewHandView();
                StartCoroutine(OpenCrusadeViewCoroutine());
            }
            return true;
        }

        private System.Collections.IEnumerator OpenCrusadeViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            CrusadeView crusadeView = UIMgr.instance.Get<CrusadeView>(CrusadeView.PrefabPath);
            // Both branches set SpeicificItemID to 125000070 and highlight the Btn_Shop child.
            // Before a fight the mask is hidden while story 700000028 plays and is turned back on
            // in its callback.
            if (!_isFighted)
            {
                NewHandController.instance.ShowMask(false);
                StoryController.instance.PlayStory(700000028u, () =>
                {
                    NewHandController.instance.SpeicificItemID = 125000070u;
                    NewHandController.instance.ShowMask(true);
                    // The shop button is found by its child name under crusadeView.core, so the
                    // prefab must keep a child called Btn_Shop.
                    Transform shopTrans = TransformUtil.FindChildAccurately(crusadeView.core.transform, "Btn_Shop");
                    NewHandController.instance.ExceptGameObject(shopTrans.gameObject);
                });
            }
            else
            {
                NewHandController.instance.SpeicificItemID = 125000070u;
                NewHandController.instance.ShowMask(true);
                Transform shopTrans = TransformUtil.FindChildAccurately(crusadeView.core.transform, "Btn_Shop");
                NewHandController.instance.ExceptGameObject(shopTrans.gameObject);
            }
        }

        protected override bool OpenShopView(INotification note)
        {
            if (note.Type == _open)
            {
                NewHandController.instance.OpenNewHandView();
                // The mask stays off until story 700000029 ends, and the story's callback turns it
                // back on and highlights the goods entry.
                NewHandController.instance.ShowMask(false);
                StartCoroutine(OpenShopViewCoroutine());
            }
            return true;
        }

        private System.Collections.IEnumerator OpenShopViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            StoryController.instance.PlayStory(700000029u, () =>
            {
                NewHandController.instance.ShowMask(true);
                ShopView shopView = UIMgr.instance.Get<ShopView>(ShopView.PrefabPath);
                // The first grid child is kept as a fallback, then the loop replaces it with any
                // entry whose first resData has subId 125000070. If several entries match, the
                // last one enumerated wins; if none match, the first child is highlighted.
                GameObject goods = shopView.goods.gridTrans.GetChild(0).gameObject;
                foreach (var item in shopView.goods.CloneGoodsViewDic)
                {
                    if (item.Value._goodInfo.resDatas[0].subId == 125000070u)
                    {
                        goods = item.Value.gameObject;
                    }
                }
                // The object that ExceptGameObject returns is passed by ref to CloneGoodsInfo,
                // together with the original goods object.
                GameObject cloneGO = NewHandController.instance.ExceptGameObject(goods, new Vector2(160f, 0));
                NewHandController.CloneGoodsInfo(ref cloneGO, goods);
            });
        }

        protected override bool OpenBuyGoodChooseNumView(INotification note)
        {
            // Runs for every note type, before the open/close check.
            NewHandController.instance.OpenNewHandView();
            if (note.Type == _open)
            {
                BuyGoodChooseNumView buyGoodChooseNumView = UIMgr.instance.Get<BuyGoodChooseNumView>(BuyGoodChooseNumView.PrefabPath);
                NewHandController.instance.ExceptGameObject(buyGoodChooseNumView.btnConfim.transform.parent.gameObject);
            }
            else if (note.Type ==_close)
            {
                // On close the highlights and the mask are cleared before story 700000030 plays,
                // and FinishStep waits for that story's callback.
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                //剧情提示
                StoryController.instance.PlayStory(700000030u, () =>
                {
                    NewHandController.instance.FinishStep(this);
                });
            }
            return true;
        }
        

    }
}
