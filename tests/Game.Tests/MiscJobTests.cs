using Xunit;

namespace Game.Tests
{
	// The misc jobs (J60 help dialog, J07 share window), from the program's start against the stand-in server.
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
