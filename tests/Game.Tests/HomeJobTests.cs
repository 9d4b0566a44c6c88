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
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("ada"), "tap HomeCameraController ClickNpc \"Fortune Teller\" true", "wait LotteryView",
				"wait 20", "tap LotteryView CloseHandler", "wait 30", "tap HomeCameraController ClickNpc Smith true", "wait EquipNewSystemStrengView", "wait 5", "show",
				"tap EquipNewSystemStrengView CloseHandler", "wait 10", "tap HeroView CloseHandler", "wait 30",
				"tap MainUIView ClickCopy", "wait 5", "show", "wait 90", "show"));
			int walking = o.IndexOf("ui/home/auto_findpath_view AutoFindPathView");
			Assert.True(walking > 0 && o.IndexOf("ui/map/select_battle_type_view") > walking, o);
			// a tap on an NPC walks there too (a name with spaces quoted): the fortune teller's recruiting opens, and the smith's
			// equipment mastery reads the hero that the hero screen chose
			Assert.DoesNotContain("timeout waiting for LotteryView", o);
			Assert.Contains("currLevel: Strengthen mastery 0", o);
			Assert.DoesNotContain("Exception:", o);
		}

		[Fact]
		public void The_settings_window_turns_the_music_off_and_logs_out_to_a_new_login()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("sam"), "tap MainUIView ClickSettings", "wait SettingView", "wait 2", "show",
				"tap SettingItemTemplate ClickButton", "tap SettingItemTemplate#8 ClickButton", "show", "tap SettingView ClickLanguage", "wait LanguageView", "wait 2", "show",
				"tap SettingView ClickLogout"), GameRun.Concat(GameRun.Login("sam"), GameRun.Enter, "wait MainUIView", "wait 15", "show")));
			int tap = o.IndexOf("m_labelTitle: Music\n  m_labenBtnName: Off");
			Assert.True(tap > o.IndexOf("m_labelTitle: Music\n  m_labenBtnName: On"), o);
			// the notification rows as the code schedules them: row 5 the meals, row 6 (hidden) nothing, 7 to 9 stamina, energy, battle tries
			Assert.Contains("m_labelTitle: Lunch and dinner stamina\n  m_labenBtnName: On\n  m_labelTitle: Stamina full\n  m_labenBtnName: On\n  m_labelTitle: Energy full", o);
			Assert.Contains("m_labelTitle: Battle tries back\n  m_labenBtnName: Off", o);
			Assert.Contains("titleLabel: Language", o);
			Assert.Contains("nameLabel: English", o);
			// logged out and in again: the game's auth is sent once, on the game server's link, and one login's data completes
			string again = o.Substring(o.IndexOf("SwitchAccount"));
			Assert.Equal(1, again.Split("ToServer_Send_LoadingMessage").Length - 1);
			Assert.True(again.IndexOf("ToServer_Send_LoadingMessage") > again.IndexOf("Link_GameServer_Success"), again);
			Assert.Equal(1, again.Split("Loading_Success").Length - 1);
			Assert.Contains("ui/mainui/main_ui_view MainUIView", again);
		}

		// The first rename is free and the second costs the 100 diamonds shown; an empty name is refused by the view.
		[Fact]
		public void The_profile_shows_the_player_s_own_name_and_a_paid_rename_is_kept()
		{
			GameRun.Reset();
			string[] rename = { "tap MainUIView ClickPlayerPhoto", "wait PlayerInfoView", "wait 2", "tap PlayerInfoView ClickChangeName", "wait ChangeNameView", "wait 2" };
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Create("pat"), rename), "type ChangeNameView m_inputLabel", "tap ChangeNameView ClickBuy", "wait 5", "show",
				"type ChangeNameView m_inputLabel Zed", "tap ChangeNameView ClickBuy", "wait 30"), GameRun.Concat(rename, "show", "type ChangeNameView m_inputLabel Yan", "tap ChangeNameView ClickBuy", "wait 30", "show")));
			// the character's own name, not its hero's (Arden, Brina)
			string created = Regex.Match(o, @"m_nameLabel: \[FFFFFF\](\w+)\[-\]").Groups[1].Value;
			Assert.DoesNotContain(created, new[] { "", "Arden", "Brina" });
			Assert.Contains("Please enter a name.", o);
			Assert.Contains("m_needDiamondLabel: 100", o);
			Assert.DoesNotContain("not exist eBaseResType", o);
			string end = o.Substring(o.LastIndexOf("ui/mainui/main_ui_view"));
			Assert.Contains("label: [FFFFFF]Yan[-]", end);
			Assert.Contains("diamondLabel: 0", end);
			string again = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Login("pat"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay), rename), "show"));
			Assert.Contains("m_nameLabel: [FFFFFF]Yan[-]", again);
			Assert.Contains("m_needDiamondLabel: 200", again);
		}

		[Fact]
		public void The_avatar_is_changed_to_an_owned_hero_only()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("ava"), "tap MainUIView ClickPlayerPhoto", "wait PlayerInfoView", "wait 2", "tap PlayerInfoView ClickChangePhoto",
				"wait ChangePhotoView", "wait 2", "show", "tap ChangePhotoView ClickGridItem 3", "wait 30", "show", "tap ChangePhotoView ClickGridItem 1", "tap ChangePhotoView ClickGridItem 2", "wait 30", "show"));
			Assert.Contains("m_titleLabel: Choose an avatar", o);
			Assert.Contains("You do not have this hero.", o);
			Assert.DoesNotContain("ChangePhotoView", o.Substring(o.LastIndexOf("ui/mainui/main_ui_view")));
		}

		// Friends' reward is claimable at level 1; Voice Chat's waits for level 5.
		[Fact]
		public void The_next_function_s_reward_is_claimed_and_the_next_waits_for_its_level()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("fun"), "tap MainUIView ClickGetFunctionReward", "wait FunctionOpenRewardView", "wait 3", "show",
				"tap FunctionOpenRewardView ClickReceiveReward", "wait 30", "show", "tap FunctionOpenRewardView ClickReceiveReward", "wait 30", "show"));
			Assert.Contains("lbName: Friends", o);
			Assert.Contains("goldLabel: 1500", o);
			Assert.Contains("lbFunctionOpenRequirement: Unlocks Voice Chat at level 5", o);
			Assert.Contains("Your level is too low.", o);
			Assert.Contains("diamondLabel: 100", o.Substring(o.LastIndexOf("ui/mainui/main_ui_view")));
		}

		// Today's sign-in gives the table's day 1 (100 gold); the button then catches up a missed day of the month (none on its
		// 1st): day 2, 10 diamonds, whose VIP 1 double is claimed at the next login once the saved character is VIP 1.
		[Fact]
		public void A_daily_sign_in_gives_the_days_reward_a_missed_day_is_caught_up_and_its_vip_double_claimed()
		{
			GameRun.Reset();
			string[] open = { "tap MainUIView ClickSignIn", "wait SignInView", "wait 2" };
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("kim"), open), "tap SignInView ClickSignInHandler", "wait 30", "show",
				"tap SignInView ClickSignInHandler", "wait 30", "show"));
			Assert.Contains("signInCountLabel: Signed in 1 days this month", o);
			Assert.Contains("btnSignInTipLabel: You have signed in today.", o);
			Assert.Contains("count: 100", o.Substring(o.IndexOf("ui/get_award/get_award_view GetAwardView")));
			Assert.Contains("goldLabel: 1100", o);
			if (System.DateTime.Now.Day == 1)
			{
				Assert.Contains("You have signed in today.", GameRun.Last(o, "ui/alert/alert_view"));
				return;
			}
			Assert.Contains("signInCountLabel: Signed in 2 days this month", GameRun.Last(o, "ui/signin/signin_view"));
			Assert.Contains("diamondLabel: 110", o);
			string file = System.IO.Directory.GetFiles(System.IO.Path.Combine(System.AppContext.BaseDirectory, "state"), "*.json")[0];
			System.Text.Json.Nodes.JsonNode kim = System.Text.Json.Nodes.JsonNode.Parse(System.IO.File.ReadAllText(file));
			kim["vipLevel"] = 1;
			System.IO.File.WriteAllText(file, kim.ToJsonString());
			o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Login("kim"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15"), GameRun.Concat(open,
				"tap SignInView ClickSignInTemplateHandler 1", "wait 30", "show", "tap SignInView ClickSignInTemplateHandler 1", "wait 30", "show")));
			Assert.Contains("nameLabel: Diamonds\n  count: 10", o.Substring(o.IndexOf("ui/get_award/get_award_view GetAwardView")));
			Assert.Contains("diamondLabel: 120", GameRun.Last(o, "ui/mainui/main_ui_view"));
			Assert.DoesNotContain("diamondLabel: 130", o);
		}

		[Fact]
		public void The_online_gift_that_the_time_online_has_reached_is_claimed()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("lee"), "tap MainUIView ClickDailyPrize", "wait OnLinePirzeView", "wait 2", "show",
				"tap OnLinePirzeView GetAllPrizeHandler", "wait 30", "show"));
			Assert.Contains("timeLabel: After 0 minutes online", o);
			Assert.Contains("count: 50", o.Substring(o.IndexOf("ui/get_award/get_award_view GetAwardView")));
			Assert.Contains("goldLabel: 1050", o);
			Assert.Contains("timeLabel: After 5 minutes online", o);
			// the next login, on a restarted server, finds the gift taken
			string again = GameRun.Play(GameRun.Concat(GameRun.Login("lee"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickDailyPrize", "wait OnLinePirzeView", "wait 2", "show"));
			Assert.Contains("stateLabel: Claimed\n  timeLabel: After 0 minutes online", again);
		}
	}
}
