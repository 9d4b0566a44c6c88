using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Game.Tests
{
	// The function guides that the level-ups of levels 11 to 18 start (config/playerexp FunctionId1), followed from the program's
	// start to their last step, one after the other in one play.
	public class LevelGuideJobTests
	{
		// From the main screen: a sweep of chapter 1's last stage (10 exp a run) up to the next level, whose screen is closed.
		static readonly string[] Sweep = { "tap MainUIView ClickCopy", "wait SelectBattleTypeView", "wait 10", "tap SelectBattleTypeView ClickFunction NormalCopymap",
			"wait 15", "tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15", "tap ChapterInfoView ClickClearMap", "wait LevelupView", "wait 62",
			"tap LevelupView CloseHandler" };

		static readonly string[] Fight = { "tap ChapterInfoView ClickFight", "wait BattleView", "wait 30", "wait BattleView", "wait BattleResultView", "wait 60",
			"tap BattleResultView CloseHandler" };

		// A character made at level 10, 10 exp short of level 11, who has won chapter 1 (the stand-in's settings), wears the Iron Sword and
		// sweeps a level at a time (config/playerexp 30 exp from level 11 to 17; the elite and the daily stage won bring 20 each):
		// 11 the arena, its challenge (skipped) and the Arena Banner bought in its shop; 12 the recharge shop's gifts tab; 13 the daily
		// quests; 14 the sword refined; 15 elite chapter 1 won; 16 the first daily stage won; 17 the side quest's hero order, recycled into
		// hero souls, Maren's soul bought in the general shop, combined from the bag into Maren, who joins the line-up; 18 the main hero's
		// first talent strengthened on the hero screen's talent tab, then once more to its top tier, the tab opened again. Each guide plays
		// its stories and ends; the next login starts none.
		[Fact]
		public void Each_level_from_11_to_18_opens_its_guide_which_runs_to_its_end_and_not_again()
		{
			GameRun.Reset();
			var lines = new List<string>(GameRun.Create("ann")) { "tap MainUIView ClickHero", "wait 30", "tap HeroViewNewEquip ClickEquipSoltHandler Weapon HaveBag null",
				"wait 20", "tap SelectItemView SelectHandler 1", "wait 30", "tap HeroView CloseHandler", "wait 20" };
			// 11: the arena
			lines.AddRange(Sweep.Concat(GameRun.Story(2)).Concat(new[] { "tap MainUIView ClickCopy", "wait SelectBattleTypeView", "wait 10",
				"tap SelectBattleTypeView ClickFunction Arena", "wait 30", "tap ArenaView ClickChallengeHandler enemy_2", "wait BattleView", "wait 30", "wait BattleView",
				"tap BattleView ClickSkipBattle", "wait BattleResultView", "wait 60", "tap BattleResultView CloseHandler" }).Concat(GameRun.Story(1))
				.Concat(new[] { "tap ArenaView ClickShopHandler" }).Concat(GameRun.Story(1)).Concat(new[] { "tap ShopView ClickShopBuyGoodsHandler goodTemplate(Clone)#3",
				"wait 10", "show", "tap BuyGoodChooseNumView ClickConfimHandler" }).Concat(GameRun.Story(1)).Concat(new[] { "tap ShopView CloseHandler", "wait 10",
				"tap ArenaView CloseHandler", "wait 10", "tap SelectBattleTypeView ClickClose", "wait MainUIView", "wait 15" }));
			// 12: the recharge gift
			lines.AddRange(Sweep.Concat(GameRun.Story(2)).Concat(new[] { "tap MainUIView ClickCharge", "wait 30", "tap RechargeShopView ClickTabToggleHandler m_toggleList_2" })
				.Concat(GameRun.Story(1)).Concat(new[] { "tap RechargeShopView CloseHandler", "wait 20" }));
			// 13: the daily quests
			lines.AddRange(Sweep.Concat(GameRun.Story(2)).Concat(new[] { "tap MainUIView ClickSubMenuTopLeft", "wait 10", "tap MainUIView ClickDailyTask" })
				.Concat(GameRun.Story(1)).Concat(new[] { "tap TaskView CloseHandler", "wait 20" }));
			// 14: the refine
			lines.AddRange(Sweep.Concat(GameRun.Story(2)).Concat(new[] { "tap MainUIView ClickHero", "wait 30", "tap HeroViewNewEquip ClickEquipSoltHandler Weapon Have heroEquipList_0",
				"wait 20", "tap EquipNewStrengthenRefineView ClickToggleHandler toggleList_1", "wait 5", "tap EquipNewRefineView RefineHandler", "wait 80", "show",
				"tap EquipNewView CloseHandler" }).Concat(GameRun.Story(1)).Concat(new[] { "tap HeroView CloseHandler", "wait 20" }));
			// 15: the elite copy; its only stage won, the chapter is opened again
			lines.AddRange(Sweep.Concat(GameRun.Story(2)).Concat(new[] { "tap MainUIView ClickCopy", "wait SelectBattleTypeView", "wait 10",
				"tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15", "tap SelectChapterView ClickGoEliteStages", "wait 15",
				"tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15", "tap ChapterInfoView ClickFight", "wait BattleView", "wait 30", "wait BattleView",
				"tap BattleView ClickChangeSpeed", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle" }).Concat(Fight.Skip(4)).Concat(new[] { "wait 30",
				"tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)" }).Concat(GameRun.Story(1)).Concat(new[] { "show", "tap ChapterInfoView ClickBackToHome",
				"wait MainUIView", "wait 15" }));
			// 16: the daily stages
			lines.AddRange(Sweep.Concat(GameRun.Story(2)).Concat(new[] { "tap MainUIView ClickCopy", "wait SelectBattleTypeView", "wait 10",
				"tap SelectBattleTypeView ClickFunction DailyCopymap" }).Concat(GameRun.Story(1)).Concat(new[] { "tap SelectChallengeChapterView ClickChapterBtn goChapterTemplate(Clone)",
				"wait 15" }).Concat(Fight).Concat(GameRun.Story(1)).Concat(new[] { "tap ChapterInfoView ClickBackToHome", "wait MainUIView", "wait 15" }));
			// 17: the fourth hero
			lines.AddRange(Sweep.Concat(GameRun.Story(2)).Concat(new[] { "tap MainUIView ClickSubMenuTopLeft", "wait 10", "tap MainUIView ClickTask", "wait 40",
				"tap TaskView ClickTaskHandler 610130010", "wait 50", "tap GetAwardView ClickConfirmHandler", "wait 30", "tap TaskView CloseHandler" }).Concat(GameRun.Story(1))
				.Concat(new[] { "tap MainUIView ClickRecycleHandler", "wait 30", "tap RecycleView ClickToggleHandler toggleList_1", "wait 10",
				"tap RecycleResViewHeroAndRecruitToken ClickOpenResBagHandler 0", "wait 20", "tap SelectItemView SelectHandler 141000300", "wait 10",
				"tap SelectItemView CloseHandler", "wait 20", "tap RecycleResViewHeroAndRecruitToken ClickResolveHandler", "wait 20",
				"tap RecycleGetRewardView ClickConfimHandler", "wait 50", "tap GetAwardView ClickConfirmHandler", "wait 30", "tap RecycleView CloseHandler" })
				.Concat(GameRun.Story(1)).Concat(new[] { "tap MainUIView ClickShop", "wait 10", "tap MainUIView ClickGeneralShop", "wait ShopView", "wait 40",
				"tap ShopView ClickShopBuyGoodsHandler goodTemplate(Clone)#3", "wait 10", "tap BuyGoodChooseNumView ClickConfimHandler", "wait 30", "tap ShopView CloseHandler",
				"wait 20", "tap MainUIView ClickBag", "wait 30", "tap ItemBagView ClickTag m_listToggle_1", "wait 10", "tap ItemBagView ClickItemBtn m_T_ItemBtn(Clone)",
				"wait 10", "tap ItemBagView ClickCombine", "wait 15", "tap CombineChipView ClickConfirmCombine", "wait 100", "tap ItemBagView ClickClose", "wait 30",
				"tap MainUIView ClickEmbattle", "wait 15", "show", "tap ArrangeHeroView ClickHero m_T_SelectHeroBtn(Clone)#2", "wait 10", "show",
				"tap ArrangeHeroMainView ClickClose" }).Concat(GameRun.Story(1)).Concat(new[] { "show" }));
			// 18: the talent strengthened, on the highlighted copy of its row (the second, in the guide's view)
			lines.AddRange(Sweep.Concat(GameRun.Story(2)).Concat(new[] { "tap MainUIView ClickHero", "wait 30", "tap HeroView ClickToggleHandler toggleList_3", "wait 10",
				"tap HeroEquipInfoView#2 ClickStrengthenHandler" }).Concat(GameRun.Story(1)).Concat(new[] { "show", "tap HeroEquipInfoView ClickStrengthenHandler", "wait 30",
				"tap HeroView ClickToggleHandler toggleList_0", "wait 10", "tap HeroView ClickToggleHandler toggleList_3", "wait 10", "show" }));
			string[] o = GameRun.WithFile("settings.json", s => GameRun.Sword(s).Replace("\"level\": 1,",
				"\"level\": 10, \"exp\": 990, \"stages\": { \"101\": 3, \"102\": 3, \"103\": 3, \"104\": 3, \"105\": 3 },"),
				() => GameRun.PlayInTurn(lines.ToArray(), GameRun.Concat(GameRun.Login("ann"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 60", "show")));
			Assert.DoesNotContain("Exception:", o[0]);
			string[] steps = { "StepArena", "StepRechargeGift", "StepDailyTask", "StepEquipNewRefine", "StepEliteCopy", "StepActivityCopy", "StepHeroLineupAndSlot4", "StepEquip" };
			for (int i = 0; i < steps.Length; i++)
			{
				// each starts at its level and ends before the next level's starts
				int start = o[0].IndexOf("\n" + (11 + i) + "  FUNCTION_OPEN_"), end = o[0].IndexOf("(Zenlavio.NewHand.Controller." + steps[i] + ")");
				Assert.True(start >= 0 && end > start, steps[i]);
				Assert.True(i == steps.Length - 1 || o[0].IndexOf("\n" + (12 + i) + "  FUNCTION_OPEN_") > end, steps[i]);
			}
			Assert.Contains("ui/shop/buygood_choose_num_view BuyGoodChooseNumView\n  goodName: [00E9FD]Arena Banner[-]", o[0]);
			Assert.Contains("refineLevel: 1", o[0]);
			Assert.Contains("m_TotalRemainTimesLabel: Tries left 2/3", o[0]);
			// Maren, on the bench, leaves it for the line-up
			Assert.Contains("m_lbTheGenerals: Heroes\n  m_lbHeroName: [FFFFFF]Maren[-]", o[0].Replace("\r", ""));
			Assert.Contains("m_lbTheGenerals: Heroes\n  arrangeHeroLabel: Formation", GameRun.Last(o[0], "ui/map/arrange_hero_main_view").Replace("\r", ""));
			// her own bond (config/hero row 24, config/fate 1005), with the main hero
			Assert.Contains("Maren's bond The Coastal Shield is active.", o[0]);
			// the main hero's first talent, strengthened from the guide's highlight: Valor II, attack +20
			string[] talent = o[0].Replace("\r", "").Split("ui/hero/hero_view");
			Assert.Contains("m_lavelPropertyCurrValue: 20\n  m_lavelPropertyNextValue: 40\n  m_labelLevel: 2", talent[talent.Length - 2]);
			// once more to Valor III, the top tier (config/equip UpCost 0): no cost nor next value, its row built again with the tab
			Assert.Contains("m_lavelPropertyCurrValue: 40\n  m_labelLevel: 3\n  needResCount: Highest tier reached", talent[talent.Length - 1]);
			Assert.Contains("levelLabel: 18", o[1]);
			Assert.DoesNotContain("FUNCTION_OPEN_", o[1]);
			Assert.DoesNotContain("ui/story/story_view", o[1]);
			Assert.DoesNotContain("Exception:", o[1]);
		}
	}
}
