/*
 * Guides equipment awakening through the hero screen. Story 700000054 leads to the hero button.
 * HeroView then selects the hero whose guid matches one of the first two createPlayerId values and
 * highlights that hero's first equip slot. SelectItemView highlights templetList[3] with guider
 * talk 900001113, and EquipNewView hands its tab-3 toggle to the guide and highlights it with talk
 * 900001137. Switching to that tab either highlights the awake button or, when
 * CheckNeedItem(false) fails, ends the step at once; a 100683 notification also ends it. OnDestroy
 * removes the five observers that Start subscribes and restores the taken toggle.
 */
using Zenlavio.EquipNew.View;
using Zenlavio.Hero.View;
using Zenlavio.MainUI;
using Zenlavio.Story.Controller;
using Zenlavio.Recycle.View;
using Zenlavio.UI;
using Zenlavio.Game;
using Observers;
using Observers.Interfaces;
using System.Collections.Generic;
using System;
using UnityEngine;
using Zenlavio.Hero.Model;
using Zenlavio.Game.Model;
using Zenlavio.Equip.View;

namespace Zenlavio.NewHand.Controller
{
    /// <summary>
    /// 新手指引-装备新唤醒玩法
    /// </summary>
    public class StepEquipNewAwake : StepBaseParallel
    {
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            StoryController.instance.PlayStory(700000054u, PlayStory1Complate);
        }

        /// <summary>
        /// Takes no arguments, so it fetches MainUIView itself through UIMgr before highlighting
        /// btnHero.
        /// </summary>
        private void PlayStory1Complate()
        {
            MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
            NewHandController.instance.OpenNewHandView();
            NewHandController.instance.ExceptGameObject(mainUIView.btnHero.gameObject);
        }

        protected override void Start()
        {
            base.Start();
            // The view prefab paths serve as notification names here, and the awake reply is
            // subscribed under the string "100683".
            Facade.Instance.RegisterObserver(HeroView.PrefabPath, OpenedHeroView);
            Facade.Instance.RegisterObserver(SelectItemView.PrefabPath, OpenedSelectItemView);
            Facade.Instance.RegisterObserver(EquipNewView.PrefabPath, OpenedEquipNewStrengthenRefineView);
            RegisterObserverEquipNewStrengthenRefineViewChangeToggle();
            Facade.Instance.RegisterObserver(100683.ToString(), LOBBY2CLIENT_AWAKEEQUIP_RET_Handler);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Facade.Instance.RemoveObserver(HeroView.PrefabPath, OpenedHeroView);
            Facade.Instance.RemoveObserver(SelectItemView.PrefabPath, OpenedSelectItemView);
            Facade.Instance.RemoveObserver(EquipNewView.PrefabPath, OpenedEquipNewStrengthenRefineView);
            RemoveObserverEquipNewStrengthenRefineViewChangeToggle();
            Facade.Instance.RemoveObserver(100683.ToString(), LOBBY2CLIENT_AWAKEEQUIP_RET_Handler);
            RestoreGuideToggle();
        }

        private bool OpenedHeroView(INotification note)
        {
            if (note.Type == _open)
            {
                StartCoroutine("OpenedHeroViewCoroutine");  
            }
            return true;
        }

        private System.Collections.IEnumerator OpenedHeroViewCoroutine()
        {
            NewHandController.instance.OpenNewHandView();
            yield return new WaitForEndOfFrame();
            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            //滚动并选择指定英雄
            uint[] ids = GameData.GetGameData().createPlayerId;
            // Scans the avatars in order, skips those without HeroInfo, and selects the first
            // whose guid equals ids[0] or ids[1]. With no match the current selection stays. ids
            // must hold at least two entries.
            for (int i = 0, count = heroView._heroBarView.HeroAvatarViewList.Count; i < count; i++)
            {
                HeroAvatarView item = heroView._heroBarView.HeroAvatarViewList[i];
                if (item.HeroInfo == null)
                    continue;

                if (item.HeroInfo.guid == ids[0]|| item.HeroInfo.guid == ids[1])
                {
                    heroView._heroBarView.SelectIndex(i);
                    break;
                }
            }
            // A second frame passes after SelectIndex, and only then is heroEquipList[0] read and
            // highlighted.
            yield return new WaitForEndOfFrame();
            NewHandController.instance.ExceptGameObject(heroView.equip.heroEquipList[0].gameObject);
        }

        private bool OpenedSelectItemView(INotification note)
        {
            if (note.Type == _open)
            {
                NewHandController.instance.OpenNewHandView();
                StartCoroutine("OpenedSelectItemViewCoroutine");
            }
            return true;
        }

        private System.Collections.IEnumerator OpenedSelectItemViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            SelectItemView selectItemView = UIMgr.instance.Get<SelectItemView>(SelectItemView.PrefabPath);
            NewHandController.instance.ExceptGameObject(selectItemView.templetList[3].gameObject);
            NewHandController.instance.GuiderTalk(900001113u, new Vector3(-200,90,0));
        }

        private bool OpenedEquipNewStrengthenRefineView(INotification note)
        {
            if (note.Type == _open)
            {
                NewHandController.instance.OpenNewHandView();
                StartCoroutine("OpenedEquipNewStrengthenRefineViewCoroutine");
            }
            else if (note.Type == _close)
            {
                // On close the taken toggle is restored first, then the guide reopens and
                // highlights the hero view's close button.
                RestoreGuideToggle();
                NewHandController.instance.OpenNewHandView();
                HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
                NewHandController.instance.ExceptGameObject(heroView.closeBtn.gameObject);
            }
            return true;
        }

        private System.Collections.IEnumerator OpenedEquipNewStrengthenRefineViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            EquipNewView view = UIMgr.instance.Get<EquipNewView>(EquipNewView.PrefabPath);
            EquipNewStrengthenRefineView equipNewStrengthenRefineView = view.equipControlView;
            GameObject goClone = equipNewStrengthenRefineView.toggleList[3].gameObject;
            // The EventDelegate names EquipNewStrengthenRefineViewChangeToggleSimulate by string,
            // so that method must keep its name; when called, it turns on the real tab 3.
            TakeGuideToggle(goClone.GetComponent<UIToggle>(), new EventDelegate(this, "EquipNewStrengthenRefineViewChangeToggleSimulate"));
            NewHandController.instance.ExceptGameObject(goClone);
            //剧情提示
            NewHandController.instance.GuiderTalk(900001137u, new Vector3(0, -100, 0));
        }

        private void EquipNewStrengthenRefineViewChangeToggleSimulate()
        {
            EquipNewView view = UIMgr.instance.Get<EquipNewView>(EquipNewView.PrefabPath);
            EquipNewStrengthenRefineView equipNewStrengthenRefineView = view.equipControlView;
            equipNewStrengthenRefineView.toggleList[3].value = true;

        }

        protected override bool EquipNewStrengthenRefineViewChangeToggle(INotification note)
        {
            // Only tab index 3 continues; any other index returns false.
            if ((int)note.Body != 3)
                return false;

            NewHandController.instance.OpenNewHandView();
            StartCoroutine("OpenEquipNewAwakeCoroutine");
            return true;
        }

        private System.Collections.IEnumerator OpenEquipNewAwakeCoroutine()
        {
            yield return new WaitForEndOfFrame();
            EquipNewView view = UIMgr.instance.Get<EquipNewView>(EquipNewView.PrefabPath);
            EquipNewStrengthenRefineView equipNewStrengthenRefineView = view.equipControlView;
            EquipNewAwakeView snv = equipNewStrengthenRefineView.contentsList[3] as EquipNewAwakeView;
            // If CheckNeedItem(false) is true, the parent of the awake button is highlighted.
            // Otherwise the highlights and mask are cleared and the step finishes right away.
            if (snv.CheckNeedItem(false))
            {
                NewHandController.instance.ExceptGameObject(snv.btnAwake.parent.gameObject);
            }
            else
            {
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.FinishStep(this);
            }
        }

        /// <summary>
        /// Returns false at the first active entry whose CheckNeedRes(false) fails. Inactive
        /// entries are skipped, and an empty list gives true; with three entries where only an
        /// inactive one fails, the result is true.
        /// </summary>
        private bool ObtainedEnoughMaterial(List<NeedResView> list)
        {
            for (int i = 0, max = list.Count; i < max; i++)
            {
                if (list[i].gameObject.activeSelf && !list[i].CheckNeedRes(false))
                    return false;
            }
            return true;
        }

        private bool LOBBY2CLIENT_AWAKEEQUIP_RET_Handler(INotification note)
        {
            // Any 100683 notification, whatever its body, clears the highlights and mask and
            // finishes the step.
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.ShowMask(false);
            NewHandController.instance.FinishStep(this);
           
            return true;
        }

    }

}
