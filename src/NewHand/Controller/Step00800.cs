/*
 * Guides feeding item 121000010 to the main hero until 3 remain. Start skips the step when 3 or
 * fewer are held. Otherwise it stores how many to feed, highlights the hero button, and on the
 * hero view highlights tab 2. Switching to the chain tab limits the training view to that amount
 * and highlights the first training item. Each exp or level change of the main hero reruns one
 * coroutine, which either keeps the item highlighted or, once 3 or fewer remain, syncs the step
 * and highlights the close button; closing the hero view finishes the step.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Observers;
using Observers.Interfaces;
using Zenlavio.Hero.Model;
using Zenlavio.Hero.View;
using Zenlavio.Item.Model;
using Zenlavio.UI;
using Zenlavio.MainUI;

namespace Zenlavio.NewHand.Controller
{
    /// <summary>
    /// 封装培养
    /// </summary>
    public class Step00800 : StepBase
    {
        /// <summary>
        /// 剩下 3M精华
        /// </summary>
        private const byte _left121000010Num = 3;

        /// <summary>
        /// Items to feed, set once in Start. For example, 10 held gives 10 - 3 = 7.
        /// </summary>
        private byte _needEatNum;

        public Step00800()
        {
        }

        private void Start()
        {
            ItemInfo itemInfo = ItemProxy.instance.GetItemInfo(121000010);
            // A missing item or a count of 3 or fewer means there is nothing to feed, so the step
            // is synced and finished.
            if (itemInfo == null || itemInfo.m_uiCount <= _left121000010Num)
            {
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.FinshStep(this);
                return;
            }
            
            _needEatNum = (byte)(itemInfo.m_uiCount - _left121000010Num);

            MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            if (mainUIView != null)
            {
                OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
            }
            else
            {
                Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
            }

            // Hero view open and close drive the step, and the toggle notification reports tab
            // switches.
            Facade.Instance.RegisterObserver(HeroView.PrefabPath, OpenedHeroView);
            Facade.Instance.RegisterObserver("NEW_HAND_HERO_VIEW_CHANGE_TOGGLE", HeroViewChangeToggle);

            HeroProxy.instance.setExpHandler += SetExpHandler;
            HeroProxy.instance.setLevelHandler += SetLevelHandler;
        }

        private void OnDestroy()
        {
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
                Facade.Instance.RemoveObserver(HeroView.PrefabPath, OpenedHeroView);
                Facade.Instance.RemoveObserver("NEW_HAND_HERO_VIEW_CHANGE_TOGGLE", HeroViewChangeToggle);
            }

            HeroProxy.instance.setExpHandler -= SetExpHandler;
            HeroProxy.instance.setLevelHandler -= SetLevelHandler;
        }

        private bool OpenedMainUIView(INotification note)
        {
            if (note.Type == "open")
            {
                MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);

                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnHero.gameObject);

                NewHandController.instance.GuiderTalk(900001109, new Vector3(20, -50, 0));
            }

            return true;
        }

        private bool OpenedHeroView(INotification note)
        {
            if (note.Type == "open")
            {
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.OpenedHeroView);

                StartCoroutine("OpenedHeroViewCoroutine");
            }
            else if (note.Type == "close")
            {
                // Closing the hero view at any point records its leave point and finishes the
                // step.
                NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.ClosedHeroView);

                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.FinshStep(this);
            }
            return true;
        }

        private IEnumerator OpenedHeroViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();

            yield return new UnityEngine.WaitForEndOfFrame();

            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            // ExceptGameObject returns the object that stays usable. Its toggle gets an extra
            // onChange delegate resolved by the method name HeroViewChangeHeroChain, so that name
            // must not change.
            GameObject goClone = NewHandController.instance.ExceptGameObject(heroView.toggleList[2].gameObject);
            goClone.GetComponent<UIToggle>().onChange.Add(new EventDelegate(this, "HeroViewChangeHeroChain"));
            goClone.GetComponent<UIToggle>().group = 0; // 此处group设置为0，因为克隆的按钮不在barGroup下，但和切换按钮有联动
            NewHandController.instance.GuiderTalk(900001110, new Vector3(-100, 150, 0));
        }

        /// <summary>
        /// Forwards a change of the returned toggle to the real toggleList[2], so the hero view
        /// itself switches tabs.
        /// </summary>
        private void HeroViewChangeHeroChain()
        {
            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            heroView.toggleList[2].value = true;
        }

        private bool HeroViewChangeToggle(INotification note)
        {
            // The body is unboxed as an int. Any tab other than chain returns false and does
            // nothing.
            if ((int)note.Body != (int)HeroView.HeroViewTab.chain) return false;

            NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.HeroViewChangeToggle);

            NewHandController.instance.OpenNewHandView();
            StartCoroutine("HeroViewChangeToggleCoroutine");
            return true;
        }

        private IEnumerator HeroViewChangeToggleCoroutine()
        {
            yield return new UnityEngine.WaitForEndOfFrame();

            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            HeroViewTrain hvt = heroView.contentList[2].GetComponent<HeroViewTrain>();
            // Caps how many items the training view lets the player feed at the amount computed in
            // Start.
            hvt.limitAddExpByItemNum = _needEatNum;

            NewHandController.instance.ExceptGameObject(hvt.HeroViewTrainItemList[0].itemGo);
        }

        private void SetExpHandler(ulong guid, uint oldExp, uint newExp)
        {
            if (!Game.GameUtil.IsMainHeroId((uint)guid)) return;

            // Stopping by name first keeps a single running instance when exp and level events
            // arrive together.
            StopCoroutine("SetExpHandlerCoroutine");
            StartCoroutine("SetExpHandlerCoroutine");
        }

        private void SetLevelHandler(ulong guid, uint oldLevel, uint newLevel, HeroInfo oldHeroInfo)
        {
            if (!Game.GameUtil.IsMainHeroId((uint)guid)) return;

            StopCoroutine("SetExpHandlerCoroutine");
            StartCoroutine("SetExpHandlerCoroutine");
        }

        private IEnumerator SetExpHandlerCoroutine()
        {
            // The leave point is recorded on each run, before the frame wait.
            NewHandController.instance.SyncLeavePoint((uint)NewHandLeavePoint.SetExpLevel);

            yield return new UnityEngine.WaitForEndOfFrame();

            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            HeroViewTrain hvt = heroView.contentList[2].GetComponent<HeroViewTrain>();

            NewHandController.instance.OpenNewHandView();

            ItemInfo ii = ItemProxy.instance.GetItemInfo(121000010);
            // Rechecks the live item count. For example, if 10 were held and 7 have been fed, 3
            // remain, so the step is synced and the close button is highlighted.
            if (ii == null || ii.m_uiCount <= _left121000010Num)
            {
                NewHandController.instance.SyncServerStep(stepIndex);
                NewHandController.instance.ExceptGameObject(heroView.closeBtn.gameObject);
            }
            else
            {
                // Yielding a plain value waits one more frame before the training item is
                // highlighted again.
                yield return 1;

                NewHandController.instance.ExceptGameObject(hvt.HeroViewTrainItemList[0].itemGo);
            }
        }
    }
}
