using Xunit;

namespace Game.Tests
{
	// The misc jobs (J60 help dialog, J07 share window, J59 how to obtain), from the program's start against the stand-in server.
	public class MiscJobTests
	{
		[Fact]
		public void The_rules_button_of_the_sign_in_window_opens_the_help_dialog_with_its_text()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("helper"), "tap MainUIView ClickSignIn", "wait SignInView", "wait 10",
				"tap SignInView ClickExplainHandler", "wait HelpView", "wait 10", "show"));
			Assert.Contains("labelTitle: Help", o);
			Assert.Contains("labelContent: Sign in once a day to collect the day's reward.", o);
		}

		// A reward icon of the recharge shop opens the ways to get diamonds; the sign-in way's button opens the sign-in window.
		[Fact]
		public void The_ways_to_get_a_resource_are_listed_and_a_way_s_button_opens_its_window()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("seeker"), "tap MainUIView ClickRechargeShop", "wait RechargeShopView", "wait 10",
				"tap GameResBigView ClickHandler", "wait AccessWayView", "wait 20", "show", "tap AccessWayItem#2 ClickGotoBtn", "wait SignInView", "wait 5", "show"));
			Assert.Contains("m_titleLabel: How to Get", o);
			Assert.Contains("m_itemDesLabel: Diamonds buy rare goods.", o);
			Assert.Contains("m_itemNameLabel: Recharge\n  m_itemContentLabel: Top up to get diamonds.", o);
			Assert.Contains("m_itemNameLabel: Daily Sign-in", o);
			Assert.Contains("signinBtnLabel: Sign in", o);
		}

		[Fact]
		public void The_share_window_shows_the_players_own_link_and_copies_it()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("sharer"), "tap MainUIView ClickNewShare", "wait NewShareView", "wait 10",
				"show", "tap NewShareView ClickCopyClipboard", "wait 5", "show"));
			Assert.Contains("lbTitle: Share the Game", o);
			Assert.Matches(@"lbUrl: http://share\.example/Share/index\.html\?uid=\d+", o);
			Assert.Contains("Link copied.", o);
		}
	}
}
