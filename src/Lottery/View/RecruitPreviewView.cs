/*
 * Builds one button per hero marked to show in team, sorted by HeroUtil.compareHeroesByBaseStar,
 * all in Awake, each flagged by whether the player owns that hero. Tab toggles call SwitchTo,
 * which shows only the buttons of one country or all of them and re-lays the grid. Item-add events
 * refresh the soul count on buttons whose hero soul matches the item. Closing hands RealClose by
 * name to the close animation helper, and RealClose asks UIMgr to close the prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Protocol.ItemInfo;
using Zenlavio.Mgr;
using Zenlavio.UI;
using Zenlavio.Util;

namespace Zenlavio.Lottery.View
{
    /// <summary>
    /// Catalogue of recruitable heroes filtered by country tab; owned heroes show in colour and
    /// clicking a hero opens its illustration.
    /// </summary>
    public class RecruitPreviewView : MonoBehaviour
    {
        /// <summary>
        /// Path by which UIMgr opens and closes this view; RealClose uses it.
        /// </summary>
        public const string PrefabPath = "ui/lottery/recruit_preview_view";

        [SerializeField]
        public GameObject core;

        public UILabel labelAll;
        public UILabel labelWei;
        public UILabel labelShu;
        public UILabel labelWu;
        public UILabel labelQunXiong;

        public UIScrollView scrollviewHeroButtons;
        public UIGrid gridHeroButtons;
        public HeroButtonView heroButtonView;

        /// <summary>
        /// Clones made in Awake; the list does not change afterwards and is read by the filters and
        /// the item handler.
        /// </summary>
        private List<HeroButtonView> _heroButtonViewList = new List<HeroButtonView>();
        /// <summary>
        /// False until the first SwitchTo, so the tab chosen on opening plays no click sound.
        /// </summary>
        private bool _hasChosenDefaultTab = false;

        void Awake()
        {
            labelAll.text = GameUtil.GetCountryName(ECountry.Null);
            labelWei.text = GameUtil.GetCountryName(ECountry.Wei);
            labelShu.text = GameUtil.GetCountryName(ECountry.Shu);
            labelWu.text = GameUtil.GetCountryName(ECountry.Wu);
            labelQunXiong.text = GameUtil.GetCountryName(ECountry.QunXiong);

            List<HeroData> heroDataList = new List<HeroData>();
            foreach (var heroData in HeroData.GetHeroDataDic().Values)
            {
                // Only heroes flagged isShowInTeam are listed.
                if (heroData.isShowInTeam)
                    heroDataList.Add(heroData);
            }
            heroDataList.Sort(HeroUtil.compareHeroesByBaseStar);
            for (int i = 0, iMax = heroDataList.Count; i < iMax; i++)
            {
                // Each clone is a child of the grid.
                var clone = NGUITools.AddChild(gridHeroButtons.gameObject, heroButtonView.gameObject);
                var script = clone.GetComponent<HeroButtonView>();
                // The second argument is true when HeroProxy already has this hero.
                script.SetInfo(heroDataList[i], HeroProxy.instance.GetHero(heroDataList[i].id) != null);
                _heroButtonViewList.Add(script);
            }
            // Hidden only after cloning, since clones copy the template's active state.
            heroButtonView.gameObject.SetActive(false);
        }

        void Start()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            // Subscribed in Start and removed in OnDestroy.
            ItemProxy.instance.Event_AddItemHandler += Proc_AddItem;
        }

        void OnDestroy()
        {
            ItemProxy.instance.Event_AddItemHandler -= Proc_AddItem;
        }

        private void Proc_AddItem(List<ItemInfo> listItemInfo)
        {
            // For each added item, every button whose hero soul ID equals the item's template ID
            // redraws its soul count; the work is items times buttons.
            for (int i = 0, max = listItemInfo.Count; i < max; i++)
            {
                for (int j = 0, jMax = _heroButtonViewList.Count; j < jMax; j++)
                {
                    if (listItemInfo[i].templateid == _heroButtonViewList[j].HeroData.heroSoulID)
                        _heroButtonViewList[j].SetHeroSoulCount(_heroButtonViewList[j].HeroData.heroSoulID);
                }
            }
        }

        private void SwitchTo(ECountry country)
        {
            if (!_hasChosenDefaultTab)
                _hasChosenDefaultTab = true;
            else
                SoundMgr.PlayUI(gameObject);

            for (int i = 0, count = _heroButtonViewList.Count; i < count; i++)
            {
                var view = _heroButtonViewList[i];
                // ECountry.Null acts as the All tab and keeps every button visible.
                view.gameObject.SetActive(country == ECountry.Null || view.HeroData.eCountry == country);
            }
            // Grid and scroll are reset after filtering so the visible buttons pack together from
            // the start.
            gridHeroButtons.Reposition();
            scrollviewHeroButtons.ResetPosition();
        }

        private void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void ClickClose()
        {
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        public void ClickToggleAllHandler(UIToggle clickToggle)
        {
            // Toggles also fire when switched off; only the one turning on acts.
            if (clickToggle.value) SwitchTo(ECountry.Null);
        }

        public void ClickToggleWeiHandler(UIToggle clickToggle)
        {
            if (clickToggle.value) SwitchTo(ECountry.Wei);
        }

        public void ClickToggleShuHandler(UIToggle clickToggle)
        {
            if (clickToggle.value) SwitchTo(ECountry.Shu);
        }

        public void ClickToggleWuHandler(UIToggle clickToggle)
        {
            if (clickToggle.value) SwitchTo(ECountry.Wu);
        }

        public void ClickToggleQunXiongHandler(UIToggle clickToggle)
        {
            if (clickToggle.value) SwitchTo(ECountry.QunXiong);
        }

        public void ClickHeroButtonHandler(HeroButtonView heroButton)
        {
            // Opens the illustration view and hands it the clicked button's hero.
            var view = UIMgr.instance.Open<HeroIllustrationView>(HeroIllustrationView.PrefabPath);
            view.HeroData = heroButton.HeroData;
        }
    }
}
