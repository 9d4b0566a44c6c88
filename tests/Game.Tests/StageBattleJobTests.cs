using Xunit;

namespace Game.Tests
{
	// J25 battle and result, J23 campaign stages: a stage fought frame by frame to its result, reported to the server.
	public class StageBattleJobTests
	{
		static string PlayStage(string account, params string[] lines)
		{
			GameRun.Reset();
			return GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create(account), "tap MainUIView ClickCopy", "wait 90",
				"tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15",
				"tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15", "show"), lines));
		}

		// Fight at double speed with auto skills until the result screen, then back to the stage screen and home.
		static readonly string[] Fight =
		{
			"tap ChapterInfoView ClickFight", "wait BattleView", "tap BattleView ClickChangeSpeed",
			"tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait BattleResultView", "wait 60", "show",
			"tap BattleResultView CloseHandler", "wait ChapterInfoView", "wait 30", "show",
		};

		[Fact]
		public void A_won_stage_brings_three_stars_gold_and_exp()
		{
			string o = PlayStage("lea", GameRun.Concat(Fight, "tap ChapterInfoView ClickBackToHome", "wait MainUIView", "wait 30", "show"));
			Assert.Contains("nextBossNameLabel: Bandit Chief", o);
			Assert.DoesNotContain("Exception:", o);
			int result = o.IndexOf("ui/battle/battle_result_view BattleResultView");
			Assert.True(result >= 0, o);
			Assert.True(o.IndexOf("countLabel: 100", result) > result, o);
			int back = o.IndexOf("m_lbStarCount: 3/6", result);
			Assert.True(back > result, o);
			Assert.True(o.IndexOf("m_lbMapIdx: 1-2", back) > back, o);
			Assert.True(o.IndexOf("goldLabel: 1100", back) > back, o);
			Assert.True(o.IndexOf("tiLiLabel: 94/100", back) > back, o);
		}
	}
}
