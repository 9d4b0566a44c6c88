/*
 * One ranking window serves two modes, selected by isJifen, which must be set before Start runs.
 * Start lays out the panels for that mode and labels the tabs: five tabs in jifen mode (four
 * countries plus rewards), only tabs 0 and 4 in zhengba mode. It then subscribes InitData to the
 * matching proxy update event and requests rank data. InitData refreshes the header labels,
 * restarts the reward countdown and calls SetRankData. Tab clicks set _currentSelectedIndex and
 * call SetRankData again. Indexes 0–3 show the player list, and any other index shows the reward
 * tiers.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.ServerWar.Controller;
using Zenlavio.ServerWar.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.ServerWar.View
{
    public class ServerWarRankView : MonoBehaviour
    {
        /// <summary>
        /// The panel y position, clip height and background height differ by mode. Start picks one
        /// set based on isJifen.
        /// </summary>
        const int JIFEN_PANEL_Y = 133;
        const int JIFEN_PANEL_HEIGHT = 478;
        const int JIFEN_BG_HEIGHT = 494;

        const int ZHENGBA_PANEL_Y = 154;
        const int ZHENGBA_PANEL_HEIGHT = 518;
        const int ZHENGBA_BG_HEIGHT = 535;

        public const string PREFAB_PATH = "ui/server_war/server_war_rank_view";

        public GameObject core;
        public UIPanel rankPanel;
        public UIScrollView rankScrollView;
        public UIGrid rankItemViewGrid;

        public UIPanel rewardPanel;
        public UIScrollView rewardScrollView;
        public UIGrid rewardItemViewGrid;

        public UISprite jifenAndZhengBaBg;

        public UILabel labelRank;
        public UILabel labelScore;
        public UILabel labelReward;
        public GameObject bgReward;

        public UIGrid tabGrid;
        public List<UIToggle> toggleList;
        public List<UILabel> toggleLableList;

        /// <summary>
        /// The grids must already hold at least 25 rank rows and 12 reward rows, because
        /// SetRankData calls GetChild up to these indexes.
        /// </summary>
        const int MAX_RANK_COUNT = 25;
        const int MAX_REWARD_COUNT = 12;

        //积分和争霸
        public GameObject jifenObj;
        public GameObject zhengbaObj;

        /// <summary>
        /// Index into toggleList of the tab marked startsActive in Start. It must point at a tab
        /// that is visible in the chosen mode.
        /// </summary>
        int _defaultSelectedIndex;

        public int DefaultSelectedIndex
        {
            get
            {
                return _defaultSelectedIndex;
            }
            set
            {
                this._defaultSelectedIndex = value;
            }
        }

        /// <summary>
        /// The tab currently shown. Values 0–3 map to countries, and every other value, including
        /// -1, shows the reward pane.
        /// </summary>
        int _currentSelectedIndex;


        [HideInInspector]
        public bool isJifen;

        /// <summary>
        /// Reward rows are filled only the first time the reward pane is shown. Later visits only
        /// reset the scroll position.
        /// </summary>
        bool _isInitedRewardView;
        void Start()
        {
            labelRank.text  = string.Empty;
            labelScore.text = string.Empty;
            labelReward.text = string.Empty;

            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);
            Vector3 v3 = rankPanel.transform.localPosition;
            // Both panels get the same y position and clip region, so the rank list and the reward
            // list occupy the same space.
            v3.y = isJifen ? JIFEN_PANEL_Y : ZHENGBA_PANEL_Y;
            rankPanel.transform.localPosition = v3;
            rewardPanel.transform.localPosition = v3;

            Vector4 v4 = rankPanel.baseClipRegion;
            v4.w = isJifen ? JIFEN_PANEL_HEIGHT : ZHENGBA_PANEL_HEIGHT;
            rankPanel.baseClipRegion = v4;
            rewardPanel.baseClipRegion = v4;
            // Every visible tab gets the same group number from UIMgr, so only one tab can be on
            // at a time.
            int group = UIMgr.ToggleGroupIndex;
            if (isJifen)
            {
                jifenAndZhengBaBg.height = JIFEN_BG_HEIGHT;
                jifenObj.SetActive(true);
                zhengbaObj.SetActive(false);

                var toggle0 = toggleList[0];
                toggle0.gameObject.SetActive(true);
                toggleLableList[0].text = Language.GetLanguageById(100100501);
                toggle0.group = group;
                var toggle1 = toggleList[1];
                toggle1.gameObject.SetActive(true);
                toggleLableList[1].text = Language.GetLanguageById(100100502);
                toggle1.group = group;
                var toggle2 = toggleList[2];
                toggle2.gameObject.SetActive(true);
                toggleLableList[2].text = Language.GetLanguageById(100100503);
                toggle2.group = group;
                var toggle3 = toggleList[3];
                toggle3.gameObject.SetActive(true);
                toggleLableList[3].text = Language.GetLanguageById(100100504);
                toggle3.group = group;
                var toggle4 = toggleList[4];
                toggle4.gameObject.SetActive(true);
                toggleLableList[4].text = Language.GetLanguageById(14810070);
                toggle4.group = group;
                toggleList[this._defaultSelectedIndex].startsActive =true;

                tabGrid.Reposition();

                // The handler is subscribed before the request, so later data updates re-run
                // InitData. If the request call returns true, InitData also runs right away
                // without waiting for the event.
                ServerWarProxy.instance.updateJifenRankDataHandler += InitData;

                if (ServerWarController.instance.DoRequestJifenRankData())
                {
                    InitData();
                }

            }
            else
            {
                jifenAndZhengBaBg.height = ZHENGBA_BG_HEIGHT;
                jifenObj.SetActive(false);
                zhengbaObj.SetActive(true);


                var toggle0 = toggleList[0];
                toggle0.gameObject.SetActive(true);
                toggleLableList[0].text = Language.GetLanguageById(14810069);
                toggle0.group = group;
                var toggle1 = toggleList[1];
                // In zhengba mode only tab 0 (the fight ranking) and tab 4 (the rewards) stay
                // visible.
                toggle1.gameObject.SetActive(false);
                var toggle2 = toggleList[2];
                toggle2.gameObject.SetActive(false);
                var toggle3 = toggleList[3];
                toggle3.gameObject.SetActive(false);
                var toggle4 = toggleList[4];
                toggle4.gameObject.SetActive(true);
                toggleLableList[4].text = Language.GetLanguageById(14810070);
                toggle4.group = group;
                tabGrid.Reposition();

                toggleList[this._defaultSelectedIndex].startsActive =true;

                ServerWarProxy.instance.updateZhengbaRankDataHandler += InitData;

                if (ServerWarController.instance.DoRequestZhengbaRankData())
                {
                    InitData();
                }


            }
        }

        void OnDestroy()
        {
            // Both handlers are removed, but only while the proxy instance still exists. Removing
            // a delegate that was never added has no effect in C#.
            if (ServerWarProxy.instance != null)
            {
                ServerWarProxy.instance.updateJifenRankDataHandler -= InitData;
                ServerWarProxy.instance.updateZhengbaRankDataHandler -= InitData;
            }
        }

        void InitData()
        {
            if (isJifen)
            {
                // A JifenRank of zero or less shows the text 14810075 instead of the country and
                // rank.
                if (ServerWarProxy.instance.JifenRank > 0)
                {
                    labelRank.text = Language.GetLanguageById(14810071, GameUtil.GetCountryName(ServerWarProxy.instance.ECountry), ServerWarProxy.instance.JifenRank.ToString() );
                }
                else
                {
                    labelRank.text = Language.GetLanguageById(14810075);
                }
                
                labelScore.text = Language.GetLanguageById(14810072, ServerWarProxy.instance.Score );
            }
            // The countdown is stopped by name before restarting, so repeated updates never run
            // two countdowns. Stopping by string only works because it is also started by string.
            StopCoroutine("UpdateRewardTimeCoroutine");
            StartCoroutine("UpdateRewardTimeCoroutine");
            SetRankData();
        }

        void SetRankData()
        {
            ECountry _ECountry = ECountry.Null;
            switch (this._currentSelectedIndex)
            {
                case 0:
                    _ECountry = ECountry.Wei;
                    break;
                case 1:
                    _ECountry = ECountry.Shu;
                    break;
                case 2:
                    _ECountry = ECountry.Wu;
                    break;
                case 3:
                    _ECountry = ECountry.QunXiong;
                    break;
                default:
                    _ECountry = ECountry.Null;
                    break;
            }

            if (_ECountry != ECountry.Null)
            {
                rankItemViewGrid.transform.parent.gameObject.SetActive(true);
                rewardItemViewGrid.transform.parent.gameObject.SetActive(false);
                if (isJifen)
                {
                    var x = ServerWarProxy.instance.JifenRankData;
                    if (x == null)
                    {
                        // A missing reply is replaced by an empty one, so the loop below runs over
                        // that reply instead of null.
                        x = new LOBBY2CLIENT_ServerWarGetScoreRank_Ret();
                    }
                    
                    var p = new List<ClientServerWarPlayer>();
                    for (int i = 0, imax = x.item.Count; i < imax; i++)
                    {
                        var csp = x.item[i];
                        // Only entries of the selected country are kept, in reply order, up to 25.
                        // For example, Wu on tab 2 keeps only items whose country equals
                        // (uint)ECountry.Wu.
                        if (csp.country != (uint)_ECountry)
                        {
                            continue;
                        }
                        p.Add(csp);
                        if (p.Count == MAX_RANK_COUNT)
                        {
                            break;
                        }
                    }
                    var r = rankItemViewGrid.transform ;
                    for (int i = 0, imax = p.Count; i < imax; i++)
                    {
                        r.GetChild(i).GetComponent<ServerWarRankItemView>().ClientServerWarPlayer = p[i];
                    }
                    
                    //把没有用上的servers 清理
                    for (int i = p.Count; i < MAX_RANK_COUNT; i++)
                    {
                        r.GetChild(i).GetComponent<ServerWarRankItemView>().ClientServerWarPlayer = null;
                    }
                }
                else
                {
                    var x = ServerWarProxy.instance.ZhengbaRankData;
                    if (x == null)
                    {
                        x = new LOBBY2CLIENT_ServerWarGetFightRank_Ret();
                    }

                    var p = new List<ClientServerWarPlayer>();
                    for (int i = 0, imax = x.item.Count; i < imax; i++)
                    {
                        var csp = x.item[i];
                        p.Add(csp);
                        if (p.Count == MAX_RANK_COUNT)
                        {
                            break;
                        }
                    }
                    var r = rankItemViewGrid.transform ;
                    for (int i = 0, imax = p.Count; i < imax; i++)
                    {
                        r.GetChild(i).GetComponent<ServerWarRankItemView>().ClientServerWarPlayer = p[i];
                    }

                    //把没有用上的servers 清理
                    for (int i = p.Count; i < MAX_RANK_COUNT; i++)
                    {
                        r.GetChild(i).GetComponent<ServerWarRankItemView>().ClientServerWarPlayer = null;
                    }
                }

                // The grid is repositioned after rows are toggled so hidden rows leave no gaps,
                // and the scroll is reset to the start.
                rankItemViewGrid.Reposition();
                rankScrollView.ResetPosition();
            }
            else
            {
                rankItemViewGrid.transform.parent.gameObject.SetActive(false);
                rewardItemViewGrid.transform.parent.gameObject.SetActive(true);

                if (_isInitedRewardView == false)
                {
                    _isInitedRewardView = true;
                    List<ServerWarRankData> l;
                    if (isJifen)
                    {
                        l = ServerWarRankData.GetServerWarRankData(EServerWarRankType.Jifen);
                    }
                    else
                    {
                        l = ServerWarRankData.GetServerWarRankData(EServerWarRankType.ZhengbaPersonal);
                    }

                    var r = rewardItemViewGrid.transform;
                    // Each reward row gets the tier before it so it can show a rank range. Row 0
                    // has no previous tier, and at most 12 rows are filled.
                    for (int i = 0,imax = UnityEngine.Mathf.Min( MAX_REWARD_COUNT, l.Count); i < imax; i++)
                    {
                        r.GetChild(i).GetComponent<ServerWarRankRewardItemView>().SetData(i <= 0 ? null : l[i -1], l[i]);
                    }

                    //清理没有用的UI
                    for (int i = l.Count; i < MAX_REWARD_COUNT; i++)
                    {
                        r.GetChild(i).GetComponent<ServerWarRankRewardItemView>().SetData(null, null);
                    }

                    rewardItemViewGrid.Reposition();

                }

                rewardScrollView.ResetPosition();
            }
        }

        IEnumerator UpdateRewardTimeCoroutine()
        {
            var wfs = new UnityEngine.WaitForSeconds(1f);
            while (true)
            {
                // Counts down the seconds from ServerWarUtil.JifenWarLeftSecond once per second.
                // When the value reaches zero or less, the label and its background are hidden and
                // the coroutine ends.
                int rewardTime = ServerWarUtil.JifenWarLeftSecond();

                if (rewardTime > 0)
                {
                    bgReward.SetActive(true);
                    this.labelReward.gameObject.SetActive(true);
                    labelReward.text = Language.GetLanguageById(14810073, TimeUtil.FormatTimeToDHMSCN(rewardTime));
                }
                else
                {
                    this.labelReward.gameObject.SetActive(false);
                    bgReward.SetActive(false);
                    yield break;
                }
                yield return wfs;
            }
        }

        public void ClickToggleHandler(UIToggle uiToggle)
        {
            // Toggles report both turning on and turning off, so only the tab that became active
            // is handled.
            if (uiToggle.value == false)
            {
                return;
            }
            // A toggle not in the list gives -1, which falls through to the reward pane.
            _currentSelectedIndex = this.toggleList.IndexOf(uiToggle);
            SetRankData();
        }

        public void ClickClose()
        {
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }

        /// <summary>
        /// Invoked by name through the "RealClose" string given to PlayCloseViewAni.
        /// </summary>
        void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }
    }
}
