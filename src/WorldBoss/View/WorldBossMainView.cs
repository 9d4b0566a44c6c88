/*
 * Drives the world boss main screen. Awake fills the static labels. Start loads the hero and
 * background textures, subscribes to the daily-refresh, exploit-reward and ranking events, plays
 * the open animation and may open the share view. SetInfo, called from outside, rebuilds the boss
 * button list from a template and reads the player's rankings and today's exploit total from the
 * leaderboard proxy. The event handlers rerun the same reset methods so the labels follow proxy
 * data, and OnDestroy removes each handler that Start added.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Shop.Controller;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.WorldBoss.Model;
using Zenlavio.Map.View;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Helper;

namespace Zenlavio.WorldBoss.View
{
    public class WorldBossMainView : MonoBehaviour
    {
        /// <summary>
        /// RealClose passes this path to the UI manager to close this view.
        /// </summary>
        public const string PREFAB_PATH                = "ui/world_boss/world_boss_main_view";

        // ------------------- 视图节点

        public GameObject core;

        public UILabel labelTitle;

        public UILabel labelMyExploitRanking;
        public UILabel labelSingleAttackRanking;
        public UILabel labelTodayExploitInTotal;

        public UILabel labelMyExploitRankingValue;
        public UILabel labelSingleAttackRankingValue;
        public UILabel labelTodayExploitInTotalValue;

        public GameObject noWorldBossTipBoard;

        public UILabel noWorldBossTipLabel;
        public UILabel goToNormalChapterLabel;

        public UILabel labelExploitReward;
        public UILabel labelBattleAchievementShop;
        public UILabel labelLeaderboard;
        public UILabel labelFriend;

        public UIScrollView scrollView;
        public UIGrid grid;

        // 有可领取的战功奖励提示
        public GameObject m_spriteHasExploitRewardToReceiveReminder;

        public UITexture textureHero;
        public UITexture textureBG;

        /// <summary>
        /// ResetWorldBossList clones this template into the grid and then deactivates it, so the
        /// template itself is never shown as a list entry.
        /// </summary>
        public WorldBossButtonView worldBossButtonViewPrefab;

        // ------------------- 系统方法

        void Awake()
        {
            Init();
        }

        void Start()
        {
            this.textureHero.material = HeroUtil.LoadHeroBodyMat("body_diaochan");
            this.textureBG.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/panjun_bg");

            // Each of these three subscriptions has a matching removal in OnDestroy. A handler
            // added here without a removal there would leave the proxies calling a destroyed view.
            WorldBossProxy.instance.DailyRefreshHandler                      += DailyRefresh;
            ExploitRewardProxy.instance.updatedExploitRewardHandler          += RefreshHasExploitRewardToReceiveReminderHandler;
            Zenlavio.WorldBoss.Controller.WorldBossLeaderboardController.instance.refreshRankHandler += RefreshRanking;

            UIUtil.PlayOpenViewAni(this.core, UIUtil.EViewAniType.FullScreenView);

            // Opens the share prompt on top of this view when the proxy flags that the player's
            // own boss should be shared.
            if(WorldBossProxy.instance.ShouldShareMyBoss)
            {
                UIMgr.instance.Open("ui/world_boss/world_boss_share_view");
            }

            // Sets the reminder's initial state. The handler ignores its argument, so any value
            // works here.
            RefreshHasExploitRewardToReceiveReminderHandler(0);
        }

        void OnDestroy()
        {
            WorldBossProxy.instance.DailyRefreshHandler -= DailyRefresh;
            ExploitRewardProxy.instance.updatedExploitRewardHandler -= RefreshHasExploitRewardToReceiveReminderHandler;
            Zenlavio.WorldBoss.Controller.WorldBossLeaderboardController.instance.refreshRankHandler -= RefreshRanking;
        }

        // ------------------- 内部方法
   
        private void Init()
        {
            labelTitle.text = Language.GetLanguageById(14100201);

            noWorldBossTipLabel.text = Language.GetLanguageById(14100211);
            goToNormalChapterLabel.text = Language.GetLanguageById(14100212);

            labelExploitReward.text = Language.GetLanguageById(14100221);
            labelBattleAchievementShop.text = Language.GetLanguageById(14100222);
            labelLeaderboard.text = Language.GetLanguageById(14100223);
            labelFriend.text = Language.GetLanguageById(14100224);

            labelMyExploitRanking.text = Language.GetLanguageById(14100202);
            labelSingleAttackRanking.text = Language.GetLanguageById(14100203);
            labelTodayExploitInTotal.text = Language.GetLanguageById(14100204);
        }

        /// <summary>
        /// Rebuilds the boss list first, then fills both ranking labels, today's exploit total and
        /// the reward reminder from the current proxy state.
        /// </summary>
        public void SetInfo(List<WorldBossInfo> newWorldBossInfoList)
        {
            ResetWorldBossList(newWorldBossInfoList);
            ResetMyExploitRanking(WorldBossLeaderboardProxy.instance.myExploitRanking);
            ResetSingleAttackRanking(WorldBossLeaderboardProxy.instance.myHarmRanking);
            ResetTodayExploitInTotal(WorldBossLeaderboardProxy.instance.myExploitValue);
            ResetHasExploitRewardToReceiveReminder();

        }

        private void ResetWorldBossList(List<WorldBossInfo> newWorldBossInfoList)
        {
            // Old buttons are destroyed first, so repeated SetInfo calls replace the list instead
            // of appending to it.
            TransformUtil.ClearChildren(grid.transform, true);

            // With an empty list only the tip board is shown. The early return also skips
            // deactivating the template and repositioning the grid.
            if(newWorldBossInfoList.Count == 0)
            {
                noWorldBossTipBoard.SetActive(true);
                return;
            }else{
                noWorldBossTipBoard.SetActive(false);
            }

            int count = newWorldBossInfoList.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject obj = NGUITools.AddChild(grid.gameObject, worldBossButtonViewPrefab.gameObject);
                WorldBossButtonView worldBossButtonView = obj.GetComponent<WorldBossButtonView>();
                worldBossButtonView.SetInfo(newWorldBossInfoList[i]);

                // A clone copies the template's active state, so each one is switched on
                // explicitly.
                obj.SetActive(true);
            }

            worldBossButtonViewPrefab.gameObject.SetActive(false);

            this.grid.Reposition();
        }

        private void ResetMyExploitRanking(uint myExploitRanking)
        {
            // A ranking of 0 is shown as a localized text instead of a number. For example, 0
            // gives that text and 12 gives "12", and either one goes into the same format string.
            string myExploitRankingStr = myExploitRanking == 0 ? Language.GetLanguageById(14100213) : myExploitRanking.ToString();
            labelMyExploitRankingValue.text = Language.GetLanguageById(14100205, myExploitRankingStr);
        }

        private void ResetSingleAttackRanking(uint myHarmRanking)
        {
            string singleAttackRankingStr = myHarmRanking == 0 ? Language.GetLanguageById(14100213) : myHarmRanking.ToString();
            labelSingleAttackRankingValue.text = Language.GetLanguageById(14100205, singleAttackRankingStr);
        }

        private void ResetTodayExploitInTotal(uint myDayExploits)
        {
            // Unlike the rankings, the total is passed as a number with no special case, so 0 is
            // displayed as 0.
            labelTodayExploitInTotalValue.text = Language.GetLanguageById(14100205, myDayExploits);
        }
        
        private void ResetHasExploitRewardToReceiveReminder()
        {
            // Visibility follows the proxy flag directly, so the reminder hides again once the
            // proxy clears the flag.
            m_spriteHasExploitRewardToReceiveReminder.gameObject.SetActive(WorldBossProxy.instance.WorldBossExploitReminder);
        }

        /// <summary>
        /// The signature matches the exploit-reward update event. The reward ID is unused because
        /// the flag is reread from the proxy.
        /// </summary>
        private void RefreshHasExploitRewardToReceiveReminderHandler(uint exploitRewardID)
        {
            ResetHasExploitRewardToReceiveReminder();
        }

        void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }

        // ------------------- 点击

        public void ClickClose()
        {
            // When the animation ends it invokes RealClose by its string name, so renaming
            // RealClose would break closing.
            UIUtil.PlayCloseViewAni(this.core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void ClickGoToNormalChapter()
        {
            // Opens chapter selection in normal mode, then closes this view at once without the
            // close animation.
            SelectChapterView selectChapterView = UIMgr.instance.Open<SelectChapterView>("ui/map/select_chapter_view");
            selectChapterView.OpenAs(EMapSubType.Normal);

            RealClose();
        }

        public void ClickHelp()
        {
            Alert.Help(900008001);
        }

        public void ClickExploitReward()
        {
            UIMgr.instance.Open("ui/world_boss/exploit_reward_view");
        }

        public void ClickBattleAchievementShop()
        {
            ShopController.OpenShopView(FunctionType.RebelArmyShop);
        }

        public void ClickLeaderboard()
        {
            UIMgr.instance.Open("ui/world_boss/world_boss_leaderboard_view");
        }
        
        public void ClickFriend()
        {
            UIMgr.instance.Open("ui/world_boss/world_boss_friend_view");
        }

        // ------------------- 每日刷新

        void DailyRefresh()
        {
            // Unlike RefreshRanking, this handler also refreshes the reward reminder.
            ResetMyExploitRanking(WorldBossLeaderboardProxy.instance.myExploitRanking);
            ResetTodayExploitInTotal(WorldBossLeaderboardProxy.instance.myExploitValue);
            ResetSingleAttackRanking(WorldBossLeaderboardProxy.instance.myHarmRanking);
            ResetHasExploitRewardToReceiveReminder();
        }

        void RefreshRanking()
        {
            // Ranking event handler: it rereads all three leaderboard values but leaves the boss
            // list and the reminder untouched.
            ResetMyExploitRanking(WorldBossLeaderboardProxy.instance.myExploitRanking);
            ResetSingleAttackRanking(WorldBossLeaderboardProxy.instance.myHarmRanking);
            ResetTodayExploitInTotal(WorldBossLeaderboardProxy.instance.myExploitValue);
        }
    }
}
