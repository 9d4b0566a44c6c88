using Xunit;

namespace Game.Tests
{
	// The arena, the cross-server war and the cross-server team war, from the program's start against the stand-in server.
	public class ArenaJobTests
	{
		static string[] FromHub(string account, params string[] lines)
		{
			return GameRun.Concat(GameRun.Concat(GameRun.Create(account), "tap MainUIView ClickCopy", "wait 90"), lines);
		}

		static string PlayFromHub(string account, params string[] lines)
		{
			return GameRun.Play(FromHub(account, lines));
		}

		// The account's next login, to the battle hub.
		static string[] BackToHub(string account, params string[] lines)
		{
			return GameRun.Concat(GameRun.Concat(GameRun.Login(account), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickCopy", "wait 90"), lines);
		}

		// The challenge to the third place above is fought to its result: its place is taken, a new best rank, and the win popup. The
		// next challenge, skipped, is settled by the server (the line-up's power above the guard's): its place is taken too; the
		// ranking lists the guards and the player (the leader of a guild founded first) in their places. Each new best rank's
		// diamonds come as a letter.
		[Fact]
		public void The_arena_lists_the_opponents_above_the_player_and_a_won_challenge_takes_the_place()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("ares"), "tap MainUIView ClickArmyGroup", "wait GuildListView", "wait 10",
				"tap GuildListView ClickOpenCreateView", "type GuildCreateView inputGuildName Wolves", "tap GuildCreateView ClickCreate", "wait GuildView",
				"tap GuildView ClickClose", "wait 10", "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction Arena", "wait 30", "show",
				"tap ArenaView ClickChallengeHandler enemy_2", "wait BattleView", "tap BattleView ClickChangeSpeed",
				"tap BattleView ClickAutoSkillToggle autoSkillUIToggle", "wait 1200", "wait BattleResultView", "wait 60", "show",
				"tap BattleResultView CloseHandler", "wait 150", "show", "tap ArenaWinView ClickClose", "wait 10",
				"tap ArenaView ClickChallengeHandler enemy_0", "wait BattleView", "wait 30", "wait BattleView", "tap BattleView ClickSkipBattle",
				"wait BattleResultView", "wait 60", "tap BattleResultView CloseHandler", "wait 150", "show", "tap ArenaView ClickRankHandler", "wait 30", "show",
				"tap RankArenaView ClickClose", "wait 10", "tap ArenaView CloseHandler", "wait 10", "tap SelectBattleTypeView ClickClose", "wait MainUIView", "wait 15",
				"tap MainUIView ClickMail", "wait MailView", "wait 5", "show", "tap MailView ClickMail m_T_MailBtn(Clone)", "wait 10", "show"));
			Assert.DoesNotContain("Exception:", o);
			string[] arena = o.Split("ui/battle/battle_result_view BattleResultView");
			Assert.Contains("labelRankNum: 100", arena[0]);
			Assert.Contains("labelName: Guard 97", arena[0]);
			Assert.Contains("labelName: Guard 99", arena[0]);
			Assert.Contains("countLabel: 10", arena[1]);
			Assert.Contains("labelRankNum: 99", arena[1]);
			Assert.Contains("labelName: Guard 96", arena[1]);
			Assert.Contains("labelCurrentJinJi: 10", arena[1]);
			Assert.Contains("ui/arena/arena_win_view ArenaWinView", arena[1]);
			Assert.Contains("m_currentLabel: 99", arena[1]);
			string skipped = GameRun.Last(o, "ui/arena/arena_view ArenaView");
			Assert.Contains("labelRankNum: 96", skipped);
			Assert.Contains("m_currentLabel: 96", skipped);
			string ranking = GameRun.Last(o, "ui/rank/rank_arena_view RankArenaView");
			Assert.Contains("m_labelMyRank: My rank: 96", ranking);
			Assert.Contains("m_nameLabel: Guard 1\n", ranking);
			Assert.Contains("m_nameLabel: Guard 95\n", ranking);
			Assert.Contains("m_nameLabel: Bryn\n  m_guildLabel: Guild: Wolves\n  m_rankLabel: No. 96", ranking);
			Assert.DoesNotContain("Guard 96", ranking);
			// the two best ranks' letters, the latest with its 3 diamonds
			string[] mail = o.Split("ui/mail/mail_view MailView");
			Assert.Equal(2, mail[1].Split("m_lbTitle: Arena best rank").Length - 1);
			Assert.Contains("m_lbContent: Your best arena rank yet: 96. Its reward:\n  m_lbMoneyCount: x3", mail[2]);
		}

		// ann takes the arena's place 100 first; ben, placed below her, finds her among his opponents, buys challenges (once, as
		// vip 0 may), resets the cooldown and fights a guard five times over.
		[Fact]
		public void The_second_player_finds_the_first_above_him_buys_challenges_once_and_fights_five_times()
		{
			GameRun.Reset();
			string[] o = GameRun.PlayInTurn(GameRun.Concat(GameRun.Create("ann"), "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction Arena", "wait 30"),
				GameRun.Concat(GameRun.Login("ben"), GameRun.Enter, "wait CreateView", "wait 10", "tap CreateView ClickChangeHandler", "tap CreateView ClickCreateHandler",
					"wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction Arena", "wait 30", "show",
					"tap ArenaView ClickBuyHandler", "wait 10", "tap ArenaView ClickBuyHandler", "wait 10", "show", "tap ArenaView ClickResetHandler", "wait 10",
					"tap ArenaView ClcickChallenge5TimesHandler enemy_0", "wait 60", "show"));
			string[] ben = o[1].Split("ui/arena/arena_view ArenaView");
			Assert.Contains("labelRankNum: 101", ben[1]);
			Assert.Contains("labelName: Guard 98", ben[1]);
			Assert.Contains("labelName: Bryn\n  labelRank: Rank 100\n  labelFight: Power: 5750", ben[1]);
			Assert.Contains("diamondLabel: 80", ben[1]);
			Assert.Contains("label: [FFFFFF]No more today at your VIP level.[-]", ben[2]);
			Assert.Contains("diamondLabel: 70", ben[2]);
			Assert.Contains("labelCurrentEnergy: 90", ben[3]);
			Assert.Contains("ui/arena/arena_continue_fight_view ArenaContinueFightView", ben[3]);
			Assert.Contains("m_resultTipLabel: Victory", ben[3]);
		}

		// A hero combined from souls joins the defence line-up, which the server keeps: the arena opened again shows both heroes.
		[Fact]
		public void A_hero_added_to_the_defence_line_up_is_still_there_when_the_arena_opens_again()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("dee"), "tap MainUIView ClickBag", "wait 30", "tap ItemBagView ClickTag m_listToggle_1", "wait 5",
				"tap ItemBagView ClickItemBtn m_T_ItemBtn(Clone)", "wait 5", "tap ItemBagView ClickCombine", "wait 15", "tap CombineChipView ClickConfirmCombine", "wait 30", "tap GetHeroView ClickClose", "wait 10",
				"tap ItemBagView ClickClose", "wait 30", "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction Arena", "wait 30", "show",
				"tap ArenaView ClickFormationHandler", "wait 15", "tap ArrangeHeroView ClickHero m_T_SelectHeroBtn(Clone)#2", "wait 10",
				"tap ArrangeHeroMainView ClickClose", "wait 30", "tap ArenaView CloseHandler", "wait 30", "tap SelectBattleTypeView ClickFunction Arena", "wait 30", "show",
				"tap ArenaView ClickRegulationHandler", "wait 15", "show"));
			Assert.DoesNotContain("Exception:", o);
			string[] arena = o.Split("ui/arena/arena_view ArenaView");
			Assert.Contains("nameLabel: Arden", arena[1]);
			Assert.DoesNotContain("nameLabel: Brina", arena[1]);
			Assert.Contains("nameLabel: Arden", arena[2]);
			Assert.Contains("nameLabel: Brina", arena[2]);
			string rules = GameRun.Last(o, "ui/arenaregulation/arenaregulation_view ArenaRegulationView");
			Assert.Contains("labelTitle: Arena Rules", rules);
			Assert.Contains("labelDes: Rank 100 earns every day:", rules);
			Assert.Contains("labelMyHighRanking: Best rank: 100", rules);
		}

		// The score war's hours (config/global) are set for this play to run from the day after tomorrow, 0:00, to tomorrow, 21:00,
		// and the championship's to tomorrow, 22:00 to 23:00, so that the score war is on whenever the test runs. The opponent beaten
		// is not fought again; vip 0's one challenge used, one is bought and used on the next opponent. The fights are skipped and settled
		// by the server: the line-up's power above the robot's (a robot player of config/playerrobot). The next login has the day's
		// challenges, purchase and free refresh used; its rankings' reward tab lists the war's reward tiers.
		[Fact]
		public void A_faction_is_chosen_for_the_score_war_its_opponents_refreshed_free_then_for_diamonds_and_a_won_fight_scores_earns_a_point_reward_and_a_championship_place()
		{
			GameRun.Reset();
			int tomorrow = (int)System.DateTime.Now.DayOfWeek + 1, after = tomorrow % 7 + 1;
			string[] runs = GameRun.WithGlobal(() => GameRun.PlayInTurn(FromHub("wes", "tap SelectBattleTypeView ClickFunction ServerWar", "wait 30", "tap ServerWarView ClickJifen", "wait 15",
				"tap SelectCountryView ClickBtnShu", "wait 5", "tap SelectView ClickConfirm", "wait 5", "tap ServerWarView ClickJifen", "wait 20", "show",
				"tap JifenView ClickRefreshOpponent", "wait 15", "tap JifenView ClickRefreshOpponent", "wait 15", "show",
				"tap JifenView ClickOpponent opponentList_0", "wait BattleView", "wait 30", "wait BattleView", "tap BattleView ClickSkipBattle",
				"wait BattleResultView", "wait 60", "tap BattleResultView CloseHandler", "wait 150", "show",
				"tap JifenView ClickBuyChallengeCount", "wait 10", "tap SelectView ClickConfirm", "wait 20", "tap JifenView ClickOpponent opponentList_0", "wait 10", "show",
				"tap JifenView ClickOpponent opponentList_1", "wait BattleView", "wait 30", "wait BattleView", "tap BattleView ClickSkipBattle", "wait BattleResultView",
				"wait 60", "tap BattleResultView CloseHandler", "wait 150", "show",
				"tap JifenView ClickReward", "wait 15", "tap JifenRewardItemView ClickItem", "wait 20", "show", "tap JifenRewardView ClickClose", "wait 20",
				"tap JifenView ClickClose", "wait 20", "tap ServerWarView ClickZhengba", "wait 30", "show"), BackToHub("wes", "tap SelectBattleTypeView ClickFunction ServerWar",
				"wait 30", "tap ServerWarView ClickJifen", "wait 30", "show", "tap JifenView ClickRank", "wait 20", "tap ServerWarRankView ClickToggleHandler toggleList_4", "wait 10", "show",
				"tap ServerWarRankView ClickClose", "wait 20", "tap JifenView ClickBuyChallengeCount", "wait 10", "show")), "JifenDayOfWeekStart", after.ToString(), "JifenHourStart", "0",
				"JifenDayOfWeekEnd", tomorrow.ToString(), "JifenHourEnd", "21", "ZhengbaDayOfWeekStart", tomorrow.ToString(), "ZhengbaHourStart", "22",
				"ZhengbaDayOfWeekEnd", tomorrow.ToString(), "ZhengbaHourEnd", "23");
			string o = runs[0];
			string[] war = o.Split("ui/server_war/jifen_view JifenView");
			Assert.Contains("label: [FFFFFF]You joined Shu.[-]", war[1]);
			Assert.Contains("nameLabel: Wei soldier", war[1]);
			Assert.Contains("nameLabel: Wu soldier", war[1]);
			Assert.DoesNotContain("nameLabel: Shu soldier", war[1]);
			// the robots: config/playerrobot's, their power their line-up's
			Assert.Contains("nameLabel: Wei soldier\n  powerLabel: Power: 500", war[1]);
			Assert.Contains("nameLabel: Qun soldier\n  powerLabel: Power: 1500", war[1]);
			Assert.Contains("diamondLabel: 100", war[0]);
			Assert.Contains("diamondLabel: 90", war[1]);
			// the fight against the first opponent, won: score and honour
			Assert.Contains("bottomDescLabel: Honour 5   Score 10   Rank 1", war[3]);
			Assert.Contains("labelRongyuB: 5", war[2]);
			Assert.Contains("label: Challenges left: 1", war[1]);
			Assert.Contains("label: Challenges left: 0", war[3]);
			Assert.Contains("label: [FFFFFF]This opponent is already beaten.[-]", war[4]);
			Assert.Contains("label: Challenges left: 1", war[4]);
			Assert.Contains("bottomDescLabel: Honour 10   Score 20   Rank 1", war[5]);
			Assert.Contains("label: Challenges left: 0", war[5]);
			// the first win's point reward, claimed: 10 honour; the next counts the two wins
			string reward = GameRun.Last(o.Substring(0, o.LastIndexOf("ui/server_war/server_war_view")), "ui/server_war/server_war_view");
			Assert.Contains("labelRongyuB: 20", reward);
			Assert.Contains("nameLabel: Win 1 score war fights", reward);
			Assert.Contains("progressLabel: 2/3", reward);
			// the rankings' reward tab lists the score war's tiers (config/serverwarrank type 1), a tier after a gap with its range
			string tiers = GameRun.Last(runs[1], "ui/server_war/server_war_rank_view");
			tiers = tiers.Substring(0, tiers.IndexOf("\nui/"));
			Assert.Contains("toggleLableList_4: Rewards", tiers);
			// each tier with each of its rewards
			Assert.Contains("labelRank: 1\n  nameLabel: Diamonds\n  count: 500\n  nameLabel: Gold\n  count: 50000\n", tiers);
			Assert.Contains("labelRank: 51-\\n100\n", tiers);
			// the player's own rank, score and the time to the rewards
			Assert.Contains("labelRank: Shu rank: 1\n  labelScore: Score: 20\n  labelReward: Rewards in ", tiers);
			// the championship's places, outside its hour: the score ranking's
			Assert.Contains("serverNameLabel: S1 Bryn", GameRun.Last(o, "ui/server_war/zhengba_view"));
			Assert.DoesNotContain("Exception:", o);
			string again = GameRun.Last(runs[1], "ui/server_war/jifen_view JifenView");
			Assert.Contains("label: Challenges left: 0", again);
			Assert.Contains("btnLabelRefresh: Refresh", again);
			Assert.Contains("contentLabel: Buy one more challenge for 20 diamonds?", again);
			Assert.DoesNotContain("Exception:", runs[1]);
		}

		// In the cross-server war, ann and ben join the score war while it runs (ann, created first, placed above ben at equal score); then, the
		// championship set as running from today 0:00 to tomorrow 23:00 (the score war after it), ben challenges ann, the one
		// placed above him, and the fight is fought to its result, whose score and honour the server credits; its Rewards list the
		// places' rewards.
		[Fact]
		public void In_the_championship_hour_a_player_challenges_the_one_placed_above_him_and_the_fight_ends_in_its_result()
		{
			GameRun.Reset();
			int today = System.DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday ? 7 : (int)System.DateTime.Now.DayOfWeek, tomorrow = today % 7 + 1, after = tomorrow % 7 + 1;
			string[] join = { "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction ServerWar", "wait 30", "tap ServerWarView ClickJifen", "wait 15",
				"tap SelectCountryView ClickBtnShu", "wait 5", "tap SelectView ClickConfirm", "wait 15", "show" };
			string[] joined = GameRun.WithGlobal(() => GameRun.PlayInTurn(GameRun.Concat(GameRun.Create("ann"), join), GameRun.Concat(GameRun.Login("ben"), GameRun.Concat(new[] { GameRun.Enter,
				"wait CreateView", "wait 10", "tap CreateView ClickChangeHandler", "tap CreateView ClickCreateHandler", "wait MainUIView", GameRun.CloseFirstPay, "wait 15" }, join))),
				"JifenDayOfWeekStart", after.ToString(), "JifenHourStart", "0", "JifenDayOfWeekEnd", tomorrow.ToString(), "JifenHourEnd", "21",
				"ZhengbaDayOfWeekStart", tomorrow.ToString(), "ZhengbaHourStart", "22", "ZhengbaDayOfWeekEnd", tomorrow.ToString(), "ZhengbaHourEnd", "23");
			Assert.Contains("label: [FFFFFF]You joined Shu.[-]", joined[1]);
			string o = GameRun.WithGlobal(() => GameRun.Play(GameRun.Concat(GameRun.Login("ben"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickCopy", "wait 90",
				"tap SelectBattleTypeView ClickFunction ServerWar", "wait 30", "tap ServerWarView ClickZhengba", "wait 30", "show",
				"tap ZhengbaView ClickOpponent opponentList_0", "wait BattleView", "tap BattleView ClickChangeSpeed", "tap BattleView ClickAutoSkillToggle autoSkillUIToggle",
				"wait 1200", "wait BattleResultView", "wait 60", "show", "tap BattleResultView CloseHandler", "wait 150", "show",
				"tap ZhengbaView ClickReward", "wait 30", "show")),
				"JifenDayOfWeekStart", after.ToString(), "JifenHourStart", "0", "JifenDayOfWeekEnd", after.ToString(), "JifenHourEnd", "21",
				"ZhengbaDayOfWeekStart", today.ToString(), "ZhengbaHourStart", "0", "ZhengbaDayOfWeekEnd", tomorrow.ToString(), "ZhengbaHourEnd", "23");
			Assert.DoesNotContain("Exception:", o);
			string[] war = o.Split("ui/battle/battle_result_view BattleResultView");
			Assert.Contains("labelTitle2: Championship", war[0]);
			Assert.Contains("labelRank: My rank: 2", war[0]);
			Assert.Contains("serverNameLabel: S1 Bryn\n  rankLabel: 1\n  powerLabel: Power: 5750", war[0]);
			Assert.Contains("countLabel: 5", war[1]);
			// the won fight's score puts ben first; its honour
			Assert.Contains("labelRongyuB: 5", war[1]);
			Assert.Contains("labelRank: My rank: 1", war[1]);
			// the championship screen it goes back to is still the running championship's, not its final ranking
			Assert.Contains("labelTitle2: Championship", war[1]);
			Assert.Contains("labelTime: Ends in", war[1]);
			// its Rewards list each placed player's row with the rewards of the place (config/serverwarrank type 3)
			string rewards = GameRun.Last(o, "ui/server_war/zhengba_rank_view").Replace("\r", "");
			Assert.Contains("count: 1200\n  nameLabel: Gold\n  count: 120000\n  labelServer: S1", rewards);
			Assert.Contains("count: 1100\n  nameLabel: Gold\n  count: 110000\n  labelServer: S1\n  labelName: Bryn\n  labelRank: 2", rewards);
		}

		// In the cross-server team war, ann trains her hero to level 3; her team starts its fight and waits for an opponent; ben's team, started later, meets it
		// (kept by the server while ann is gone): ann (300) puts out ben (100) and three guards and falls with the fourth in five rounds,
		// and her team wins. ben has the honour of a lost fight, which the main view shows; ann, at her next login, one of the day's
		// rewarded fights used and her win counted, which the title reads (config/yuanmen's second title at one win), as her row of ben's ranking does;
		// in ann's ranking, ben's row reads his own title (no win).
		// The battle view's animations end in the callbacks that the lines stand for.
		[Fact]
		public void A_team_that_waits_for_an_opponent_is_met_by_the_next_team_to_start_and_both_win_honour()
		{
			GameRun.Reset();
			string[] round = { "tap ServerTeamBattleView FighterEntered", "tap ServerTeamBattleView FighterEntered", "tap ServerTeamBattleView HpBarFinishedDecreasing",
				"tap ServerTeamBattleView HpBarFinishedDecreasing", "tap ServerTeamBattleView FighterDied", "tap ServerTeamBattleView FighterDied", "wait 20",
				"tap ServerTeamBattleView AnimRoundEndCallback", "wait 5" };
			string[] fight = GameRun.Concat(GameRun.Login("ben"), GameRun.Enter, "wait CreateView", "wait 10", "tap CreateView ClickChangeHandler", "tap CreateView ClickCreateHandler",
				"wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction ServerTeamWar", "wait 30",
				"tap ServerTeamMainView ClickCreateTeam", "wait 15", "tap ServerTeamMainView ClickFight", "wait 30", "show", "tap ServerTeamBattleView AnimBattleStartEndCallback", "wait 5");
			for (int i = 0; i < 5; i++)
				fight = GameRun.Concat(fight, round);
			string[] o = GameRun.PlayInTurn(GameRun.Concat(GameRun.Create("ann"),
					"tap MainUIView ClickHero", "wait 30", "tap HeroView ClickToggleHandler toggleList_2", "wait 10", "tap HeroViewTrain ClickItem heroViewTrainItemTemplate(Clone)",
					"wait 90", "tap HeroViewTrain Release", "wait 30", "tap HeroView CloseHandler", "wait 30", "tap MainUIView ClickCopy", "wait 90",
					"tap SelectBattleTypeView ClickFunction ServerTeamWar", "wait 30", "tap ServerTeamMainView ClickCreateTeam", "wait 15", "tap ServerTeamMainView ClickFight", "wait 15", "show"),
				GameRun.Concat(fight, "wait 40", "show", "tap ServerTeamMainView ClickRanking", "wait 15", "show"),
				BackToHub("ann", "tap SelectBattleTypeView ClickFunction ServerTeamWar", "wait 30", "show", "tap ServerTeamMainView ClickRanking", "wait 15", "show"));
			Assert.Contains("ui/server_team_war/server_team_matching_view ServerTeamMatchingView", o[0]);
			Assert.Contains("lbCountDownWord: Matching", o[0]);
			string[] ben = o[1].Split("ui/server_team_war/server_team_battle_view ServerTeamBattleView");
			Assert.DoesNotContain("Exception:", o[1]);
			Assert.Contains("lbName: Cassia", ben[1]);
			Assert.Contains("lbName: Bryn", ben[1]);
			Assert.Contains("lbName: Guard", ben[1]);
			string result = GameRun.Last(o[1], "ui/battle/battle_result_view BattleResultView");
			Assert.Contains("countLabel: 5", result);
			Assert.Contains("lbMvpWord: MVP", result);
			Assert.Contains("lbRenown: Honour: 5 (No. ", GameRun.Last(o[1], "ui/server_team_war/server_team_main_view"));
			string ranking = GameRun.Last(o[1], "ui/server_team_war/server_team_ranking_view");
			Assert.Contains("m_nameLabel: Bryn\n  m_rankDescLabel: Veteran", ranking);
			Assert.DoesNotContain("Power: 0", ranking);
			Assert.Contains("m_MyHonourLabel: My honour: 5", ranking);
			Assert.DoesNotContain("Honour: 0", ranking);
			Assert.Contains("m_listToggleLabel_2: Titles", ranking);
			Assert.DoesNotContain("can not find id:1483", ranking);
			Assert.Contains("lbRemainTimes: Rewards left today: 4", GameRun.Last(o[2], "ui/server_team_war/server_team_main_view"));
			Assert.Contains("lbVip: VIP 0 Veteran", GameRun.Last(o[2], "ui/server_team_war/server_team_main_view"));
			// ann's ranking reads ben's own title, of no win, beside hers
			ranking = GameRun.Last(o[2], "ui/server_team_war/server_team_ranking_view");
			Assert.Contains("m_nameLabel: Cassia\n  m_rankDescLabel: Recruit", ranking);
			Assert.Contains("m_nameLabel: Bryn\n  m_rankDescLabel: Veteran", ranking);
			Assert.DoesNotContain("Exception:", o[2]);
		}

		// In the cross-server team war, a team of one (its leader) starts its fight and waits for an opponent; a player online meanwhile (who finds the leader Online
		// among her friend suggestions) joins it from the search, which takes the team out of the queue. The leader sees the honour ranking and leaves the team after the confirmation.
		[Fact]
		public void A_team_is_created_its_leader_sees_the_honour_ranking_and_leaves_it()
		{
			GameRun.Reset();
			string[] o = GameRun.PlayAlongside(GameRun.Concat(GameRun.Create("tia"), "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction ServerTeamWar",
					"wait 30", "tap ServerTeamMainView ClickCreateTeam", "wait 15", "tap ServerTeamMainView ClickFight", "wait 15", "show", "wait 600",
					"tap ServerTeamMainView ClickReady", "wait 15", "show", "tap ServerTeamMainView ClickRanking", "wait 15", "show", "tap ServerTeamWarRankingView ClickClose",
					"wait 15", "tap ServerTeamMainView ClickClose", "wait 10", "show", "tap SelectView ClickConfirm", "wait 15", "show"), "ServerTeamMatchingView",
				GameRun.Concat(GameRun.Login("uma"), GameRun.Enter, "wait CreateView", "wait 10", "tap CreateView ClickChangeHandler", "tap CreateView ClickCreateHandler",
					"wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickSocial", "wait FriendView", "wait 5", "tap FriendView ClickRecommandFriend", "wait 5",
					"show", "tap FriendView CloseClick", "wait 10", "tap MainUIView ClickCopy", "wait 90", "tap SelectBattleTypeView ClickFunction ServerTeamWar", "wait 30",
					"tap ServerTeamMainView ClickSearchTeam", "wait 30", "show"));
			string[] team = o[0].Split("ui/server_team_war/server_team_main_view ServerTeamMainView");
			Assert.Contains("lbCountDownWord: Matching", team[1]);
			Assert.Contains("lbRemainTimes: Rewards left today: 5", team[2]);
			Assert.Contains("lbReady: Leader", team[2]);
			Assert.Contains("lbPlayerName: Bryn\n  lbVIP: VIP 0 Recruit\n  lbPower: Power: 5750", team[2]);
			// the player who joined: the matching is cancelled (its message shown as she joins has cleared by then)
			Assert.Contains("lbPlayerName: Cassia", team[2]);
			Assert.DoesNotContain("ServerTeamMatchingView", team[2]);
			Assert.Contains("lbPlayerName: Bryn", o[1]);
			Assert.Contains("m_nameLabel: Bryn", GameRun.Last(o[1], "ui/friend/friend_view"));
			Assert.Contains("m_onlineLabel: Online", GameRun.Last(o[1], "ui/friend/friend_view"));
			Assert.Contains("ui/server_team_war/server_team_ranking_view ServerTeamWarRankingView", team[3]);
			Assert.Contains("m_MyRankingLabel: No. 2", team[3]);
			Assert.Contains("contentLabel: Leave the team?", team[4]);
			Assert.Contains("lbCreateTeamBtn: Create a team", team[5]);
		}
	}
}
