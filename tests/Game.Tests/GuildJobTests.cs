/*
 * These tests play whole guild sessions as tap, type, wait and show scripts and search the dumped
 * screens for their labels: founding, applying, stage fights, territory patrols, rituals, tech and
 * war. The helpers build the opening of each script. FoundGuild and Founder found a guild,
 * NewPlayer makes a named player, and Returning logs back into an account made before. Tests with
 * several accounts play one run after another through PlayNext, which clears only the device
 * files, so the server's saved players and guilds carry over. PlayAlongside plays two scripts
 * together. Some tests edit the server's saved JSON between runs to move a day on.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

namespace Game.Tests
{
	// The guild jobs, from the program's start against the stand-in server.
	public class GuildJobTests
	{
		/// <summary>
		/// The account is made through GameRun.Create, and the guild list is dumped before the
		/// guild is founded. The script ends once the guild screen is up, so callers carry on from
		/// there.
		/// </summary>
		static string[] FoundGuild(string account, string guild)
		{
			return GameRun.Concat(GameRun.Create(account), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10", "show", "tap GuildListView ClickOpenCreateView",
				"type GuildCreateView inputGuildName " + guild, "tap GuildCreateView ClickCreate", "wait GuildView");
		}

		// A new account named `name` on a device of its own.
		static string[] NewPlayer(string account, string name)
		{
			// The shown name is typed apart from the account, so two players can be told apart by
			// name in the guild screens. The first-pay offer is closed before the script goes on.
			return GameRun.Concat(GameRun.Login(account), GameRun.Enter, "wait CreateView", "wait 10", "type CreateView defPlayerName " + name,
				"tap CreateView ClickCreateHandler", "wait MainUIView", GameRun.CloseFirstPay, "wait 15");
		}

		static string[] Returning(string account)
		{
			// There is no wait for CreateView: the account must already have a player, so the main
			// screen comes straight after entering.
			return GameRun.Concat(GameRun.Login(account), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15");
		}

		// Another game run on a fresh device: the server's saved accounts and guilds stay.
		static string PlayNext(params string[] lines)
		{
			// The device is cleared before the run, not after it, so a run's own files stay on
			// disk until the next PlayNext or NewDevice.
			NewDevice();
			return GameRun.Play(lines);
		}

		static void NewDevice()
		{
			// Only PersistentData and PlayerPrefs.txt beside the test binaries are removed. The
			// state folder, where the tests below find guilds.json and the players' files, is
			// kept, so accounts and guilds outlive a device.
			foreach (string d in new[] { "PersistentData" })
				if (Directory.Exists(Path.Combine(System.AppContext.BaseDirectory, d))) Directory.Delete(Path.Combine(System.AppContext.BaseDirectory, d), true);
			// File.Delete does not throw when the file is absent, so a device that never saved
			// preferences is cleared without error.
			File.Delete(Path.Combine(System.AppContext.BaseDirectory, "PlayerPrefs.txt"));
		}

		[Fact]
		public void A_player_without_a_guild_browses_the_list_founds_a_guild_sees_its_info_and_leaves_it()
		{
			GameRun.Reset();
			// The run has four shows: the guild list, the guild info, right after leaving through
			// the player's own member row, and 30 frames later.
			string o = GameRun.Play(GameRun.Concat(FoundGuild("gina", "Wolves"), "tap GuildView ClickGuildInfo", "wait GuildInfoView", "wait 60", "show",
				"tap GuildMemberTemplate ClickOperation", "wait SelectView", "tap SelectView ClickConfirm", "wait 30", "show", "wait 30", "show"));
			Assert.Contains("ui/guild/guild_list_view GuildListView", o);
			Assert.Contains("guildNameLabel: Wolves", o);
			Assert.Contains("guildMemberCountLabel: Members: 1/30", o);
			Assert.Contains("positionLabel: Leader", o);
			Assert.Contains("powerLabel: Power 5750", o);
			// the guild coin is known from the login on
			Assert.DoesNotContain("not exist eBaseResType", o);
			// The last main-screen section is the final show. Cutting it off and taking the last
			// section again gives the show before it, taken right after leaving.
			string late = GameRun.Last(o, "ui/mainui/main_ui_view");
			string after = GameRun.Last(o.Substring(0, o.Length - late.Length), "ui/mainui/main_ui_view");
			Assert.Contains("You left the guild.", after);
			Assert.DoesNotContain("GuildView", after);
			// the message flies once: a second one, queued behind it, would still show a second later
			Assert.DoesNotContain("You left the guild.", late);
		}

		// A new player founds `guild` from the guild list.
		static string[] Founder(string account, string name, string guild)
		{
			// Unlike FoundGuild, this helper shows nothing and waits 10 more frames on the guild
			// screen.
			return GameRun.Concat(NewPlayer(account, name), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10",
				"tap GuildListView ClickOpenCreateView", "type GuildCreateView inputGuildName " + guild, "tap GuildCreateView ClickCreate", "wait GuildView", "wait 10");
		}

		[Fact]
		public void A_player_pages_through_more_guilds_than_a_page_founds_one_and_buys_in_the_guild_shop_with_the_rituals_guild_coins()
		{
			GameRun.Reset();
			PlayNext(Founder("ann", "Ann", "Wolves"));
			PlayNext(Founder("bob", "Bob", "Bears"));
			PlayNext(Founder("cid", "Cid", "Hawks"));
			// Dan's guild list is dumped three times: on opening, after one next-page tap and
			// after a second one. He then founds his own guild, holds a ritual, and buys in the
			// guild shop.
			string o = PlayNext(GameRun.Concat(NewPlayer("dan", "Dan"), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10", "show",
				"tap GuildListView ClickNextPage", "wait 10", "show", "tap GuildListView ClickNextPage", "wait 10", "show",
				"tap GuildListView ClickOpenCreateView", "type GuildCreateView inputGuildName Owls", "tap GuildCreateView ClickCreate", "wait GuildView", "wait 10",
				"tap GuildView ClickGuildRitual", "wait GuildRitualView", "wait 10", "tap GuildRitualView ClickRitual ritualOptions_0", "wait ConfimView",
				"tap ConfimView ClickConfirmBtn", "wait 30", "tap GuildView ClickGuildShop", "wait ShopView", "wait 10",
				"tap ShopView ClickShopTypeToggle templateTabs(Clone)", "wait 30", "show",
				"tap ShopView ClickShopBuyGoodsHandler goodTemplate(Clone)", "wait 10", "tap BuyGoodChooseNumView ClickConfimHandler", "wait 30", "show"));
			Assert.DoesNotContain("Exception:", o);
			// pages[0] is the text before the first list dump. pages[1] to pages[3] are the three
			// list dumps.
			string[] pages = o.Split("ui/guild/guild_list_view GuildListView");
			// Two guilds fit on a page: Wolves and Bears on the first, Hawks alone on the second.
			// Paging on from the last page shows the first again.
			Assert.Contains("guildNameLabel: Wolves", pages[1]);
			Assert.Contains("guildNameLabel: Bears", pages[1]);
			Assert.DoesNotContain("guildNameLabel: Hawks", pages[1]);
			Assert.Contains("guildNameLabel: Hawks", pages[2]);
			Assert.DoesNotContain("guildNameLabel: Wolves", pages[2]);
			Assert.Contains("guildNameLabel: Wolves", pages[3]);
			string shop = o.Substring(o.IndexOf("ui/shop/shop_view"));
			Assert.Contains("costTypeNameLabels_1: Guild Coins\n  costNumLabels_0: 900\n  costNumLabels_1: 10", shop);
			string bought = GameRun.Last(o, "ui/shop/shop_view");
			// The guild-coin figure drops from 10 to 0 with the purchase.
			Assert.Contains("costNumLabels_0: 1000\n  costNumLabels_1: 0", bought);
			Assert.Contains("titleLabel: Guild Shop", shop);
			Assert.Contains("Bought successfully.", bought);
		}

		[Fact]
		public void A_second_player_applies_to_a_founded_guild_whose_leader_takes_them_in_promotes_them_edits_the_notice_and_the_manifesto_and_expels_them()
		{
			GameRun.Reset();
			// The leader waits on the applications' tab while the second player applies: the application comes to her there.
			string[] o = GameRun.PlayAlongside(GameRun.Concat(NewPlayer("ann", "Ann"), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10",
				"tap GuildListView ClickOpenCreateView", "show", "type GuildCreateView inputGuildName Wolves", "tap GuildCreateView ClickEmblem 2",
				"tap GuildCreateView ClickCreate", "wait GuildView", "wait 10", "show",
				"tap GuildView ClickGuildInfo", "wait GuildInfoView", "wait 30", "tap GuildInfoView ClickOpenApproval", "wait 20", "show",
				"wait GuildApplicationTemplate", "show",
				"tap GuildApplicationTemplate ClickApprove", "wait 20", "show", "tap GuildInfoView ClickOpenMemberList", "wait 20",
				"tap GuildMemberTemplate#2 ClickOperation", "wait GuildMemberInfoView", "show", "tap GuildMemberInfoView ClickPromote", "wait SelectView",
				"tap SelectView ClickConfirm", "wait 20", "tap GuildInfoView ClickOpenNews", "wait 20",
				"tap GuildInfoView ClickGuildAnnouncement", "type GuildModifyText input Hunt at dawn", "tap GuildModifyText ClickSubmit", "wait 20",
				"tap GuildInfoView ClickGuildManifesto", "type GuildModifyText input Wolves hunt together", "tap GuildModifyText ClickSubmit", "wait 20", "show",
				"tap GuildInfoView ClickOpenMemberList", "wait 20", "show", "tap GuildMemberTemplate#2 ClickOperation", "wait GuildMemberInfoView",
				"tap GuildMemberInfoView ClickFire", "wait SelectView", "tap SelectView ClickConfirm", "wait 20", "show"), "noApplicationLabel: No applications",
				GameRun.Concat(NewPlayer("bob", "Bob"), "tap MainUIView ClickRank", "wait RankView", "wait 5", "tap RankTemplate2#2 ReleaseButton", "wait FriendInfoView",
				"show", "tap FriendInfoView ClickClose", "wait 5", "tap RankView ClickClose", "wait 10", "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10",
				"tap GuildListView ClickOpenCreateView", "type GuildCreateView inputGuildName Wolves", "tap GuildCreateView ClickCreate", "wait 10", "show",
				"tap GuildListTemplate ClickApply", "wait 10", "show"));
			// first is Ann's output before her guild info opens. Founding with emblem 2 asks 50
			// diamonds, and her main screen then shows 50.
			string first = o[0].Substring(0, o[0].IndexOf("ui/guild/guild_info_view"));
			Assert.Contains("costLabel: Cost: 50 diamonds", first);
			Assert.Contains("diamondLabel: 50", GameRun.Last(first, "ui/mainui/main_ui_view"));

			string second = o[1];
			// Ann's profile, from her row of the level ranking, shows her guild
			Assert.Contains("m_guildLabel: Guild: Wolves", second);
			Assert.Contains("guildLeaderNameLabel: Leader: Ann", second);
			// Bob first tries to found a guild with the taken name Wolves, and the refusal shows.
			// He then applies to Ann's guild from the list.
			Assert.Contains("This name is already taken.", second);
			Assert.Contains("guildApplyStateLabel: Applied", GameRun.Last(second, "ui/guild/guild_list_view"));

			string third = o[0].Substring(o[0].IndexOf("ui/guild/guild_info_view"));
			// Ann makes seven shows after the info view opens, and each dumps GuildInfoView, so
			// info[n] is her n-th show. These are: applications tab, the application arrived,
			// after approving, Bob's member card, after editing the notice and manifesto on the
			// news tab, the member list, and after the expel.
			string[] info = third.Split("ui/guild/guild_info_view GuildInfoView");
			// the application, as it comes, on the tab that showed none
			Assert.Contains("noApplicationLabel: No applications", info[1]);
			Assert.Contains("nameLabel: Bob", info[2]);
			Assert.DoesNotContain("noApplicationLabel", info[2]);
			// the member count follows the approval
			Assert.Contains("guildMemberCountLabel: Members: 2/30", info[3]);
			string member = third.Substring(third.IndexOf("ui/guild/guild_member_info_view"));
			// The leader's card for a member lists buttons up to lbBtns_5 and no lbBtns_6.
			Assert.Contains("lbBtns_5: View team", member);
			Assert.DoesNotContain("lbBtns_6", member);
			Assert.Contains("Bob joined the guild.", info[5]);
			Assert.Contains("Bob was promoted from Member to Elite.", info[5]);
			// the notice and the manifesto side by side
			Assert.Contains("guildAnnouncementLabel: Hunt at dawn\n  guildManifestoLabel: Wolves hunt together", info[5]);
			// Ann online, Bob, whose game has ended, not
			Assert.Contains("onlineStatLabel: Online", info[6]);
			Assert.Contains("onlineStatLabel: Offline", info[6]);
			// and the expel
			Assert.Contains("guildMemberCountLabel: Members: 1/30", info[7]);
		}

		[Fact]
		public void A_guild_leader_sets_the_stage_target_buys_a_fight_wins_it_and_takes_a_clear_reward()
		{
			GameRun.Reset();
			// There are seven shows: the guild list from FoundGuild, the map info, the buy prompt,
			// after buying, the battle result, the territory list on return, and the claimed clear
			// reward.
			string o = GameRun.Play(GameRun.Concat(FoundGuild("stan", "Hawks"), "wait 10", "tap GuildView ClickGuildStage", "wait GuildTerritoryListView", "wait 20",
				"tap GuildStageSubView ClickModel", "wait SelectView", "tap SelectView ClickConfirm", "wait 20",
				"tap GuildStageSubView ClickModel", "wait GuildMapInfoView", "wait 10", "show",
				"tap GuildMapInfoView ClickBuyTimes", "wait SelectView", "show", "tap SelectView ClickConfirm", "wait 20", "show",
				"tap GuildMapInfoView ClickFight", "wait BattleView", "tap BattleView ClickChangeSpeed", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle",
				"wait BattleResultView", "wait 60", "show", "tap BattleResultView CloseHandler", "wait GuildTerritoryListView", "wait 30", "show",
				"tap GuildTerritoryListView ClickReward", "wait GuildBattleClearRewardView", "wait 10",
				"tap GuildBattleClearRewardView ClickChest rewardTemplate(Clone)", "wait 20", "show"));
			Assert.DoesNotContain("Exception:", o);
			Assert.Contains("m_lbMapName: Wolf Den Gate", o);
			Assert.Contains("m_lbPassReward: Clear Rewards", o);
			Assert.Contains("m_lbRewardExp: 10", o);
			Assert.Contains("Buy one more fight for 10 diamonds?", o);
			// bought starts at the buy prompt, so the first diamond label in it is the one after
			// the 10 were paid.
			string bought = o.Substring(o.IndexOf("Buy one more fight for 10 diamonds?"));
			Assert.Contains("diamondLabel: 40", bought);
			string result = o.Substring(o.IndexOf("ui/battle/battle_result_view BattleResultView"));
			// the won map's exp and gold (config/mapreward's StaticRewards), then the chapter's guild coins
			Assert.Contains("countLabel: 10\n  countLabel: 50\n  countLabel: 100\n", result);
			string back = result.Substring(result.IndexOf("ui/guild/guild_territory_list_view"));
			Assert.Contains("lbRemainTimes: 3/3", back);
			string claimed = GameRun.Last(o, "ui/guild/guild_battle_clear_reward_view");
			Assert.Contains("receiveStatusLabel: You took your reward.", claimed);
			// Only the award view's part of the claim dump is searched for the reward's 500.
			Assert.Contains("count: 500", claimed.Substring(claimed.IndexOf("ui/get_award/get_award_view")));

			// The chapter was cleared yesterday, the guild has reached level 2 and Stan holds the first territory, in the server's saved state.
			string file = Path.Combine(System.AppContext.BaseDirectory, "state", "guild", "guilds.json");
			JsonNode guilds = JsonNode.Parse(File.ReadAllText(file));
			// This is Unix seconds one day back, so the next run sees the clear on an earlier day
			// than its own.
			guilds[0]["clearTime"] = System.DateTimeOffset.Now.AddDays(-1).ToUnixTimeSeconds();
			guilds[0]["level"] = 2;
			// members[0] is Stan, the only member of the guild he founded. His charId keys the
			// territory entry marked as passed.
			guilds[0]["territories"][guilds[0]["members"][0]["charId"].ToString()] = new JsonObject { ["passed"] = 1 };
			File.WriteAllText(file, guilds.ToJsonString());
			// At the next login the leader chooses the next chapter and fights its first map; the day's fight fought and the one bought
			// are kept: three left, and no more to buy. Then he wins the next chapter's territory.
			o = PlayNext(GameRun.Concat(Returning("stan"), "tap MainUIView ClickArmyGroup", "wait GuildView", "wait 10", "tap GuildView ClickGuildStage",
				"wait GuildTerritoryListView", "wait 20", "tap GuildTerritoryListView ClickStage goTerritoryTemplate(Clone)#2", "wait 20",
				"tap GuildStageSubView ClickModel", "wait SelectView", "tap SelectView ClickConfirm", "wait 20",
				"tap GuildStageSubView ClickModel", "wait GuildMapInfoView", "wait 10", "tap GuildMapInfoView ClickBuyTimes", "wait 10", "show",
				"tap GuildMapInfoView ClickFight", "wait BattleView", "tap BattleView ClickChangeSpeed", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle",
				"wait BattleResultView", "wait 60", "show", "tap BattleResultView CloseHandler", "wait GuildTerritoryListView", "wait 30", "show",
				"tap GuildTerritoryListView ClickSwitchMode", "wait 20", "tap GuildTerritoryListView ClickStage goTerritoryTemplate(Clone)#2", "wait 20",
				"tap GuildTerritorySubView ClickEnemyModel", "wait SelectView", "tap SelectView ClickConfirm", "wait BattleView", "tap BattleView ClickChangeSpeed",
				"tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait BattleResultView", "wait 60", "show",
				"tap BattleResultView CloseHandler", "wait GuildTerritoryListView", "wait 30", "tap GuildView ClickClose", "wait MainUIView", "wait 10", "show"));
			Assert.DoesNotContain("Exception:", o);
			// the gold of the first chapter's map and of its clear reward
			Assert.Contains("goldLabel: 1550", o.Substring(0, o.IndexOf("ui/guild/guild_view")));
			Assert.Contains("lbRemainTimes: 3/3", o);
			Assert.Contains("No more fights can be bought today.", o);
			Assert.Contains("m_lbMapName: Icy Trail", o);
			Assert.Contains("m_lbRewardExp: 20", o);
			// the first map won brings its exp and gold, and the second is under attack; the territory's win brings its gold
			string won = o.Substring(o.IndexOf("ui/battle/battle_result_view"));
			// Cutting at the guild view keeps only the first battle result, the map's 20 exp and
			// 100 gold.
			Assert.Contains("countLabel: 20\n  countLabel: 100\n", won.Substring(0, won.IndexOf("ui/guild/guild_view")));
			Assert.Contains("lbTitle: Frost Pass 2/2", won);
			// The last battle result is the territory fight's, which brings the 800 gold.
			Assert.Contains("countLabel: 800", GameRun.Last(o, "ui/battle/battle_result_view"));
			// back home: the first chapter's 1550, the map's 100 and the territory's 800
			Assert.Contains("goldLabel: 2450", GameRun.Last(o, "ui/mainui/main_ui_view"));
		}

		[Fact]
		public void A_guild_leader_wins_a_territory_sends_its_hero_on_patrol_into_a_riot_that_a_member_suppresses_and_claims_what_the_patrol_brought_back()
		{
			GameRun.Reset();
			PlayNext(Founder("ann", "Ann", "Wolves"));
			PlayNext(GameRun.Concat(NewPlayer("bob", "Bob"), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10", "tap GuildListTemplate ClickApply", "wait 10"));
			// Ann approves Bob's application, wins a territory fight, and sends a hero on patrol.
			// The two shows are the battle result and, 60 frames after confirming the patrol, the
			// territory list.
			string fight = PlayNext(GameRun.Concat(Returning("ann"), "tap MainUIView ClickArmyGroup", "wait GuildView", "wait 10",
				"tap GuildView ClickGuildInfo", "wait GuildInfoView", "wait 30", "tap GuildInfoView ClickOpenApproval", "wait 20",
				"tap GuildApplicationTemplate ClickApprove", "wait 20", "tap GuildView ClickTerritory", "wait GuildTerritoryListView", "wait 20",
				"tap GuildTerritorySubView ClickEnemyModel", "wait SelectView", "tap SelectView ClickConfirm", "wait BattleView", "tap BattleView ClickChangeSpeed",
				"tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait BattleResultView", "wait 60", "show",
				"tap BattleResultView CloseHandler", "wait GuildTerritoryListView", "wait 30",
				"tap GuildTerritorySubView ClickOpenChooseHeroView", "wait GuildChoosePatrolHeroView", "wait 10",
				"tap GuildChoosePatrolHeroView ClickHero game_res_big_view(Clone)", "wait 5", "tap GuildChoosePatrolHeroView ClickConfirm", "wait 60", "show"));
			// The leader watches her patrol while the member suppresses its riot; the patrol (config/global GuildPatrolTime, 30 s) ends
			// while she waits (its reward shows).
			NewDevice();
			string[] o = GameRun.PlayAlongside(GameRun.Concat(Returning("ann"), "tap MainUIView ClickArmyGroup", "wait GuildView", "wait 10",
				"tap GuildView ClickTerritory", "wait GuildTerritoryListView", "wait 20", "show", "wait 720", "show",
				"tap GuildTerritorySubView ClickGetRewards", "wait 30", "show",
				"tap GuildView ClickGuildInfo", "wait GuildInfoView", "wait 30", "tap GuildInfoView ClickOpenMemberList", "wait 20",
				"tap GuildMemberTemplate#2 ClickOperation", "wait GuildMemberInfoView", "tap GuildMemberInfoView ClickPromote", "wait SelectView", "tap SelectView ClickConfirm", "wait 20",
				"tap GuildMemberTemplate#2 ClickOperation", "wait GuildMemberInfoView", "tap GuildMemberInfoView ClickAbdicate", "wait SelectView", "tap SelectView ClickConfirm", "wait 20"), "met a riot on patrol.",
				GameRun.Concat(Returning("bob"), "tap MainUIView ClickArmyGroup", "wait GuildView", "wait 10",
				"tap GuildView ClickTerritory", "wait GuildTerritoryListView", "wait 20", "tap GuildTerritorySubView ClickVisit", "wait GuildMemberTerritoryListView", "wait 10", "show",
				"tap GuildMemberTerritoryListView ClickEnterTerritory template(Clone)", "wait 30", "tap GuildTerritorySubView ClickEnemyModel", "wait SelectView", "show",
				"tap SelectView ClickConfirm", "wait 30", "show", "tap GuildTerritorySubView ClickVisit", "wait 20", "tap GuildTerritorySubView ClickVisit",
				"wait GuildMemberTerritoryListView", "wait 10", "show", "tap GuildView ClickGuildInfo", "wait GuildInfoView", "wait 30", "tap GuildInfoView ClickOpenNews", "wait 20", "show",
				"wait 900", "show"));
			// claim is Ann's whole output. suppress is Bob's output up to his first guild info
			// dump. news is the rest from there, his News tab.
			string claim = o[0], suppress = o[1].Substring(0, o[1].IndexOf("ui/guild/guild_info_view")), news = o[1].Substring(suppress.Length);
			Assert.DoesNotContain("Exception:", fight + o[1] + claim);
			string result = fight.Substring(fight.IndexOf("ui/battle/battle_result_view BattleResultView"));
			// 500 is the territory win's gold.
			Assert.Contains("countLabel: 500", result);
			string patrol = GameRun.Last(fight, "ui/guild/guild_territory_list_view");
			Assert.Contains("lbEnemyName: [FFE400]Corvin[-]", patrol);
			Assert.Contains("Corvin[-] set out on patrol.", patrol);
			Assert.Contains("Corvin[-] met a riot on patrol.", patrol);
			// the patrol's rounds and its end come over its time
			Assert.DoesNotContain("patrolled the territory.", patrol);
			Assert.DoesNotContain("The patrol ended", patrol);
			Assert.Contains("territoryStatusLabel: Territories 1  In riot 1", suppress);
			Assert.Contains("Suppress this riot? Suppressions left today: 3", suppress);
			string suppressed = suppress.Substring(suppress.IndexOf("ui/alert/select_view"));
			// The riot's award shows 500 gold, so Bob's 1500 means 1000 before the suppression.
			Assert.Contains("goldLabel: 1500", suppressed);
			Assert.Contains("count: 500", suppressed.Substring(suppressed.IndexOf("ui/get_award/get_award_view")));
			string after = GameRun.Last(suppress, "ui/guild/guild_member_territory_list_view");
			// The suppression used one of the three left today, leaving 2.
			Assert.Contains("remainTimesLabel: Suppressions left today: 2", after);
			Assert.Contains("territoryStatusLabel: Territories 1  In riot 0", after);
			// report[1] is Ann's territory list as first shown, and report[2] the same list 720
			// frames later.
			string[] report = claim.Split("ui/guild/guild_territory_list_view GuildTerritoryListView");
			Assert.Contains("Corvin[-] met a riot on patrol.", report[1]);
			Assert.DoesNotContain("suppressed", report[1]);
			// the member's suppression reaches the leader's open report as it comes, with what the riot held
			Assert.Contains("Bob suppressed the riot. [ffffff]Gold[-] x500", report[2]);
			// a round every GuildPatrolApart (10 s) up to its end (read as in riot, as the report opened in it), then the end
			Assert.Matches(@"(The patrol met a riot\.\n(.*Bob suppressed.*\n)?.*){3}The patrol ended and brought back \[ffffff\]Gold\[-\] x500\.", report[2]);
			string claimed = GameRun.Last(claim, "ui/mainui/main_ui_view");
			// After the patrol's 500, Ann holds 2000, so she had 1500 before claiming, including
			// the territory win's 500.
			Assert.Contains("goldLabel: 2000", claimed);
			Assert.Contains("count: 500", claimed.Substring(claimed.IndexOf("ui/get_award/get_award_view")));
			// The leader then promotes the member and hands the guild over to him: both reach his open News tab as they come.
			string[] tab = news.Split("ui/guild/guild_info_view GuildInfoView");
			Assert.Contains("NewsTemplate(Clone): Bob joined the guild.", tab[1]);
			Assert.DoesNotContain("promoted", tab[1]);
			Assert.Contains("Bob joined the guild.\n  NewsTemplate(Clone): Bob was promoted from Member to Elite.\n  NewsTemplate(Clone): Ann handed the leadership to Bob.", tab[2]);
		}

		[Fact]
		public void A_guild_leader_previews_the_stage_clear_rewards_and_visits_the_territories_of_a_member_who_holds_none()
		{
			GameRun.Reset();
			PlayNext(GameRun.Concat(NewPlayer("ann", "Ann"), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10",
				"tap GuildListView ClickOpenCreateView", "type GuildCreateView inputGuildName Wolves", "tap GuildCreateView ClickCreate", "wait GuildView", "wait 10"));
			PlayNext(GameRun.Concat(NewPlayer("bob", "Bob"), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10", "tap GuildListTemplate ClickApply", "wait 10"));
			// Ann approves Bob, so he is a member with no territory. She then previews the stage
			// rewards, and from the territory view visits Bob's territories and enters his entry.
			string o = PlayNext(GameRun.Concat(Returning("ann"), "tap MainUIView ClickArmyGroup", "wait GuildView", "wait 10",
				"tap GuildView ClickGuildInfo", "wait GuildInfoView", "wait 30", "tap GuildInfoView ClickOpenApproval", "wait 20",
				"tap GuildApplicationTemplate ClickApprove", "wait 20", "tap GuildView ClickGuildStage", "wait GuildTerritoryListView", "wait 20",
				"tap GuildTerritoryListView ClickReward", "wait GuildBattleRewardPreviewView", "wait 10", "show",
				"tap GuildBattleRewardPreviewView ClickConfirm", "wait 5", "tap GuildView ClickTerritory", "wait 20",
				"tap GuildTerritorySubView ClickVisit", "wait GuildMemberTerritoryListView", "wait 10", "show",
				"tap GuildMemberTerritoryListView ClickEnterTerritory template(Clone)", "wait 20", "show"));
			string preview = o.Substring(o.IndexOf("ui/guild/guild_battle_reward_preview_view"));
			Assert.Contains("count: 500", preview);
			Assert.Contains("count: 100", preview);
			string visit = o.Substring(o.IndexOf("ui/guild/guild_member_territory_list_view"));
			Assert.Contains("nameLabel: Bob", visit);
			// Bob's row in the member territory list shows no territory and no riot.
			Assert.Contains("territoryStatusLabel: Territories 0  In riot 0", visit);
			// Entering a member who holds nothing raises an alert, found in the last alert dump.
			Assert.Contains("This member holds no territory yet.", GameRun.Last(o, "ui/alert/alert_view"));
		}

		[Fact]
		public void A_guild_member_holds_the_days_ritual_opens_the_chests_the_guilds_progress_reached_and_takes_the_seven_day_reward_on_the_seventh_day()
		{
			GameRun.Reset();
			// There are six shows: the guild list, the ritual view before any ritual (progress 0),
			// after ritual option 2, after taking a chest, after the seven-day button at 1 of 7
			// days, and the guild info.
			string o = GameRun.Play(GameRun.Concat(FoundGuild("rita", "Owls"), "wait 10", "tap GuildView ClickGuildRitual", "wait GuildRitualView", "wait 10", "show",
				"tap GuildRitualView ClickRitual ritualOptions_2", "wait ConfimView", "tap ConfimView ClickConfirmBtn", "wait 30", "show",
				"tap GuildRitualView ClickChest chestTemplate(Clone)", "wait GuildRitualRewardView", "tap GuildRitualRewardView ClickReceive", "wait 20", "show",
				"tap GuildRitualView ClickGetSevenDayReward", "wait 10", "show", "tap GuildView ClickGuildInfo", "wait GuildInfoView", "wait 60", "show"));
			Assert.Contains("guildProgressLabel: Guild progress today: 0", o);
			Assert.Contains("todayContributeLabel: Today 60", GameRun.Last(o, "ui/guild/guild_info_view"));
			// The search starts at the "Ritual done" text, so the earlier progress of 0 cannot
			// match here.
			string ritual = o.Substring(o.IndexOf("Ritual done"));
			Assert.Contains("guildProgressLabel: Guild progress today: 60", ritual);
			Assert.Contains("sevenDayProgressLabel: Ritual days: 1/7", ritual);
			Assert.Contains("alreadyRitualedLabel: Done today", ritual);
			Assert.Contains("diamondLabel: 0", ritual);
			string chest = o.Substring(o.IndexOf("ui/get_award/get_award_view"));
			Assert.Contains("goldLabel: 1500", chest);
			Assert.Contains("The guild has not reached this reward yet.", chest);

			// Six days go by, each with its ritual: the server's saved guilds hold them as yesterday's ritual and six days.
			string file = Path.Combine(System.AppContext.BaseDirectory, "state", "guild", "guilds.json");
			JsonNode guilds = JsonNode.Parse(File.ReadAllText(file));
			// rituals is an object with one entry per member. Each entry is set to yesterday's
			// date and six days, so today's ritual makes the seventh.
			foreach (KeyValuePair<string, JsonNode> mine in guilds[0]["rituals"].AsObject())
			{
				mine.Value["date"] = System.DateTime.Now.AddDays(-1).ToString("yyyyMMdd");
				mine.Value["days"] = 6;
			}
			File.WriteAllText(file, guilds.ToJsonString());
			// The run is made on a fresh device with the saved guilds edited. The ritual now
			// counts as the seventh day, and the seven-day reward is taken before the tech view is
			// dumped.
			o = PlayNext(GameRun.Concat(Returning("rita"), "tap MainUIView ClickArmyGroup", "wait GuildView", "wait 10", "tap GuildView ClickGuildRitual",
				"wait GuildRitualView", "wait 10", "tap GuildRitualView ClickRitual ritualOptions_0", "wait ConfimView", "tap ConfimView ClickConfirmBtn", "wait 30", "show",
				"tap GuildRitualView ClickGetSevenDayReward", "wait 20", "tap GuildView ClickTech", "wait GuildTechView", "wait 10", "show"));
			Assert.DoesNotContain("Exception:", o);
			Assert.Contains("sevenDayProgressLabel: Ritual days: 7/7", o);
			Assert.Contains("lbCurrentGuildCoinValue: 170", GameRun.Last(o, "ui/guild/guild_tech_view"));
		}

		[Fact]
		public void A_guild_leader_unlocks_a_tech_skill_with_the_guilds_tech_exp_levels_it_with_contribution_and_claims_the_tech_level_reward()
		{
			GameRun.Reset();
			// After ritual option 2, the tech view is dumped, then the skill is unlocked, the
			// level-up confirm is dumped and confirmed, and the tech reward button is tapped
			// twice, each step followed by a show.
			string o = GameRun.Play(GameRun.Concat(FoundGuild("tess", "Foxes"), "wait 10", "tap GuildView ClickGuildRitual", "wait GuildRitualView", "wait 10",
				"tap GuildRitualView ClickRitual ritualOptions_2", "wait ConfimView", "tap ConfimView ClickConfirmBtn", "wait 30",
				"tap GuildView ClickTech", "wait GuildTechView", "wait 10", "show",
				"tap GuildTechItemTemplate ClickSkill", "wait GuildUnlockSkillConfirmView", "tap GuildUnlockSkillConfirmView ClickConfirm", "wait 20", "show",
				"tap GuildTechItemTemplate ClickSkill", "wait GuildLvUpSkillConfirmView", "show", "tap GuildLvUpSkillConfirmView ClickConfirm", "wait 20", "show",
				"tap GuildTechView ClickGetTechReward", "wait 20", "show", "tap GuildTechView ClickGetTechReward", "wait 20", "show"));
			string tech = o.Substring(o.IndexOf("ui/guild/guild_tech_view"));
			Assert.Contains("lbCurrentTechLv: Tech level 1", tech);
			Assert.Contains("lbTechExp: Tech exp 10/3000", tech);
			// The tech view before the unlock shows the ritual's 10 tech exp and 60 guild coins.
			Assert.Contains("lbCurrentGuildCoinValue: 60", tech);
			string unlocked = tech.Substring(tech.IndexOf("Skill unlocked."));
			// Unlocking used the 10 tech exp, leaving 0 of 3000.
			Assert.Contains("lbTechExp: Tech exp 0/3000", unlocked);
			// The level-up cost 50 of the 60 guild coins, leaving 10, and the skill shows Lv.1.
			Assert.Contains("lbCurrentGuildCoinValue: 10\n  lbSkillName: Vitality\n  lbLevel: Lv.1", unlocked);
			// The last tech view shows 110, 100 more than the 10 left after the level-up.
			Assert.Contains("lbCurrentGuildCoinValue: 110", GameRun.Last(unlocked, "ui/guild/guild_tech_view"));
			// the level-up's confirm: its button, the next level and the guild coins against the cost
			string lvUp = o.Substring(o.IndexOf("ui/guild/guild_lvup_skill_confirm_view"));
			Assert.Contains("lbConfirmButton: Confirm", lvUp);
			Assert.Contains("lbNextSkillLv: Vitality Lv.1", lvUp);
			Assert.Contains("lbAmount: Have 60, need 50", lvUp);
			// the claimed reward's list, then, closes with its OK
			Assert.Contains("promptLabel: Rewards of the guild's tech level\n  lbConfirmBtn: OK", GameRun.Last(o, "ui/guild/guild_tech_reward_view").Replace("\r", ""));
		}

		[Fact]
		public void A_guild_leader_opens_the_war_sees_the_other_guild_and_its_members_chooses_it_and_fights_a_matched_member_a_lost_and_a_won_fight_kept_in_the_war_log()
		{
			GameRun.Reset();
			PlayNext(GameRun.Concat(NewPlayer("ann", "Ann"), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10",
				"tap GuildListView ClickOpenCreateView", "type GuildCreateView inputGuildName Wolves", "tap GuildCreateView ClickCreate", "wait GuildView", "wait 10"));
			// Bob founds Bears in a run after Ann founds Wolves, so his war has one other guild to
			// choose. There are six shows: Wolves' members, after choosing Wolves, the matched
			// member, the same 20 frames later, the battle result, and the war view on return.
			string o = PlayNext(GameRun.Concat(NewPlayer("bob", "Bob"), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10",
				"tap GuildListView ClickOpenCreateView", "type GuildCreateView inputGuildName Bears", "tap GuildCreateView ClickCreate", "wait GuildView", "wait 10",
				"tap GuildView ClickWar", "wait GuildWarView", "wait 30", "tap GuildWarView ClickOpenRanking", "wait 10",
				"tap GuildWarView ClickChooseOpponent", "wait GuildChooseWarOpponentView", "wait 10",
				"tap GuildChooseWarOpponentView ClickShowMembers 1", "wait GuildWarOpponentMemberView", "wait 10", "show",
				"tap GuildWarOpponentMemberView ClickClose", "wait 5", "tap GuildWarOpponentListTemplate ClickConfirm", "wait SelectView",
				"tap SelectView ClickConfirm", "wait 30", "show",
				"tap GuildWarView ClickFight", "wait GuildGotOpponentMemberView", "show", "wait 20", "show", "wait BattleView", "tap BattleView ClickChangeSpeed",
				"tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait BattleResultView", "wait 60", "show",
				"tap BattleResultView CloseHandler", "wait GuildWarView", "wait 30", "show"));
			Assert.DoesNotContain("Exception:", o);
			Assert.Contains("lbMyGuildLeader: Leader Bob", o);
			Assert.Contains("lbRemainTime: War ends in ", o);
			Assert.Contains("No guild has won war exp yet.", o);
			// members starts at the opponent list, and its member view part holds Ann with her
			// power.
			string members = o.Substring(o.IndexOf("ui/guild/guild_choose_war_opponent_view"));
			Assert.Contains("lbName: Wolves", members);
			Assert.Contains("lbLeaderName: Leader: Ann", members);
			Assert.Contains("nameLabel: Ann\n  powerLabel: Power 5750", members.Substring(members.IndexOf("ui/guild/guild_war_opponent_member_view")));
			// chosen starts at the first dump naming Wolves as the opponent, after the choice was
			// confirmed.
			string chosen = o.Substring(o.IndexOf("lbOppGuildName: Wolves"));
			Assert.Contains("lbOppGuildLeader: Leader Ann", chosen);
			Assert.Contains("lbRemainTimes: Attacks left: 1", chosen);
			string matched = chosen.Substring(chosen.IndexOf("ui/guild/guild_got_opponent_member_view"));
			Assert.Contains("lbName: Ann", matched);
			Assert.Contains("lbPower: Power 5750", matched);
			// the countdown still shows 5 two thirds of a second after it opens
			Assert.Contains("lbCountDown: 5\n", matched.Split("ui/guild/guild_got_opponent_member_view GuildGotOpponentMemberView")[2]);
			string after = GameRun.Last(matched, "ui/guild/guild_war_view");
			Assert.Contains("ui/battle/battle_result_view", matched);
			// The single attack is used, and the last war view records it as a loss.
			Assert.Contains("lbRemainTimes: Attacks left: 0", after);
			// the lost fight's line in the war log
			Assert.Contains("templateLabelWarResult(Clone): Bob lost to Ann of Wolves.", after);

			// Bob's hero is raised to level 30 and Bob to VIP 1 (two war attacks a day) in the server's saved state.
			foreach (string file in Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "state"), "*.json"))
			{
				JsonNode bob = JsonNode.Parse(File.ReadAllText(file));
				// A file with no name gives null here, which is not "Bob", so it is skipped.
				if ((string)bob["name"] != "Bob")
					continue;
				foreach (JsonNode hero in bob["heroes"].AsArray())
					hero["level"] = 30;
				bob["vipLevel"] = 1;
				File.WriteAllText(file, bob.ToJsonString());
			}
			// Ann watches her guild's war log while Bob fights again (his play takes some 40 s).
			NewDevice();
			// Ann's script dumps her war view on opening and 1500 frames later. Bob fights once
			// more with the raised hero and shows his war view on return.
			string[] both = GameRun.PlayAlongside(GameRun.Concat(Returning("ann"), "tap MainUIView ClickArmyGroup", "wait GuildView", "wait 10", "tap GuildView ClickWar",
				"wait GuildWarView", "wait 30", "show", "wait 1500", "show"), "Ann held off Bob of Bears.",
				GameRun.Concat(Returning("bob"), "tap MainUIView ClickArmyGroup", "wait GuildView", "wait 10", "tap GuildView ClickWar", "wait GuildWarView", "wait 30", "show",
				"tap GuildWarView ClickFight", "wait GuildGotOpponentMemberView", "wait BattleView", "tap BattleView ClickChangeSpeed",
				"tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait BattleResultView", "wait 60", "tap BattleResultView CloseHandler", "wait GuildWarView", "wait 30", "show"));
			o = both[1];
			Assert.DoesNotContain("Exception:", o);
			// back starts at Bob's first war view of this run: one attack left, and yesterday's
			// loss still in the log.
			string back = o.Substring(o.IndexOf("ui/guild/guild_war_view"));
			Assert.Contains("lbRemainTimes: Attacks left: 1", back);
			Assert.Contains("templateLabelWarResult(Clone): Bob lost to Ann of Wolves.", back);
			// the won fight's line after it
			after = GameRun.Last(o, "ui/guild/guild_war_view");
			// The win adds 1 war exp to Bob's guild, and its log line follows the earlier loss.
			Assert.Contains("lbMyGuildTotalPower: War exp 1", after);
			Assert.Contains("Bob lost to Ann of Wolves.\n  templateLabelWarResult(Clone): Bob beat Ann of Wolves: war exp +1", after);

			// Ann finds both fights in her guild's log, as held off and lost: the first as she opened it, the second as it came.
			string[] log = both[0].Split("ui/guild/guild_war_view GuildWarView");
			Assert.DoesNotContain("beat Ann", log[1]);
			Assert.Contains("templateLabelWarResult(Clone): Ann held off Bob of Bears.\n  templateLabelWarResult(Clone): Bob of Bears beat Ann and won 1 war exp.", log[2]);
			// the notice's total is her own guild's war exp
			Assert.Contains("lbMyGuildTotalPower: War exp 0", log[2]);
			Assert.DoesNotContain("Exception:", both[0]);
		}
	}
}
