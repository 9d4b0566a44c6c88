/*
 * Drives a seven-day award window whose art, title, word ids and proxy queries all depend on
 * viewType. Start sets up the art, then Init builds the day toggles, star sprites and labels and
 * starts a half-second countdown coroutine. Choosing a day fills the tab labels and, one frame
 * later, selects the first tab. Choosing a tab shows the half-sale panel, the rank panel or a
 * scroll grid of award items built from table data. Proxy update and daily-refresh events are
 * subscribed in Start and removed in OnDestroy, and all handlers read the shared
 * _currentDaySelectedIndex and _currentTabSelectedIndex.
 */
using System.Collections;
using System.Collections.Generic;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Mgr;
using Zenlavio.SevendaysAward.Controller;
using Zenlavio.SevendaysAward.Model;
using Zenlavio.Util;
using UnityEngine;
using GameBase.ResMgr;
using GameBase.Language;
using Zenlavio.UI;

namespace Zenlavio.SevendaysAward.View
{
    public class SevendaysAwardView : MonoBehaviour
    {
        /// <summary>
        /// Texture name loaded from under "texture/" as the material of npcBackGround in Start.
        /// </summary>
        private const string NPC_BACK_GROUND = "7d_guang_m";

        public GameObject core;

        public UILabel[] m_tabLabels;

        public UISprite[] m_tabTipsIcon;

        public UILabel[] m_daysLabels;

        public UISprite[] m_daysSlectSprite;

        public UISprite[] m_daysUnSelectSprite;

        public UISprite[] m_daysTipsIcon;

        public List<UIToggle> m_tabListToggle;

        public List<UIToggle> m_dayListToggle;

        public SevendaysAwardInfoView m_Template;

        public UIScrollView m_scrollView;

        public UIGrid m_grid;

        public SevendaysAwardHalfSaleView m_halfSaleView;

        public SevendaysAwardRankView m_rankView;

        public UILabel unactivedTitleLabel;

        public UILabel unactivedTimeLabel;

        public UILabel closeTitleLabel;

        public UILabel closeTimeLabel;

        public UITexture player;

        public UITexture npcBackGround;

        public UISprite backGround;

        public List<UISprite> dayStarSpriteList;

        public List<UILabel> dayCount;

        public UILabel currDayNum;

        public Transform titleMultiLabelTransform;

        /// <summary>
        /// Index 0 is used for the Server view and index 1 for both Individuality views, here and
        /// in BACKGROUNDS.
        /// </summary>
        private List<string> NPC_BODYS;

        private List<string> BACKGROUNDS;

        public SevenDayType viewType;

        /// <summary>
        /// Keyed by sevendaysAwardId, holding the item views of the current tab only, so that a
        /// single item can be refreshed when the proxy reports its id.
        /// </summary>
        private Dictionary<uint, SevendaysAwardInfoView> _sevendaysAwardInfoViewDic;

        /// <summary>
        /// The first day selection plays no click sound; later ones do.
        /// </summary>
        private bool _hasChosenDefaultDayTab;

        /// <summary>
        /// The first tab selection after a day change plays no sound, because
        /// ClickDaysToggleHandler clears this flag before the coroutine auto-selects tab 0.
        /// </summary>
        private bool _hasChosenDefaultTypeTab;

        private int _defaultTabSelectedIndex;

        private int _currentTabSelectedIndex;

        private int _defaultDaySelectedIndex;

        private int _currentDaySelectedIndex;

        /// <summary>
        /// Swallows the very first tab activation in ClickTabToggleHandler, so that it builds no
        /// list and plays no sound.
        /// </summary>
        private bool isFrist;

        #region public func --------------------------------------  

        public SevendaysAwardView()
        {
            dayStarSpriteList = new List<UISprite>();
            dayCount = new List<UILabel>();

            NPC_BODYS = new List<string>();
            NPC_BODYS.Add("body_caiwenji");
            NPC_BODYS.Add("body_wangyuanji");

            BACKGROUNDS = new List<string>();
            BACKGROUNDS.Add("huodong_bg1");
            BACKGROUNDS.Add("huodong_bg4");

            isFrist = true;
        }

        public static string PrefabPath = "ui/sevendays_award/sevendays_award_view";


        #endregion

        #region private func -------------------------------------------

        /// <summary>
        /// The title is set before the switch and then overwritten with word 135000029 in the
        /// Individuality branch. Only the Server type requests rank data.
        /// </summary>
        private void Start()
        {
            UIUtil.SetText(titleMultiLabelTransform, Language.GetLanguageById(135000028));
            switch(viewType)
            {
                case SevenDayType.Server:
                    SevendaysAwardController.instance.GetSevenDayRank();
                    player.material = HeroUtil.LoadHeroBodyMat(NPC_BODYS[0]);
                    backGround.spriteName = BACKGROUNDS[0];
                    UIUtil.SetText(titleMultiLabelTransform , Language.GetLanguageById(135000028));
                    break;
                case SevenDayType.IndividualityOne:
                case SevenDayType.IndividualityTwo:
                    player.material = HeroUtil.LoadHeroBodyMat(NPC_BODYS[1]);
                    backGround.spriteName = BACKGROUNDS[1];
                    UIUtil.SetText(titleMultiLabelTransform, Language.GetLanguageById(135000029));
                    // Index 4 is the rank tab in ClickTabToggleHandler, so the Individuality types
                    // hide ranking.
                    m_tabListToggle[4].gameObject.SetActive(false);
                    break;
            }
            npcBackGround.material = ResMgr.instance.Load<Material>("texture/" + NPC_BACK_GROUND);
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            // The dictionary has to exist before RegisterHandler, because an update event reads it
            // straight away.
            _sevendaysAwardInfoViewDic = new Dictionary<uint, SevendaysAwardInfoView>();
            Init();
            RegisterHandler();
        }

        private void RegisterHandler()
        {
            SevendaysAwardProxy.instance.sevendaysDataUpdate += UpdateSevendaysDataHandler;
            SevendaysAwardProxy.instance.DailyRefreshHandler += DailyRefresh;
        }

        /// <summary>
        /// Removes exactly the two handlers added above; OnDestroy calls it so that the proxy stops
        /// calling into a destroyed view.
        /// </summary>
        private void UnregisterHandler()
        {
            SevendaysAwardProxy.instance.sevendaysDataUpdate -= UpdateSevendaysDataHandler;
            SevendaysAwardProxy.instance.DailyRefreshHandler -= DailyRefresh;
        }

        void OnDestroy()
        {
            UnregisterHandler();
        }

        /// <summary>
        /// Refreshes the matching item if it is on screen, then rebuilds the whole current tab and
        /// the tip icons. The rebuild does nothing if that tab toggle is off, or while isFrist is
        /// still set.
        /// </summary>
        private void UpdateSevendaysDataHandler(uint id)
        {
            if(_sevendaysAwardInfoViewDic.ContainsKey(id))
            {
                _sevendaysAwardInfoViewDic[id].UpdateSevendaysAwardData();
            }
            ClickTabToggleHandler(m_tabListToggle[_currentTabSelectedIndex]);
            UpdateTipsIcon();
        }

		private void UpdateSevendaysRankDataHandler()
		{

		}

        /// <summary>
        /// Reruns Init, which resets the day toggles for the new current day and starts another
        /// StartTimer coroutine.
        /// </summary>
        private void DailyRefresh()
        {
            Init();
        }

        /// <summary>
        /// Both proxy values are bit masks where bit i lights icon i. tipsTab drives the day icons
        /// and tipsDays drives the tab icons of the selected day. For example, a mask of 5 (binary
        /// 101) shows icons 0 and 2.
        /// </summary>
        private void UpdateTipsIcon()
        {
            byte tipsTab = SevendaysAwardProxy.instance.GetTipsDays(viewType);
            byte tipsDays = SevendaysAwardProxy.instance.GetTipsTagsByDayId((uint)_currentDaySelectedIndex + 1, viewType);
            uint currDay = SevendaysAwardProxy.instance.GetCurrentDay(viewType);
            for(int i = 0, imax = m_tabTipsIcon.Length; i < imax; i++)
            {
                m_tabTipsIcon[i].gameObject.SetActive((tipsDays & (1 << i)) > 0); 
            }
            // A day later than the current one shows no tab tips. For example, with currDay 3,
            // selecting index 4 (day 5) gives 5 > 3, so all tab icons are hidden.
            if(_currentDaySelectedIndex + 1 > currDay)
            {
                for(int i = 0, imax = m_tabTipsIcon.Length; i < imax; i++)
                {
                    m_tabTipsIcon[i].gameObject.SetActive(false);
                }
            }
            for(int i = 0, imax = m_daysTipsIcon.Length; i < imax; i++)
            {
                m_daysTipsIcon[i].gameObject.SetActive((tipsTab & (1 << i)) > 0);
            }
        }

        /// <summary>
        /// Init requires curDay to be between 1 and the number of day toggles, because it selects
        /// toggle curDay - 1. Indices at or above curDay are grayed; with curDay 3, indices 0 to 2
        /// stay normal and indices 3 and up turn gray.
        /// </summary>
        private void Init()
        {
            uint curDay = SevendaysAwardProxy.instance.GetCurrentDay(viewType);
            int group = UIMgr.ToggleGroupIndex;
            UIToggle uiToggle = null;
            for(int i = 0, imax = m_dayListToggle.Count; i < imax; i++)
            {
                uiToggle = m_dayListToggle[i];
                uiToggle.mValue = false;
                uiToggle.group = group;
                m_daysUnSelectSprite[i].color = i >= curDay ? UIUtil.GrayColor : UIUtil.NormalColor;
                m_daysSlectSprite[i].color = i >= curDay ? UIUtil.GrayColor : UIUtil.NormalColor;
                // Day labels use consecutive word ids from a base. For Server at index 2 this
                // gives 135000001 + 2 = 135000003, and the Individuality bases come from the
                // proxy.
                uint labelsId = 135000001;
                switch(viewType)
                {
                    case SevenDayType.Server:
                        labelsId = 135000001;
                        break;
                    case SevenDayType.IndividualityOne:
                        labelsId = SevendaysAwardProxy.instance.GetLabelWordsIdByIndex(0);
                        break;
                    case SevenDayType.IndividualityTwo:
                        labelsId = SevendaysAwardProxy.instance.GetLabelWordsIdByIndex(1);
                        break;
                }
                m_daysLabels[i].text = Language.GetLanguageById(labelsId + (uint)i);
            }
            m_dayListToggle[(int)curDay - 1].mValue = true;
            group = UIMgr.ToggleGroupIndex;
            for(int i = 0, imax = m_tabListToggle.Count; i < imax; i++)
            {
                uiToggle = m_tabListToggle[i];
                uiToggle.group = group;
            }
            // Star i stays normal while its day number i + 1 is no later than curDay. With curDay
            // 2, stars 0 and 1 are normal and the rest are gray.
            for(int i = 0, imax = dayCount.Count; i < imax; i++)
            {
                dayCount[i].text = (i + 1).ToString();
                if(i + 1 <= curDay)
                {
                    dayStarSpriteList[i].color = UIUtil.NormalColor;
                }
                else
                {
                    dayStarSpriteList[i].color = UIUtil.GrayColor;
                }
            }
            // The template stays hidden; CreateAwardItems activates each clone on its own.
            m_Template.gameObject.SetActive(false);
            closeTitleLabel.text = Language.GetLanguageById(135000021);
            unactivedTitleLabel.text = Language.GetLanguageById(135000020);
            StartCoroutine(StartTimer());
        }

        /// <summary>
        /// Every half second it refreshes both countdowns. While a type is not flagged in
        /// unactivedSevenday or closeSevenday, the label shows the formatted difference from the
        /// open-server time; otherwise it shows word 135000024. The loop only ends when the
        /// coroutine stops with its object.
        /// </summary>
        private IEnumerator StartTimer()
        {
            GameData gameData = GameData.GetGameData();
            while(true)
            {
                if(!SevendaysAwardProxy.instance.unactivedSevenday[viewType])
                {
                    long lastTime = gameData.sevenDayActiveTime - SevendaysAwardProxy.instance.GetOpenServerTime(viewType);
                    string time = TimeUtil.FormatTimeToDHMSCN(lastTime);
                    unactivedTimeLabel.text = time;
                }
                else
                {
                    unactivedTimeLabel.text = Language.GetLanguageById(135000024);
                }
                if(!SevendaysAwardProxy.instance.closeSevenday[viewType])
                {
                    long lastTime = SevendaysAwardProxy.instance.GetRewardTime(viewType) - SevendaysAwardProxy.instance.GetOpenServerTime(viewType);
                    string time = TimeUtil.FormatTimeToDHMSCN(lastTime);
                    closeTimeLabel.text = time;
                }
                else
                {
                    closeTimeLabel.text = Language.GetLanguageById(135000024);
                }
                yield return new WaitForSeconds(0.5f);
            }
        }

        /// <summary>
        /// Clears the grid and the id map, then wraps each table row for tabId and the type id,
        /// sorts the rows with SortingAwardItems and clones the template once per row in that
        /// order.
        /// </summary>
        private void CreateAwardItems(uint tabId)
        {
            DestroyAwardItems();
            _sevendaysAwardInfoViewDic.Clear();
            List<SevendaysAwardData> sevendaysAwardDataList = SevendaysAwardData.GetSevendaysAwardDataByTabId(tabId, (uint)SevendaysAwardProxy.instance.GetTypeId(viewType));
            List<SevendaysAwardInfo> sevendaysAwardInfoList = new List<SevendaysAwardInfo>();
            for(int i = 0, imax = sevendaysAwardDataList.Count; i < imax; i++)
            {
                var v = sevendaysAwardDataList[i];
                var sevendaysAwardInfo = new SevendaysAwardInfo(v);
                sevendaysAwardInfoList.Add(sevendaysAwardInfo);
            }
            sevendaysAwardInfoList.Sort(SevendaysAwardUtil.SortingAwardItems);
            for(int i = 0, imax = sevendaysAwardInfoList.Count; i < imax; i++)
            {
                var obj = Object.Instantiate(m_Template.gameObject) as GameObject;
                obj.gameObject.SetActive(true);
                // SetParent with false keeps local values, and the local transform is then reset
                // so each clone starts at the grid origin before Reposition lays them out.
                obj.transform.SetParent(m_grid.transform, false);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.localRotation = Quaternion.identity;
                var info = obj.GetComponent<SevendaysAwardInfoView>();
                // Dictionary.Add throws if two rows of one tab share a sevendaysAwardId.
                _sevendaysAwardInfoViewDic.Add(sevendaysAwardInfoList[i].Data.sevendaysAwardId, info);
                uint currDay = SevendaysAwardProxy.instance.GetCurrentDay(viewType);
                bool IsEnd = SevendaysAwardProxy.instance.IsEndBySevendaysAwardData(viewType , sevendaysAwardInfoList[i].Data);
                // The second argument says whether the selected day is reached. For example,
                // selected index 1 (day 2) with currDay 2 gives 2 <= 2, which is true.
                info.SetData(sevendaysAwardInfoList[i].Data, _currentDaySelectedIndex + 1 <= currDay, IsEnd);
            }
            // Lays out the new clones and then scrolls back to the start, so the list opens at its
            // first item.
            m_grid.Reposition();
            m_scrollView.ResetPosition();
        }

        private void DestroyAwardItems()
        {
            TransformUtil.ClearChildren(m_grid.transform, true);
        }

        #endregion

        #region  delegate and event --------------------------------------

        public int DefaultTabSelectedIndex
        {
            set
            {
                _defaultTabSelectedIndex = value;
            }
            get
            {
                return _defaultTabSelectedIndex;
            }
        }

        public int DefaultDaySelectedIndex
        {
            set
            {
                _defaultDaySelectedIndex = value;
            }
            get
            {
                return _defaultDaySelectedIndex;
            }
        }

        /// <summary>
        /// Ignores toggles turning off and the first activation. Index 3 shows the half-sale panel,
        /// index 4 the rank panel, and any other index the scroll list. The tab table for the
        /// selected day is indexed by tab position, so it needs a row at that index for indices
        /// other than 4.
        /// </summary>
        public void ClickTabToggleHandler(UIToggle uiToggle)
        {
            if(!uiToggle.value)
            {
                return;
            }
            if(isFrist)
            {
                isFrist = false;
                return;
            }
            if(!_hasChosenDefaultTypeTab)
            {
                _hasChosenDefaultTypeTab = true;
            }
            else
            {
                SoundMgr.PlayUI(gameObject, Zenlavio.UI.Component.EUISoundType.On);
            }
            int index = m_tabListToggle.IndexOf(uiToggle);
            _currentTabSelectedIndex = index;
            bool isHalfSaleView = index == 3;
            bool isRankView = index == 4;
            m_halfSaleView.gameObject.SetActive(isHalfSaleView);
            m_rankView.gameObject.SetActive(isRankView);
            m_scrollView.gameObject.SetActive(!isHalfSaleView && !isRankView);
            uint day = (uint)_currentDaySelectedIndex + 1;
            List<SevendaysTabsData> sevendaysTabsDataList = SevendaysTabsData.GetSevendaysDataByDay(day, (uint)SevendaysAwardProxy.instance.GetTypeId(viewType));
            if(isRankView)
            {
                // The rank path looks up data by day number only, with no viewType.
                List<SevenDayRankElement> rankData = SevendaysAwardProxy.instance.GetSevenDayRankDataByDay(day);
                SevenDaysRankData sevendaysRankData = SevenDaysRankData.GetSevendaysAwardData(day);
                m_rankView.SetData(rankData, sevendaysRankData, day);
            }
            else if(!isHalfSaleView)
            {
                uint tabId = sevendaysTabsDataList[_currentTabSelectedIndex].tabId;
                CreateAwardItems(tabId);
            }
            else
            {
                uint curDay = SevendaysAwardProxy.instance.GetCurrentDay(viewType);
                uint tabId = sevendaysTabsDataList[_currentTabSelectedIndex].tabId;
                List<SevendaysAwardData> sevendaysHalfSaleList = SevendaysAwardData.GetSevendaysAwardDataByTabId(tabId, (uint)SevendaysAwardProxy.instance.GetTypeId(viewType));
                // The half-sale panel is filled only when the tab has exactly one row; otherwise
                // it keeps its previous content.
                if(sevendaysHalfSaleList.Count == 1)
                {
                    m_halfSaleView.SetData(sevendaysHalfSaleList[0], _currentDaySelectedIndex + 1 <= curDay, viewType);
                }
            }
        }

        public void ClickRankHelp()
        {
            // The help view gets the selected day number, which is its index plus one.
            var rankHelpView = UIMgr.instance.Open<SevenDayRankHelpView>("ui/sevendays_award/seven_day_rank_help_view");
            rankHelpView.Day = (uint)_currentDaySelectedIndex + 1;
        }

        public void ClickClose()
        {
            // Passes the name of RealClose as a string, so that method name and this string have
            // to match.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        private void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
        /// <summary>
        /// Rejects days that have not opened yet, and otherwise sets the day label, the selected
        /// index, the tab names, the rank tab name and the tips before auto-selecting the first
        /// tab.
        /// </summary>
        public void ClickDaysToggleHandler(UIToggle uiToggle)
        {
            if(!uiToggle.value)
            {
                return;
            }
            if(!_hasChosenDefaultDayTab)
            {
                _hasChosenDefaultDayTab = true;
            }
            else
            {
                SoundMgr.PlayUI(gameObject, Zenlavio.UI.Component.EUISoundType.On);
                _hasChosenDefaultTypeTab = false;
            }
            int index = m_dayListToggle.IndexOf(uiToggle);
            uint curDay = SevendaysAwardProxy.instance.GetCurrentDay(viewType);
            // Day index 3 (day 4) with curDay 3 gives 3 <= 3, so the error names day 4 and the
            // previous day toggle is turned back on.
            if(curDay <= index)
            {
                Alert.FlyWordErr(Language.GetLanguageById(135000027 , index + 1));
                m_dayListToggle[_currentDaySelectedIndex].value = true;
                return;
            }
            currDayNum.text = Language.GetLanguageById(137000029 , index + 1);
            _currentDaySelectedIndex = index;
            List<SevendaysTabsData> sevendaysTabNameList = SevendaysTabsData.GetSevendaysDataByDay((uint)index + 1, (uint)SevendaysAwardProxy.instance.GetTypeId(viewType));
            // Only as many tab labels as the table has rows for that day are rewritten; the others
            // keep their old text.
            for(int i = 0, imax = sevendaysTabNameList.Count; i < imax; i++)
            {
                m_tabLabels[i].text = Language.GetLanguageById(sevendaysTabNameList[i].tabNameUIWord);
            }
            // The rank tab label comes from the rank table for this day rather than from the tab
            // table.
            m_tabLabels[4].text = Language.GetLanguageById(SevenDaysRankData.GetSevendaysAwardData((uint)index + 1).tabName);
            UpdateTipsIcon();
            StartCoroutine(TabListToggleCoroutine());
        }

        /// <summary>
        /// The toggle value is set first because ClickTabToggleHandler returns early when the value
        /// is false. The handler is then called directly after the frame, so the first tab is
        /// rebuilt for the new day whether or not the toggle change triggered it.
        /// </summary>
        private System.Collections.IEnumerator TabListToggleCoroutine()
        {
            m_tabListToggle[0].value = true;
            yield return new WaitForEndOfFrame();
            ClickTabToggleHandler(m_tabListToggle[0]);
        }

        private void ResetDayToggle()
        {
            m_dayListToggle[_currentDaySelectedIndex].value = true;
        }
        #endregion
    }
}
