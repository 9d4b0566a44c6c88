using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Game.Tests
{
	// The shop jobs (shops and refreshes, quick-buy, activity center and its share reward, discount offer, recharge activity, first recharge, recharge shop, seven-day event, tasks and score chests), from the program's start against the stand-in server.
	public class ShopJobTests
	{
		[Fact]
		public void The_general_shop_lists_its_goods_a_free_refresh_brings_the_next_batch_and_a_good_is_bought()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("shopper"), "tap MainUIView ClickGeneralShop", "wait ShopView", "wait 40",
				"show", "tap ShopView ClickShopRefreshHandler", "wait 30", "show",
				"tap ShopView ClickShopBuyGoodsHandler goodTemplate(Clone)", "wait 10", "tap BuyGoodChooseNumView ClickConfimHandler", "wait 30", "show"));
			Assert.Contains("titleLabel: General Shop", o);
			Assert.Contains("goodNameLabel: [ffffff]Gold[-]", o);
			Assert.Contains("Free refreshes: 0/1", o);
			Assert.Contains("count: 200", o);
			Assert.Contains("ui/alert/buy_success_tips_view BuySuccessTipsView\n  contentLabel: Bought successfully.", o);
			Assert.Contains("goldLabel: 1200", o);
		}

		// VIP 0 has one free and one paid refresh a day; the paid one costs the 10 diamonds shown before it (the next 20). The Arena shop lists its own goods.
		// The cross-server shop, which has no money to refresh with (config/shop MoneyType 0), is not refreshed: its free refresh stays. A good
		// of the span-server shop is bought from the stock the server shares, which it keeps when it restarts.
		[Fact]
		public void A_paid_refresh_is_charged_the_day_s_refreshes_end_and_another_shop_lists_its_goods()
		{
			GameRun.Reset();
			string[] refresh = { "tap ShopView ClickShopRefreshHandler", "wait 40" };
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Create("refresher"), "tap MainUIView ClickGeneralShop", "wait ShopView",
				"wait 40"), GameRun.Concat(refresh, "show")), GameRun.Concat(GameRun.Concat(refresh, "show"), GameRun.Concat(refresh, "show",
				"tap ShopView CloseHandler", "wait 20", "tap MainUIView ClickArenaShop", "wait ShopView", "wait 40", "show",
				"tap ShopView CloseHandler", "wait 20", "tap MainUIView ClickCrossServerShop", "wait ShopView", "wait 40", "tap ShopView ClickShopRefreshHandler", "wait 30", "show",
				"tap ShopView CloseHandler", "wait 20", "tap MainUIView ClickSpanServerShop", "wait ShopView", "wait 40", "tap ShopView ClickShopBuyGoodsHandler goodTemplate(Clone)#2",
				"wait 10", "tap BuyGoodChooseNumView ClickConfimHandler", "wait 30", "show"))));
			Assert.Contains("refreshCostLabel: 10", o);
			Assert.Contains("diamondLabel: 90", o);
			Assert.Contains("refreshCostLabel: 20", o);
			Assert.Contains("refreshTimesLabel: Refreshes left: 0", o);
			Assert.Contains("You have no refreshes left today.", o);
			Assert.Contains("count: 300", o);
			Assert.DoesNotContain("count: 400", o);
			Assert.DoesNotContain("4294967295", o);
			string[] shops = o.Split("ui/shop/shop_view");
			string arena = shops[shops.Length - 3];
			Assert.Contains("titleLabel: Arena Shop", arena);
			// the shop's coin (the arena's) is known from the login on
			Assert.DoesNotContain("not exist eBaseResType", o);
			Assert.Contains("costTypeNameLabels_1: Arena Coins", arena);
			Assert.Contains("goodNameLabel: [ffffff]Gold[-]", arena);
			string cross = shops[shops.Length - 2];
			Assert.Contains("titleLabel: Cross-Server Shop", cross);
			Assert.Contains("freeRefreshTimesLabel: Free refreshes: 1/1", cross);
			// the span-server shop's goods show the stock the server shares, one less for the one bought
			string span = shops[shops.Length - 1];
			Assert.Contains("titleLabel: Span-Server Shop", span);
			Assert.Contains("goodCount: Stock: 100", span);
			Assert.Contains("goodCount: Stock: 99", span);
			Assert.DoesNotContain("Exception:", o);
			// and keep it after the server restarts
			string again = GameRun.Play(GameRun.Concat(GameRun.Login("refresher"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickSpanServerShop",
				"wait ShopView", "wait 40", "show"));
			Assert.Contains("goodCount: Stock: 99", GameRun.Last(again, "ui/shop/shop_view"));
		}

		[Fact]
		public void Quick_buying_a_stamina_potion_costs_diamonds_counts_against_the_daily_limit_and_the_potion_is_used()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("potions"), "tap MainUIView ClickTiLi", "wait BuyGameResTipsView", "wait 10",
				"show", "tap BuyGameResTipsView ClickBuy", "wait GetAwardView", "wait 10", "show", "tap BuyGameResTipsView ClickUse", "wait 30", "show"));
			Assert.Contains("labelCanBuy: Can buy today: 5", o);
			Assert.Contains("labelOwn: Owned: 1", o);
			Assert.Contains("tiLiLabel: 160/100", o);
			Assert.Contains("labelOwn: Owned: 0", o.Substring(o.LastIndexOf("BuyGameResTipsView")));
			Assert.Contains("labelCanBuy: Can buy today: 4", o);
			Assert.Contains("diamondLabel: 80", o);
			Assert.Contains("nameLabel: Stamina Potion", o);
		}

		// The first recharge lists its rewards and its button, with nothing topped up, leads to the recharge shop. The top-up milestones
		// list their tiers against the diamonds topped up; a tier's reward waits for the top-up.
		[Fact]
		public void The_activity_center_lists_the_running_activities_and_a_panel_s_tiers()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("events"), "tap MainUIView ClickActivity", "wait 20",
				"tap MainUIView ClickActivity", "wait ActivityView", "wait 20", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#19 4", "wait 10", "show",
				"tap ActivityPayTemplate ClickButton", "wait 20", "show", "tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#1 1", "wait 10",
				"tap ActivityFirstPayView ClickGoToPay", "wait RechargeShopView", "wait 10", "show"));
			// the centre opens on its first tab's panel
			string opened = o.Substring(o.IndexOf("ui/activity/activity_view ActivityView"));
			Assert.Contains("m_labelPayBtn: Top up any amount to claim these rewards.\n  lbTitle: First Recharge\n  nameLabel: Diamonds\n  count: 200\n  nameLabel: Gold\n  count: 10000",
				opened.Substring(0, opened.IndexOf("\nui/")));
			Assert.Contains("ui/recharge_shop/recharge_shop_view RechargeShopView", o);
			Assert.Contains("ui/activity/activity_view ActivityView", o);
			Assert.Contains("toggleName: Share for Stamina", o);
			Assert.Contains("m_labelCurValue: Topped up: 0", o);
			Assert.Contains("m_labelContent: Goal:\n  m_labelDiamond: 60\n  count: 5000\n  ConditionNotReachedLabel: Not reached", o);
			Assert.Contains("m_labelDiamond: 300", o);
			Assert.Contains("You have not met the condition yet.", o);
			Assert.Contains("goldLabel: 1000", o.Substring(o.LastIndexOf("ui/mainui/main_ui_view")));
		}

		// The login days' first tier is claimed on the first day (the next waits for a second day); the growth fund is bought for
		// 50 diamonds and its level 1 tier claimed (level 10's waits); an Exp Potion trades for
		// 2000 gold twice and a third trade is refused; the sale's pack is bought once for 40 diamonds, and the gold of a pack's
		// three goods is chosen for 30; two more potions buy from the stock the server shares; VIP 0's daily gift is claimed
		// (VIP 1's waits for a top-up); the day's sign-in (100 gold) opens the celebration's first tier; an unknown gift code is
		// refused and the stand-in's gives 30 diamonds; the arena bonus lists its ranks' rewards, and the arena week's button
		// opens the arena.
		[Fact]
		public void The_activity_center_s_panels_give_their_tiers_for_what_each_asks()
		{
			GameRun.Reset();
			string[] trade = { "tap ActivityExchangeTemplate ClickBuy", "wait 30" };
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Create("panels"), "tap MainUIView ClickSignIn", "wait SignInView", "wait 2",
				"tap SignInView ClickSignInHandler", "wait 30", "tap MainUIView ClickActivity", "wait 20", "tap MainUIView ClickActivity",
				"wait ActivityView", "wait 10", "tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#18 5", "wait 10", "show", "tap ActivitySignTemplate ClickButton", "wait 30",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#11 12", "wait 10", "tap ActivityFundView ClickBuy", "wait SelectView", "tap SelectView ClickConfirm", "wait 30",
				"tap ActivityFundTemplate ClickButton", "wait 30", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#16 7", "wait 10"), GameRun.Concat(GameRun.Concat(trade, trade), trade)), "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#15 8", "wait 10", "tap ActivitySaleTemplate ClickBuy", "wait SelectView", "tap SelectView ClickConfirm", "wait 30", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#14 9", "wait 10", "tap ActivitySaleChooseTemplate ClickBuy", "wait ActivitySaleChooseSubView", "wait 5", "show",
				"tap ActivitySaleChooseSubView ClickToggle m_listToggle_1", "tap ActivitySaleChooseSubView ClickBuy", "wait SelectView", "tap SelectView ClickConfirm", "wait 30", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#13 10", "wait 10", "tap ActivitySingleExchangeView ClickExchange", "wait 30", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#10 13", "wait 10", "tap ActivityEverDayLevelTemplate ClickButton", "wait 30", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#9 14", "wait 10", "tap ActivityTargetTimesTemplate ClickButton", "wait 30", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#8 15", "wait 10", "type ActivityGiftView m_labelContent HELLO", "tap ActivityGiftView ClickConfirm", "wait 20", "show",
				"type ActivityGiftView m_labelContent welcome", "tap ActivityGiftView ClickConfirm", "wait 30", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#12 11", "wait 10", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#17 6", "wait 10", "show", "tap ActivityChallangeView ClickConfim", "wait ArenaView", "wait 5", "show"));
			Assert.Contains("m_labelContent: Day 1\n  m_labelValue: 1/1", o);
			Assert.Contains("m_labelContent: Day 2\n  m_labelValue: 1/2\n  m_labelCharge: Goal:\n  count: 1\n  ConditionNotReachedLabel: Not reached", o);
			Assert.Contains("m_labelBuyCount: 0/2\n  m_labelAlreadyExchange: Claimed", o);
			Assert.Contains("You have already claimed this reward.", o);
			Assert.Contains("m_labelDiamond: 40\n  m_lableTitle: Traveller's Pack\n  m_labelBuyCount: Left: 0/1", o);
			Assert.Contains("m_labelGetValue: 100\n  m_labelGetNextValue: 500\n  m_labelBuyValue: 50", o);
			Assert.Contains("m_labelGetAwardTip: At level 10\n  nameLabel: Diamonds\n  count: 200\n  ConditionNotReachedLabel: Not reached", o);
			Assert.Contains("goldLabel: 12100\n  diamondLabel: 110", o);
			Assert.Contains("m_labelTitle: Choose a Gift", o);
			Assert.Contains("goldLabel: 15100\n  diamondLabel: 80", o);
			Assert.Contains("stockRemainLabel: Stock left: 99\n  playerRemainLabel: Trades left: 0/1", o);
			Assert.Contains("goldLabel: 16100", o);
			Assert.Contains("m_labelName: VIP 0\n  AlreadyGotLabel: Claimed\n  count: 1000\n  count: 1\n  m_labelName: VIP 1\n  ConditionNotReachedLabel: Top Up", o);
			Assert.Contains("goldLabel: 16600", o);
			Assert.Contains("m_labelcontent: Sign in 7 times this month\n  m_labelBuyCount: Done: 1/7\n  count: 100\n  ConditionNotReachedLabel: Not reached\n  m_labelcontent: Sign in 1 times this month\n  m_labelBuyCount: Done: 1/1\n  count: 20\n  AlreadyGotLabel: Claimed", o);
			// the claim's list replaces the rows under the grid (ui/activity/target_times_view): each tier once
			Assert.Equal(2, o.Split("m_labelcontent: Sign in 1 times this month").Length);
			Assert.Contains("descLabel: The arena's ranks 1,2,3 at the week's end share these rewards.\n  count: 300\n  count: 200\n  count: 100", o);
			Assert.Contains("This code does not exist.", o);
			Assert.Contains("diamondLabel: 130", o);
			Assert.Contains("m_labelContent: Fight in the arena this week.", o);
			Assert.Contains("ui/arena/arena_view ArenaView", o);
			Assert.DoesNotContain("Exception:", o);
		}

		// The monthly card shows its price and gift, and paying (the platform's) leaves it unbought; a wrong password is refused
		// and the right one gives 3000 gold; the name of who recommended the player gives the recommended gift (5000 gold), and
		// the recommender's first tier is then claimed; a spin of the wheel costs its 10 diamonds and lands on a prize of its
		// slots, counted by the spending gift, and the wheel's ranking lists the player with the spin.
		[Fact]
		public void The_activity_center_s_card_password_recommendation_and_wheel_panels()
		{
			GameRun.Reset();
			string[] open = { "tap MainUIView ClickActivity", "wait 20", "tap MainUIView ClickActivity", "wait ActivityView", "wait 10" };
			string[] o = GameRun.PlayInTurn(GameRun.Concat(GameRun.Login("amber"), GameRun.Enter, "wait CreateView", "wait 10",
				"type CreateView defPlayerName Amber", "tap CreateView ClickCreateHandler", "wait MainUIView", GameRun.CloseFirstPay, "wait 15"),
				GameRun.Concat(GameRun.Concat(GameRun.Create("spinner"), open), "tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#7 16", "wait 10",
				"tap ActivityMonthlyCardView ClickReceiveBtn cardTemplate(Clone)", "wait 20", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#4 19", "wait 10", "type ActivityPasswordView m_labelInputValue hello",
				"tap ActivityPasswordView ClickButton", "wait 20", "show", "type ActivityPasswordView m_labelInputValue sesame", "tap ActivityPasswordView ClickButton", "wait 30", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#3 20", "wait 10", "type ActivityRecommandView m_labelInputContent Amber",
				"tap ActivityRecommandView ClickConfirm", "wait 40", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#6 17", "wait 10", "tap ActivityTurnTableView ClickTrunOneTimeHandler", "wait 150", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#22 24", "wait 10", "show",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#5 18", "wait 20", "show"),
				GameRun.Concat(GameRun.Concat(GameRun.Login("amber"), GameRun.Enter, "wait MainUIView", GameRun.CloseFirstPay, "wait 15"), GameRun.Concat(open,
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#3 20", "wait 10", "tap ActivityRecommandTemplate ClickButton", "wait 30", "show")));
			Assert.Contains("cardTitleLabel: Monthly Card\n  cardDescLabel: Get 300 diamonds at once\n  costLabel: 25\n  detailLabel: Lasts 30 days: 100 diamonds a day", o[1]);
			Assert.Contains("cardTitleLabel: Lifetime Card\n  cardDescLabel: Get 980 diamonds at once\n  costLabel: 98", o[1]);
			Assert.Contains("diamondLabel: 100", o[1]);
			Assert.Contains("This code does not exist.", o[1]);
			Assert.Contains("goldLabel: 4000", o[1]);
			Assert.Contains("goldLabel: 9000", o[1]);
			Assert.Contains("ownTicketCount: Diamonds: 90\n  todayCount: Spins today: 1\n  totalCount: Spins in all: 1", o[1]);
			Assert.Contains(" x1;", o[1].Substring(o[1].IndexOf("prizeInfo: ")));
			Assert.Contains("diamondLabel: 90", GameRun.Last(o[1], "ui/mainui/main_ui_view"));
			Assert.Contains("rankPrizeDesc: Ranks 2 to 3", o[1]);
			// the spins' diamonds count for the spending gift
			Assert.Contains("m_labelConsume: Diamonds spent: 10", o[1]);
			Assert.Contains("turnTableTimes: Spins: 1", o[1]);
			Assert.Contains("m_labelValue: 1/1\n  nameLabel: Diamonds\n  count: 50\n  AlreadyGotLabel: Claimed", o[2]);
			Assert.Contains("diamondLabel: 150", o[2]);
			Assert.DoesNotContain("Exception:", o[1] + o[2]);
		}

		[Fact]
		public void Sharing_from_the_activity_center_claims_the_share_reward()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("sharer2"), "tap MainUIView ClickActivity", "wait 20", "tap MainUIView ClickActivity", "wait ActivityView", "wait 10",
				"tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#20 2", "wait 10", "show", "tap ActivityShareTemplate ClickButton", "wait ShareView", "wait 5",
				"tap ShareView ClickShareGameBtn sivWeiXin", "wait 30", "show"));
			Assert.Contains("m_labelContent: Share the game with your friends.", o);
			Assert.Contains("GetRewardLabel: Share", o);
			string end = o.Substring(o.LastIndexOf("ui/mainui/main_ui_view"));
			Assert.Contains("tiLiLabel: 120/100", end);
			Assert.Contains("AlreadyGotLabel: Claimed", end);
			Assert.Contains("Shared successfully.", end);
			// the WeChat button shares to WeChat
			Assert.Contains("eSharePlatform:WEIXIN,", o);
		}

		// The discount offer (activity type 30) shows its prices and pack; its reward waits for a payment, which never comes here.
		[Fact]
		public void The_discount_offer_shows_its_pack_and_refuses_the_reward_unpaid()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("strong"), "tap MainUIView ClickActivity", "wait 20", "tap MainUIView ClickStrong", "wait StrongActivityMainView",
				"wait 10", "show", "tap StrongActivityMainView ClickGetRewardHandler", "wait 20", "show"));
			Assert.Contains("m_labelTitle: Power Pack", o);
			Assert.Contains("m_labelDesc: Top up 30 for this pack.", o);
			Assert.Contains("nameLabel: Stamina Potion\n  count: 2", o);
			Assert.Contains("You have not met the condition yet.", o);
			Assert.Contains("diamondLabel: 100", o.Substring(o.LastIndexOf("ui/mainui/main_ui_view")));
		}

		// The week's top-up offer lists its price, limit and pack; paying goes to the SDK, which grants nothing.
		[Fact]
		public void The_recharge_activity_lists_its_offer_and_previews_the_pack()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("offers"), "tap MainUIView ClickChargeActivity", "wait ChargeActivityMainView", "wait 10", "show",
				"tap ChargeActivityMainView ClickShowRewardHandler activityTempView(Clone)", "wait ChargeRewardView", "wait 10", "show",
				"tap ChargeRewardView ClickClose", "tap ChargeActivityMainView ClickBuyBtnHandler activityTempView(Clone)", "wait 60", "show"));
			Assert.Contains("m_lbTitle: Top-up Offers", o);
			Assert.Contains("m_lbBtnBuy: Top Up", o);
			Assert.Contains("m_lbAlready: Left: 1", o);
			Assert.Contains("nameLabel: Stamina Potion", o.Substring(o.IndexOf("ChargeRewardView")));
			Assert.Contains("diamondLabel: 100", o.Substring(o.LastIndexOf("ui/mainui/main_ui_view")));
		}

		// Nothing topped up, the first main screen of a start offers the first recharge, and so does the diamond button, before the
		// recharge shop, and so does the first stage lost (1-1 left through "Leave the battle?": the server counts the stage's losses);
		// a later loss (the result's Fight again) offers it by config/global FirstRechargeProbility, set here to always.
		[Fact]
		public void The_first_recharge_reward_waits_for_a_top_up_and_its_button_leads_to_the_recharge_shop()
		{
			GameRun.Reset();
			string[] lose = GameRun.Concat(GameRun.Story(2), "wait 30", "wait BattleView", "tap BattleView ClickExitBattle", "tap SelectView ClickConfirm",
				"wait BattleResultView", "wait 30", "show");
			string o = GameRun.WithGlobal(() => GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Login("firstpay"), GameRun.Enter, "wait CreateView", "wait 10",
				"tap CreateView ClickCreateHandler", "wait MainUIView", "wait 10", "show", GameRun.CloseFirstPay, "wait 15", "tap MainUIView ClickDiamond",
				"wait RechargeFirstPayView", "wait 10", "show", "tap RechargeFirstPayView ClickGo", "wait RechargeShopView", "wait 10", "show", "tap MainUIView ClickCopy",
				"wait 90", "tap SelectBattleTypeView ClickFunction NormalCopymap", "wait 15", "tap SelectChapterView ClickChapterBtn m_T_ChapterBtn(Clone)", "wait 15",
				"tap ChapterInfoView ClickFight"), lose), GameRun.CloseFirstPay, "tap BattleResultView ClickBattleAgain"), lose)), "FirstRechargeProbility", "100");
			Assert.Contains("ui/recharge_shop/recharge_first_pay RechargeFirstPayView\n", o.Split("ui/mainui/main_ui_view MainUIView")[1]);
			Assert.Contains("ui/recharge_shop/recharge_first_pay RechargeFirstPayView\n", o.Split("ui/mainui/main_ui_view MainUIView")[2]);
			string[] lost = o.Replace("\r", "").Split("ui/battle/battle_result_view BattleResultView");
			Assert.Contains("ui/recharge_shop/recharge_first_pay RechargeFirstPayView\n", lost[1]);
			Assert.Contains("ui/recharge_shop/recharge_first_pay RechargeFirstPayView\n", lost[2]);
			Assert.Contains("rechargeLable: Top up any amount to claim these rewards.", o);
			Assert.Contains("count: 200", o);
			Assert.Contains("ui/recharge_shop/recharge_shop_view RechargeShopView", o);
			Assert.DoesNotContain("diamondLabel: 300", o);
		}

		// The kind of first recharge is the region's: config/global's FirstPaySum picks the faction kind, a continue-charge offer
		// of the stand-in's settings the other; each run sets its own. Both show the chosen faction's tiers, and paying leads to
		// the recharge shop, which grants nothing unpaid.
		[Fact]
		public void Each_kind_of_first_recharge_shows_the_chosen_faction_s_tiers_and_leads_to_the_recharge_shop()
		{
			foreach (string view in new[] { "RechargeFirstPayOtherView", "FirstRecahrgeMainView" })
			{
				GameRun.Reset();
				string[] lines = GameRun.Concat(GameRun.Create("firstpay2"), "tap MainUIView ClickFirstRecharge", "wait " + view, "wait 10", "show",
					"tap " + view + " ClickInfluenceBtn m_btnInfluence_1", "wait 5", "show", "tap " + view + " ClickPayBtn", "wait RechargeShopView", "wait 10", "show");
				string o = view == "RechargeFirstPayOtherView" ? GameRun.WithGlobal(() => GameRun.Play(lines), "FirstPaySum", "6|30|98")
					: PlayWith("settings.json", s => s.Replace("\"newCharacter\"", "\"continueCharge\": { \"name\": \"Hero Pack\", \"chargeValues\": [6, 30, 98], \"seconds\": 86400 },\n  \"newCharacter\""), lines);
				string shown = o.Substring(o.IndexOf(" " + view));
				// it opens with a faction chosen and its tiers shown
				Assert.Contains("m_lbPayCount: Top up 6", shown.Substring(0, shown.IndexOf(" " + view, 1)));
				Assert.Contains("m_lbPayCount: Top up 6\n  m_lbTitle: Rewards\n  nameLabel: Diamonds\n  count: 60", shown);
				Assert.Contains("m_lbPayCount: Top up 98", shown);
				Assert.Contains("nameLabel: Corvin", shown);
				Assert.Contains("m_lbComboSkill: Combo skill: Oath of Brothers", shown);
				Assert.Contains("ui/recharge_shop/recharge_shop_view RechargeShopView", GameRun.Last(o, "ui/mainui/main_ui_view"));
				Assert.Contains("diamondLabel: 100", GameRun.Last(o, "ui/mainui/main_ui_view"));
				Assert.DoesNotContain("Exception:", o);
			}
		}

		// Plays with a file beside the program changed for this run only.
		static string PlayWith(string file, Func<string, string> change, string[] lines)
		{
			return GameRun.WithFile(file, change, () => GameRun.Play(lines));
		}

		// The recharge tabs are switched on only when a top-up prompt sends the player back to the open shop:
		// the sixth potion over the daily limit brings that prompt. Paying goes to the SDK, which grants nothing.
		[Fact]
		public void Paying_in_the_recharge_shop_grants_no_diamonds_without_the_platform_s_payment()
		{
			GameRun.Reset();
			var lines = new List<string>(GameRun.Concat(GameRun.Create("payer"), "tap MainUIView ClickFirstRecharge", "wait RechargeFirstPayView",
				"tap RechargeFirstPayView ClickGo", "wait RechargeShopView", "tap MainUIView ClickTiLi", "wait BuyGameResTipsView"));
			for (int i = 0; i < 5; i++) lines.AddRange(new[] { "tap BuyGameResTipsView ClickBuy", "wait 15" });
			string o = GameRun.Play(GameRun.Concat(lines.ToArray(), "tap BuyGameResTipsView ClickBuy", "wait RechargeTipsView",
				"tap RechargeTipsView ClickConfirmBtn", "wait 10", "tap RechargeShopView ClickTabToggleHandler m_toggleList_0", "wait 10", "show",
				"tap RechargeShopView ClickBuyBtnHandler template(Clone)", "wait 60", "show"));
			Assert.Contains("goodName: Diamonds x60", o);
			Assert.DoesNotContain("error:", o);
			Assert.Contains("diamondLabel: 0", o.Substring(o.LastIndexOf("ui/mainui/main_ui_view")));
		}

		// The first day's award is claimed once (a second claim is refused); its half-price gold is bought for 50 diamonds, once.
		// The gift tab's VIP 0 gift costs 50 diamonds once; the VIP detail steps to the next level's gift and privileges.
		[Fact]
		public void The_recharge_shop_s_gift_is_bought_once_and_the_vip_detail_shows_each_level()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("vipper"), "tap MainUIView ClickRechargeShop", "wait RechargeShopView", "wait 10",
				"show", "tap RechargeShopView ClickTabToggleHandler m_toggleList_2", "wait 10", "show",
				"tap RechargeShopView ClickBuyBtnHandler template(Clone)", "wait BuyGoodChooseNumView", "tap BuyGoodChooseNumView ClickConfimHandler", "wait 30", "show",
				"tap RechargeShopView ClickPrivilege", "wait RechargeVipDetailView", "wait 10", "show", "tap RechargeVipDetailView ClickNextLevelHandler", "wait 10", "show"));
			Assert.Contains("goodName: Stamina Potion x1", o);
			Assert.Contains("goodName: Gold x1000", o);
			Assert.Contains("goldLabel: 2000", o);
			Assert.Contains("diamondLabel: 50", o);
			Assert.DoesNotContain("goodName: Gold x1000", o.Substring(o.LastIndexOf("ui/recharge_shop/recharge_shop_view")));
			Assert.Contains("content: One refresh of each shop a day.", o);
			Assert.Contains("title: VIP 1 Privileges", o);
		}

		// The first day's choose-one award (500 gold or 20 stamina, for the day's login) pays the one chosen; the shop refresh award is
		// refused until done, its Go leading to the shop, and then gives its 20 diamonds. The ranking lists the players by power, and
		// the half-price gold is bought once, the server's stock counting it. At the next login the player's own event lists its award.
		[Fact]
		public void The_seven_day_event_s_awards_are_claimed_when_done_its_ranking_shown_and_its_half_price_gold_bought_once()
		{
			GameRun.Reset();
			string[] buy = { "tap SevendaysAwardHalfSaleView ClickBuyBtn Server", "wait SelectView", "tap SelectView ClickConfirm", "wait 30" };
			string[] o = GameRun.PlayInTurn(GameRun.Concat(GameRun.Concat(GameRun.Concat(GameRun.Create("sevendays"), "tap MainUIView ClickUnit 1", "wait SevendaysAwardView",
				"wait 10", "show", "tap SevendaysAwardView ClickClose", "wait 10", "tap MainUIView Click7Day", "wait SevendaysAwardView", "wait 10",
				"show", "tap SevendaysAwardInfoView#2 ClickGetaward", "wait 20", "show", "tap SevendaysAwardInfoView#2 ClickGotoHandler Server", "wait ShopView", "wait 40",
				"tap ShopView ClickShopRefreshHandler", "wait 30", "tap ShopView CloseHandler", "wait 20", "show",
				"tap SevendaysAwardInfoView ClickGetaward", "wait GetSelectAwardView", "wait 5", "tap GetSelectAwardView ClickToggleHandler template(Clone)#2",
				"tap GetSelectAwardView ClickConfimHandler", "wait 30", "tap SevendaysAwardInfoView ClickGetaward", "wait 20", "show", "wait 10", "tap SevendaysAwardInfoView#2 ClickGetaward", "wait 20",
				"show", "tap SevendaysAwardView ClickTabToggleHandler m_tabListToggle_4", "wait 10", "show", "tap SevendaysAwardView ClickTabToggleHandler m_tabListToggle_3", "wait 10", "show"),
				buy), GameRun.Concat(GameRun.Concat(new[] { "show" }, buy), "show")));
			Assert.Contains("m_awardTitleLabel: Log in on the first day  (1/1)", o[0]);
			Assert.Contains("m_awardTitleLabel: Shop refreshes: 1  (0/1)\n  m_unfinishedLabel: Not done", o[0]);
			Assert.Contains("You have not met the condition yet.", o[0]);
			Assert.Contains("m_awardTitleLabel: Shop refreshes: 1  (1/1)", o[0]);
			Assert.Contains("You have already claimed this reward.", o[0]);
			string claimed = o[0].Substring(o[0].IndexOf("labelTitle: Seven-Day Ranking"));
			Assert.Contains("tiLiLabel: 120/100\n  goldLabel: 1000\n  diamondLabel: 120", claimed.Substring(claimed.IndexOf("ui/mainui/main_ui_view")));
			Assert.Contains("m_lbLevel: Power: 5750", o[0]);
			Assert.Contains("rankTimer: 23h", o[0]);
			Assert.Contains("m_nowPriceLabel: 50", o[0]);
			Assert.Contains("m_originalPriceLabel: 100", o[0]);
			Assert.Contains("m_tipsLabel: Left on the server: 100", o[0]);
			Assert.Contains("m_tipsLabel: Left on the server: 99", o[0]);
			string end = o[0].Substring(o[0].LastIndexOf("ui/mainui/main_ui_view"));
			Assert.Contains("goldLabel: 6000", end);
			Assert.Contains("diamondLabel: 70", end);
			Assert.Contains("Bought", end);
			Assert.DoesNotContain("diamondLabel: 20", end);
			// the player's own seven days, open from the first login (its window counts from the account's creation)
			string own = o[0].Substring(o[0].IndexOf("ui/sevendays_award/"));
			own = own.Substring(0, own.IndexOf("ui/mainui/main_ui_view"));
			Assert.Contains("UILabel: Growth Goals", own);
			Assert.Contains("m_awardTitleLabel: Log in on the first day  (1/1)\n  m_getawardLabel: Claim\n  count: 300", own);
			Assert.DoesNotContain("Exception:", o[0]);
		}

		// The main screen's quest strip shows the main quest and its Go opens the task view. The open task view lists its quests once
		// one of them changes: refreshing the shop completes the main and the daily quest, and a purchase there the achievement; each
		// complete one shows Collect, and Done once handed in. The daily one brings 25 points, which open the first score chest; the
		// second (50) stays a preview.
		[Fact]
		public void Quests_finished_in_the_shop_are_handed_in_and_the_daily_points_open_a_score_chest()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Create("quester"), "show", "tap TaskShortCutSubView ClickShortCut", "wait TaskView", "wait 10", "show",
				"tap TaskView CloseHandler", "wait 20", "tap MainUIView ClickDailyTask", "wait TaskView", "tap MainUIView ClickGeneralShop",
				"wait ShopView", "wait 20", "tap ShopView ClickShopRefreshHandler", "wait 30", "tap ShopView ClickShopBuyGoodsHandler goodTemplate(Clone)", "wait 10",
				"tap BuyGoodChooseNumView ClickConfimHandler", "wait 30", "show", "tap TaskView ClickTaskHandler 1001", "wait 30", "tap TaskView ClickTaskHandler 2001", "wait 30",
				"tap TaskView ClickToggleHandler toggleList_2", "wait 10", "tap TaskView ClickTaskHandler 5001", "wait 30", "show",
				"tap TaskView ClickBox listBoxes_0", "wait 30", "tap TaskView ClickBox listBoxes_1", "wait 30", "show",
				"tap TaskView ClickTaskHandler 610100010", "wait 15", "show"));
			// the strip shows the newest main quest first: the tutorial's (config/task 610100010), open to every new player
			Assert.Contains("lbTypeAndProgress: Main Quest\n  lbDesc: Win a campaign stage", o);
			Assert.Contains("ui/task/task_view TaskView", o.Substring(o.IndexOf("lbTypeAndProgress: Main Quest")));
			Assert.Contains("describe: Refresh the general shop\n", o);
			Assert.Contains("describe: Refresh the general shop today", o);
			Assert.Contains("describe: Make 1 purchase(s) in the General Shop\n  awardLanguage: Reward\n  UILabel: Collect", o);
			Assert.Contains("describe: Make 1 purchase(s) in the General Shop\n  awardLanguage: Reward\n  tipsLabel: Done", o);
			Assert.Contains("labelMyScore: Today's points: 25", o);
			string end = o.Substring(o.LastIndexOf("ui/mainui/main_ui_view"));
			Assert.Contains("goldLabel: 1900\n  diamondLabel: 100", end);
			Assert.DoesNotContain("describe: Refresh the general shop\n", end);
			Assert.Contains("lbTypeAndProgress: Main Quest\n  lbDesc: Win a campaign stage", end);
			Assert.Contains("ui/map/chapter_chest_preview_view", end);
			// the unfinished main quest's Go opens the campaign that its target names
			string go = GameRun.Last(o, "ui/mainui/main_ui_view");
			Assert.Contains("ui/map/select_chapter_view", go);
			Assert.DoesNotContain("This feature is not open yet.", go);
		}

		static readonly string[] OpenActivities = { "tap MainUIView ClickActivity", "wait 20", "tap MainUIView ClickActivity", "wait ActivityView", "wait 10" };

		// The double exp week shows its days, and its button opens the player's next campaign stage (a new player's, 1-1, the
		// first of its chapter, open).
		[Fact]
		public void The_double_exp_week_shows_its_days_and_its_button_leads_to_the_campaign()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("doubler"), OpenActivities), "tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#2 22",
				"wait 10", "show", "tap ActivityChallangeView ClickConfim", "wait ChapterInfoView", "wait 10", "show"));
			Assert.Contains("m_labelTitle: Double Exp Week", o);
			Assert.Contains("m_labelContent: Fight on from your next campaign stage.", o);
			Assert.Contains("m_lbMapIdx: 1-1\n  m_lbMapName: Old Bridge", GameRun.Last(o, "ui/map/chapter_info_view ChapterInfoView"));
			Assert.DoesNotContain("Exception:", o);
		}

		// The eat event's meals are the stand-in's settings' windows, set around now (on the clock the client reads from the
		// server: UTC and the zone's whole hours) for this run: with none open the start is refused, and the view writes the
		// refused run's first window, 00:00-00:05, with its leading zeros; inside one, the round of taps gives its 50 stamina,
		// once. Now can't be between 00:00 and 00:10 (that window) nor a window end before the round does near midnight: then
		// the test waits for 00:10.
		[Fact]
		public void The_eat_event_gives_a_meal_s_stamina_inside_its_window_once_and_refuses_outside()
		{
			int zone = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;
			DateTime now = DateTime.UtcNow.AddHours(zone);
			if (now.TimeOfDay < TimeSpan.FromMinutes(10) || now.TimeOfDay > new TimeSpan(23, 57, 0))
			{
				System.Threading.Thread.Sleep(now.Date.AddDays(now.Hour == 0 ? 0 : 1).AddMinutes(10) - now);
				now = DateTime.UtcNow.AddHours(zone);
			}
			Func<DateTime, int> hhmm = t => t.Hour * 100 + t.Minute;
			int begin = Math.Max(10, hhmm(now.AddMinutes(-5))), end = now.Date == now.AddMinutes(15).Date ? hhmm(now.AddMinutes(15)) : 2359;
			// another window, and two with none open now
			string other = now.Hour < 12 ? "[2200, 2300]" : "[1000, 1100]", closed = now.Hour < 12 ? "[1300, 1400], [2200, 2300]" : "[1000, 1100], [1130, 1145]";
			string[] lines = GameRun.Concat(GameRun.Concat(GameRun.Create("eater"), OpenActivities), "tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#21 23",
				"wait 10", "tap ActivityEatView ClickStart", "wait 130", "tap ActivityEatView ClickPush", "tap ActivityEatView ClickPush", "wait 400", "show",
				"tap ActivityEatView ClickStart", "wait 10", "show");
			string shipped = "\"mealTimes\": [[1200, 1400], [1800, 2000], [2100, 2300]]";
			GameRun.Reset();
			string refused = PlayWith("settings.json", s => s.Replace(shipped, "\"mealTimes\": [[0, 5], " + closed + "]"), lines);
			Assert.Contains("m_labelTime: 00:00-00:05", refused);
			Assert.Contains("No meal is being served now. Come back at meal time.", refused);
			Assert.Contains("tiLiLabel: 100/100", GameRun.Last(refused, "ui/mainui/main_ui_view"));
			GameRun.Reset();
			string o = PlayWith("settings.json", s => s.Replace(shipped, "\"mealTimes\": [[" + begin + ", " + end + "], " + other + "]"), lines);
			Assert.Contains("tiLiLabel: 150/100", GameRun.Last(o, "ui/mainui/main_ui_view"));
			Assert.Contains("You have already eaten this meal.", o);
			Assert.DoesNotContain("Exception:", refused + o);
		}

		// The spending gift counts the diamonds spent anywhere: a stamina potion quick-bought for 20 opens its first tier, whose
		// 3000 gold is claimed.
		[Fact]
		public void The_spending_gift_counts_the_diamonds_spent_and_gives_a_reached_tier()
		{
			GameRun.Reset();
			string o = GameRun.Play(GameRun.Concat(GameRun.Concat(GameRun.Create("spender"), "tap MainUIView ClickTiLi", "wait BuyGameResTipsView", "wait 10",
				"tap BuyGameResTipsView ClickBuy", "wait GetAwardView", "wait 10"), GameRun.Concat(OpenActivities, "tap ActivityView ClickTabToggleHandler m_toggleTemplate(Clone)#22 24",
				"wait 10", "show", "tap ActivityConsumeGiftTemplate ClickButton", "wait 30", "show")));
			Assert.Contains("m_labelValue: 20\n  count: 3000\n  GetRewardLabel: Claim", o);
			Assert.Contains("m_labelConsume: Diamonds spent: 20", o);
			string after = GameRun.Last(o, "ui/mainui/main_ui_view");
			Assert.Contains("goldLabel: 4000\n  diamondLabel: 80", after);
			Assert.Contains("m_labelValue: 20\n  count: 3000\n  AlreadyGotLabel: Claimed", after);
			Assert.DoesNotContain("Exception:", o);
		}
	}
}
