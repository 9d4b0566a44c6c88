using Xunit;

namespace Game.Tests
{
	// J01 login and J02 character creation, from the program's start against the stand-in server.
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

		[Fact]
		public void A_created_character_reaches_the_main_screen_and_logs_straight_in_the_next_time()
		{
			GameRun.Reset();
			string first = GameRun.Play(GameRun.Concat(GameRun.Create("bob"), "show"));
			Assert.Contains("goldLabel: 1000", first);
			Assert.Contains("diamondLabel: 100", first);
			string again = GameRun.Play(GameRun.Concat(GameRun.Login("bob"), GameRun.Enter, "wait MainUIView", "show"));
			Assert.DoesNotContain("CreateView", again);
			Assert.Contains("goldLabel: 1000", again);
		}
	}
}
