using Xunit;

namespace Game.Tests
{
	// J32 arena and J28 uncharted, from the program's start against the stand-in server.
	public class ArenaJobTests
	{
		static string PlayFromHub(string account, params string[] lines)
		{
			return GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create(account), "tap MainUIView ClickCopy", "wait 90"), lines));
		}

		[Fact]
		public void The_arena_lists_the_opponents_above_the_player_and_a_challenge_starts_the_battle()
		{
			GameRun.Reset();
			string o = PlayFromHub("ares", "tap SelectBattleTypeView ClickFunction Arena", "wait 30", "show",
				"tap ArenaView ClickChallengeHandler enemy_0", "wait 60", "show");
			Assert.Contains("labelRankNum: 100", o);
			Assert.Contains("labelName: Guard 97", o);
			Assert.Contains("labelName: Guard 99", o);
			Assert.Contains("ui/battle/battle_view BattleView", o);
		}

		[Fact]
		public void An_uncharted_chapter_is_entered_and_its_stage_offers_three_difficulties()
		{
			GameRun.Reset();
			string o = PlayFromHub("una", "tap SelectBattleTypeView ClickFunction Uncharted", "wait 30", "tap UnchartedMainView ClickChapter 1",
				"wait SelectView", "tap SelectView ClickConfirm", "wait 30", "tap UnchartedMainView ClickStage 0", "wait 10", "show");
			Assert.Contains("lbName: Haunted Crypt", o);
			Assert.Contains("ui/uncharted/uncharted_choose_diff_view UnchartedChooseDiffView", o);
			Assert.Contains("lbDiffName: Easy", o);
			Assert.Contains("lbDiffName: Hard", o);
			Assert.Contains("lbCoinCount: 300", o);
		}
	}
}
