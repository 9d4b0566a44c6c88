/*
 * Guides equipment strengthening in this order: story 700000034, the hero button, tab 3 of
 * HeroView, the first equipment slot with its info panel opened, then the strengthen button. The
 * step ends after story 700000035, which plays either when EquipStrengthenView closes or when the
 * strengthen-click notification arrives. Highlights are placed one frame after a view's open
 * notification, and then the view is fetched from UIMgr. Observers added in Start are removed in
 * OnDestroy while Facade.Instance exists.
 */
using Zenlavio.Game.Model;
using Zenlavio.Hero.View;
using Zenlavio.MainUI;
using Zenlavio.Story.Controller;
using Zenlavio.Equip.Model;
using Zenlavio.UI;
using Observers;
using Observers.Interfaces;
using System;
using UnityEngine;

namespace Zenlavio.NewHand.Controller
{
    /// <summary>
    /// 新手指引-装备强化
    /// </summary>
    public class StepEquip : StepBaseParallel
    {
        protected override void OpenedMainUIView(MainUIView mainUIView)
        {
            PreOpenChildMainUIView();
            StoryController.instance.PlayStory(700000034u, () =>
            {
                NewHandController.instance.OpenNewHandView();
                NewHandController.instance.ExceptGameObject(mainUIView.btnHero.gameObject);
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
            RegisterObserverHeroInfoView();
            RegisterObserverHeroViewChangeToggle();
            RegisterObserverEquipStrengthenView();
            RegisterObserverClickEquipStrengthenHandler();
        }

        private void UnRegisterStep()
        {
            if (Facade.Instance != null)
            {
                RemoveObserverHeroInfoView();
                RemoveObserverHeroViewChangeToggle();
                RemoveObserverEquipStrengthenView();
                RemoveObserverClickEquipStrengthenHandler();
            }
        }

        protected override bool OpenHeroInfoView(INotification note)
        {
            if (note.Type == _open)
            {
                NewHandController.instance.OpenNewHandView();
                StartCoroutine(OpenHeroViewCoroutine());
            }
            return true;
        }

        private System.Collections.IEnumerator OpenHeroViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            // The toggle on the returned highlight object is destroyed and a UIButton is added in
            // its place. A click there runs HeroViewTagsClickHandler, which turns on the real tab
            // 3 in HeroView.
            UnityEngine.GameObject go = heroView.toggleList[3].gameObject;
            UnityEngine.GameObject goClone = NewHandController.instance.ExceptGameObject(go);
            UIToggle uiToggle = goClone.GetComponent<UIToggle>();
            UnityEngine.Object.Destroy(uiToggle);
            UIButton uiButton = goClone.AddComponent<UIButton>();
            uiButton.onClick.Add(new EventDelegate(HeroViewTagsClickHandler));
        }

        private void HeroViewTagsClickHandler()
        {
            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            heroView.toggleList[3].value = true;
        }

        protected override bool HeroViewChangeToggle(INotification note)
        {
            // Only a switch to tab index 3 continues; any other index returns false and leaves the
            // guide unchanged.
            if ((int)note.Body != 3)
                return false;

            NewHandController.instance.OpenNewHandView();
            StartCoroutine("HeroViewChangeToggleCoroutine");
            return true;
        }

        private System.Collections.IEnumerator HeroViewChangeToggleCoroutine()
        {
            yield return new WaitForEndOfFrame();
            HeroView heroView = UIMgr.instance.Get<HeroView>(HeroView.PrefabPath);
            HeroViewEquip hve = heroView.contentList[3] as HeroViewEquip;           
            System.Collections.Generic.List<EquipInfo> equipDataList = new System.Collections.Generic.List<EquipInfo>();
            // Expects HeroEquipDic to hold an entry for the current hero's guid with at least one
            // equip, because equipDataList[0] is passed on below.
            equipDataList = EquipProxy.instance.HeroEquipDic[heroView.CurrentHeroInfo.guid];
            // The returned highlight object, placed with offset (127, -15), has its
            // HeroEquipInfoView opened with the current hero, slot 0, the hero's level and the
            // hero's first equip.
            NewHandController.instance.ExceptGameObject(hve.equipList[0].gameObject, new UnityEngine.Vector2(127f,-15f))
                .GetComponent<HeroEquipInfoView>().OpenUI(heroView.CurrentHeroInfo,0, heroView.CurrentHeroInfo.level, equipDataList[0]);
        }

        protected override bool OpenEquipStrengthenView(INotification note)
        {
            // On open, btnStrengthen is highlighted one frame later. On close, the highlights and
            // mask are cleared and the step finishes after story 700000035.
            if (note.Type == _open)
            {
                NewHandController.instance.OpenNewHandView();
                StartCoroutine(OpenEquipStrengthenViewCoroutine());
            }
            else if (note.Type == _close)
            {
                NewHandController.instance.ClearExceptGameObject();
                NewHandController.instance.ShowMask(false);
                //剧情提示
                StoryController.instance.PlayStory(700000035u, () =>
                {
                    NewHandController.instance.FinishStep(this);
                });
            }

            return true;
        }

        private System.Collections.IEnumerator OpenEquipStrengthenViewCoroutine()
        {
            yield return new WaitForEndOfFrame();
            Zenlavio.Equip.View.EquipStrengthenView esv = UIMgr.instance.Get<Zenlavio.Equip.View.EquipStrengthenView>(Zenlavio.Equip.View.EquipStrengthenView.PrefabPath);
            NewHandController.instance.ExceptGameObject(esv.btnStrengthen);
        }

        /// <summary>
        /// Reacts to any strengthen-click note with the same clean-up and story as closing the
        /// strengthen view.
        /// </summary>
        protected override bool ClickEquipStrengthenHandler(INotification note)
        {
            NewHandController.instance.ClearExceptGameObject();
            NewHandController.instance.ShowMask(false);
            //剧情提示
            StoryController.instance.PlayStory(700000035u, () =>
            {
                NewHandController.instance.FinishStep(this);
            });
            return true;
        }
    }
}
