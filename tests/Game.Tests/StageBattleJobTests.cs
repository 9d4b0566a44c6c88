using System.IO;
using System.Linq;
using Xunit;

namespace Game.Tests
{
	// Battle and result, campaign stages: a stage fought frame by frame to its result, reported to the server.
	public class StageBattleJobTests
	{
		static string[] StageLines(string account, params string[] lines)
		{
			return GameRun.Concat(GameRun.Concat(GameRun.Create(account), "tap MainUIView ClickCopy", "wait 90",
				"tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15",
				"tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15", "show"), lines);
		}

		static string PlayStage(string account, params string[] lines)
		{
			GameRun.Reset();
			return GameRun.Play(StageLines(account, lines));
		}

		// Fight at double speed with auto skills until the result screen (1-1's first fight opens with its story), then, past
		// level 2's screen (1-1's first clear brings level 1's 100 exp, as the tutorial's step 600 needs), back to the stage screen.
		static readonly string[] Fight = GameRun.Concat(GameRun.Concat(new[] { "tap ChapterInfoView ClickFight", "wait BattleView", "tap BattleView ClickChangeSpeed",
			"tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait StoryView", "wait 20", "show" }, GameRun.Story(2)),
			"wait BattleResultView", "wait 60", "show",
			"tap BattleResultView CloseHandler", "wait LevelupView", "wait 70", "tap LevelupView CloseHandler", "wait ChapterInfoView", "wait 30", "show");

		// The story that 1-1's map row names plays before its first fight.
		[Fact]
		public void A_won_stage_brings_three_stars_gold_and_exp()
		{
			string o = PlayStage("lea", GameRun.Concat(Fight, "tap ChapterInfoView ClickBackToHome", "wait MainUIView", "wait 30", "show",
				"tap MainUIView ClickPlayerPhoto", "wait PlayerInfoView", "wait 5", "show"));
			Assert.Contains("nextBossNameLabel: Bandit Chief", o);
			Assert.DoesNotContain("Exception:", o);
			int story = o.IndexOf("ui/story/story_view StoryView");
			Assert.True(story >= 0, o);
			Assert.True(o.IndexOf("rightName: Brina", story) > story, o);
			int result = o.IndexOf("ui/battle/battle_result_view BattleResultView", story);
			Assert.True(result >= 0, o);
			Assert.True(o.IndexOf("countLabel: 100", result) > result, o);
			int back = o.IndexOf("m_lbStarCount: 3/15", result);
			Assert.True(back > result, o);
			Assert.True(o.IndexOf("m_lbMapIdx: 1-2", back) > back, o);
			Assert.True(o.IndexOf("goldLabel: 1100", back) > back, o);
			// the stage's 6 stamina spent, level 2's 10 on top, past its limit of 102: full
			Assert.True(o.IndexOf("tiLiLabel: 104/102", back) > back, o);
			Assert.DoesNotContain("timestamp should not 0", o);
			Assert.Contains("Next stamina in: Full\n  m_contentLabel: Stamina full in: Full", GameRun.Last(o, "ui/player_info/player_info_view"));
		}

		// The sweep goes as far as the stamina, up to ten.
		[Fact]
		public void Three_stars_open_the_star_chest_and_sweep_the_stage()
		{
			string o = PlayStage("max", GameRun.Concat(Fight, "tap ChapterInfoView ClickChest chests_0", "tap ChapterInfoView ClickChest chests_0", "wait 30", "show",
				"tap ChapterInfoView ClickClearMap", "wait 10", "show",
				"tap ChapterInfoView ClickMapBtn m_T_MapBtn(Clone)", "wait 10", "tap ChapterInfoView ClickClearMap", "wait 260", "show",
				"tap ClearMapView ClickClose", "wait 10", "tap ChapterInfoView ClickBackToHome", "wait MainUIView", "wait 30", "show",
				"tap MainUIView ClickPlayerPhoto", "wait PlayerInfoView", "wait 5", "show"));
			Assert.DoesNotContain("Exception:", o);
			int chest = o.IndexOf("ui/get_award/get_award_view GetAwardView");
			Assert.True(chest >= 0, o);
			Assert.True(o.IndexOf("count: 200", chest) > chest, o);
			// the second tap, sent before the first reply, is refused by the server: its words fly and nothing is credited twice
			Assert.Contains("This quest's reward is already claimed.", o);
			// the newest stage, 1-2, has no stars to sweep with; 1-1 has three
			int refused = o.IndexOf("Three stars are needed to sweep.", chest);
			Assert.True(refused > chest, o);
			int sweep = o.IndexOf("timesLabel: Sweep 1", refused);
			Assert.True(sweep > refused, o);
			Assert.True(o.IndexOf("goldValueLabel: 50", sweep) > sweep, o);
			Assert.Contains("timesLabel: Sweep 10", GameRun.Last(o, "ui/map/clear_map_view"));
			// a new stage lists its first-clear rewards (1-1: 100 gold), a starred one its normal drops (50 gold)
			Assert.Contains("m_RewardTypeLabel: First clear rewards\n  m_lbRewardGold: 100", o);
			Assert.Contains("m_RewardTypeLabel: Rewards\n  m_lbRewardGold: 50", GameRun.Last(o, "ui/map/chapter_info_view"));
			// 1000 gold + 100 for the win + 200 from the chest + 50 from each sweep; eleven stages' stamina and level 2's
			string home = GameRun.Last(o, "ui/mainui/main_ui_view");
			Assert.Contains("goldLabel: 1800", home);
			Assert.Contains("tiLiLabel: 44/102", home);
			Assert.DoesNotContain("ClearMapView", home);
			// the stamina spent recovers a point each 6 minutes (config/global TiLiRecoverTime), the next one counted from the sweep
			Assert.DoesNotContain("timestamp should not 0", o);
			Assert.Matches(@"Next stamina in: 0[0-5]:\d\d\n  m_contentLabel: Stamina full in: [\d:]+", GameRun.Last(o, "ui/player_info/player_info_view"));
		}

		[Fact]
		public void Resetting_a_stage_s_tries_costs_diamonds()
		{
			string o = PlayStage("ned", "tap ChapterInfoView ClickResetMap", "wait 5", "show", "tap ConfimView ClickConfirmBtn", "wait 30",
				"tap ChapterInfoView ClickBackToHome", "wait MainUIView", "wait 30", "show");
			Assert.DoesNotContain("Exception:", o);
			int confirm = o.IndexOf("ui/hero/confim_view ConfimView");
			Assert.True(confirm >= 0, o);
			Assert.True(o.IndexOf("resCount: 20", confirm) > confirm, o);
			Assert.True(o.IndexOf("diamondLabel: 80", confirm) > confirm, o);
		}

		// The first clears of 1-1 and 1-2 bring 300 exp, past level 2's 300 (config/playerexp). Then 1-3 to 1-5 won, the
		// chapter cleared (its clear mark played),
		// the elite tab opens, and the elite stage won counts against the day's elite tries; so does the epic stage won against the
		// epic tries, still counted at the next login.
		[Fact]
		public void Exp_from_won_stages_raises_the_level()
		{
			GameRun.Reset();
			string[] runs = GameRun.PlayInTurn(StageLines("ola", GameRun.Concat(Fight, "tap ChapterInfoView ClickFight", "wait BattleView",
				"tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait LevelupView", "wait 10", "show",
				"wait 70", "tap LevelupView CloseHandler", "wait ChapterInfoView", "wait 30",
				"tap ChapterInfoView ClickFight", "wait BattleView", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait BattleResultView", "wait 60",
				"tap BattleResultView CloseHandler", "wait LevelupView", "wait 70", "tap LevelupView CloseHandler", "wait ChapterInfoView", "wait 30",
				"tap ChapterInfoView ClickFight", "wait BattleView", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait BattleResultView", "wait 60",
				"tap BattleResultView CloseHandler", "wait LevelupView", "wait 70", "tap LevelupView CloseHandler", "wait ChapterInfoView", "wait 30",
				"tap ChapterInfoView ClickFight", "wait BattleView", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait BattleResultView", "wait 60",
				"tap BattleResultView CloseHandler", "wait SelectChapterView", "wait 150", "show",
				"tap SelectChapterView ClickGoEliteStages", "wait 15", "show", "tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)#2", "wait 5", "show",
				"tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15",
				"tap ChapterInfoView ClickFight", "wait BattleView", "wait 30", "wait BattleView", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle",
				"wait BattleResultView", "wait 60", "tap BattleResultView CloseHandler", "wait 90", "show",
				"tap SelectChapterView ClickGoEpicStages", "wait 15", "show", "tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15",
				"tap ChapterInfoView ClickFight", "wait BattleView", "wait 30", "wait BattleView", "wait BattleResultView", "wait 60",
				"tap BattleResultView CloseHandler", "wait 90", "show")),
				GameRun.Concat(GameRun.Login("ola"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickCopy", "wait 90",
				"tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15", "tap SelectChapterView ClickGoEpicStages", "wait 15", "show"));
			string o = runs[0];
			Assert.DoesNotContain("Exception:", o);
			int up = o.IndexOf("ui/levelup/levelup_view LevelupView");
			Assert.True(up >= 0, o);
			Assert.True(o.IndexOf("lvNew: 3", up) > up, o);
			// the stamina left after two stages and level 2's, and level 3's stamina on top
			Assert.True(o.IndexOf("tiLiOld: 98", up) > up, o);
			Assert.True(o.IndexOf("tiLiNew: 108", up) > up, o);
			// the function open at the level and the next, Friends at 6, each by its description (config/playerexp, config/function)
			Assert.True(o.IndexOf("openDesc1: Sweep cleared stages in one tap.", up) > up, o);
			Assert.True(o.IndexOf("openName2: Unlocks at level 6", up) > up, o);
			Assert.True(o.IndexOf("openDesc2: Add friends and send each other stamina.", up) > up, o);
			Assert.True(o.IndexOf("m_lbStarCount: 15/15", up) > up, o);
			int elite = o.IndexOf("m_lbTitle: Elite", up);
			Assert.True(elite > up, o);
			Assert.True(o.IndexOf("m_TotalRemainTimesLabel: Tries left 3/3", elite) > elite, o);
			// the second elite chapter, still locked, tells why: its Normal chapter isn't cleared
			Assert.True(o.IndexOf("Clear this chapter in Normal first.", elite) > elite, o);
			int epic = o.IndexOf("m_lbTitle: Epic");
			Assert.InRange(o.IndexOf("m_TotalRemainTimesLabel: Tries left 2/3", elite), elite, epic);
			Assert.True(o.IndexOf("m_TotalRemainTimesLabel: Tries left 3/3", epic) > epic, o);
			Assert.Contains("m_TotalRemainTimesLabel: Tries left 2/3", GameRun.Last(o, "ui/map/select_chapter_view"));
			Assert.Contains("m_lbTitle: Epic", GameRun.Last(runs[1], "ui/map/select_chapter_view"));
			Assert.Contains("m_TotalRemainTimesLabel: Tries left 2/3", GameRun.Last(runs[1], "ui/map/select_chapter_view"));
			Assert.DoesNotContain("Exception:", runs[1]);
		}

		// 2-1 (map 510020010), fought with no stars by a character that has won chapter 1 (the stand-in's settings), is left through
		// "Leave the battle?" once its auto skill and speed-up guide has ended, then fought again from the result, still with no
		// stars: no guide stops it again, and its time runs on.
		[Fact]
		public void Stage_2_1_fought_again_after_its_guide_and_a_retreat_is_not_stopped()
		{
			GameRun.Reset();
			string o = GameRun.WithFile("settings.json", s => s.Replace("\"level\": 1,", "\"level\": 1, \"stages\": { \"101\": 3, \"102\": 3, \"103\": 3, \"104\": 3, \"105\": 3 },"),
				() => GameRun.Play(GameRun.Concat(GameRun.Create("vic"), "tap MainUIView ClickCopy", "wait SelectBattleTypeView", "wait 10",
				"tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15", "tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)#2", "wait 15",
				"tap ChapterInfoView ClickFight", "wait BattleView", "wait 30", "wait BattleView", "wait 30", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle",
				"wait 5", "tap BattleView ClickChangeSpeed", "wait 5", "tap BattleView ClickExitBattle", "tap SelectView ClickConfirm", "wait BattleResultView",
				"wait 30", GameRun.CloseFirstPay, "tap BattleResultView ClickBattleAgain", "wait BattleView", "wait 30", "wait BattleView", "wait 30", "show",
				"wait 60", "show")));
			Assert.DoesNotContain("Exception:", o);
			Assert.Contains("StepAutoSkillAndSpeedUpInBattle", o);
			string[] times = System.Text.RegularExpressions.Regex.Matches(o, @"leftTimeLabel: (\S+)").Select(m => m.Groups[1].Value).ToArray();
			Assert.True(times.Length >= 2, o);
			Assert.NotEqual(times[times.Length - 2], times[times.Length - 1]);
		}

		// After ben's first fight the home scene shows ann's character (Bryn); tapping it opens her profile.
		[Fact]
		public void A_player_met_at_home_after_a_battle_opens_their_profile()
		{
			GameRun.Reset();
			string[] o = GameRun.PlayInTurn(GameRun.Create("ann"), GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Login("ben"), GameRun.Enter, "wait CreateView", "wait 10",
				"tap CreateView ClickChangeHandler", "tap CreateView ClickCreateHandler", "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickCopy", "wait 90",
				"tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15", "tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15",
				"tap ChapterInfoView ClickFight", "wait BattleView", "tap BattleView ClickChangeSpeed", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle"),
				GameRun.Story(2)), "wait BattleResultView", "wait 60", "tap BattleResultView CloseHandler", "wait LevelupView", "wait 70",
				"tap LevelupView CloseHandler", "wait ChapterInfoView", "wait 30",
				"tap ChapterInfoView ClickBackToHome", "wait MainUIView", "wait 30", "tap HomeCameraController ClickPlayer Bryn", "wait 10", "show"));
			Assert.DoesNotContain("Exception:", o[1]);
			string profile = GameRun.Last(o[1], "ui/friend/friend_info_view FriendInfoView");
			Assert.Contains("m_nameLabel: [FFFFFF]Bryn[-]", profile);
			Assert.Contains("m_removeFriendLabel: Add", profile);
			Assert.Contains("m_powerLabel: Power: 5750", profile);
		}

		// With the tutorial switched on (config/global's UseNewHand 1, beside the program for this play), a new account fights the
		// opening battle: the first hero whose anger fills is pressed and released on the battlefield for its great skill, the raider
		// captain's great skill comes with its story, and the guide's drag from slot 0 to slot 5 joins Elsa and Rook's combo, which
		// ends the battle; the character is created and the guide goes on on the main screen through its steps (the draw of Daria,
		// stages 1-1 to 1-5, the quest, training, Galen's oath from the bag, the line-up, the star chest, strengthening) to its last,
		// the next chapter, whose first stage (2-1, map 510020010), fought with no stars, starts the auto skill and speed-up guide and is
		// won; the next login, its step saved by the server, has no guide.
		[Fact]
		public void The_tutorial_s_opening_battle_leads_to_the_character_and_the_main_screen()
		{
			GameRun.Reset();
			string[] story = GameRun.Story(2), campaign = { "tap MainUIView ClickCopy", "wait 90",
				"tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15", "tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15" },
				anger = { "point 900 400", "tap BattleView PressBattleSoldierItem battleSoldierItemList_0", "tap BattleView ReleaseBattleSoldierItem battleSoldierItemList_0",
				"tap BattleView PressBattleSoldierItem battleSoldierItemList_1", "tap BattleView ReleaseBattleSoldierItem battleSoldierItemList_1" },
				won = { "wait BattleResultView", "wait 60", "tap BattleResultView CloseHandler", "wait LevelupView", "wait 70", "tap LevelupView CloseHandler", "wait 60" },
				fight = { "tap ChapterInfoView ClickFight", "wait BattleView", "wait 300" };
			string[] Seq(params string[][] parts) => parts.SelectMany(p => p).ToArray();
			string[] guide = Seq(new[] { "tap MainUIView ClickLottery", "wait LotteryView", "wait 20", "tap LotteryView ClickLotteryStateHandler objNormal",
				"tap LotteryView CallOne", "wait 90", "tap LotteryView OnClickCloseHeroModelHandler" }, story, new[] { "wait 20",
				"tap LotteryView CloseCallHandler callInterface_1", "wait 10", "tap LotteryView CloseHandler", "wait 60" }, campaign, new[] {
				"tap ChapterInfoView ClickSetHero", "wait 15", "tap ArrangeHeroView ClickHero m_T_SelectHeroBtn(Clone)#2", "wait 10", "tap ArrangeHeroMainView ClickClose",
				"wait 30", "tap ChapterInfoView ClickFight", "wait BattleView", "wait 200" }, story, anger, new[] { "wait 300" }, anger, won, new[] {
				"tap MainUIView ClickSubMenuBottomRight", "wait 10", "tap MainUIView ClickTask", "wait TaskView", "wait 20", "tap TaskView ClickTaskHandler 610100010",
				"wait 150", "tap TaskView CloseHandler", "wait 30", "tap MainUIView ClickHero", "wait 30", "tap HeroView ClickToggleHandler toggleList_2", "wait 10",
				"tap HeroViewTrain ClickItem heroViewTrainItemTemplate(Clone)", "wait 90", "tap HeroViewTrain Release", "wait 30", "tap HeroView CloseHandler", "wait 60" },
				campaign, fight, anger, new[] { "wait 300" }, anger, won, story, new[] { "tap MainUIView ClickBag", "wait ItemBagView", "wait 20", "show",
				"tap ItemBagView ClickNomalUse", "wait 210", "tap ItemBagView ClickClose", "wait 30" }, story, new[] { "tap MainUIView ClickEmbattle", "wait 15",
				"tap ArrangeHeroView ClickHero m_T_SelectHeroBtn(Clone)#3", "wait 10", "tap ArrangeHeroMainView ClickClose", "wait 30" }, campaign, fight, new[] { "wait 100",
				"tap BattleView PressBattleSoldierItem battleSoldierItemList_1", "tap BattleView DragOverBattleSoldierItem battleSoldierItemList_3",
				"tap BattleView ReleaseBattleSoldierItem battleSoldierItemList_3" }, won, story, campaign, new[] { "tap ChapterInfoView ClickChest chests_0", "wait 180" },
				fight, new[] { "wait 100" }, anger.Take(3).ToArray(), won, new[] { "tap MainUIView ClickHero", "wait 30", "tap HeroView ClickToggleHandler toggleList_1",
				"wait 10", "tap HeroViewStrengthen ClickStrengthenHandler", "wait 90", "show", "tap StrengthenSuccessView CloseHandler", "wait 30", "tap HeroView CloseHandler",
				"wait 60" }, campaign, fight, new[] { "wait 100" }, anger.Take(3).ToArray(), new[] { "wait BattleResultView", "wait 60", "tap BattleResultView CloseHandler",
				"wait 70", "tap ChapterInfoView ClickBackToHome", "wait MainUIView", "wait 30" }, story, campaign.Take(4).ToArray(), new[] { "show",
				"wait 90", "tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)#2", "wait 15", "show", "tap ChapterInfoView ClickFight", "wait BattleView", "wait 30", "wait BattleView",
				"wait 30", "show", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait 5", "show",
				"wait BattleResultView", "show" });
			string[] o = GameRun.WithGlobal(() => GameRun.PlayInTurn(GameRun.Concat(GameRun.Login("tia"), GameRun.Enter, "wait BattleView", "tap BattleView ClickChangeSpeed", "wait 150",
				"tap BattleView PressBattleSoldierItem battleSoldierItemList_4", "point 900 400", "tap BattleView ReleaseBattleSoldierItem battleSoldierItemList_4",
				"wait 450", "show", "tap BattleView PressBattleSoldierItem battleSoldierItemList_0", "tap BattleView DragOverBattleSoldierItem battleSoldierItemList_5",
				"tap BattleView ReleaseBattleSoldierItem battleSoldierItemList_5", "wait CreateView", "show", "wait 10", "tap CreateView ClickCreateHandler",
				"wait MainUIView", GameRun.CloseFirstPay, "wait 30", "show").Concat(guide).ToArray(), GameRun.Concat(GameRun.Login("tia"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 30", "show")), "UseNewHand", "1");
			Assert.DoesNotContain("Exception:", o[0]);
			Assert.DoesNotContain("timeout waiting", o[0]);
			int battle = o[0].IndexOf("label: [FF0000]Raider Captain[-]");
			Assert.True(battle >= 0, o[0]);
			int create = o[0].IndexOf("ui/create_player/create_player_view CreateView", battle);
			Assert.True(create > battle, o[0]);
			// the guide's talk for the drag
			Assert.Contains("Drag one hero onto another to launch a combo skill!", o[0].Substring(0, create));
			int home = o[0].IndexOf("ui/mainui/main_ui_view MainUIView", create);
			Assert.True(o[0].IndexOf("ui/newhand/newhand_view NewHandView", home) > home, o[0]);
			// each step after the character's in turn, the bag's oath and the strengthening on the way, to the last and the end
			int at = home;
			foreach (string step in new[] { "400", "500", "600", "700", "800", "900", "m_lbItemName: Galen's Oath", "1000", "1100", "1200", "1300", "1400",
				"strengthen_success_view", "1500", "1600" })
				Assert.True((at = o[0].IndexOf(char.IsDigit(step[0]) ? "Step0" + step.PadLeft(4, '0') : step, at)) > 0, step + "\n" + o[0]);
			Assert.True(o[0].IndexOf("2147483647", at) > at, o[0]);
			Assert.Contains("m_lbChapterName: The Mountain Pass", GameRun.Last(o[0], "ui/map/select_chapter_view"));
			// 2-1 (map 510020010) fought with no stars: the battle waits for auto skill, and the speed already doubled ends the guide
			string stage = o[0].Substring(o[0].IndexOf("m_lbMapIdx: 2-1"));
			Assert.Contains("ui/newhand/newhand_view NewHandView\n  label: Turn on Auto to release great skills by themselves.", stage.Replace("\r", ""));
			Assert.Contains("StepAutoSkillAndSpeedUpInBattle", stage);
			// its one wave (config/battle_map_data/510020010) fought on after the guide to the won battle's result
			Assert.True(stage.IndexOf("ui/battle/battle_result_view BattleResultView", stage.IndexOf("StepAutoSkillAndSpeedUpInBattle")) > 0, stage);
			Assert.DoesNotContain("BattleView", o[1]);
			Assert.DoesNotContain("NewHandView", GameRun.Last(o[1], "ui/mainui/main_ui_view MainUIView"));
		}
	}
}
