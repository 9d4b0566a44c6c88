// Activity part of the stand-in server: the activity center's list, running a week from the server's opening, and the
// claims of its tiers (each tier once, kept in the player's state): the first top-up reward and the discount offer (both
// need a payment, which never comes here), the top-up milestones (likewise) and the share-for-stamina reward (the platform
// confirms the share); the login days' rewards, the arena week's notice (its button opens the arena), and the exchange of bag
// items for gold, the sale of packs for diamonds and the choice of one of a pack's goods for diamonds, each a limited number
// of times; a trade from a stock that the whole server shares; the arena bonus's ranks and rewards; the growth fund, bought
// once for config/global's rebateDiamonds (CLIENT2LOBBY_BuyRebate_Req), whose tiers are claimed at the levels they name; the
// VIP levels' daily gifts; the sign-in celebration, whose tiers count the month's daily sign-ins; the gift code, once; the
// monthly cards, unbought; the wheel's spins for diamonds, and its ranking by spins; the password, once; recommending
// friends (a recommended player names who recommended them, for a gift, once); the double exp week, whose button leads to the
// player's next campaign stage; the eat event, whose meal windows (the settings' mealTimes) each give stamina once a day,
// claimed inside the window; the spending gift, whose tiers count the diamonds the player has spent (PlayerState's coins count them).
// Also the other two kinds of first recharge: the faction chosen before a first top-up (config/global FirstPaySum's kind)
// and the continue-charge offer of the settings (continueCharge), whose faction is chosen likewise.
using System;
using System.Collections.Generic;
using GameBase.Protocol;
using RechargeShop.Model;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		private const uint ACT_PAY = 1, ACT_FIRST_PAY = 7, ACT_SHARE = 4, ACT_STRONG = 30, ACT_SIGN = 2, ACT_ARENA_WEEK = 6, ACT_EXCHANGE = 12, ACT_SALE = 10, ACT_SALE_CHOOSE = 11, ACT_SINGLE_EXCHANGE = 21, ACT_ARENA_BONUS = 23, ACT_FUND = 9, ACT_VIP_DAILY = 24, ACT_TARGET_TIMES = 27, ACT_GIFT_CODE = 5, ACT_MONTH_CARD = 15, ACT_WHEEL = 28, ACT_WHEEL_RANK = 29, WHEEL = 17, ACT_PASSWORD = 16, ACT_RECOMMEND = 13, ACT_RECOMMEND_GIFT = 14, RECOMMEND_GIFT = 21, ACT_DOUBLE = 22, ACT_EAT = 3, ACT_CONSUME = 18;
		// The exchange's trade: an Exp Potion (config/item) for 2000 gold, twice.
		private const uint EXP_POTION = 121000010, TRADES = 2;
		// The shared trade's stock, and how much of it the server's players have taken.
		private const uint STOCK = 100;
		private static uint _stockTaken;
		// The code that the gift code activity takes.
		private const string GIFT_CODE = "WELCOME";
		// The password activity's word.
		private const string PASSWORD = "SESAME";

		private void ActivityJobs()
		{
			On<CLIENT2LOBBY_GetActivityData_Req>(PacketDef.CLIENT2LOBBY_GETACTIVITYDATA_REQ, (conn, req) => ActivityList(conn));
			On<CLIENT2LOBBY_GetActivityReward_Req>(PacketDef.CLIENT2LOBBY_GETACTIVITYREWARD_REQ, ActivityReward);
			On<CLIENT2LOBBY_BuyRebate_Req>(PacketDef.CLIENT2LOBBY_BUYREBATE_REQ, BuyFund);
			// the wheel's ranking: the server's players by their spins, most first
			On<CLIENT2LOBBY_GetTurnTableRank_Req>(PacketDef.CLIENT2LOBBY_GETTURNTABLERANK_REQ, (conn, req) =>
			{
				LOBBY2CLIENT_GetTurnTableRank_Ret ret = new LOBBY2CLIENT_GetTurnTableRank_Ret();
				ret.actid = req.actid;
				List<PlayerState> all = AllPlayers().FindAll(p => Spins(p) > 0);
				all.Sort((a, b) => Spins(b).CompareTo(Spins(a)));
				foreach (PlayerState p in all.GetRange(0, Math.Min(10, all.Count)))
					ret.data.Add(new PlayerTurntableData { server_id = 1, server_name = "S1", charid = p.charId, photo = p.photo, name = p.name, turnnum = (uint)Spins(p) });
				Send(conn, PacketDef.LOBBY2CLIENT_GETTURNTABLERANK_RET, ret);
			});
			// a daily sign-in counts for the celebration
			After(PacketDef.CLIENT2LOBBY_SIGNIN_REQ, conn =>
			{
				if (conn.player == null || !conn.player.HasCharacter)
					return;
				LOBBY2CLIENT_UpdateActivityData_Ntf ntf = new LOBBY2CLIENT_UpdateActivityData_Ntf();
				ntf.acts.Add(Activities(conn.player).Find(a => a.actype == ACT_TARGET_TIMES));
				Send(conn, PacketDef.LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF, ntf);
			});
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, ContinueChargeLogin);
			// the login's day and the list that comes unasked with it are sent by Auth and CreateChar, before their replies
			On<CLIENT2LOBBYFirstChargeChooseReq>(PacketDef.CLIENT2LOBBY_FIRSTCHARGECHOOSE_REQ, (conn, req) =>
			{
				// Factions 1 to 4, the rows of config/firstrecharge; the shop opens for the top-up.
				LOBBY2CLIENT_FirstChargeChoose_Ret ret = new LOBBY2CLIENT_FirstChargeChoose_Ret();
				ret.choose = req.choose;
				if (FirstRechargeData.GetFirstRechargeByInfluence(req.choose) == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				Send(conn, PacketDef.LOBBY2CLIENT_FIRSTCHARGECHOOSE_RET, ret);
			});
			On<CLIENT2LOBBYContinueChargeChooseReq>(PacketDef.CLIENT2LOBBY_CONTINUE_CHARGE_CHOOSE_REQ, (conn, req) =>
			{
				// Factions 0 to 3 of a running offer.
				LOBBY2CLIENTContinueChargeChooseRet ret = new LOBBY2CLIENTContinueChargeChooseRet();
				ret.choose = req.choose;
				if (ContinueChargeLeft() == 0 || FirstRechargeData.GetFirstRechargeByInfluence(req.choose + 1) == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				Send(conn, PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_CHOOSE_RET, ret);
			});
		}

		private ContinueCharge _continueCharge;

		// The activity center's list, for a character.
		private void ActivityList(Connection conn)
		{
			if (conn.player == null || !conn.player.HasCharacter)
				return;
			LOBBY2CLIENT_GetActivityData_Ret ret = new LOBBY2CLIENT_GetActivityData_Ret();
			ret.acts.AddRange(Activities(conn.player));
			Send(conn, PacketDef.LOBBY2CLIENT_GETACTIVITYDATA_RET, ret);
		}

		// The days (yyyyMMdd) the character has logged in on, which the login days' rewards count.
		private static void LoginDay(Connection conn)
		{
			PlayerState p = conn.player;
			if (p == null || !p.HasCharacter || p.loginDays.Contains(Today()))
				return;
			p.loginDays.Add(Today());
			p.Save();
		}

		// The seconds left of the continue-charge offer, which runs from the server's opening (0: none, or over).
		private uint ContinueChargeLeft()
		{
			uint gone = Now() - _openTime;
			return _continueCharge == null || gone >= _continueCharge.seconds ? 0 : _continueCharge.seconds - gone;
		}

		// The offer, after the login data: its tiers, and each faction's combo skill and rewards per tier from config/firstrecharge.
		private void ContinueChargeLogin(Connection conn)
		{
			if (ContinueChargeLeft() == 0)
				return;
			ClientContinueCharge conf = new ClientContinueCharge();
			conf.index = 1;
			conf.cd = _continueCharge.seconds;
			conf.name = _continueCharge.name;
			conf.chargeType = 1;
			conf.chargeValue.AddRange(_continueCharge.chargeValues);
			List<SourceList>[] prizes = { conf.chargePrize, conf.chargePrize2, conf.chargePrize3, conf.chargePrize4 };
			for (uint faction = 1; faction <= prizes.Length; faction++)
			{
				FirstRechargeData data = FirstRechargeData.GetFirstRechargeByInfluence(faction);
				conf.skillIndex.Add(data.comboskill);
				for (uint tier = 1; tier <= conf.chargeValue.Count; tier++)
				{
					SourceList list = new SourceList();
					foreach (GameResData res in data.GetRewardsByPayCount(tier))
						list.source.Add(Source(res));
					prizes[faction - 1].Add(list);
				}
			}
			LOBBY2CLIENTContinueChargeNtf ntf = new LOBBY2CLIENTContinueChargeNtf();
			ntf.conf.Add(conf);
			ntf.startTime = _openTime;
			ntf.endTime = _openTime + _continueCharge.seconds;
			ntf.index = 1;
			ntf.getTime = ContinueChargeLeft();
			Send(conn, PacketDef.LOBBY2CLIENT_CONTINUE_CHARGE_NTF, ntf);
		}

		private static SourceList Sources(params ClientSource[] sources)
		{
			SourceList list = new SourceList();
			list.source.AddRange(sources);
			return list;
		}

		private static LString Words(string text)
		{
			LString s = new LString();
			s.str = text;
			return s;
		}

		// The player's activities, with the tiers taken marked in rewardGot.
		private List<ClientActivity> Activities(PlayerState p)
		{
			List<ClientActivity> acts = new List<ClientActivity>();
			ClientActivity first = Activity(1, ACT_FIRST_PAY, "First Recharge", "firstpay");
			first.values.Add(1);
			first.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 200), Source(1, (uint)CoinType.CoinType_Copper, 10000)));
			acts.Add(first);
			ClientActivity share = Activity(2, ACT_SHARE, "Share for Stamina", "share");
			share.values.Add(1);
			share.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_TiLi, 20)));
			share.childDesc_l.Add(Words("Share the game with your friends."));
			share.shareValues.Add(1);
			share.shareTex.Add("Come and play with me!");
			acts.Add(share);
			// Top-up milestones: the diamonds topped up (value) against each tier's.
			ClientActivity pay = Activity(4, ACT_PAY, "Top-up Rewards", "pay");
			pay.values.Add(60);
			pay.values.Add(300);
			pay.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 5000)));
			pay.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 20000), Source(2, POTION_ITEM, 5)));
			acts.Add(pay);
			// The discount offer: its price (values), the price before (getTimes), paid or not (everyDoneValues).
			ClientActivity strong = Activity(3, ACT_STRONG, "Power Pack", "strong");
			strong.values.Add(30);
			strong.getTimes.Add(60);
			strong.everyDoneValues.Add(0);
			strong.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 300), Source(2, POTION_ITEM, 2)));
			strong.childDesc_l.Add(Words("Top up {0} for this pack."));
			acts.Add(strong);
			// Login days: the days logged in (value) against each tier's.
			ClientActivity sign = Activity(5, ACT_SIGN, "Login Rewards", "sign");
			sign.value = p == null ? 0 : (uint)p.loginDays.Count;
			sign.values.AddRange(new uint[] { 1, 2, 3 });
			sign.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 2000)));
			sign.rewards.Add(Sources(Source(2, POTION_ITEM, 1)));
			sign.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 50)));
			acts.Add(sign);
			// The arena week: its description names the function its button opens ("function;value#text", '@' a new line).
			ClientActivity arena = Activity(6, ACT_ARENA_WEEK, "Arena Week", "challange");
			arena.desc_l = Words((uint)Zenlavio.Game.FunctionType.Arena + ";0#Fight in the arena this week.@Each win brings double honour.");
			acts.Add(arena);
			// The exchange: what a trade costs (rewards), what it gives (values2) and how many trades there are (getTimes).
			ClientActivity trade = Activity(7, ACT_EXCHANGE, "Exchange", "exchange");
			trade.values.Add(0);
			trade.rewards.Add(Sources(Source(2, EXP_POTION, 1)));
			trade.values2.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 2000)));
			trade.getTimes.Add(TRADES);
			acts.Add(trade);
			// The sale: each pack's price in diamonds (values), its goods, name and how many can be bought (getTimes).
			ClientActivity sale = Activity(8, ACT_SALE, "Weekend Sale", "sale");
			sale.values.Add(40);
			sale.rewards.Add(Sources(Source(2, POTION_ITEM, 3), Source(1, (uint)CoinType.CoinType_Copper, 5000)));
			sale.childDesc_l.Add(Words("Traveller's Pack"));
			sale.getTimes.Add(1);
			acts.Add(sale);
			// Choose a pack: one of its goods (the request's valueStr, from 1) for its price in diamonds.
			ClientActivity choose = Activity(9, ACT_SALE_CHOOSE, "Pick a Gift", "sale_choose");
			choose.values.Add(30);
			choose.rewards.Add(Sources(Source(2, POTION_ITEM, 2), Source(1, (uint)CoinType.CoinType_Copper, 3000), Source(2, EXP_POTION, 2)));
			choose.childDesc_l.Add(Words("Adventurer's Choice"));
			choose.getTimes.Add(1);
			acts.Add(choose);
			// The shared trade: its cost (rewards), what it gives (values2), the server's stock and the player's one trade.
			ClientActivity single = Activity(10, ACT_SINGLE_EXCHANGE, "Rare Trade", "single_exchange");
			single.values.Add(0);
			single.getTimes.Add(1);
			single.rewards.Add(Sources(Source(2, EXP_POTION, 2)));
			single.values2.Add(Sources(Source(2, POTION_ITEM, 1), Source(1, (uint)CoinType.CoinType_Copper, 1000)));
			single.childDesc_l.Add(Words("Two Exp Potions buy a Stamina Potion and gold while the stock lasts."));
			ClientItemLimit stock = new ClientItemLimit();
			stock.limit = STOCK;
			lock (_activityLock)
				stock.got = _stockTaken;
			single.globalItemLimit.Add(stock);
			ClientItemLimit mine = new ClientItemLimit();
			mine.limit = 1;
			mine.got = p == null ? 0 : (uint)p.activityTaken.FindAll(t => t == single.id + ":0").Count;
			single.playerItemLimit.Add(mine);
			acts.Add(single);
			// The arena bonus: the ranks (values) that share its rewards at the week's end; nothing is claimed here.
			ClientActivity bonus = Activity(11, ACT_ARENA_BONUS, "Arena Bonus", "arena");
			bonus.childDesc_l.Add(Words("The arena's ranks {0} at the week's end share these rewards."));
			bonus.values.AddRange(new uint[] { 1, 2, 3 });
			bonus.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 300)));
			bonus.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 200)));
			bonus.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 100)));
			acts.Add(bonus);
			// The growth fund: bought (value 1) or not, and the levels (values) at which its diamonds are claimed.
			ClientActivity fund = Activity(12, ACT_FUND, "Growth Fund", "fund");
			fund.value = p != null && p.activityTaken.Contains(fund.id + ":fund") ? 1u : 0u;
			fund.values.AddRange(new uint[] { 1, 10, 20 });
			fund.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 100)));
			fund.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 200)));
			fund.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 300)));
			acts.Add(fund);
			// The VIP daily gifts: each VIP level's (values) gift, once a day from that level on.
			ClientActivity vip = Activity(13, ACT_VIP_DAILY, "VIP Daily Gifts", "vip_daily");
			vip.value = p == null ? 0 : p.vipLevel;
			vip.values.AddRange(new uint[] { 0, 1, 2 });
			vip.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 500)));
			vip.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 1000), Source(2, POTION_ITEM, 1)));
			vip.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 2000), Source(2, POTION_ITEM, 2)));
			for (uint level = 0; level < 3; level++)
				vip.childDesc_l.Add(Words("VIP " + level));
			acts.Add(vip);
			// The celebration: the month's daily sign-ins (everyDoneValues) against each tier's count (everyValues).
			ClientActivity feast = Activity(14, ACT_TARGET_TIMES, "Sign-in Celebration", "target_times");
			uint signs = p != null && p.signDate.StartsWith(Today().Substring(0, 6)) ? (uint)p.signDays.Count : 0;
			foreach (uint times in new uint[] { 1, 7 })
			{
				feast.values.Add(times);
				feast.everyValues.Add(times);
				feast.everyDoneValues.Add(Math.Min(signs, times));
				feast.childDesc_l.Add(Words("Sign in {0} times this month"));
			}
			feast.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 20)));
			feast.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 100)));
			acts.Add(feast);
			// The gift code: its gift for the code typed (the request's valueStr).
			ClientActivity code = Activity(15, ACT_GIFT_CODE, "Gift Code", "gift");
			code.values.Add(0);
			code.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 30)));
			acts.Add(code);
			// The monthly cards (config/global CardList): no card bought (a card is bought by a payment, which never comes here).
			acts.Add(Activity(16, ACT_MONTH_CARD, "Monthly Card", "card"));
			// The wheel: the diamonds a spin costs (values2), its prize slots (rewards), the spins each button makes (values) and
			// the player's spins in all (value).
			ClientActivity wheel = Activity(WHEEL, ACT_WHEEL, "Lucky Wheel", "turn_table");
			wheel.values.AddRange(new uint[] { 1, 10, 100 });
			wheel.values2.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 10)));
			wheel.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 1000), Source(1, (uint)CoinType.CoinType_Copper, 2000),
				Source(1, (uint)CoinType.CoinType_Copper, 5000), Source(2, POTION_ITEM, 1), Source(2, EXP_POTION, 1),
				Source(1, (uint)CoinType.CoinType_TiLi, 20), Source(2, POTION_ITEM, 2), Source(2, EXP_POTION, 2)));
			wheel.value = p == null ? 0 : (uint)Spins(p);
			acts.Add(wheel);
			// The wheel's ranking: the last rank (values) of each reward, for the most spins at the week's end; nothing is claimed here.
			ClientActivity wheelRank = Activity(18, ACT_WHEEL_RANK, "Wheel Ranking", "turn_table_rank");
			wheelRank.values.AddRange(new uint[] { 1, 3 });
			wheelRank.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 500)));
			wheelRank.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 200), Source(2, POTION_ITEM, 2)));
			acts.Add(wheelRank);
			// The password: its gift for the word typed (the request's valueStr), once; open now (value: the time it opens).
			ClientActivity password = Activity(19, ACT_PASSWORD, "Password", "password");
			password.values.Add(0);
			password.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 3000)));
			acts.Add(password);
			// Recommending friends: the players who named this one as who recommended them (value) against each tier's count.
			ClientActivity recommend = Activity(20, ACT_RECOMMEND, "Recommend a Friend", "recommand");
			recommend.value = p == null ? 0 : (uint)AllPlayers().FindAll(o => o.activityTaken.Contains(RECOMMEND_GIFT + ":by:" + p.charId)).Count;
			recommend.values.AddRange(new uint[] { 1, 3 });
			for (int i = 0; i < 2; i++)
				recommend.childDesc_l.Add(Words("Recommend {0} friends"));
			recommend.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 50)));
			recommend.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Diamonds, 150)));
			acts.Add(recommend);
			// The recommended player's gift, once, for the name of another player (the request's valueStr); no tab of its own.
			ClientActivity recommendGift = Activity(RECOMMEND_GIFT, ACT_RECOMMEND_GIFT, "Recommended", "recommand");
			recommendGift.values.Add(0);
			recommendGift.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 5000), Source(2, POTION_ITEM, 1)));
			acts.Add(recommendGift);
			// Double exp: it has an end (activetime), and its button opens the player's next campaign stage.
			ClientActivity twice = Activity(22, ACT_DOUBLE, "Double Exp Week", "double");
			twice.activetime = twice.endTime - twice.beginTime;
			twice.desc_l = Words((uint)Zenlavio.Game.FunctionType.NormalCopymap + ";" + NextStage(p) + "#Fight on from your next campaign stage.");
			acts.Add(twice);
			// The eat event: the meal windows (todayTimes) and each one's stamina, once a day; its view needs two windows.
			if (_mealTimes.Count >= 2)
			{
				ClientActivity eat = Activity(23, ACT_EAT, "Feast Time", "eat");
				eat.desc_l = Words("Come at meal times and eat your fill: each meal gives 50 stamina.");
				foreach (uint[] meal in _mealTimes)
				{
					eat.todayTimes.Add(new TodayTime { beginTime = meal[0], endTime = meal[1] });
					eat.values.Add(0);
					eat.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_TiLi, 50)));
				}
				acts.Add(eat);
			}
			// The spending gift: the diamonds spent (value) against each tier's.
			ClientActivity consume = Activity(24, ACT_CONSUME, "Spending Gift", "consume");
			consume.value = p == null ? 0 : p.diamondsSpent;
			consume.values.AddRange(new uint[] { 20, 200 });
			consume.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 3000)));
			consume.rewards.Add(Sources(Source(1, (uint)CoinType.CoinType_Copper, 20000), Source(2, POTION_ITEM, 2)));
			acts.Add(consume);
			// rewardGot: a tier taken, or the trades or packs bought; the first pay's only once taken (the client reads an empty list as not taken).
			foreach (ClientActivity a in acts)
				for (int i = 0; i < a.values.Count; i++)
				{
					uint got = p == null ? 0u : (uint)p.activityTaken.FindAll(t => t == Taken(a, i)).Count;
					if (got > 0 || a.actype != ACT_FIRST_PAY)
						a.rewardGot.Add(got);
				}
			return acts;
		}

		private ClientActivity Activity(uint id, uint type, string name, string icon)
		{
			ClientActivity a = new ClientActivity();
			a.id = id;
			a.actype = type;
			a.showBeginTime = a.beginTime = _openTime;
			a.showEndTime = a.endTime = _openTime + 7 * 86400;
			a.playerLev = 1;
			a.name = a.desc = name;
			a.name_l = Words(name);
			a.desc_l = a.name_l;
			a.icon = icon;
			return a;
		}

		// A tier (the share reward names its value, the others their index) once its condition is met.
		private void ActivityReward(Connection conn, CLIENT2LOBBY_GetActivityReward_Req req)
		{
			PlayerState p = conn.player;
			ClientActivity act = p == null ? null : Activities(p).Find(a => a.id == req.id);
			// the eat event's claim names the taps made (value): the meal is the window open now
			int i = act == null ? -1 : act.actype == ACT_SHARE ? act.values.IndexOf(req.value) : act.actype == ACT_EAT ? MealNow() : (int)req.value;
			// the exchange's trades and the sale's packs are bought, a number of times each
			bool bought = act != null && (act.actype == ACT_EXCHANGE || act.actype == ACT_SALE || act.actype == ACT_SALE_CHOOSE || act.actype == ACT_SINGLE_EXCHANGE);
			// the goods chosen of a pack (valueStr, from 1); 0 none
			int chosen = 0;
			if (bought && act.actype == ACT_SALE_CHOOSE && i >= 0 && i < act.rewards.Count && int.TryParse(req.valueStr, out chosen) && chosen > act.rewards[i].source.Count)
				chosen = 0;
			LOBBY2CLIENT_GetActivityReward_Ret ret = new LOBBY2CLIENT_GetActivityReward_Ret();
			PlayerState recommender = null;
			if (act != null && act.actype == ACT_WHEEL)
			{
				Spin(conn, act, i);
				return;
			}
			if (act != null && act.actype == ACT_EAT && i < 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_ACTIVITY_NOT_INTIME;
			else if (act == null || i < 0 || i >= act.values.Count || act.actype == ACT_SALE_CHOOSE && chosen < 1)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if ((act.actype == ACT_GIFT_CODE || act.actype == ACT_PASSWORD)
				&& !string.Equals((req.valueStr ?? "").Trim(), act.actype == ACT_GIFT_CODE ? GIFT_CODE : PASSWORD, StringComparison.OrdinalIgnoreCase))
				ret.ret = (uint)emLobby2ClientErr.L2C_ACTIVITY_CODE_NOT_EXIST;
			else if (i < act.rewardGot.Count && act.rewardGot[i] >= (bought ? act.getTimes[i] : 1))
				ret.ret = (uint)emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if (act.actype == ACT_FUND ? act.value == 0 || p.level < act.values[i]
				: act.actype == ACT_TARGET_TIMES ? act.everyDoneValues[i] < act.everyValues[i]
				: act.actype == ACT_STRONG ? act.everyDoneValues[i] == 0 : !bought && act.actype != ACT_SHARE && act.value < act.values[i])
				ret.ret = (uint)emLobby2ClientErr.L2C_QUEST_NOT_FINISH;
			else if (act.actype == ACT_RECOMMEND_GIFT && (recommender = AllPlayers().Find(o => o.charId != p.charId && o.HasCharacter && o.name == (req.valueStr ?? "").Trim())) == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_ACTIVITY_CODE_NOT_EXIST;
			else if (act.actype == ACT_SINGLE_EXCHANGE && act.globalItemLimit[0].got >= act.globalItemLimit[0].limit)
				ret.ret = (uint)emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if ((act.actype == ACT_EXCHANGE || act.actype == ACT_SINGLE_EXCHANGE) && !Pay(conn, act.rewards[i].source))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else if ((act.actype == ACT_SALE || act.actype == ACT_SALE_CHOOSE) && !Pay(conn, new List<ClientSource> { Source(1, (uint)CoinType.CoinType_Diamonds, act.values[i]) }))
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				p.activityTaken.Add(Taken(act, i));
				if (recommender != null)
					p.activityTaken.Add(RECOMMEND_GIFT + ":by:" + recommender.charId);
				if (act.actype == ACT_SINGLE_EXCHANGE)
					lock (_activityLock)
						_stockTaken++;
				if (act.actype == ACT_SALE_CHOOSE)
					ret.sources.Add(act.rewards[i].source[chosen - 1]);
				else
					ret.sources.AddRange((act.actype == ACT_EXCHANGE || act.actype == ACT_SINGLE_EXCHANGE ? act.values2[i] : act.rewards[i]).source);
				Credit(conn, ret.sources);
				LOBBY2CLIENT_UpdateActivityData_Ntf ntf = new LOBBY2CLIENT_UpdateActivityData_Ntf();
				ntf.acts.AddRange(Activities(p).FindAll(a => a.id == req.id || a.actype == ACT_CONSUME));
				Send(conn, PacketDef.LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF, ntf);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETACTIVITYREWARD_RET, ret);
		}

		private static readonly object _activityLock = new object();
		private static readonly Random _wheelRandom = new Random();

		// The player's spins of the wheel, all days.
		private static int Spins(PlayerState p)
		{
			return p.activityTaken.FindAll(t => t.StartsWith(WHEEL + ":spin")).Count;
		}

		// A wheel's spins (the button's values): each costs the diamonds of values2 and lands on one of the prize slots, which
		// are credited and sent with today's and all the player's spins.
		private void Spin(Connection conn, ClientActivity wheel, int button)
		{
			PlayerState p = conn.player;
			LOBBY2CLIENT_GetActivityReward_Ret ret = new LOBBY2CLIENT_GetActivityReward_Ret();
			if (button < 0 || button >= wheel.values.Count)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (!Pay(conn, new List<ClientSource> { Source(1, wheel.values2[0].source[0].sourceId, wheel.values2[0].source[0].sourceNum * wheel.values[button]) }))
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				LOBBY2CLIENT_TurnTableResult_Ntf ntf = new LOBBY2CLIENT_TurnTableResult_Ntf();
				ntf.act_id = wheel.id;
				ntf.turn_num = wheel.values[button];
				List<ClientSource> slots = wheel.rewards[0].source;
				for (uint n = 0; n < wheel.values[button]; n++)
				{
					ClientSource won;
					lock (_wheelRandom)
						won = slots[_wheelRandom.Next(slots.Count)];
					ntf.sources.Add(Source(won.sourceType, won.sourceId, won.sourceNum));
					p.activityTaken.Add(wheel.id + ":spin:" + Today());
				}
				Credit(conn, ntf.sources);
				// the spending gift's progress, before the result that the open wheel shows
				LOBBY2CLIENT_UpdateActivityData_Ntf spent = new LOBBY2CLIENT_UpdateActivityData_Ntf();
				spent.acts.Add(Activities(p).Find(a => a.actype == ACT_CONSUME));
				Send(conn, PacketDef.LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF, spent);
				ntf.today_num = (uint)p.activityTaken.FindAll(t => t == wheel.id + ":spin:" + Today()).Count;
				ntf.total_num = (uint)Spins(p);
				Send(conn, PacketDef.LOBBY2CLIENT_TURNTABLERESULT_NTF, ntf);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETACTIVITYREWARD_RET, ret);
		}

		// What the player's state keeps of a tier taken: "activity id:tier", and the day for the VIP daily gifts and the meals.
		private static string Taken(ClientActivity a, int i)
		{
			return a.id + ":" + i + (a.actype == ACT_VIP_DAILY || a.actype == ACT_EAT ? ":" + Today() : "");
		}

		private List<uint[]> _mealTimes;

		// Wraps every other area's request handler: when it spent diamonds (PlayerState's coins count them), the spending gift's
		// new progress follows its replies (the activity centre's own claims send it with their activity's, before the open panel
		// shows their result).
		private void SpendingGiftNotices()
		{
			foreach (uint id in new List<uint>(handlers.Keys))
			{
				if (id == (uint)PacketDef.CLIENT2LOBBY_GETACTIVITYREWARD_REQ || id == (uint)PacketDef.CLIENT2LOBBY_BUYREBATE_REQ)
					continue;
				Action<Connection, byte[]> handler = handlers[id];
				handlers[id] = (conn, body) =>
				{
					PlayerState p = conn.player;
					uint spent = p == null ? 0 : p.diamondsSpent;
					handler(conn, body);
					if (p == null || p != conn.player || p.diamondsSpent == spent)
						return;
					LOBBY2CLIENT_UpdateActivityData_Ntf ntf = new LOBBY2CLIENT_UpdateActivityData_Ntf();
					ntf.acts.Add(Activities(p).Find(a => a.actype == ACT_CONSUME));
					Send(conn, PacketDef.LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF, ntf);
				};
			}
		}

		// The meal window open now (hhmm on the clock the client reads: UTC and the zone's whole hours that CharInfo sends), or -1.
		private int MealNow()
		{
			DateTime now = DateTime.UtcNow.AddHours((int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours);
			uint hhmm = (uint)(now.Hour * 100 + now.Minute);
			return _mealTimes.FindIndex(meal => hhmm >= meal[0] && hhmm <= meal[1]);
		}

		// The first normal campaign stage of a chapter (config/map) that the player has not won, 0 when all are.
		private static uint NextStage(PlayerState p)
		{
			uint next = 0;
			StageState stage;
			foreach (Zenlavio.Map.Model.MapData map in Zenlavio.Map.Model.MapData.GetMapDataDic().Values)
				if (map.mapSubType == Zenlavio.Game.EMapSubType.Normal && map.chapterID > 0 && (next == 0 || map.mapID < next)
					&& (p == null || !p.stages.TryGetValue(map.mapID, out stage) || stage.stars == 0))
					next = map.mapID;
			return next;
		}

		// The growth fund, once, for config/global's rebateDiamonds.
		private void BuyFund(Connection conn, CLIENT2LOBBY_BuyRebate_Req req)
		{
			PlayerState p = conn.player;
			ClientActivity fund = p == null ? null : Activities(p).Find(a => a.actype == ACT_FUND);
			LOBBY2CLIENT_BuyRebate_Ret ret = new LOBBY2CLIENT_BuyRebate_Ret();
			if (fund == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (fund.value > 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if (!Pay(conn, new List<ClientSource> { Source(1, (uint)CoinType.CoinType_Diamonds, GameData.GetGameData().rebateDiamonds) }))
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				p.activityTaken.Add(fund.id + ":fund");
				p.Save();
				LOBBY2CLIENT_UpdateActivityData_Ntf ntf = new LOBBY2CLIENT_UpdateActivityData_Ntf();
				ntf.acts.AddRange(Activities(p).FindAll(a => a.id == fund.id || a.actype == ACT_CONSUME));
				Send(conn, PacketDef.LOBBY2CLIENT_UPDATEACTIVITYDATA_NTF, ntf);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_BUYREBATE_RET, ret);
		}

		// Takes what a purchase costs (coins, bag items), if the player has it all.
		private static bool Pay(Connection conn, List<ClientSource> cost)
		{
			PlayerState p = conn.player;
			uint have;
			foreach (ClientSource c in cost)
				if (!(c.sourceType == 1 ? p.coins.TryGetValue((CoinType)c.sourceId, out have) : p.items.TryGetValue(c.sourceId, out have)) || have < c.sourceNum)
					return false;
			LOBBY2CLIENT_ReduceThings reduce = new LOBBY2CLIENT_ReduceThings();
			foreach (ClientSource c in cost)
			{
				if (c.sourceType == 1)
				{
					p.coins[(CoinType)c.sourceId] -= c.sourceNum;
					SendCoins(conn, (CoinType)c.sourceId);
					continue;
				}
				p.items[c.sourceId] -= c.sourceNum;
				Zenlavio.Protocol.ItemInfo left = new Zenlavio.Protocol.ItemInfo();
				left.templateid = c.sourceId;
				left.totalnum = p.items[c.sourceId];
				reduce.items.Add(left);
				if (p.items[c.sourceId] == 0)
					p.items.Remove(c.sourceId);
			}
			if (reduce.items.Count > 0)
				Send(conn, PacketDef.LOBBY2CLIENT_REDUCE_THINGS_NTF, reduce);
			return true;
		}
	}
}
