using System.Linq;
using Xunit;

namespace Game.Tests
{
	// Social jobs (mail, friends, chat, leaderboards, notices), from the program's start against the stand-in server.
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
			// the mailbox is as left after the server restarts: the letter deleted, the gift collected once
			string again = GameRun.Play(GameRun.Concat(Enter("mia"), "tap MainUIView ClickMail", "wait MailView", "wait 5", "show",
				"tap MailView ClickMail m_T_MailBtn(Clone)", "wait 10", "tap MailView ClickOKMailInfo mailContent", "wait 30", "show"));
			Assert.DoesNotContain("m_lbTitle: Welcome", again);
			Assert.Contains("m_lbTitle: A gift", again);
			Assert.DoesNotContain("GetAwardView", again);
			Assert.Contains("goldLabel: 1500", GameRun.Last(again, "ui/mainui/main_ui_view"));
		}

		// ben's character (Cassia), new at level 5 (the stand-in's settings), wins stages 1-1 to 1-3 to level 6 in the run that made it,
		// which opens the friends' guide (config/playerexp): back home it leads through the menu and the add tab to the first suggestion,
		// Bryn, and ends on its story. ann finds the request, declines it and blocks Cassia from the suggestions, which leave her out at
		// her next login.
		[Fact]
		public void A_friend_request_sent_from_the_suggestions_reaches_the_other_player()
		{
			GameRun.Reset();
			string[] won = { "wait BattleResultView", "wait 60", "tap BattleResultView CloseHandler" },
				fight = { "wait ChapterInfoView", "wait 30", "tap ChapterInfoView ClickFight", "wait BattleView", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle" };
			string[] runs = GameRun.WithFile("settings.json", s => s.Replace("\"level\": 1,", "\"level\": 5,"), () => GameRun.PlayInTurn(GameRun.Create("ann"),
				GameRun.Concat(CreateSecond("ben"), new[] { "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction NormalCopymap",
				"wait 15", "tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15", "tap ChapterInfoView ClickFight", "wait BattleView",
				"tap BattleView ClickChangeSpeed", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle" }.Concat(GameRun.Story(2)).Concat(won).Concat(fight).Concat(won)
				.Concat(fight).Concat(won).Concat(new[] { "wait LevelupView", "wait 70", "tap LevelupView CloseHandler", "wait MainUIView" }).Concat(GameRun.Story(2)).Concat(new[] { "show",
				"tap MainUIView ClickSubMenuBottomRight", "wait 10", "tap MainUIView ClickSocial", "wait FriendView", "wait 10", "tap FriendView AddFriendClick", "wait 10", "show",
				"tap FriendInfoTemplate ClickAddFriend", "wait StoryView", "wait 100", "show" }).Concat(GameRun.Story(1)).Concat(new[] { "wait 30", "show" }).ToArray())));
			string ben = runs[1];
			// the new character's stamina, below the level's cap, has its next point's time from its first login on
			Assert.DoesNotContain("timestamp should not 0", runs[0]);
			Assert.DoesNotContain("Exception:", ben);
			string added = ben.Substring(ben.IndexOf("ui/friend/friend_view FriendView"));
			// its closing story, typing
			Assert.Contains("labelContent: Request sent.", added);
			Assert.Contains("StepFriend", added);
			Assert.DoesNotContain("NewHandView", GameRun.Last(ben, "ui/mainui/main_ui_view MainUIView"));
			Assert.Contains("m_nameLabel: Bryn", ben);
			Assert.Contains("m_powerLabel: Power: 5750", ben);
			string[] o = GameRun.PlayInTurn(GameRun.Concat(Enter("ann"), "tap MainUIView ClickSocial",
				"wait FriendView", "wait 5", "tap FriendView AppalyFriendTabClick", "wait 5", "show", "tap FriendInfoTemplate ClickDisagree", "wait 5",
				"tap FriendView ClickRecommandFriend", "wait 5", "tap FriendInfoTemplate ClickPhoto", "wait FriendInfoView", "tap FriendInfoView ClickBlack",
				"wait 5", "tap FriendView BlackFriendTabClick", "wait 5", "show"),
				GameRun.Concat(Enter("ann"), "tap MainUIView ClickSocial", "wait FriendView", "wait 5", "tap FriendView AddFriendClick", "wait 5", "show"));
			string ann = o[0];
			string[] parts = ann.Split("ui/friend/friend_view FriendView");
			Assert.Contains("m_nameLabel: Cassia", parts[1]);
			Assert.Contains("m_argeeLabel: Accept", parts[1]);
			Assert.Contains("m_nameLabel: Cassia", parts[2]);
			Assert.Contains("m_removeLabel: Unblock", parts[2]);
			// and, from her next login on, no longer suggested
			Assert.Contains("m_recommandLabel: Suggestions", o[1]);
			Assert.DoesNotContain("m_nameLabel: Cassia", o[1]);
			// blocking one who is no friend ends no friendship, and is not refused
			Assert.DoesNotContain("That player is not your friend.", ann);
		}

		// ben adds ann by her id (after a wrong one), and dan's Doran adds ben by his; ann, logged out and in again, accepts and gives energy, then blocks and
		// unblocks Doran; ben collects it, declines Doran's request, ends the friendship, and challenges the first suggested player to a duel.
		[Fact]
		public void A_friend_added_by_id_accepts_gives_energy_that_is_collected_is_removed_and_dueled()
		{
			GameRun.Reset();
			string[] o = GameRun.PlayInTurn(GameRun.Create("ann"),
				GameRun.Concat(CreateSecond("ben"), "tap MainUIView ClickSocial", "wait FriendView", "wait 5", "type FriendView m_inputLabel 12345",
					"tap FriendView ClickConfim", "wait 5", "show", "type FriendView m_inputLabel " + AccountId("ann"), "tap FriendView ClickConfim", "wait 5", "show"),
				GameRun.Concat(GameRun.Login("dan"), GameRun.Enter, "wait CreateView", "wait 10", "type CreateView defPlayerName Doran", "tap CreateView ClickCreateHandler", "wait MainUIView",
					GameRun.CloseFirstPay, "tap MainUIView ClickSocial", "wait FriendView", "wait 5", "type FriendView m_inputLabel " + AccountId("ben"), "tap FriendView ClickConfim", "wait 5"),
				GameRun.Concat(GameRun.Concat(GameRun.Concat(Enter("ann"), "tap MainUIView ClickSettings", "wait SettingView", "wait 2", "tap SettingView ClickLogout"),
					Enter("ann")), "tap MainUIView ClickSocial", "wait FriendView", "wait 5", "tap FriendView AppalyFriendTabClick", "wait 5",
					"tap FriendInfoTemplate ClickAgree", "wait 5", "tap FriendView FriendTabClick", "wait 5", "tap FriendInfoTemplate ClickGiveSuperEnergy", "wait 5", "show",
					"tap FriendView ClickRecommandFriend", "wait 5", "tap FriendInfoTemplate ClickPhoto", "wait FriendInfoView", "tap FriendInfoView ClickBlack", "wait 5",
					"tap FriendView BlackFriendTabClick", "wait 5", "show", "tap FriendInfoTemplate ClickRemove", "wait 5", "show"),
				GameRun.Concat(Enter("ben"), "tap MainUIView ClickSocial", "wait FriendView", "wait 5", "tap FriendInfoTemplate ClickGetSuperEnergy", "wait 5", "show",
					"tap FriendView AppalyFriendTabClick", "wait 5", "show", "tap FriendInfoTemplate ClickDisagree", "wait 5", "tap FriendView FriendTabClick", "wait 5",
					"tap FriendInfoTemplate ClickPhoto", "wait FriendInfoView", "show", "tap FriendInfoView ClickRemoveFriend", "wait 5", "show",
					"tap FriendView ClickRecommandFriend", "wait 5", "tap FriendInfoTemplate ClickPhoto", "wait FriendInfoView", "tap FriendInfoView ClickBattle", "wait BattleView", "tap BattleView ClickChangeSpeed",
					"tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait 1200", "wait BattleResultView", "wait 30", "show"));
			Assert.Contains("label: [FFFFFF]There is no such player.[-]", o[1]);
			Assert.Contains("label: [FFFFFF]Friend request sent.[-]", o[1]);
			// ann's replies after her logout reach only the new game's friend controller: no null friend added, nothing thrown
			Assert.DoesNotContain("Exception:", o[3]);
			Assert.Contains("m_nameLabel: Cassia", o[3]);
			Assert.Contains("m_giveSuperEnergyLabel: Given", o[3]);
			string[] ann = o[3].Split("ui/friend/friend_view FriendView");
			// ben, whose game ended seconds ago, reads as gone a minute ago
			Assert.Contains("m_onlineLabel: 1 min ago", ann[1]);
			// unblocking Doran leaves the counter on ann's one friend
			Assert.Contains("m_removeLabel: Unblock", ann[ann.Length - 2]);
			Assert.Contains("m_friendCountLabel: Friends: 1/20", ann[ann.Length - 1]);
			Assert.DoesNotContain("Doran", ann[ann.Length - 1]);
			string[] ben = o[4].Split("ui/friend/friend_info_view FriendInfoView");
			Assert.Contains("m_getSuperEnergyLabel: Collected", ben[0]);
			Assert.Contains("m_leftGetLabel: Gifts left today: 19", ben[0]);
			Assert.Contains("label: [FFFFFF]Energy +2[-]", ben[0]);
			// declining Doran's request leaves the counter on ben's one friend
			Assert.Contains("m_nameLabel: Doran", ben[0]);
			Assert.Contains("m_friendCountLabel: Friends: 1/20", GameRun.Last(ben[0], "ui/friend/friend_view FriendView"));
			Assert.Contains("m_removeFriendLabel: Remove friend", ben[1]);
			Assert.Contains("m_friendCountLabel: Friends: 0/20", ben[1]);
			// the duel with the first suggestion (Bryn, or Doran, who has the same line-up), from the profile, to its result
			Assert.Contains("ui/battle/battle_result_view BattleResultView", ben[1]);
			Assert.DoesNotContain("Exception:", o[4]);
		}

		// The account id the login server gives a name (stubs/GameServer/LoginServer.cs), which the game shows as the player's ID.
		static uint AccountId(string account)
		{
			uint hash = 2166136261;
			foreach (char c in account)
				hash = (hash ^ c) * 16777619;
			return (hash & 0x7FFFFFFF) | 1;
		}

		static string[] Enter(string account)
		{
			return GameRun.Concat(GameRun.Login(account), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15");
		}

		[Fact]
		public void A_world_message_appears_in_the_world_channel()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("cal"), "tap MainUIView ClickChat", "wait ChatView", "wait 5",
				"type ChatView uiInputList_0 hello world", "tap ChatView ClickSendHandler", "wait 10", "show", "tap ChatView OnPressMicroPhoneBtn", "wait 5", "show"));
			Assert.Contains("label(Clone): hello world", o);
			// voice chat waits for its level, named in the alert
			Assert.Contains("m_lbCannotOpenTips: Voice Chat opens at level 5.", o);
		}

		// ben's world message and ann's private one reach the other when they come in; the red packet in the world channel goes to the first who claims it.
		[Fact]
		public void World_and_private_messages_reach_the_other_player_and_the_red_packet_goes_to_the_first_claim()
		{
			GameRun.Reset();
			string[] o = GameRun.PlayInTurn(GameRun.Create("ann"),
				GameRun.Concat(CreateSecond("ben"), "tap MainUIView ClickChat", "wait ChatView", "wait 5", "type ChatView uiInputList_0 hello from ben",
					"tap ChatView ClickSendHandler", "wait 10", "tap ChatOtherTemplateView ClickChatBtnView Reward templateOther(Clone)", "wait GetAwardView", "wait 10", "show"),
				GameRun.Concat(Enter("ann"), "tap MainUIView ClickChat", "wait ChatView", "wait 5", "show", "tap ChatView ClickToggleHandler toggleList_1",
					"type ChatView labelPrivateChatName Cassia", "type ChatView uiInputList_1 psst ben", "tap ChatView ClickSendHandler", "wait 10",
					"tap ChatOtherTemplateView ClickChatBtnView Reward templateOther(Clone)", "wait 5", "show"),
				GameRun.Concat(Enter("ben"), "tap MainUIView ClickChat", "wait ChatView", "wait 5", "show"));
			Assert.Contains("label(Clone): hello from ben", o[1]);
			Assert.Contains("diamondLabel: 150", o[1]);
			Assert.Contains("labelName: Cassia", o[2]);
			Assert.Contains("label(Clone): hello from ben", o[2]);
			Assert.Contains("titleLabel: To Cassia:", o[2]);
			Assert.Contains("label: [FFFFFF]The red packet is all claimed.[-]", o[2]);
			Assert.Contains("labelName: From Bryn:", o[3]);
			Assert.Contains("label(Clone): psst ben", o[3]);
			// the red packet's line has a photo
			Assert.DoesNotContain("heroid not exist", o[1] + o[2] + o[3]);
		}

		[Fact]
		public void The_level_hero_star_and_weapon_rankings_list_the_characters_of_the_server_and_a_row_shows_its_hero_or_weapon()
		{
			GameRun.Reset();
			string o = GameRun.WithFile("settings.json", GameRun.Sword, () => GameRun.Play(GameRun.Create("ann")) + GameRun.Play(GameRun.Concat(CreateSecond("ben"),
				"tap MainUIView ClickRank", "wait RankView", "wait 5", "show",
				"tap RankView ClickToggle m_listToggleBtn_3", "wait 10", "show", "tap RankTemplate2 ReleaseButton", "wait 10", "show",
				"tap TipsView CloseTips", "wait 5", "tap RankView ClickToggle m_listToggleBtn_4", "wait 10", "show", "tap RankView ClickToggle m_listToggleBtn_6", "wait 10",
				"tap RankTemplate2 ReleaseButton", "wait 10", "show")));
			Assert.DoesNotContain("Exception:", o);
			string[] tabs = o.Split("ui/rank/rank_view RankView");
			Assert.Contains("m_nameLabel: Bryn", tabs[1]);
			Assert.Contains("m_nameLabel: Cassia", tabs[1]);
			Assert.Contains("m_listLabelValue_0: My rank: 2", tabs[1]);
			Assert.Contains("m_contentLabel: Hero level: 1", tabs[2]);
			Assert.Contains("m_listLabelValue_1: My best hero: [FFFFFF]Brina[-]", tabs[2]);
			// Bryn's row shows her best hero
			Assert.Contains("m_lbName: [FFFFFF]Arden[-]", tabs[3]);
			Assert.Contains("m_lbPower: Power 5750", tabs[3]);
			// no stage played yet: no stars; both characters wear the first sword, and Bryn's row shows it
			Assert.Contains("m_contentLabel: Stars: 0", tabs[4]);
			Assert.Contains("m_nameLabel: Bryn", tabs[5]);
			Assert.Contains("m_listLabelValue_1: My best weapon: [00DE4C]Iron Sword[-]", tabs[5]);
			Assert.Contains("m_contentLabel: Weapon power: 0", tabs[5]);
			Assert.Contains("equipName: [00DE4C]Iron Sword[-]", tabs[5]);
		}

		// The marquee's opening tween ends in OpenFinshHandler, and a notice's move in NoticeMoveFinshHandler, which the prefab wires; the lines stand for them.
		// The second notice carries a red packet, claimed by tapping it.
		[Fact]
		public void The_server_notices_run_in_the_marquee_and_its_red_packet_is_claimed()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("dan"), "wait NoticeView", "tap NoticeView OpenFinshHandler", "wait 30", "show",
				"tap NoticeView NoticeMoveFinshHandler templatePrefab", "wait 70", "show", "tap NoticeView ClickNoticeItemHandler templatePrefab", "wait GetAwardView", "wait 10", "show"));
			Assert.Contains("noticeContent: Welcome to the server! Mind the daily events.", o);
			Assert.Contains("labelRed: Claim", o);
			Assert.Contains("noticeContent: A red packet for the server's opening: the first to claim it wins 50 diamonds!", o);
			Assert.Contains("diamondLabel: 150", o);
		}

		// A second character on the server: the other gender, so that it draws another name than the first.
		static string[] CreateSecond(string account)
		{
			return GameRun.Concat(GameRun.Login(account), GameRun.Enter, "wait CreateView", "wait 10", "tap CreateView ClickChangeHandler",
				"tap CreateView ClickCreateHandler", "wait MainUIView", GameRun.CloseFirstPay, "wait 15");
		}
	}
}
