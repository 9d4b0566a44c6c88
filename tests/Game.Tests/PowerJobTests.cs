using Xunit;

namespace Game.Tests
{
	// Power (the leaderboards' power tabs and the main screen's power): the server sends the team power and ranks the characters by it.
	public class PowerJobTests
	{
		// ann (Bryn, hero 1) and ben (Cassia, hero 2) each have their starting hero in the line-up: ann's main screen shows its power
		// when she logs in again, ben's once he is created, and both characters stand in ben's line-up power ranking.
		[Fact]
		public void The_main_screen_shows_the_team_power_and_the_power_ranking_lists_both_characters()
		{
			GameRun.Reset();
			string[] o = GameRun.PlayInTurn(GameRun.Create("ann"), GameRun.Concat(GameRun.Login("ann"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "show"),
				GameRun.Concat(GameRun.Login("ben"), GameRun.Enter, "wait CreateView", "wait 10", "tap CreateView ClickChangeHandler", "tap CreateView ClickCreateHandler",
				"wait MainUIView", GameRun.CloseFirstPay, "wait 15", "show", "tap MainUIView ClickRank", "wait RankView", "wait 5", "tap RankView ClickToggle m_listToggleBtn_2", "wait 10", "show"));
			Assert.DoesNotContain("Exception:", o[0] + o[1] + o[2]);
			// at login: Bryn's hero 1, (1000 + 150 + 150 + 1000) x (1 + 150/100)
			Assert.Contains("power: Power 5750", o[1]);
			string[] views = o[2].Split("ui/rank/rank_view RankView");
			// at creation: hero 2's base stats (config/hero) through BattleUtil.BCalFightingCapacity: (900 + 120 + 180 + 1100) x (1 + 150/100)
			Assert.Contains("power: Power 5750", views[0]);
			Assert.Contains("m_nameLabel: Bryn", views[1]);
			Assert.Contains("m_nameLabel: Cassia", views[1]);
			Assert.DoesNotContain("m_contentLabel: Top five power: 0", views[1]);
			Assert.Contains("m_listLabelValue_1: Top five power: 5750", views[1]);
		}
	}
}
