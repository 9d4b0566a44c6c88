using Xunit;

namespace Game.Tests
{
	// J32 arena, from the program's start against the stand-in server.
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
	}
}
