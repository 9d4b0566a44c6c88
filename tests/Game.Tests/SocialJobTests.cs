using Xunit;

namespace Game.Tests
{
	// Social jobs (J39 mail, J37 friends, J38 chat, J36 leaderboards, J46 notices), from the program's start against the stand-in server.
	public class SocialJobTests
	{
		[Fact]
		public void A_new_character_finds_its_mail_reads_a_letter_and_collects_the_gift()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("mia"), "tap MainUIView ClickMail", "wait MailView", "wait 5", "show",
				"tap MailView ClickMail m_T_MailBtn(Clone)", "wait 10", "show", "tap MailView ClickOKMailInfo mailContent", "wait 20",
				"tap MailView ClickMail m_T_MailBtn(Clone)", "wait 10", "tap MailView ClickOKMailInfo mailContent", "wait GetAwardView", "wait 10", "show"));
			Assert.Contains("m_lbTitle: A gift", o);
			Assert.Contains("mailTheme: Welcome", o);
			Assert.Contains("m_lbContent: Welcome to the realm, commander.", o);
			Assert.Contains("btnGet: Delete", o);
			Assert.Contains("goldLabel: 1500", o);
		}

		// ben's character (Cassia) asks ann's (Bryn) from the suggestions; ann finds the request.
		[Fact]
		public void A_friend_request_sent_from_the_suggestions_reaches_the_other_player()
		{
			GameRun.Reset();
			GameRun.Play(GameRun.Create("ann"));
			string ben = GameRun.Play(GameRun.Concat(CreateSecond("ben"), "tap MainUIView ClickSocial", "wait FriendView", "wait 5",
				"tap FriendView ClickRecommandFriend", "wait 5", "show", "tap FriendInfoTemplate ClickAddFriend", "wait 5"));
			Assert.Contains("m_nameLabel: Bryn", ben);
			string ann = GameRun.Play(GameRun.Concat(GameRun.Login("ann"), GameRun.Enter, "wait MainUIView", "wait 15", "tap MainUIView ClickSocial",
				"wait FriendView", "wait 5", "tap FriendView AppalyFriendTabClick", "wait 5", "show"));
			Assert.Contains("m_nameLabel: Cassia", ann);
			Assert.Contains("m_argeeLabel: Accept", ann);
		}

		[Fact]
		public void A_world_message_appears_in_the_world_channel()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("cal"), "tap MainUIView ClickChat", "wait ChatView", "wait 5",
				"type ChatView uiInputList_0 hello world", "tap ChatView ClickSendHandler", "wait 10", "show"));
			Assert.Contains("label(Clone): hello world", o);
		}

		[Fact]
		public void The_level_ranking_lists_the_characters_of_the_server()
		{
			GameRun.Reset();
			GameRun.Play(GameRun.Create("ann"));
			string o = GameRun.Play(GameRun.Concat(CreateSecond("ben"), "tap MainUIView ClickRank", "wait RankView", "wait 5", "show"));
			Assert.Contains("m_nameLabel: Bryn", o);
			Assert.Contains("m_nameLabel: Cassia", o);
			Assert.Contains("m_listLabelValue_0: My rank: 2", o);
		}

		// The marquee's opening tween ends in OpenFinshHandler, which the prefab wires; the line stands for it.
		[Fact]
		public void The_server_notice_runs_in_the_marquee_on_the_main_screen()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("dan"), "wait NoticeView", "tap NoticeView OpenFinshHandler", "wait 30", "show"));
			Assert.Contains("noticeContent: Welcome to the server! Mind the daily events.", o);
		}

		// A second character on the server: the other gender, so that it draws another name than the first.
		static string[] CreateSecond(string account)
		{
			return GameRun.Concat(GameRun.Login(account), GameRun.Enter, "wait CreateView", "wait 10", "tap CreateView ClickChangeHandler",
				"tap CreateView ClickCreateHandler", "wait MainUIView", "wait 15");
		}
	}
}
