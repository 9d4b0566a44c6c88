using Xunit;

namespace Game.Tests
{
	// Login and character creation, from the program's start against the stand-in server.
	public class LoginJobTests
	{
		[Fact]
		public void A_new_account_sees_the_server_list_and_goes_on_to_create_a_character()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Login("alice"), "show", GameRun.Enter, "wait CreateView", "show"));
			Assert.Contains("serversName: S1", o);
			Assert.Contains("ui/create_player/create_player_view CreateView", o);
		}

		// The name field reads a label: an empty name is refused before it is sent, a typed one is the character's.
		[Fact]
		public void An_empty_name_is_refused_and_a_typed_name_creates_the_character()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Login("carol"), GameRun.Enter, "wait CreateView", "wait 10", "type CreateView defPlayerName",
				"tap CreateView ClickCreateHandler", "wait 5", "show", "type CreateView defPlayerName Carol", "tap CreateView ClickCreateHandler", "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "show"));
			string before = o.Substring(0, o.IndexOf("ui/mainui/main_ui_view"));
			Assert.Contains("ui/create_player/create_player_view CreateView", before);
			Assert.Contains("A name has 1 to 7 characters.", before);
			string main = o.Substring(o.LastIndexOf("ui/mainui/main_ui_view"));
			Assert.Contains("label: [FFFFFF]Carol[-]", main);
			// the refusal's message has flown off by then
			Assert.DoesNotContain("A name has 1 to 7 characters.", main);
		}

		[Fact]
		public void A_created_character_reaches_the_main_screen_and_logs_straight_in_the_next_time()
		{
			GameRun.Reset();
			string first = GameRun.Play(GameRun.Concat(GameRun.Create("bob"), "show"));
			Assert.Contains("goldLabel: 1000", first);
			Assert.Contains("diamondLabel: 100", first);
			// every coin that the client reads is sent at login
			Assert.DoesNotContain("not exist eBaseResType", first);
			string again = GameRun.Play(GameRun.Concat(GameRun.Login("bob"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "show"));
			Assert.DoesNotContain("CreateView", again);
			// each start's first main screen offers the first recharge, closed (the activity list comes before the login's replies)
			Assert.DoesNotContain("no open view", first + again);
			Assert.Contains("goldLabel: 1000", again);
		}
	}
}
