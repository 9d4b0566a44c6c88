using Xunit;

namespace Game.Tests
{
	// J40-J45, the guild jobs, from the program's start against the stand-in server.
	public class GuildJobTests
	{
		static string[] FoundGuild(string account, string guild)
		{
			return GameRun.Concat(GameRun.Create(account), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10", "show",
				"type GuildCreateView inputGuildName " + guild, "tap GuildCreateView ClickCreate", "wait GuildView");
		}

		[Fact]
		public void A_player_without_a_guild_browses_the_list_founds_a_guild_sees_its_info_and_leaves_it()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(FoundGuild("gina", "Wolves"), "tap GuildView ClickGuildInfo", "wait GuildInfoView", "wait 60", "show",
				"tap GuildMemberTemplate ClickOperation", "wait SelectView", "tap SelectView ClickConfirm", "wait 30", "show"));
			Assert.Contains("ui/guild/guild_list_view GuildListView", o);
			Assert.Contains("guildNameLabel: Wolves", o);
			Assert.Contains("guildMemberCountLabel: Members: 1/30", o);
			Assert.Contains("positionLabel: Leader", o);
			string after = o.Substring(o.LastIndexOf("ui/mainui/main_ui_view"));
			Assert.Contains("You left the guild.", after);
			Assert.DoesNotContain("GuildView", after);
		}

		[Fact]
		public void A_guild_member_holds_the_days_ritual_which_costs_gold_and_raises_the_guilds_progress()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(FoundGuild("rita", "Owls"), "wait 10", "tap GuildView ClickGuildRitual", "wait GuildRitualView", "wait 10", "show",
				"tap GuildRitualView ClickRitual ritualOptions_0", "wait ConfimView", "tap ConfimView ClickConfirmBtn", "wait 30", "show"));
			Assert.Contains("guildProgressLabel: Guild progress today: 0", o);
			string after = o.Substring(o.LastIndexOf("ui/mainui/main_ui_view"));
			Assert.Contains("guildProgressLabel: Guild progress today: 10", after);
			Assert.Contains("sevenDayProgressLabel: Ritual days: 1/7", after);
			Assert.Contains("alreadyRitualedLabel: Done today", after);
			Assert.Contains("goldLabel: 900", after);
		}

		[Fact]
		public void A_guild_leader_opens_the_guild_war_and_goes_on_to_choose_an_opponent()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(FoundGuild("walt", "Bears"), "wait 10", "tap GuildView ClickWar", "wait GuildWarView", "wait 30",
				"tap GuildWarView ClickChooseOpponent", "wait GuildChooseWarOpponentView", "wait 10", "show"));
			Assert.Contains("lbMyGuildName: Bears", o);
			Assert.Contains("lbMyGuildLeader: Leader ", o);
			Assert.Contains("lbRemainTime: War ends in ", o);
			Assert.Contains("ui/guild/guild_choose_war_opponent_view GuildChooseWarOpponentView", o);
		}
	}
}
