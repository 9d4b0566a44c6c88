/*
 * Leaderboard window with three toggled pages: exploit ranking, harm ranking and rank rewards.
 * Start hooks the proxy handlers, labels the toggles, builds the reward table from config data and
 * requests both rank lists. Each reply reaches receiveRankInfoHandler and is routed by rank type
 * to its grid, all sharing one row prefab. The daily refresh handler empties both rank grids.
 */
using System.Collections.Generic;

using UnityEngine;


using Zenlavio.UI;
using Zenlavio.WorldBoss.Controller;
using Zenlavio.WorldBoss.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;

namespace Zenlavio.WorldBoss.View
{
    public class WorldBossLeaderboardView : MonoBehaviour
    {
        public const string PREFAB_PATH = "ui/world_boss/world_boss_leaderboard_view";

        //窗体
        public GameObject core;
        /// <summary>
        /// Must be in the same order as leaderboards, since ClickToggleButton uses a toggle's index
        /// here to pick the page; Init labels the first three, so at least three are needed.
        /// </summary>
        public List<UIToggle> toggles;

        //排行榜
        public List<GameObject> leaderboards;
        public UILabel myExploitRankingLabel;
        public UIScrollView exploitRankingScrollView;
        public UIGrid exploitRankingGrid;
        /// <summary>
        /// One prefab is cloned into both rank grids; the setter called on each clone picks the
        /// format.
        /// </summary>
        public RankingItemView rankingItemViewPrefab;
        public UILabel exploitRankingTipsLabel;
        public UILabel myHarmRankingLabel;
        public UIScrollView harmRankingScrollView;
        public UIGrid harmRankingGrid;
        public UILabel harmRankingTipsLabel;

        //排名奖励
        public UILabel rankingRangeTitleLabel;
        public UILabel exploitRewardTitleLabel;
        public UILabel harmRewardTitleLabel;
        public WorldBossRankingRewardItemView worldBossRankingRewardItemViewPrefab;
        public UIGrid rankingRewardGrid;
        public UILabel rankingRewardTipsLabel;

        void Start()
        {
            RegisterProtocol();
            Init();
            RefreshRankingReward();

            WorldBossLeaderboardController.instance.RequestRankData(ERankType.ERankType_Exploits);
            WorldBossLeaderboardController.instance.RequestRankData(ERankType.ERankType_Harm);

            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.FullScreenView);
        }

        void OnDestroy()
        {
            UnregisterProtocol();
        }

        void Init()
        {
            // Giving every toggle the same group index from UIMgr makes NGUI treat them as one
            // radio set, so turning one on turns the others off.
            int toggleGroup = UIMgr.ToggleGroupIndex;
            int cnt = toggles.Count;
            for (int i = 0; i < cnt; i++)
            {
                toggles[i].group = toggleGroup;
            }

            toggles[0].GetComponentInChildren<UILabel>().text = GameBase.Language.Language.GetLanguageById(14100601);
            toggles[1].GetComponentInChildren<UILabel>().text = GameBase.Language.Language.GetLanguageById(14100602);
            toggles[2].GetComponentInChildren<UILabel>().text = GameBase.Language.Language.GetLanguageById(14100603);
        }

        void RegisterProtocol()
        {
            WorldBossProxy.instance.DailyRefreshHandler += DailyRefresh;
            WorldBossLeaderboardProxy.instance.receiveRankInfoHandler += receiveRankInfoHandler;
        }

        void UnregisterProtocol()
        {
            WorldBossProxy.instance.DailyRefreshHandler -= DailyRefresh;
            WorldBossLeaderboardProxy.instance.receiveRankInfoHandler -= receiveRankInfoHandler;
        }

        void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }

        /// <summary>
        /// Both rank types come back through this one handler; any other rank type is ignored.
        /// </summary>
        void receiveRankInfoHandler(ClientRankList clientRankList, ERankType rankType)
        {

            if (rankType == ERankType.ERankType_Exploits)
            {
                RefreshExploitLeaderboard(clientRankList);
            }
            if (rankType == ERankType.ERankType_Harm)
            {
                RefreshHarmLeaderboard(clientRankList);
            }
        }

        private void RefreshExploitLeaderboard(ClientRankList clientRankList)
        {
            uint myRanking = clientRankList.myrank;
            // A myrank of 0 shows a localized text in place of a number; any other value is
            // printed as it is.
            myExploitRankingLabel.text = GameBase.Language.Language.GetLanguageById(14100604, (myRanking != 0) ? myRanking.ToString() : GameBase.Language.Language.GetLanguageById(14100605));
            int cnt = clientRankList.items.Count;
            // New rows are appended to whatever the grid already holds; only DailyRefresh clears
            // the rank grids.
            for (int i = 0; i < cnt; i++)
            {
                ClientRank clientRank = clientRankList.items[i];
                GameObject gameObject = NGUITools.AddChild(exploitRankingGrid.gameObject, rankingItemViewPrefab.gameObject);
                RankingItemView rankingItemView = gameObject.GetComponent<RankingItemView>();
                rankingItemView.SetAsExploitRankingItem(clientRank);
                gameObject.SetActive(true);
            }
            exploitRankingGrid.Reposition();
            exploitRankingScrollView.ResetPosition();

            exploitRankingTipsLabel.text = GameBase.Language.Language.GetLanguageById(14100616);
        }

        private void RefreshHarmLeaderboard(ClientRankList clientRankList)
        {
            uint myRanking = clientRankList.myrank;
            myHarmRankingLabel.text = GameBase.Language.Language.GetLanguageById(14100604, (myRanking != 0) ? myRanking.ToString() : GameBase.Language.Language.GetLanguageById(14100605));
            int cnt = clientRankList.items.Count;
            for (int i = 0; i < cnt; i++)
            {
                ClientRank clientRank = clientRankList.items[i];
                GameObject gameObject = NGUITools.AddChild(harmRankingGrid.gameObject, rankingItemViewPrefab.gameObject);
                RankingItemView rankingItemView = gameObject.GetComponent<RankingItemView>();
                rankingItemView.SetAsHarmRankingItem(clientRank);
                gameObject.SetActive(true);
            }
            harmRankingGrid.Reposition();
            harmRankingScrollView.ResetPosition();

            harmRankingTipsLabel.text = GameBase.Language.Language.GetLanguageById(14100616);
        }

        private void RefreshRankingReward()
        {
            rankingRangeTitleLabel.text = GameBase.Language.Language.GetLanguageById(14100610);
            exploitRewardTitleLabel.text = GameBase.Language.Language.GetLanguageById(14100611);
            harmRewardTitleLabel.text = GameBase.Language.Language.GetLanguageById(14100612);

            // One reward row per exploit reward entry. The harm entry is looked up by that entry's
            // openRank, so each row pairs both rewards for the same rank range, and the loop index
            // is passed along as well.
            List<WorldBossRankRewardData> worldBossRankRewardDatas = WorldBossRankRewardData.GetExploitRankRewardDataList();
            int cnt = worldBossRankRewardDatas.Count;
            for (int i = 0; i < cnt; i++)
            {
                WorldBossRankRewardData exploitWorldBossRankRewardData = worldBossRankRewardDatas[i];
                WorldBossRankRewardData harmWorldBossRankRewardData = WorldBossRankRewardData.GetHarmRankDataRewardDataByOpenRange(exploitWorldBossRankRewardData.openRank);
                GameObject gameObject = NGUITools.AddChild(rankingRewardGrid.gameObject, worldBossRankingRewardItemViewPrefab.gameObject);
                WorldBossRankingRewardItemView worldBossRankingRewardItemView = gameObject.GetComponent<WorldBossRankingRewardItemView>();
                worldBossRankingRewardItemView.setInfo(i, exploitWorldBossRankRewardData, harmWorldBossRankRewardData);
                gameObject.SetActive(true);
            }
            rankingRewardGrid.Reposition();

            rankingRewardTipsLabel.text = GameBase.Language.Language.GetLanguageById(14100617);
        }

        public void ClickClose()
        {
            UIUtil.PlayCloseViewAni(core, base.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void ClickToggleButton(UIToggle toggle)
        {
            // NGUI also calls this for the toggle being switched off; only the one switched on
            // changes the page.
            if (!toggle.value)
            {
                return;
            }

            // Hides every page, then shows the one at the toggle's index.
            int index = toggles.IndexOf(toggle);
            int cnt = leaderboards.Count;
            for (int i = 0; i < cnt; i++)
            {
                leaderboards[i].SetActive(false);
            }
            leaderboards[index].SetActive(true);

            UIGrid grid = leaderboards[index].GetComponentInChildren<UIGrid>();
            UIScrollView scrollView = leaderboards[index].GetComponentInChildren<UIScrollView>();
            // A page may have no grid or no scroll view in its children, hence the null checks.
            if (grid != null)
            {
                grid.Reposition();
            }
            if (scrollView != null)
            {
                scrollView.ResetPosition();
            }
        }

        /// <summary>
        /// Empties both rank grids; the my-rank labels and the reward table are left untouched.
        /// </summary>
        private void DailyRefresh()
        {
            Transform exploitChildTransform = exploitRankingGrid.transform;
            Transform harmChildTransform = harmRankingGrid.transform;
            //清除排行榜Item
            for (int i = exploitChildTransform.childCount - 1; i >= 0; i--)
            {
                // Walking from the last child to the first keeps every remaining index valid while
                // DestroyImmediate removes children at once.
                DestroyImmediate(exploitChildTransform.GetChild(i).gameObject);
            }
            exploitRankingScrollView.ResetPosition();
            for (int i = harmChildTransform.childCount - 1; i >= 0; i--)
            {
                DestroyImmediate(harmChildTransform.GetChild(i).gameObject);
            }
            harmRankingScrollView.ResetPosition();
        }
    }
}
