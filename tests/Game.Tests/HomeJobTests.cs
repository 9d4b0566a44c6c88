using System.Text.RegularExpressions;
using Xunit;

namespace Game.Tests
{
	// Home jobs from the main screen, against the stand-in server.
	public class HomeJobTests
	{
		[Fact]
		public void The_campaign_button_walks_to_the_battle_npc_and_opens_its_window()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("ada"), "tap MainUIView ClickCopy", "wait 5", "show", "wait 90", "show"));
			int walking = o.IndexOf("ui/home/auto_findpath_view AutoFindPathView");
			Assert.True(walking > 0 && o.IndexOf("ui/map/select_battle_type_view") > walking, o);
		}

		[Fact]
		public void The_settings_window_turns_the_music_off()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("sam"), "tap MainUIView ClickSettings", "wait SettingView", "wait 2", "show",
				"tap SettingItemTemplate ClickButton", "show"));
			int tap = o.IndexOf("m_labelTitle: Music\n  m_labenBtnName: Off");
			Assert.True(tap > o.IndexOf("m_labelTitle: Music\n  m_labenBtnName: On"), o);
		}

		[Fact]
		public void The_profile_shows_the_player_and_a_new_name_is_kept()
		{
			GameRun.Reset();
			string[] rename = { "tap MainUIView ClickPlayerPhoto", "wait PlayerInfoView", "wait 2", "tap PlayerInfoView ClickChangeName", "wait ChangeNameView", "wait 2" };
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("pat"), rename), "tap ChangeNameView ClickRandName", "show", "tap ChangeNameView ClickBuy", "wait 30", "show"));
			Assert.Contains("m_lvLabel: Level 1", o);
			string name = Regex.Match(o, "m_inputLabel: (.*)").Groups[1].Value.Trim();
			Assert.DoesNotContain("ChangeNameView", o.Substring(o.LastIndexOf("ui/mainui/main_ui_view")));
			string again = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Login("pat"), GameRun.Enter, "wait MainUIView"), rename), "show"));
			Assert.Contains("m_inputLabel: " + name, again);
		}

		[Fact]
		public void A_daily_sign_in_gives_the_days_reward()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("kim"), "tap MainUIView ClickSignIn", "wait SignInView", "wait 2",
				"tap SignInView ClickSignInHandler", "wait 30", "show"));
			Assert.Contains("signInCountLabel: Signed in 1 days this month", o);
			Assert.Contains("btnSignInTipLabel: You have signed in today.", o);
			Assert.Contains("count: 100", o.Substring(o.IndexOf("ui/get_award/get_award_view GetAwardView")));
		}

		[Fact]
		public void The_online_gift_that_the_time_online_has_reached_is_claimed()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("lee"), "tap MainUIView ClickDailyPrize", "wait OnLinePirzeView", "wait 2", "show",
				"tap OnLinePirzeView GetAllPrizeHandler", "wait 30", "show"));
			Assert.Contains("timeLabel: After 0 minutes online", o);
			Assert.Contains("count: 50", o.Substring(o.IndexOf("ui/get_award/get_award_view GetAwardView")));
		}
	}
}
