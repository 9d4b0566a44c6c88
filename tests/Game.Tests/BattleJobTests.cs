using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Zenlavio.Battle;
using Zenlavio.Battle.Model;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Util;

namespace Game.Tests
{
	// The battle hub, campaign stages, challenge copies, crusade, uncharted, dragon hunt and world boss,
	// team battle and treasure raid, from the main screen.
	public class BattleJobTests
	{
		static string[] FromHub(string account, params string[] lines)
		{
			return GameRun.Concat(GameRun.Concat(GameRun.Create(account), "tap MainUIView ClickCopy", "wait 90"), lines);
		}

		static string PlayFromHub(string account, params string[] lines)
		{
			GameRun.Reset();
			return GameRun.Play(FromHub(account, lines));
		}

		// The account's next login, to the battle hub.
		static string[] BackToHub(string account, params string[] lines)
		{
			return GameRun.Concat(GameRun.Concat(GameRun.Login(account), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickCopy", "wait 90"), lines);
		}

		[Fact]
		public void The_campaign_button_opens_the_battle_hub()
		{
			string o = PlayFromHub("hana", "show");
			Assert.Contains("ui/map/select_battle_type_view", o);
		}

		[Fact]
		public void A_chapter_of_the_campaign_opens_its_stage_info()
		{
			string o = PlayFromHub("ivo", "tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15", "show",
				"tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15", "show");
			Assert.Contains("m_lbChapterName: The Border Road", o);
			Assert.Contains("ui/map/chapter_info_view ChapterInfoView", o);
			Assert.Contains("m_lbFight: Fight", o);
		}

		// Arden's trial and the gold mine are fought (their monsters from their maps) and won; the next login has the day's tries.
		[Fact]
		public void The_challenge_copies_sell_one_more_try_for_diamonds_up_to_the_VIP_limit_and_the_hero_trials_list_their_own()
		{
			GameRun.Reset();
			string[] runs = GameRun.PlayInTurn(FromHub("jon", GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Concat(new[] { "tap SelectBattleTypeView ClickFunction DailyCopymap", "wait 15", "show",
				"tap SelectChallengeChapterView ClickBuyTimes", "wait 5", "tap ConfimView ClickConfirmBtn", "wait 30", "show",
				"tap SelectChallengeChapterView ClickBuyTimes", "wait 5", "tap ConfimView ClickConfirmBtn", "wait 30", "show",
				"tap SelectChallengeChapterView ClickGoGodChallengeChapter", "wait 15", "show",
				"tap SelectChallengeChapterView ClickChapterBtn goChapterTemplate(Clone)#2", "wait 15", "show", "tap ChapterInfoView ClickFight" }, Fight),
				"wait 60", "show", "tap SelectChallengeChapterView ClickBuyTimes", "wait 5", "show", "tap ConfimView ClickConfirmBtn", "wait 30", "show",
				"tap ChapterInfoView ClickBackToHome", "wait MainUIView", "tap MainUIView ClickCopy", "wait 90",
				"tap SelectBattleTypeView ClickFunction DailyCopymap", "wait 15", "tap SelectChallengeChapterView ClickChapterBtn goChapterTemplate(Clone)",
				"wait 15", "show", "tap ChapterInfoView ClickFight"), SecondFight), "wait 60", "show")),
				BackToHub("jon", "tap SelectBattleTypeView ClickFunction DailyCopymap", "wait 15", "tap SelectChallengeChapterView ClickGoGodChallengeChapter", "wait 15",
				"show", "tap SelectChallengeChapterView ClickBuyTimes", "wait 5", "show", "tap SelectChallengeChapterView ClickChapterBtn goChapterTemplate(Clone)#2", "wait 15", "show"));
			string o = runs[0];
			Assert.Contains("m_labelActivityName1: Gold Raid", o);
			Assert.DoesNotContain("Trial of Arden", o.Substring(0, o.IndexOf("lbTitle: Hero Trials")));
			Assert.Contains("m_labelActivityName1: Trial of Arden", o.Substring(o.IndexOf("lbTitle: Hero Trials")));
			int before = o.IndexOf("m_TotalRemainTimesLabel: 1/1");
			Assert.True(before >= 0, o);
			Assert.True(o.IndexOf("m_TotalRemainTimesLabel: 2/1") > before, o);
			Assert.DoesNotContain("m_TotalRemainTimesLabel: 3/1", o);
			Assert.Contains("No more tries can be bought today.", o);
			// a challenge try and a hero trial's, 10 each
			Assert.Contains("diamondLabel: 80", o.Substring(o.LastIndexOf("ui/mainui/main_ui_view")));
			Assert.Contains("ui/map/chapter_info_view ChapterInfoView", o);
			Assert.Contains("m_lbMapName: Arden's Trial", o);
			int trial = o.IndexOf("ui/battle/battle_result_view BattleResultView");
			Assert.True(trial >= 0, o);
			Assert.True(o.IndexOf("m_TotalRemainTimesLabel: 0/1", trial) > trial, o);
			// the hero trials sell their own try at config/refresh row 31's first price
			int buy = o.IndexOf("ui/hero/confim_view ConfimView", trial);
			Assert.True(o.IndexOf("resCount: 10", buy) > buy, o);
			Assert.True(o.IndexOf("m_TotalRemainTimesLabel: 1/1", buy) > buy, o);
			int mine = o.IndexOf("m_lbMapName: Gold Mine", trial);
			Assert.True(mine > trial, o);
			Assert.True(o.IndexOf("ui/battle/battle_result_view BattleResultView", mine) > mine, o);
			Assert.Contains("lbActivityRemainTimes: Tries left 2/3", GameRun.Last(o, "ui/map/chapter_info_view"));
			Assert.DoesNotContain("Exception:", o);
			// the day's try used and the one bought, at the next login: the next try is priced at config/refresh row 31's second price
			Assert.Contains("m_TotalRemainTimesLabel: 1/1", GameRun.Last(runs[1], "ui/map/select_challenge_chapter_view"));
			Assert.Contains("resCount: 20", GameRun.Last(runs[1], "ui/hero/confim_view"));
			string again = GameRun.Last(runs[1], "ui/map/chapter_info_view");
			Assert.Contains("m_lbMapName: Arden's Trial", again);
			Assert.Contains("lbActivityRemainTimes: Tries left 2/3", again);
			Assert.DoesNotContain("Exception:", runs[1]);
		}

		// The battle view fades in when its stage starts: the speed and auto-skill taps wait for that (BattleView ignores them before).
		static readonly string[] Fight = { "wait BattleView", "wait 30", "wait BattleView", "tap BattleView ClickChangeSpeed",
			"tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait BattleResultView", "wait 60", "show", "tap BattleResultView CloseHandler" };

		// A fight after the first keeps its speed and auto skill.
		static readonly string[] SecondFight = { "wait BattleView", "wait 30", "wait BattleView", "wait BattleResultView", "wait 60", "show",
			"tap BattleResultView CloseHandler" };

		// The first stage's robot mirrors the new character's one hero; with its great skill released the player wins. The crusade's
		// ranking lists the player by the most stages cleared. The next login finds the ladder where the sweep left it.
		[Fact]
		public void The_crusade_ladder_s_first_robot_is_beaten_the_reset_takes_the_ladder_back_and_the_sweep_clears_the_stage_again()
		{
			GameRun.Reset();
			string[] runs = GameRun.PlayInTurn(FromHub("kit", GameRun.Concat(GameRun.Concat(new[] { "tap SelectBattleTypeView ClickFunction Crusade", "wait 30", "show",
				"tap CrusadeLevelView ClickLevelHandler", "wait 10", "show", "tap CrusadeDefenseView ClickMakeWarHandler", "wait 10",
				"tap SelectView ClickConfirm" }, Fight), "wait 120", "show", "tap CrusadeView ClickResetHandler", "wait 5", "tap SelectView ClickConfirm",
				"wait 45", "show", "tap CrusadeView ClickClearHandler", "wait 90", "show", "tap CrusadeClearMapView ClickClose", "wait 5",
				"tap CrusadeClearMapView ClickClose", "wait 60", "show", "tap CrusadeView ClickRankHandler", "wait 15", "show", "tap CrusadeView ClickResetHandler", "wait 5", "tap SelectView ClickConfirm",
				"wait 30", "show")), BackToHub("kit", "tap SelectBattleTypeView ClickFunction Crusade", "wait 30", "show"));
			string o = runs[0];
			Assert.Contains("currProgress: Stage 1/3", o);
			Assert.Contains("levelName: Crypt Knight", o);
			Assert.Contains("fightValue: Power 1000", o);
			Assert.Contains("defendPlayerName: Crypt Guard", o);
			string won = o.Substring(o.IndexOf("ui/battle/battle_result_view BattleResultView"));
			Assert.Contains("currProgress: Stage 2/3", won);
			string reset = o.Substring(o.IndexOf("todayCount: Resets left today: 0"));
			Assert.Contains("currProgress: Stage 1/3", reset);
			string swept = o.Substring(o.IndexOf("ui/crusade/crusade_clear_map_view"));
			Assert.Contains("levleIndex: Stage 1", swept);
			Assert.Contains("count: 50", swept);
			Assert.Contains("currProgress: Stage 2/3", GameRun.Last(o, "ui/crusade/crusade_view"));
			string ranking = GameRun.Last(o, "ui/rank/rank_view RankView");
			Assert.Contains("m_listLabelValue_1: Crusade stage: 1", ranking);
			Assert.Contains("m_nameLabel: Bryn", ranking);
			Assert.Contains("m_contentLabel: Crusade stage: 1", ranking);
			// the robots' heroes wear no equipment; the ranking's row has its photo
			Assert.DoesNotContain("HeroEquipInfo id=0", o);
			Assert.DoesNotContain("heroid not exist", o);
			// no reset left: the offer to raise the VIP level says so
			Assert.Contains("No resets left today. Raise your VIP level for more. Top up now?", GameRun.Last(o, "ui/alert/recharge_tips_view"));
			Assert.DoesNotContain("Exception:", o);
			Assert.Contains("currProgress: Stage 2/3", GameRun.Last(runs[1], "ui/crusade/crusade_view"));
		}

		// A sweep before the chapter is entered sweeps nothing; the entry is the day's one attempt, bought for 10 diamonds, and the next
		// login has it used and, in the view opened again (it shows the record that the server sent before), the chapter's record of
		// one floor.
		[Fact]
		public void An_uncharted_chapter_is_entered_its_stage_offers_three_difficulties_and_the_easy_robot_beaten_gives_a_star_and_opens_the_next_stage()
		{
			GameRun.Reset();
			string[] runs = GameRun.PlayInTurn(FromHub("una", GameRun.Concat(new[] { "tap SelectBattleTypeView ClickFunction Uncharted", "wait 30",
				"tap UnchartedMainView ClickSweep", "wait 10", "show", "tap SelectView ClickConfirm", "wait 10", "tap UnchartedMainView ClickChapter 1",
				"wait SelectView", "show", "tap SelectView ClickConfirm", "wait 30", "tap UnchartedMainView ClickStage 0", "wait 10", "show",
				"tap UnchartedChooseDiffView ClickDiff 0" }, GameRun.Concat(Fight, "wait 120", "show", "tap UnchartedMainView ClickStage 1", "wait 10", "show", "tap UnchartedChooseDiffView ClickClose",
				"tap UnchartedMainView ClickSweep", "wait 10", "show"))), BackToHub("una", "show", "tap SelectBattleTypeView ClickFunction Uncharted", "wait 30",
				"tap UnchartedMainView ClickClose", "wait 10", "tap SelectBattleTypeView ClickFunction Uncharted", "wait 30", "show"));
			string o = runs[0];
			Assert.Contains("contentLabel: Nothing to sweep", o.Substring(0, o.IndexOf("contentLabel: Enter the chapter for 10 diamonds? Attempts left: 1/1")));
			Assert.DoesNotContain("could not be read", o);
			Assert.Contains("lbRemainTimes: Attempts left: 0", o.Substring(o.IndexOf("ui/uncharted/uncharted_choose_diff_view")));
			Assert.Contains("lbName: Haunted Crypt", o);
			Assert.Contains("lbEnemyName: Crypt Guard", o);
			Assert.Contains("ui/uncharted/uncharted_choose_diff_view UnchartedChooseDiffView", o);
			Assert.Contains("lbStageAndEnemyName: Haunted Crypt stage 1: Crypt Guard", o);
			Assert.Equal(3, o.Substring(0, o.IndexOf("ui/battle/battle_result_view")).Split("lbDiffName:").Length - 1);
			Assert.Contains("lbDiffName: Hard", o);
			Assert.Contains("lbCoinCount: 30\n", o);
			Assert.Contains("lbCurrentStar: Stars 0/9", o);
			Assert.True(o.IndexOf("ui/battle/battle_result_view BattleResultView") < o.LastIndexOf("ui/uncharted/uncharted_main_view"), o);
			string back = GameRun.Last(o, "ui/uncharted/uncharted_main_view");
			Assert.Contains("lbCurrentStar: Stars 1/9", back);
			Assert.Contains("lbTotalStarCount: Stars: 1", back);
			Assert.Contains("lbStageAndEnemyName: Haunted Crypt stage 2: Crypt Guard", o);
			// The easy reward is ten uncharted coins; with no floor cleared on three stars before, nothing is swept.
			Assert.Contains("lbCoinCount: 10\n", back);
			Assert.Contains("contentLabel: Nothing to sweep", GameRun.Last(o, "ui/alert/select_view"));
			Assert.DoesNotContain("Exception:", o);
			Assert.Contains("diamondLabel: 90", runs[1]);
			string again = GameRun.Last(runs[1], "ui/uncharted/uncharted_main_view");
			Assert.Contains("lbRemainTimes: Attempts left: 0", again);
			Assert.Contains("lbHistoryRecord: Best: Chapter Haunted Crypt stage 1", again);
			Assert.DoesNotContain("Exception:", runs[1]);
		}

		// The hero trained to level 3 outlasts the chapter's level 1 guards, here on the hard difficulty too (config/damijing's third robot
		// of each floor the first for this play). After the third floor the chest is opened once (free), a buff is bought for a star, and
		// leaving the finished chapter offers its sale goods: 100 uncharted coins for 50 diamonds. The star ranking lists the chapter's nine
		// stars, and the chapter entered again (the day's second attempt, config/global SecretHoleAttackFree 1 for this play: the first
		// free, the second bought for 10 diamonds) sweeps its three floors cleared on three stars.
		[Fact]
		public void Three_uncharted_floors_won_open_the_chest_a_buff_is_bought_for_stars_and_the_finished_chapter_sells_its_goods()
		{
			GameRun.Reset();
			// The battle speed and auto skill chosen in the first fight stay for the next.
			string[] floor = { "wait 10", "tap UnchartedChooseDiffView ClickDiff 2", "wait BattleView", "wait BattleResultView", "wait 60",
				"tap BattleResultView CloseHandler", "wait 120" };
			string[] lines = GameRun.Concat(GameRun.Concat(GameRun.Create("cora"), "tap MainUIView ClickHero", "wait 30",
				"tap HeroBarView ClickHeroAvatarHandler avatarModel(Clone)", "wait 30", "tap HeroView ClickToggleHandler toggleList_2", "wait 10",
				"tap HeroViewTrain ClickItem heroViewTrainItemTemplate(Clone)", "wait 90", "tap HeroViewTrain Release", "wait 30", "tap HeroView CloseHandler",
				"wait 30", "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction Uncharted", "wait 30", "tap UnchartedMainView ClickChapter 1",
				"wait SelectView", "tap SelectView ClickConfirm", "wait 30", "tap UnchartedMainView ClickStage 0", "wait 10", "tap UnchartedChooseDiffView ClickDiff 2"),
				Fight);
			lines = GameRun.Concat(GameRun.Concat(GameRun.Concat(lines, "wait 120", "tap UnchartedMainView ClickStage 1"), floor), "tap UnchartedMainView ClickStage 2");
			string o = GameRun.WithGlobal(() => GameRun.WithFile("Resources/config/damijing.csv", csv => csv.Replace("1|2|3#1|2|3#1|2|3", "1|2|1#1|2|1#1|2|1"), () => GameRun.Play(GameRun.Concat(GameRun.Concat(lines, floor),
				"show", "tap UnchartedOpenBoxView ClickOpen", "wait 30", "show", "tap UnchartedMainView ClickBuyBuff", "wait 10", "show",
				"tap UnchartedBuyBuffView ClickChooseBuff 0", "tap UnchartedBuyBuffView ClickConfirmBuy", "wait 30", "tap UnchartedMainView ClickCurrentBuffs",
				"wait 10", "show", "tap UnchartedCurrentBuffsView ClickClose", "tap UnchartedOpenBoxView ClickClose", "wait 5", "tap SelectView ClickConfirm",
				"wait 60", "show", "tap UnchartedPurchaseOnSaleGoodsView ClickPurchase", "wait 60", "show", "tap UnchartedMainView ClickRanking", "wait 30", "show",
				"tap UnchartedRankingView ClickClose", "wait 10", "tap UnchartedMainView ClickChapter 1", "wait SelectView", "show", "tap SelectView ClickConfirm", "wait 30",
				"tap UnchartedMainView ClickSweep", "wait 150", "show", "tap UnchartedOpenBoxView ClickClose", "wait 60", "tap UnchartedMainView ClickClose", "wait 10",
				"tap SelectBattleTypeView ClickClose", "wait MainUIView", "wait 15", "show"))), "SecretHoleAttackFree", "1");
			Assert.Contains("lbCurrentStar: Stars 9/9", o);
			Assert.Contains("lbFreeOpen: Free", o);
			string opened = o.Substring(o.IndexOf("lbOpenCost: 20"));
			Assert.Contains("lbRemainTimes: Openings left: 2", opened);
			Assert.Contains("nameLabel: Uncharted Coins\n  count: 50", opened.Replace("\r", ""));
			Assert.Contains("lbCanUseStarCount: Stars to spend: 9", o);
			Assert.Contains("goPropTemplate(Clone): Attack", GameRun.Last(o, "ui/uncharted/uncharted_current_buffs_view"));
			string goods = o.Substring(o.IndexOf("ui/uncharted/uncharted_purchase_onsale_goods_view"));
			Assert.Contains("lbGoodsCount: 100", goods);
			Assert.Contains("lbCoinCount: 50", goods);
			Assert.Contains("nameLabel: Uncharted Coins\n  count: 100", GameRun.Last(o, "ui/get_award/get_award_view").Replace("\r", ""));
			Assert.Contains("contentLabel: Enter the chapter for 10 diamonds? Attempts left: 1/2", o);
			Assert.Contains("diamondLabel: 40", GameRun.Last(o, "ui/mainui/main_ui_view"));
			Assert.Contains("m_contentLabel: Stars: 9", GameRun.Last(o, "ui/uncharted/uncharted_ranking_view"));
			Assert.DoesNotContain("heroid not exist", o);
			Assert.Contains("timesLabel: Floor 3", GameRun.Last(o, "ui/uncharted/uncharted_sweep_result_view"));
			Assert.DoesNotContain("Exception:", o);
		}

		// The rival hunter (a level 10 hero) wins; the hunt's last square is then passed and its boss (the monsters of map 101) beaten.
		// The battle speed and auto skill chosen in the first fight stay for the second.
		[Fact]
		public void The_dragon_hunt_moves_for_a_move_point_a_trap_is_disarmed_a_rival_hunter_is_fought_and_the_boss_at_the_end_beaten()
		{
			string o = PlayFromHub("drake", GameRun.Concat(GameRun.Concat(new[] { "tap SelectBattleTypeView ClickFunction XunLong", "wait 30",
				"tap SearchDragonGetGoldView ClickChapterHandler 1", "wait 10", "tap SearchDragonGetGoldView NextHandler", "wait 120", "show",
				"tap SearchDragonGearView FightHandler", "wait 90", "show", "tap SearchDragonGetGoldView NextHandler", "wait 120", "show",
				"tap SearchDragonPlayerView FightToPlayer" }, Fight), "wait 150", "show", "tap SearchDragonGetGoldView NextHandler", "wait 120",
				"tap SearchDragonGetGoldView ClickBossHandler", "wait 10", "show", "tap SearchGragonBossView FightHandler", "wait BattleView",
				"wait BattleResultView", "wait BattleResultView", "wait 60", "show", "tap BattleResultView CloseHandler", "wait 150", "show"));
			Assert.Contains("actionPoint: Moves 9/10", o);
			Assert.Contains("gearDesc: A trap blocks the way. Disarm it with a tool?", o);
			Assert.Contains("fightPoint: 9/10", o);
			Assert.Contains("progressValueTitile: Progress 50%", o);
			Assert.Contains("goldLabel: 1100", o);
			Assert.Contains("playerName: Crypt Knight", o);
			int result = o.IndexOf("ui/battle/battle_result_view BattleResultView");
			Assert.True(result >= 0, o);
			Assert.True(o.IndexOf("ui/search_dragon_get_gold/search_dragon_get_gold_view", result) > result, o);
			string boss = o.Substring(o.IndexOf("bossName: Bandit Chief"));
			Assert.Contains("progressValueTitile: Progress 100%", o.Substring(result, o.IndexOf("bossName: Bandit Chief") - result));
			Assert.Contains("countLabel: 100", GameRun.Last(boss, "ui/battle/battle_result_view"));
			Assert.Contains("progressValueTitile: Progress 0%", GameRun.Last(o, "ui/search_dragon_get_gold/search_dragon_get_gold_view"));
			Assert.DoesNotContain("Exception:", o);
		}

		// The boss outlives the 90 seconds of the normal attack: the damage dealt counts, one exploit a hundred damage, and the boss keeps
		// the health it has left. The full-force attack (three tokens: the player has four for this play) deals its heroes' attack thrice
		// and beats it. The day's exploits earn the exploit rewards (10, 30 and 60 exploits: 100, 200 and 300 gold), the first claimed
		// alone and the others all at once. The boss is found by a sweep of 1-1 (won with three stars by the settings), whose first result
		// brings the player's first meeting with the rebel army: the server's action record from 0 to 1 starts its guide, whose first step,
		// the boss's notice, points at its attack now button after its story. The list it opens has the guide point at the boss, then at
		// the full-force attack (the normal attack is fought first all the same), and it ends on its story when the list opens after the
		// first fight. After a new login the list starts no guide, and a sweep after the boss is beaten finds another. The tokens spent
		// recover one an hour (config/global BossFreeCountRecoverTime), counted at the next login from the last attack.
		[Fact]
		public void An_attack_on_the_world_boss_costs_a_token_and_its_fight_s_damage_brings_exploits_and_the_first_rank()
		{
			GameRun.Reset();
			string[] hub = { "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction RebelArmy", "wait 30" },
				sweep = { "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15",
				"tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15", "tap ChapterInfoView ClickMapBtn m_T_MapBtn(Clone)", "wait 10",
				"tap ChapterInfoView ClickClearMap", "wait WorldBossNotificationView" };
			string[] runs = GameRun.WithFile("settings.json", s => s.Replace("\"CoinType_RebelArmyFree\": 3", "\"CoinType_RebelArmyFree\": 4")
				.Replace("\"level\": 1,", "\"level\": 1, \"stages\": { \"101\": 3 },"), () => GameRun.PlayInTurn(
				GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Create("wolf"), sweep), GameRun.Story(2)), "wait 10", "show",
				"tap WorldBossNotificationView ClickAttackNow", "wait WorldBossMainView", "wait 30", "show", "tap WorldBossShareView ClickOK", "wait 10",
				"tap WorldBossButtonView Click", "wait 15", "show", "tap WorldBossDetailView ClickNormalAttack", "wait BattleView",
				"tap BattleView ClickChangeSpeed", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait 1500", "wait BattleResultView",
				"wait 60", "show", "tap BattleResultView CloseHandler"), GameRun.Story(1)),
				GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Login("wolf"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15"), hub), "show",
				"tap WorldBossButtonView Click", "wait 15", "show",
				"tap WorldBossDetailView ClickFullForceAttack", "wait BattleView", "wait 900", "wait BattleResultView", "wait 60", "show", "tap BattleResultView CloseHandler",
				"wait 120", "show", "tap WorldBossMainView ClickExploitReward", "wait 15", "show", "tap ExploitRewardItemView ClickClaim", "wait 30", "show",
				"tap ExploitRewardView ClickClaimAll", "wait 30", "show", "tap ExploitRewardView ClickClose", "wait 10", "tap WorldBossMainView ClickLeaderboard",
				"wait 30", "show", "tap WorldBossLeaderboardView ClickToggleButton toggles_2", "wait 5", "show", "tap WorldBossLeaderboardView ClickClose", "wait 10", "tap WorldBossMainView ClickClose",
				"wait 10", "tap SelectBattleTypeView ClickClose", "wait MainUIView", "wait 15", "show"), sweep), "wait 10", "show"),
				GameRun.Concat(GameRun.Login("wolf"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickPlayerPhoto", "wait PlayerInfoView", "wait 5", "show")));
			string o = runs[0] + runs[1];
			// the guide: the notice's attack now, the boss found, then the full-force attack; its end after the first fight
			Assert.Contains("ui/world_boss/world_boss_notification_view WorldBossNotificationView\n  attackNowLabel: Attack Now\n  descritptionLabel: Common Rebel Warlord Lv.1", runs[0].Replace("\r", ""));
			string[] guide = runs[0].Split("ui/newhand/newhand_view NewHandView");
			Assert.StartsWith("\n  attackNowLabel: Attack Now", guide[1].Replace("\r", ""));
			Assert.StartsWith("\n  labelDiscovererName: Found by Bryn", guide[2].Replace("\r", ""));
			Assert.StartsWith("\n  fullForceAttackLabel: Full Attack", guide[3].Replace("\r", ""));
			Assert.True(runs[0].IndexOf("StepRebelArmy") > runs[0].IndexOf("ui/battle/battle_result_view BattleResultView"), runs[0]);
			Assert.DoesNotContain("NewHandView", runs[1]);
			Assert.Contains("bossHPLabel: HP 10000/10000", o);
			Assert.Contains("bossNameLabel: Common Rebel Warlord", o);
			Assert.Contains("punitiveTokenCountLabel: 4/3", o);
			Assert.Contains("fullForceAttackCostLabel: x3", o);
			int result = o.IndexOf("ui/battle/battle_result_view BattleResultView", o.IndexOf("ui/world_boss/world_boss_detail_view"));
			Assert.True(result >= 0, o);
			uint normal = uint.Parse(Regex.Match(o.Substring(result), @"bossShangHaiLabel: Damage (\d+)").Groups[1].Value);
			Assert.InRange(normal, 1u, 9999u);
			int back = o.IndexOf("ui/world_boss/world_boss_main_view", result);
			Assert.True(back > result, o);
			Assert.Contains("labelTodayExploitInTotalValue: " + normal / 100, o.Substring(back));
			Assert.Contains("labelMyExploitRankingValue: 1", o.Substring(back));
			int again = o.IndexOf("bossHPLabel: HP " + (10000 - normal) + "/10000", back);
			Assert.True(again > back, o);
			// the full force takes all that is left, more than the normal attack dealt
			int beaten = o.IndexOf("ui/battle/battle_result_view BattleResultView", again);
			Assert.True(beaten > again, o);
			Assert.True(o.IndexOf("bossShangHaiLabel: Damage " + (10000 - normal), beaten) > beaten, o);
			Assert.True(10000 - normal > normal, o);
			string rewards = o.Substring(o.IndexOf("ui/world_boss/exploit_reward_view", beaten));
			Assert.Contains("nameLabel: Earn 60 exploits today\n  rewardLabel: Gold x300\n  claimLabel: Claim", rewards.Replace("\r", ""));
			Assert.Contains("count: 100", GameRun.Last(rewards.Substring(0, rewards.LastIndexOf("ui/world_boss/exploit_reward_view")), "ui/get_award/get_award_view"));
			string all = GameRun.Last(rewards, "ui/world_boss/exploit_reward_view");
			Assert.Equal(3, all.Split("claimedLabel: Claimed").Length - 1);
			Assert.Contains("count: 300", GameRun.Last(all, "ui/get_award/get_award_view"));
			// the leaderboard's rewards tab lists config/rebelarmyrank's ranges, each with its exploit and damage reward
			string board = o.Substring(o.IndexOf("ui/world_boss/world_boss_leaderboard_view")).Replace("\r", "");
			Assert.Contains("rankingRangeLabel: Rank 1\n  exploitRewardLabel: Diamonds x200\n  harmRewardLabel: Gold x20000", board);
			Assert.Contains("rankingRangeLabel: Ranks 4-10\n  exploitRewardLabel: Diamonds x50\n  harmRewardLabel: Gold x5000", board);
			// each board's tip names what both rank by
			Assert.Contains("exploitRankingTipsLabel: Ranked by today's totals.", board);
			Assert.Contains("harmRankingTipsLabel: Ranked by today's totals.", board);
			// 1000 gold, the three rewards and each sweep's 50
			Assert.Contains("goldLabel: 1700", GameRun.Last(o, "ui/mainui/main_ui_view"));
			// the sweep after the kill finds another boss
			Assert.Contains("descritptionLabel: Common Rebel Warlord Lv.1", GameRun.Last(runs[1], "ui/world_boss/world_boss_notification_view"));
			// the leaderboard's row: the player's photo and power
			Assert.Contains("combatForcesLabel: Power 5750", board);
			Assert.DoesNotContain("heroid not exist", o);
			Assert.DoesNotContain("Exception:", o);
			Assert.DoesNotContain("timestamp should not 0", o);
			Assert.Matches(@"Punitive tokens: 0/3\n  m_contentLabel: Next token in: (5\d:\d\d|01:00:00)\n  m_contentLabel: Tokens full in: 02:5\d:\d\d", GameRun.Last(runs[2], "ui/player_info/player_info_view"));
			Assert.DoesNotContain("timestamp should not 0", runs[2]);
			Assert.DoesNotContain("Exception:", runs[2]);
		}

		// The function guides of levels 19 to 23 (config/playerexp FunctionId1) and the first weapon's, one after another. The character
		// is made at level 18, 100 exp short of 19 (the stand-in's settings), with 300 stamina and 10 crusade coins; as every new character,
		// it has no sword but five of its fragments (the bag's second). The sword combined is its first weapon: the server's notice starts
		// that guide, which fits it on the hero and strengthens it ten times. 1-1's first clear reaches 19, and each sweep of ten 1-1 (10 exp each; 100 a level from 19 to 23) the
		// next level; each level-up screen closed starts its guide: team battle (to the create-room screen), official rank (a promotion),
		// crusade (its shop, a purchase), guild (the list) and treasure (the first target of the tutorial fragment, whose raid is skipped).
		// The world boss that 1-1's clear finds is told by the first sweep, which waits while its notice (with the rebel army guide's story)
		// is open: it is put off. The next login starts none.
		[Fact]
		public void Level_ups_from_19_to_23_start_the_team_battle_official_rank_crusade_guild_and_treasure_guides_after_the_first_weapon_s()
		{
			GameRun.Reset();
			string[] campaign = { "tap MainUIView ClickCopy", "wait SelectBattleTypeView", "wait 20", "tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15",
				"tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15" },
				up = { "wait LevelupView", "wait 70", "tap LevelupView CloseHandler", "wait MainUIView" },
				sweep = campaign.Concat(new[] { "tap ChapterInfoView ClickMapBtn m_T_MapBtn(Clone)", "wait 10", "tap ChapterInfoView ClickClearMap" }).Concat(up).ToArray(),
				boss = campaign.Concat(new[] { "tap ChapterInfoView ClickMapBtn m_T_MapBtn(Clone)", "wait 10", "tap ChapterInfoView ClickClearMap",
				"wait WorldBossNotificationView" }).Concat(GameRun.Story(2)).Concat(new[] { "tap WorldBossNotificationView ClickAttackLater" }).Concat(up).ToArray();
			string[] Seq(params string[][] parts) => parts.SelectMany(p => p).ToArray();
			string[] lines = Seq(GameRun.Create("zed"), new[] { "tap MainUIView ClickEquip", "wait EquipBagView", "wait 10", "tap EquipBagView ClickItemBtn m_T_ItemBtn(Clone)#2",
				"wait 5", "tap EquipBagView ClickCombine", "wait 15", "tap CombineChipView ClickConfirmCombine" }, GameRun.Story(2), new[] { "tap CombineChipView ClickClose", "wait 10",
				"tap EquipBagView ClickClose", "wait 10", "tap MainUIView ClickHero", "wait 40", "show", "tap HeroViewNewEquip ClickEquipSoltHandler Weapon HaveBag null", "wait 20",
				"show", "tap SelectItemView SelectHandler 3", "wait 30", "tap HeroViewNewEquip ClickEquipSoltHandler Weapon Have heroEquipList_0", "wait 20", "show",
				"tap EquipNewStrengView EquipStrengFiveHandler", "wait 40", "show", "tap EquipNewView CloseHandler", "wait 10", "tap HeroView CloseHandler", "wait 30" },
				campaign, new[] { "tap ChapterInfoView ClickFight", "wait BattleView", "tap BattleView ClickChangeSpeed", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle" },
				GameRun.Story(2), new[] { "wait BattleResultView", "wait 60", "tap BattleResultView CloseHandler" }, up, GameRun.Story(2), new[] { "tap MainUIView ClickCopy", "wait 30",
				"tap SelectBattleTypeView ClickFunction TeamBattle", "wait 10" }, GameRun.Story(1), new[] { "show", "tap TeamBattleMainView ClickCreateRoomHandler", "wait 15",
				"tap CreateTeamBattleRoomView ClickBackHandler", "wait 10", "tap TeamBattleMainView ClickCloseHandler", "wait 10", "tap SelectBattleTypeView ClickClose", "wait 10" },
				boss, GameRun.Story(2), new[] { "tap MainUIView ClickSubMenuBottomRight", "wait 10", "tap MainUIView ClickOfficialRank", "wait OfficialRankView", "wait 10", "show",
				"tap OfficialRankView ClickPromote", "wait 30" }, GameRun.Story(1), new[] { "tap OfficialRankView ClickClose", "wait 10" }, sweep, GameRun.Story(2), new[] {
				"tap MainUIView ClickCopy", "wait 30", "tap SelectBattleTypeView ClickFunction Crusade", "wait 30" }, GameRun.Story(1), new[] { "show", "tap CrusadeView ClickShopHandler",
				"wait 30" }, GameRun.Story(1), new[] { "show", "tap ShopView ClickShopBuyGoodsHandler goodTemplate(Clone)", "wait 15", "tap BuyGoodChooseNumView ClickConfimHandler",
				"wait 30" }, GameRun.Story(1), new[] { "show", "tap ShopView CloseHandler", "wait 10", "tap CrusadeView CloseHandler", "wait 10", "tap SelectBattleTypeView ClickClose",
				"wait 10" }, sweep, GameRun.Story(2), new[] { "tap MainUIView ClickArmyGroup", "wait 30" }, GameRun.Story(1), new[] { "show", "tap GuildListView ClickClose", "wait 10" },
				sweep, GameRun.Story(2), new[] { "tap MainUIView ClickCopy", "wait 10" }, GameRun.Story(1), new[] { "tap SelectBattleTypeView ClickFunction Treasure", "wait 30", "show",
				"tap TreasureDebrisView ClickIcon game_res_big_view(Clone)#2", "wait 30", "show", "tap TreasureListView ClickOneWarHandler m_playerTempletView(Clone)",
				"wait BattleView", "wait 30", "wait BattleView", "tap BattleView ClickSkipBattle", "wait BattleResultView", "wait 60", "show" });
			string[] o = GameRun.WithFile("settings.json", s => s.Replace("\"level\": 1,", "\"level\": 18, \"exp\": 1700,").Replace("\"CoinType_TiLi\": 100",
				"\"CoinType_TiLi\": 300, \"CoinType_Sports\": 10"), () => GameRun.PlayInTurn(lines,
				GameRun.Concat(GameRun.Login("zed"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 30", "show")));
			Assert.DoesNotContain("Exception:", o[0]);
			// each guide in turn: what its highlights show (NewHandView's copies) and its end
			string play = o[0].Replace("\r", "");
			int at = 0;
			foreach (string step in new[] { "NewHandView\n  label: Tap the weapon slot to equip a weapon.", "NewHandView\n  label: Choose this one.\n  nameLabel: Iron Sword",
				"NewHandView\n  btnStrengCount10: Strengthen 10 times", "StepFirstWeapon", "19  FUNCTION_OPEN_TEAM_BATTLE", "NewHandView\n  m_lbCreateBtn: Create Team",
				"StepTeamBattle", "20  FUNCTION_OPEN_OFFICIAL_RANK", "NewHandView\n  btnPromoteLabel: Promote", "StepOfficialRank", "21  FUNCTION_OPEN_CRUSADE",
				"NewHandView\n  shopBtn: Shop", "NewHandView\n  goodNameLabel: [ffffff]Gold[-]", "StepCrusade", "22  FUNCTION_OPEN_GUILD", "StepGuild", "GuildListView",
				"23  FUNCTION_OPEN_TREASURE", "NewHandView\n  m_lbFiveWarBtn: Raid x5\n  m_lbOneWarBtn: Raid\n  m_lbPlayerName: Crypt Guard", "StepTreasure" })
				Assert.True((at = play.IndexOf(step, at)) > 0, step + "\n" + play);
			Assert.DoesNotContain("Exception:", o[1]);
			Assert.DoesNotContain("NewHandView", o[1]);
			Assert.DoesNotContain("StoryView", o[1]);
		}

		[Fact]
		public void A_team_battle_room_is_created_for_a_raid_with_its_leader_and_disbanded_when_the_leader_leaves()
		{
			string o = PlayFromHub("tess", "tap SelectBattleTypeView ClickFunction TeamBattle", "wait 30", "tap TeamBattleMainView ClickCreateRoomHandler",
				"wait 15", "show", "tap CreateTeamBattleRoomView ClickCreateHandler", "wait 30", "show",
				"tap TeamBattleRoomView ClickExitBtn", "wait 5", "tap SelectView ClickConfirm", "wait 30", "show");
			Assert.Contains("m_lbBattleName: Ogre Den", o);
			Assert.Contains("ui/team_battle/team_battle_room_view TeamBattleRoomView", o);
			Assert.Contains("m_lbExitBtn: Disband", o);
			Assert.Contains("m_memberName: Bryn\n  m_fightingCapacity: Power 5750", o);
			Assert.Equal(2, o.Split("m_memberName: Open slot").Length - 1);
			string after = o.Substring(o.LastIndexOf("ui/mainui/main_ui_view"));
			Assert.DoesNotContain("team_battle_room_view", after);
			Assert.Contains("ui/map/select_battle_type_view", after);
			Assert.DoesNotContain("Exception:", o);
		}

		// The boss's time (10 s) runs out on the server: its restart notice brings the raid's loot (500 gold) and its box (100 gold,
		// config/raid box) for one team battle count; the box drops where the boss stood and opens when its fall ends.
		[Fact]
		public void A_team_battle_started_in_a_new_room_fights_its_boss_out_with_a_team_chat_line_and_credits_the_loot_and_the_treasure_box()
		{
			string o = PlayFromHub("tomo", "tap SelectBattleTypeView ClickFunction TeamBattle", "wait 30", "tap TeamBattleMainView ClickCreateRoomHandler",
				"wait 15", "tap CreateTeamBattleRoomView ClickCreateHandler", "wait 30", "tap TeamBattleRoomView ClickStartBtn", "wait 5",
				"tap SelectView ClickConfirm", "wait TeamBattleTimerView", "show", "wait BattleView", "wait 30", "wait BattleView",
				"type TeamBattleView m_lbInput hello team", "tap TeamBattleView ClickSendHandler", "wait 360", "show",
				"tap TeamBattleView ClickCloseBtn", "wait 5", "tap SelectView ClickConfirm", "wait 90", "show");
			Assert.Contains("m_lbTimer: Battle starts in ", o);
			string fought = GameRun.Last(o, "ui/team_battle/team_battle_view");
			Assert.Contains("m_lbBossName: [FF0000]Ogre Chief[-]", fought);
			Assert.Contains("Bryn:hello team", fought);
			Assert.Contains("m_lbKillCount: Bosses defeated: 1", fought);
			Assert.Contains("[FFFFFF]Goldx500[-],", fought);
			Assert.Contains("Treasure box:", fought);
			Assert.Contains("[FFFFFF]Goldx100[-],", fought.Substring(fought.IndexOf("Treasure box:")));
			Assert.Matches("goldLabel: (1600|2200)", GameRun.Last(o, "ui/mainui/main_ui_view"));
			Assert.DoesNotContain("Exception:", o);
		}

		// ben's character (Cassia) becomes ann's friend; ann's room takes Cassia as a helper from her saved state while ben is away.
		static string[] FriendInRoom(params string[] then)
		{
			return GameRun.Concat(GameRun.Concat(GameRun.Login("ann"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickSocial", "wait FriendView",
				"wait 5", "tap FriendView AppalyFriendTabClick", "wait 5", "tap FriendInfoTemplate ClickAgree", "wait 5", "tap FriendView CloseClick",
				"wait 10", "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction TeamBattle", "wait 30",
				"tap TeamBattleMainView ClickCreateRoomHandler", "wait 15", "tap CreateTeamBattleRoomView ClickCreateHandler", "wait 30",
				"tap TeamMemberTempletView#2 ClickHelpHandler", "wait 15", "show", "tap FriendHelpInfoTemplate ClickAddFriend", "wait 30", "show"), then);
		}

		static readonly string[] BenBefriendsAnn = GameRun.Concat(GameRun.Login("ben"), GameRun.Enter, "wait CreateView", "wait 10", "tap CreateView ClickChangeHandler",
			"tap CreateView ClickCreateHandler", "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickSocial", "wait FriendView", "wait 5",
			"tap FriendView ClickRecommandFriend", "wait 5", "tap FriendInfoTemplate ClickAddFriend", "wait 5");

		// The leader's clear button on the helper's slot (its row's charId) removes her.
		[Fact]
		public void A_friend_asked_for_help_takes_a_place_in_the_team_battle_room_and_the_leader_removes_her()
		{
			GameRun.Reset();
			string[] o = GameRun.PlayInTurn(GameRun.Create("ann"), BenBefriendsAnn,
				FriendInRoom("tap TeamBattleRoomView ClickClearMemberBtn m_templet(Clone)#2", "wait 30", "show"));
			Assert.Contains("ui/team_battle/team_battle_friend_help_view", o[2]);
			// ben, whose game ended seconds ago, reads as gone a minute ago
			Assert.Contains("m_onlineLabel: 1 min ago", o[2].Substring(o[2].IndexOf("ui/team_battle/team_battle_friend_help_view")));
			string room = GameRun.Last(o[2].Substring(0, o[2].LastIndexOf("ui/team_battle/team_battle_room_view")), "ui/team_battle/team_battle_room_view");
			Assert.Contains("m_memberName: Cassia", room);
			Assert.Equal(1, room.Split("m_memberName: Open slot").Length - 1);
			string kicked = GameRun.Last(o[2], "ui/team_battle/team_battle_room_view");
			Assert.Contains("m_memberName: Bryn", kicked);
			Assert.DoesNotContain("m_memberName: Cassia", kicked);
			Assert.Equal(2, kicked.Split("m_memberName: Open slot").Length - 1);
			Assert.DoesNotContain("Exception:", o[2]);
		}

		// Each boss fought brings the helper, away, the raid's loot and box (500 + 100 gold) for one of her team battle counts.
		[Fact]
		public void A_friend_helping_in_a_team_battle_gets_its_loot_on_her_saved_state()
		{
			GameRun.Reset();
			string[] o = GameRun.PlayInTurn(GameRun.Create("ann"), BenBefriendsAnn,
				FriendInRoom("tap TeamBattleRoomView ClickStartBtn", "wait 5", "tap SelectView ClickConfirm", "wait TeamBattleTimerView", "wait BattleView",
					"wait 30", "wait BattleView", "wait 360", "show", "tap TeamBattleView ClickCloseBtn", "wait 5", "tap SelectView ClickConfirm", "wait 30"),
				GameRun.Concat(GameRun.Login("ben"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "show"));
			Assert.Contains("m_lbKillCount: Bosses defeated: 1", GameRun.Last(o[2], "ui/team_battle/team_battle_view"));
			Assert.Matches("goldLabel: (1600|2200)", GameRun.Last(o[3], "ui/mainui/main_ui_view"));
			Assert.DoesNotContain("Exception:", o[2]);
			Assert.DoesNotContain("Exception:", o[3]);
		}

		// The fragments' icons come first in the treasure panel: #1 the left half, #2 the right half. The left half's raid, skipped, is
		// settled by the server (the line-up's power above the robot's); its box opens one card of its five. A truce flag (one given
		// to the new character) starts the truce's timer, and a raid then asks before ending it. The treasure is in the bag at the next login.
		[Fact]
		public void Five_raids_on_robots_cost_energy_and_bring_a_fragment_and_the_two_halves_combine_into_the_treasure()
		{
			GameRun.Reset();
			string[] runs = GameRun.WithFile("settings.json", s => s.Replace("\"60101\": 5,", "\"60101\": 5, \"125000190\": 1,"), () => GameRun.PlayInTurn(FromHub("rob",
				"tap SelectBattleTypeView ClickFunction Treasure", "wait 30",
				"tap TreasureMainUiView ClickTreasureBtnView m_tempTreasure(Clone)", "wait 10",
				"tap TreasureDebrisView ClickIcon game_res_big_view(Clone)#1", "wait 30", "show",
				"tap TreasureListView ClickOneWarHandler 3", "wait BattleView", "wait 30", "wait BattleView", "tap BattleView ClickSkipBattle",
				"wait BattleResultView", "wait 60", "show", "tap BattleResultView CloseHandler", "wait CarttonOpenBoxView", "wait 10", "show",
				"tap CarttonRewardContainerView#3 ClickBoxPlayCartton m_treasureRewardView(Clone)", "wait 40", "show",
				"tap CarttonOpenBoxView ClickCloseBtn", "wait 30", "tap TreasureDebrisView ClickIcon game_res_big_view(Clone)#2", "wait 30",
				"tap TreasureListView ClickFiveWarHandler 2", "wait 200", "show", "tap TreasureFiveWarResultView ClickCloseHandler", "wait 10",
				"tap TreasureMainUiView ClickCombineHandler", "wait 60", "show",
				"tap TreasureDebrisView ClickFreeWarBtn", "wait UseFreeWarView", "wait 5", "tap UseFreeWarView ClickUseOneHoursHanlder", "wait 40", "show",
				"tap TreasureDebrisView ClickIcon game_res_big_view(Clone)#1", "wait 30", "tap TreasureListView ClickOneWarHandler 1", "wait SelectView", "show"),
				GameRun.Concat(GameRun.Login("rob"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickEquip", "wait EquipBagView",
					"wait 10", "tap EquipBagView ClickTag m_listToggle_1", "wait 10", "show")));
			string o = runs[0];
			Assert.Contains("m_lbPlayerName: Crypt Knight", o);
			Assert.Contains("m_lbTimes: Raid 5", o);
			Assert.Contains("m_lbDebrisName: Left Half of the Jade Seal", o);
			string raid = GameRun.Last(o.Substring(0, o.IndexOf("ui/treasure/treasure_five_war_result_view")), "ui/battle/battle_result_view");
			Assert.Contains("countLabel: 100", raid);
			Assert.Contains("getDebrisTips: Debris found", raid);
			Assert.Contains("ui/get_award/get_award_view GetAwardView", o);
			Assert.Contains("nameLabel: Jade Seal", o.Substring(o.LastIndexOf("GetAwardView")));
			Assert.Contains("nameLabel: Jade Seal", GameRun.Last(runs[1], "ui/equip/equip_bag_view"));
			Assert.Contains("m_lbTips1: Pick a card", o);
			string box = GameRun.Last(o.Substring(0, o.IndexOf("ui/treasure/treasure_five_war_result_view")), "ui/treasure/cartton_open_box_view");
			// vip 0's one pick (config/vip treasuretimes) tells the vip level that picks more; the pick ends them, the other cards shown
			Assert.Contains("m_lbTips: VIP 1 picks 2 cards", o.Split("ui/treasure/cartton_open_box_view")[1]);
			Assert.Contains("m_lbTips: Tap to continue", box);
			Assert.DoesNotContain("could not be read", o);
			foreach (string card in new[] { "Gold\n  count: 100", "Stamina\n  count: 10", "Diamonds\n  count: 5", "Exp Potion\n  count: 1", "Stamina Potion\n  count: 1" })
				Assert.Contains("nameLabel: " + card, box);
			Assert.Matches(@"m_lbFreeWarTimer: Truce ends in (01:00:00|59:5\d)", o);
			Assert.Contains("contentLabel: Raiding ends your truce. Raid anyway?", GameRun.Last(o, "ui/alert/select_view"));
			Assert.DoesNotContain("Exception:", o);
		}

		// In process, config/global's immunities each from its own column: PhysicalImmunity lessens physical damage, MagicImmunity skill damage.
		[Fact]
		public void The_global_table_reads_each_immunity_from_its_own_column()
		{
			// a copy of the table under its own name: config/global itself is kept loaded by the engine's stand-in
			string copy = Path.Combine(AppContext.BaseDirectory, "Resources", "config", "global_battle_rules.csv");
			File.WriteAllText(copy, GameRun.WithGlobal(() => File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "config", "global.csv")),
				"PhysicalImmunity", "0.2", "MagicImmunity", "0.7"));
			GameData data;
			try { data = CSVUtil.ParseClass<GameData>("config/global_battle_rules"); }
			finally { File.Delete(copy); }
			Assert.Equal((0.2f, 0.7f), (data.battlePhyReduceParam, data.battleMagReduceParam));
		}

		// A stacking buff given again adds one more layer of its effect to the soldier and to itself, and its removal takes them all off.
		[Fact]
		public void A_stacking_buff_given_again_adds_one_layer_to_the_soldier_and_to_itself()
		{
			// inactive, so that no frame of the other in-process tests runs it
			GameObject go = new GameObject("buff");
			go.SetActive(false);
			BuffInstance buff = go.AddComponent<BuffInstance>();
			buff.InitData(new BuffData { buffResultListString = "30;10;5" }, 2);
			BuffEffect soldier = new BuffEffect();
			soldier.AddBuffEffect(buff.BuffEffect);
			buff.AddBuffEffect(soldier);
			buff.AddBuffEffect(soldier);
			Assert.Equal(60, soldier.GetBuffResultByType(EBuffResultType.magAtkHurt));
			Assert.Equal(60, buff.BuffEffect.GetBuffResultByType(EBuffResultType.magAtkHurt));
			soldier.RemoveBuffEffect(buff.BuffEffect);
			Assert.Equal(0, soldier.GetBuffResultByType(EBuffResultType.magAtkHurt));
		}

		// A monster given its skills by the battle (config/monster 10001: 1001 opens and is its routine, 1002 its special) uses the new
		// skills at the same places, and the table's row keeps its own.
		[Fact]
		public void A_monster_given_new_skills_by_the_battle_uses_them_in_its_routines()
		{
			MonsterData md = MonsterData.GetMonsterData(new BattleMonsterData(10001) { skillIdString = "2001;1|2002;3" });
			Assert.Equal(new uint[] { 2001 }, md.startSkillIdArr);
			Assert.Equal(new uint[] { 2001 }, md.normalSkillIdArr);
			Assert.Equal(new uint[] { 2002 }, md.specialSkillIdArr);
			Assert.Equal(new uint[] { 1002 }, MonsterData.GetMonsterData(10001u).specialSkillIdArr);
		}
	}
}
