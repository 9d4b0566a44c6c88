// Shop part of the stand-in server: the shops of config/shop, the recharge and diamond shops, the recharge activity's offer and the monthly cards,
// using bag items, the seven-day event and the quests of config/task (the activities and prizes are registered from here).
using System;
using System.Collections.Generic;
using System.Text;
using GameBase.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Refresh.Model;
using Zenlavio.SevendaysAward.Model;
using Zenlavio.Shop.Model;
using Zenlavio.Task.Model;
using Zenlavio.Vip.Model;

namespace GameServer
{
	public partial class LobbyServer
	{
		private const uint GENERAL_SHOP = 1;
		// The quests of config/task count refreshes of the general shop (target 4, "take part"); daily ones start again each day.
		private const ETaskTarget SHOP_QUEST_TARGET = ETaskTarget.ETaskTarget_FinishActivity;
		// The stamina potion of the quick-buy popup: 20 diamonds, 5 a day; used, it restores the 60 stamina its description
		// (10610104) names. The VIP 0 gift and the recharge activity's offer.
		private const uint POTION_GOODS = 11, POTION_ITEM = 121000060, POTION_PRICE = 20, POTION_LIMIT = 5, VIP0_GIFT = 21, POTION_STAMINA = 60, RECHARGE_OFFER = 31, CARD_GOODS = 41;
		// The seven-day event's half-price goods (config/sevenday AchieveId on the half-price tab): gold for diamonds, and how
		// many of each the server has sold (GoodsExchange index -> sold).
		private static readonly Dictionary<uint, uint> _halfPriceSold = new Dictionary<uint, uint>();
		// The span-server shop's goods share one stock across the server, SPAN_STOCK of each; what the server has sold (goods index -> sold)
		// is kept in state/shared/spanshop.json.
		private const uint SPAN_STOCK = 100;
		private static readonly object SpanLock = new object();

		// The diamond shop's goods: id, price in diamonds, limit, and what one gives (type, id, count): the potion and the VIP 0 gift.
		private static readonly uint[][] DiamondGoods = {
			new uint[] { POTION_GOODS, POTION_PRICE, POTION_LIMIT, 2, POTION_ITEM, 1 },
			new uint[] { VIP0_GIFT, 50, 1, 1, (uint)CoinType.CoinType_Copper, 1000 } };

		private void ShopJobs()
		{
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, ShopLogin);
			On<CLIENT2LOBBY_RefreshShop_Req>(PacketDef.CLIENT2LOBBY_REFRESHSHOP_REQ, RefreshShop);
			On<CLIENT2LOBBY_BuyGoods_Req>(PacketDef.CLIENT2LOBBY_BUYGOODS_REQ, BuyGoods);
			On<CLIENT2LOBBY_ShopBuyGoods_Req>(PacketDef.CLIENT2LOBBY_SHOP_BUY_GOODS_REQ, ShopBuyGoods);
			ActivityJobs();
			// the seven-day awards, once the day's login is counted (ActivityJobs' LoginDay)
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, SendSeven);
			After(PacketDef.CLIENT2LOBBY_CREATE_CHAR_REQ, conn => { if (conn.player != null && conn.player.HasCharacter) SendSeven(conn); });
			On<CLIENT2LOBBYGetSevenRewardReq>(PacketDef.CLIENT2LOBBY_GET_SEVEN_REWARD_REQ, SevenReward);
			On<CLIENT2LOBBYSevenHalfBuyReq>(PacketDef.CLIENT2LOBBY_SEVEN_HALF_BUY_REQ, SevenHalfBuy);
			On<CLIENT2LOBBY_GetSevenDayRank_Req>(PacketDef.CLIENT2LOBBY_GETSEVENDAYRANK_REQ, SevenRank);
			On<CLIENT2LOBBY_CommitQuestReq>(PacketDef.CLIENT2LOBBY_COMMIT_QUEST_REQ, CommitQuest);
			On<CLIENT2LOBBY_CommitQuestAllReq>(PacketDef.CLIENT2LOBBY_COMMIT_QUEST_ALL_REQ, CommitQuestAll);
			PrizeJobs();
		}

		// The shops and the recharge goods (sent with the server's settings), after the login data.
		private void ShopLogin(Connection conn)
		{
			Send(conn, PacketDef.LOBBY2CLIENT_GETSHOPINFO_RET, Shops(conn.player));
			LOBBY2CLIENT_NewQuest quests = new LOBBY2CLIENT_NewQuest();
			foreach (TaskData data in OpenQuests(conn.player))
				if (data.show != 3)
					quests.newquest.Add(Quest(conn.player, data));
			Send(conn, PacketDef.LOBBY2CLIENT_NEW_QUEST_NTF, quests);
			LOBBY2CLIENTGlobalNtf global = SevenGlobal();
			global.shop.Add(ChargeGoods(1, 60, 600, "10610101"));
			global.shop.Add(ChargeGoods(2, 300, 3000, "10610102"));
			ClientChargeShopConf potion = ChargeGoods(POTION_GOODS, 0, POTION_PRICE, "10610103");
			potion.shopType = 2;
			potion.buy[0] = Source(2, POTION_ITEM, 1);
			potion.limitNumber = Encoding.UTF8.GetBytes(POTION_LIMIT.ToString());
			global.shop.Add(potion);
			// The VIP 0 gift bundle: the client reads one per VIP level up to the player's.
			ClientChargeShopConf gift = ChargeGoods(VIP0_GIFT, 0, 50, "10610105");
			gift.shopType = 3;
			gift.buy[0] = Source(1, (uint)CoinType.CoinType_Copper, 1000);
			gift.limitNumber = Encoding.UTF8.GetBytes("1");
			global.shop.Add(gift);
			// The recharge activity's offer for the week from the server's opening: a top-up with a gift, once (pay sign 1).
			ClientChargeShopConf offer = ChargeGoods(RECHARGE_OFFER, 300, 300, "10610106");
			offer.shopType = 5;
			offer.platformtype = 1;
			offer.buy.Add(Source(2, POTION_ITEM, 2));
			offer.limitNumber = Encoding.UTF8.GetBytes("1");
			offer.startTime = _openTime;
			offer.endTime = _openTime + 7 * 86400;
			global.shop.Add(offer);
			// The monthly and lifetime cards: config/global CardList's items for money, with diamonds given at once (goodGift);
			// in no tab of the recharge shop (the activity centre's card panel finds them by their item, pay sign 1).
			GameResData[] cards = GameData.GetGameData().cardDatas;
			for (int i = 0; i < cards.Length; i++)
			{
				ClientChargeShopConf card = ChargeGoods(CARD_GOODS + (uint)i, 0, i == 0 ? 2500u : 9800u, (140700001 + 2 * i).ToString());
				card.shopType = 0;
				card.platformtype = 1;
				card.buy[0] = Source(2, cards[i].subId, 1);
				card.goodGift = i == 0 ? 300u : 980u;
				global.shop.Add(card);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GLOBAL_NTF, global);
		}

		// The global notice's seven-day part: the seconds since the server opened, which the client counts the event from, and the
		// half-price goods with how many of each the server has sold.
		private LOBBY2CLIENTGlobalNtf SevenGlobal()
		{
			LOBBY2CLIENTGlobalNtf global = new LOBBY2CLIENTGlobalNtf();
			global.openServerTime = Now() - _openTime;
			global.halfbuy = new HalfBuy();
			foreach (SevendaysAwardData data in SevendaysAwardData.GetSevendaysAwardDataDic().Values)
			{
				if (data.tabId != HALF_PRICE_TAB)
					continue;
				global.goodList.Add(HalfPriceGoods(data.achieveId));
				HalfBuyElement sold = new HalfBuyElement();
				sold.index = data.sevendaysAwardId;
				uint n;
				lock (_halfPriceSold)
					_halfPriceSold.TryGetValue(data.achieveId, out n);
				sold.number = n;
				global.halfbuy.halfBuyEle.Add(sold);
			}
			global.content = "";
			return global;
		}

		// The recharge goods with what this character has bought of each (sent with the character).
		private static List<ClientChargeShop> ChargeShops(PlayerState p)
		{
			List<ClientChargeShop> list = new List<ClientChargeShop>();
			uint[][] goods = { new uint[] { 1, 600 }, new uint[] { 2, 3000 }, new uint[] { POTION_GOODS, POTION_PRICE }, new uint[] { VIP0_GIFT, 50 }, new uint[] { RECHARGE_OFFER, 300 }, new uint[] { CARD_GOODS, 2500 }, new uint[] { CARD_GOODS + 1, 9800 } };
			foreach (uint[] g in goods)
			{
				ClientChargeShop c = new ClientChargeShop();
				c.shopId = g[0];
				c.price = g[1];
				uint bought = 0;
				if (p != null)
					p.chargeBought.TryGetValue(g[0], out bought);
				c.already = bought;
				list.Add(c);
			}
			return list;
		}

		// A top-up good: diamonds for money (hundredths); paying goes through the SDK, not this server.
		private static ClientChargeShopConf ChargeGoods(uint id, uint diamonds, uint price, string nameWord)
		{
			ClientChargeShopConf c = new ClientChargeShopConf();
			c.goodsid = id;
			c.shopType = 1;
			c.status = 1;
			c.buy.Add(Source(1, (uint)CoinType.CoinType_Diamonds, diamonds));
			c.cost = Source(1, (uint)CoinType.CoinType_Diamonds, price);
			c.limitNumber = Encoding.UTF8.GetBytes("0");
			c.itemIcon = Encoding.UTF8.GetBytes("diamond");
			c.collectionIcon = Encoding.UTF8.GetBytes("main");
			c.strDescription = new byte[0];
			c.strName = Encoding.UTF8.GetBytes(nameWord);
			c.AndroidGoodId = Encoding.UTF8.GetBytes("diamond" + diamonds);
			c.currency = Encoding.UTF8.GetBytes("USD");
			return c;
		}

		private static ClientSource Source(uint type, uint id, uint num)
		{
			ClientSource s = new ClientSource();
			s.sourceType = type;
			s.sourceId = id;
			s.sourceNum = num;
			return s;
		}

		// Today's refreshes of a refresh kind (config/shop RefershType); a shop's batch of goods follows it.
		private static uint ShopRefreshes(PlayerState p, uint kind)
		{
			uint n;
			if (p == null || p.shopRefreshDate != Today())
				return 0;
			return p.shopRefreshes.TryGetValue(kind, out n) ? n : 0;
		}

		// The paid refreshes a VIP level allows, by shop type (free ones are global's ShopFreeRefresh).
		private static uint PaidRefreshes(EShopType type, VipData vip)
		{
			switch (type)
			{
				case EShopType.RebelArmyShop: return vip.bossRefresh;
				case EShopType.ArenaShop: return vip.PVPRefresh;
				case EShopType.CrusadeShop: return vip.battleRefresh;
				case EShopType.GuildShop: return vip.guildShopRefresh;
				case EShopType.CrossServerWarShop: return vip.crossServerWarShopTimes;
				case EShopType.SpanServerShop: return vip.spanServerTimes;
				case EShopType.SearchDragonShop: return vip.searchDragonTimes;
				case EShopType.UnchartedShop: return vip.unchartedShopRefreshTimes;
				case EShopType.ServerTeamWarShop: return 0;
				default: return vip.heroRefresh;
			}
		}

		// Each shop of config/shop: each refresh brings the next batch, gold for the shop's coin (its CoinType's last) and stamina for gold,
		// then one of each item its GoodsList names for 10 of its first coin.
		private static LOBBY2CLIENT_GetShopInfo_Ret Shops(PlayerState p)
		{
			LOBBY2CLIENT_GetShopInfo_Ret ret = new LOBBY2CLIENT_GetShopInfo_Ret();
			foreach (ShopData data in ShopData.GetShopDataDic().Values)
			{
				uint batch = ShopRefreshes(p, data.refershType);
				GameResData coin = data.ShopCoinTypes[data.ShopCoinTypes.Length - 1];
				ClientShopInfo shop = new ClientShopInfo();
				shop.shopType = data.shopID;
				shop.goodsIndex = batch;
				shop.refresh = 3600;
				shop.goodsList.Add(Goods(Source(1, (uint)CoinType.CoinType_Copper, 100 * (batch + 1)), Source(1, coin.subId, 10)));
				shop.goodsList.Add(Goods(Source(1, (uint)CoinType.CoinType_TiLi, 10 + batch), Source(1, (uint)CoinType.CoinType_Copper, 50)));
				foreach (string item in (EqCell("shop", data.shopID, "GoodsList") ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries))
					shop.goodsList.Add(Goods(Source(2, Num(item), 1), Source(1, data.ShopCoinTypes[0].subId, 10)));
				if (data.shopType == (byte)EShopType.SpanServerShop)
					lock (SpanLock)
					{
						Dictionary<uint, uint> spanSold = Shared<Dictionary<uint, uint>>("spanshop.json");
						for (int i = 0; i < shop.goodsList.Count; i++)
						{
							uint sold;
							spanSold.TryGetValue((uint)i, out sold);
							shop.goodsList[i].globalNum = SPAN_STOCK - sold;
						}
					}
				ret.shopList.Add(shop);
			}
			return ret;
		}

		private static ClientGoodsInfo Goods(ClientSource sell, ClientSource cost)
		{
			ClientGoodsInfo g = new ClientGoodsInfo();
			g.sell.Add(sell);
			g.cost.Add(cost);
			g.maxNum = 255;
			return g;
		}

		// A refresh is free while global's free refreshes last, then costs config/refresh (row: the shop id less one, the row
		// whose cost the shop view shows) at the paid refreshes made (the view's index), in the shop's money, up to the VIP level's paid refreshes; a shop
		// without money (config/shop MoneyType 0, whose refresh the view hides) is not refreshed. The reply's shop type is the shop's less one.
		private static void RefreshShop(Connection conn, CLIENT2LOBBY_RefreshShop_Req req)
		{
			PlayerState p = conn.player;
			ShopData data = ShopData.GetShopData(req.shopType);
			LOBBY2CLIENT_RefreshShop_Ret ret = new LOBBY2CLIENT_RefreshShop_Ret();
			if (p == null || data == null)
			{
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_EXECERR;
				Send(conn, PacketDef.LOBBY2CLIENT_REFRESHSHOP_RET, ret);
				return;
			}
			ret.shopType = (uint)data.shopType - 1;
			uint done = ShopRefreshes(p, data.refershType), free, have;
			GameData.GetGameData().shopFreeRefreshTimes.TryGetValue((ERefershType)data.refershType, out free);
			RefreshData costs = RefreshData.GetRefreshData(data.shopID - 1);
			uint cost = done < free || costs == null ? 0 : costs.GetrefreshValueArrByIndex(done - free);
			p.coins.TryGetValue((CoinType)data.moneyType, out have);
			if (!ShopProxy.IsShopAllowManuallyRefresh(data) || done >= free + PaidRefreshes((EShopType)data.shopType, VipData.GetVipData(p.vipLevel)))
				ret.ret = (uint)emLobby2ClientErr.L2C_LIMIT_ERROR;
			else if (have < cost)
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				if (p.shopRefreshDate != Today())
				{
					p.shopRefreshDate = Today();
					p.shopRefreshes.Clear();
				}
				ret.refreshTimes = p.shopRefreshes[data.refershType] = done + 1;
				p.coins[(CoinType)data.moneyType] = have - cost;
				p.Save();
				if (cost > 0)
					SendCoins(conn, (CoinType)data.moneyType);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_REFRESHSHOP_RET, ret);
			if (ret.ret != 0)
				return;
			Send(conn, PacketDef.LOBBY2CLIENT_GETSHOPINFO_RET, Shops(p));
			if (req.shopType == GENERAL_SHOP)
				QuestProgress(conn, SHOP_QUEST_TARGET);
		}

		// Pays the goods' price and hands over what it sells, num times.
		private static void BuyGoods(Connection conn, CLIENT2LOBBY_BuyGoods_Req req)
		{
			LOBBY2CLIENT_BuyGoods_Ret ret = new LOBBY2CLIENT_BuyGoods_Ret();
			ret.shopType = req.shopType;
			ret.goodsIndx = req.goodsIndx;
			ret.num = req.num;
			PlayerState p = conn.player;
			ClientShopInfo shop = Shops(p).shopList.Find(x => x.shopType == req.shopType);
			List<ClientGoodsInfo> goods = shop == null ? new List<ClientGoodsInfo>() : shop.goodsList;
			uint have;
			if (p == null || req.goodsIndx >= goods.Count || req.num == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_EXECERR;
			else
			{
				ClientSource cost = goods[(int)req.goodsIndx].cost[0], sell = goods[(int)req.goodsIndx].sell[0];
				p.coins.TryGetValue((CoinType)cost.sourceId, out have);
				bool span = ShopData.GetShopData(req.shopType).shopType == (byte)EShopType.SpanServerShop;
				if (have < cost.sourceNum * req.num)
					ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
				else if (span && goods[(int)req.goodsIndx].globalNum < req.num)
					ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_GLOBAL_LIMIT;
				else
				{
					if (span)
						lock (SpanLock)
						{
							Dictionary<uint, uint> spanSold = Shared<Dictionary<uint, uint>>("spanshop.json");
							ret.globalNum = goods[(int)req.goodsIndx].globalNum - req.num;
							spanSold[req.goodsIndx] = SPAN_STOCK - ret.globalNum;
							SaveShared("spanshop.json", spanSold);
						}
					p.coins[(CoinType)cost.sourceId] = have - cost.sourceNum * req.num;
					ret.source.Add(Source(sell.sourceType, sell.sourceId, sell.sourceNum * req.num));
					SendCoins(conn, (CoinType)cost.sourceId);
					Credit(conn, ret.source);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_BUYGOODS_RET, ret);
			if (ret.ret == 0)
				QuestProgress(conn, ETaskTarget.ETargetType_ShopBuyTimesX, ShopData.GetShopData(req.shopType).shopType);
		}

		// Rewards credited to the player and sent as the coin and item notices: coins (type 1) and bag items (type 2).
		private static void Credit(Connection conn, IEnumerable<ClientSource> sources)
		{
			PlayerState p = conn.player;
			List<CoinType> coins = new List<CoinType>();
			LOBBY2CLIENT_SendThings things = new LOBBY2CLIENT_SendThings();
			uint have;
			foreach (ClientSource src in sources)
			{
				if (src.sourceType == 1)
				{
					CoinType coin = (CoinType)src.sourceId;
					p.coins.TryGetValue(coin, out have);
					p.coins[coin] = have + src.sourceNum;
					if (!coins.Contains(coin))
						coins.Add(coin);
				}
				else if (src.sourceType == 2)
				{
					p.items.TryGetValue(src.sourceId, out have);
					p.items[src.sourceId] = have + src.sourceNum;
					things.items.RemoveAll(i => i.templateid == src.sourceId);
					Zenlavio.Protocol.ItemInfo item = new Zenlavio.Protocol.ItemInfo();
					item.templateid = src.sourceId;
					item.totalnum = p.items[src.sourceId];
					things.items.Add(item);
				}
			}
			p.Save();
			if (coins.Count > 0)
				SendCoins(conn, coins.ToArray());
			if (things.items.Count > 0)
				Send(conn, PacketDef.LOBBY2CLIENT_SEND_THINGS_NTF, things);
		}

		private static void SendCoins(Connection conn, params CoinType[] types)
		{
			LOBBY2CLIENT_CharBaseInfoUpdate update = new LOBBY2CLIENT_CharBaseInfoUpdate();
			foreach (CoinType t in types)
			{
				ClientBaseAttr attr = new ClientBaseAttr();
				attr.attrType = t;
				attr.attrVal = conn.player.coins[t];
				update.attrList.Add(attr);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE, update);
		}

		// Today's quest counts: daily quests start again each day.
		private static void QuestDay(PlayerState p)
		{
			if (p.questDate == Today())
				return;
			p.questDate = Today();
			foreach (TaskData data in TaskData.GetTaskDataDic().Values)
				if (data.taskType == ETaskType.ETaskType_EverydayTask)
				{
					p.questCounts.Remove(data.id);
					p.questsHandedIn.Remove(data.id);
				}
		}

		// The quests of the player's level not yet handed in.
		private static List<TaskData> OpenQuests(PlayerState p)
		{
			QuestDay(p);
			List<TaskData> list = new List<TaskData>();
			foreach (TaskData data in TaskData.GetTaskDataDic().Values)
				if (p.level >= data.taskLV && !p.questsHandedIn.Contains(data.id))
					list.Add(data);
			return list;
		}

		// The quests that the levels reached since levelBefore open (config/task TaskLv), as the login sends the open ones.
		private static void NewQuests(Connection conn, uint levelBefore)
		{
			LOBBY2CLIENT_NewQuest quests = new LOBBY2CLIENT_NewQuest();
			foreach (TaskData data in OpenQuests(conn.player))
				if (data.taskLV > levelBefore && data.show != 3)
					quests.newquest.Add(Quest(conn.player, data));
			if (quests.newquest.Count > 0)
				Send(conn, PacketDef.LOBBY2CLIENT_NEW_QUEST_NTF, quests);
		}

		private static ClientQuest Quest(PlayerState p, TaskData data)
		{
			uint count;
			p.questCounts.TryGetValue(data.id, out count);
			ClientQuest q = new ClientQuest();
			q.questid = data.id;
			q.isShow = 1;
			q.targetValue = count;
			q.complete = count >= data.targetVal2 ? 1u : 0u;
			return q;
		}

		// One more of what the open quests of this target count (of those naming a target value, the quests of that value: the
		// shop's type); each that changes is sent, and so are the seven-day awards that count the target (kept in targetsDone).
		private static void QuestProgress(Connection conn, ETaskTarget target, uint value = 0)
		{
			PlayerState p = conn.player;
			uint done;
			p.targetsDone.TryGetValue((uint)target, out done);
			p.targetsDone[(uint)target] = done + 1;
			foreach (SevendaysAwardData award in SevendaysAwardData.GetSevendaysAwardDataDic().Values)
				if (award.sevendaysAwardType == (uint)target && award.tabId != HALF_PRICE_TAB)
					SendSeven(conn, award);
			foreach (TaskData data in OpenQuests(p))
			{
				uint count;
				p.questCounts.TryGetValue(data.id, out count);
				if (data.taskTarget != target || data.targetVal1 != 0 && data.targetVal1 != value || count >= data.targetVal2)
					continue;
				p.questCounts[data.id] = count + 1;
				LOBBY2CLIENT_QuestObj obj = new LOBBY2CLIENT_QuestObj();
				obj.quest = Quest(p, data);
				Send(conn, PacketDef.LOBBY2CLIENT_QUEST_OBJ_NTF, obj);
			}
			p.Save();
		}

		// A finished quest is handed in once for its config/task reward.
		private static void CommitQuest(Connection conn, CLIENT2LOBBY_CommitQuestReq req)
		{
			PlayerState p = conn.player;
			LOBBY2CLIENT_CommitQuestRet ret = new LOBBY2CLIENT_CommitQuestRet();
			ret.questid = req.questid;
			TaskData data = TaskData.GetTaskData(req.questid);
			uint count = 0;
			if (p != null)
			{
				QuestDay(p);
				p.questCounts.TryGetValue(req.questid, out count);
			}
			if (p == null || data == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_EXECERR;
			else if (p.questsHandedIn.Contains(req.questid))
				ret.ret = (uint)emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if (count < data.targetVal2)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_EXECERR;
			else
			{
				p.questsHandedIn.Add(req.questid);
				List<ClientSource> reward = new List<ClientSource>();
				foreach (GameResData res in data.taskReward)
					reward.Add(Source(res));
				Credit(conn, reward);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_COMMIT_QUEST_RET, ret);
		}

		// Every finished quest of the kind asked (config/task Show) is handed in at once for its rewards.
		private static void CommitQuestAll(Connection conn, CLIENT2LOBBY_CommitQuestAllReq req)
		{
			PlayerState p = conn.player;
			LOBBY2CLIENT_CommitQuestAllRet ret = new LOBBY2CLIENT_CommitQuestAllRet();
			ret.show = req.show;
			foreach (TaskData data in OpenQuests(p))
			{
				uint count;
				p.questCounts.TryGetValue(data.id, out count);
				if (data.show != req.show || count < data.targetVal2)
					continue;
				p.questsHandedIn.Add(data.id);
				foreach (GameResData res in data.taskReward)
					ret.sources.Add(Source(res));
			}
			if (ret.sources.Count == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_EXECERR;
			else
				Credit(conn, ret.sources);
			Send(conn, PacketDef.LOBBY2CLIENT_COMMIT_QUEST_ALL_RET, ret);
		}

		// The exploit rewards (config/task Show 2) count the day's exploits; each is sent.
		private static void ExploitQuests(Connection conn)
		{
			PlayerState p = conn.player;
			foreach (TaskData data in OpenQuests(p))
				if (data.show == 2)
				{
					p.questCounts[data.id] = Math.Min(p.bossExploits, data.targetVal2);
					Send(conn, PacketDef.LOBBY2CLIENT_QUEST_OBJ_NTF, new LOBBY2CLIENT_QuestObj { quest = Quest(p, data) });
				}
		}

		// Buys stamina potions from the diamond shop: the reply carries what was bought and the new count.
		private static void ShopBuyGoods(Connection conn, CLIENT2LOBBY_ShopBuyGoods_Req req)
		{
			LOBBY2CLIENT_ShopBuyGoods_Ret ret = new LOBBY2CLIENT_ShopBuyGoods_Ret();
			ret.shopid = req.shopid;
			PlayerState p = conn.player;
			uint[] g = Array.Find(DiamondGoods, x => x[0] == req.shopid);
			uint bought = 0, diamonds = 0;
			if (p != null)
			{
				// the potion's limit is a day's
				if (p.chargeDate != Today())
				{
					p.chargeDate = Today();
					p.chargeBought.Remove(POTION_GOODS);
				}
				p.chargeBought.TryGetValue(req.shopid, out bought);
				p.coins.TryGetValue(CoinType.CoinType_Diamonds, out diamonds);
			}
			if (p == null || g == null || req.number == 0 || bought + req.number > g[2])
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_EXECERR;
			else if (diamonds < g[1] * req.number)
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				p.chargeBought[req.shopid] = bought += req.number;
				p.coins[CoinType.CoinType_Diamonds] = diamonds - g[1] * req.number;
				SendCoins(conn, CoinType.CoinType_Diamonds);
				ret.source.Add(Source(g[3], g[4], g[5] * req.number));
				Credit(conn, ret.source);
				ClientChargeShop goods = new ClientChargeShop();
				goods.shopId = req.shopid;
				goods.already = bought;
				goods.price = g[1];
				ret.chargeShop.Add(goods);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SHOP_BUY_GOODS_RET, ret);
		}

		// Using bag items (compose type 2, from ItemJobs' SynItem): the stamina potion; the bag's new count goes out as an item notice.
		private static void UseItem(Connection conn, CLIENT2LOBBY_SynItemReq req)
		{
			PlayerState p = conn.player;
			LOBBY2CLIENT_SynItemRet ret = new LOBBY2CLIENT_SynItemRet();
			ret.type = req.composeType;
			ret.useditemid = req.itemId;
			uint have = 0;
			if (p != null)
				p.items.TryGetValue(req.itemId, out have);
			if (p == null || req.composeType != 2 || req.itemId != POTION_ITEM || req.itemNum == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_EXECERR;
			else if (have < req.itemNum)
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			if (ret.ret != 0)
			{
				// the reply carries its error as text, which the client shows as it is
				ret.err_str = ret.ret == (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH ? "You do not have enough of this item." : "This item can not be used.";
				Send(conn, PacketDef.LOBBY2CLIENT_SYN_ITEM_RET, ret);
				return;
			}
			if (have == req.itemNum)
				p.items.Remove(req.itemId);
			else
				p.items[req.itemId] = have - req.itemNum;
			LOBBY2CLIENT_ReduceThings reduce = new LOBBY2CLIENT_ReduceThings();
			Zenlavio.Protocol.ItemInfo left = new Zenlavio.Protocol.ItemInfo();
			left.templateid = req.itemId;
			left.totalnum = have - req.itemNum;
			reduce.items.Add(left);
			Send(conn, PacketDef.LOBBY2CLIENT_REDUCE_THINGS_NTF, reduce);
			ret.items.Add(Source(1, (uint)CoinType.CoinType_TiLi, POTION_STAMINA * req.itemNum));
			Credit(conn, ret.items);
			Send(conn, PacketDef.LOBBY2CLIENT_SYN_ITEM_RET, ret);
		}

		// The half-price tab of each day (config/seven TabId); its goods: 5000 gold at half of 100 diamonds.
		private const uint HALF_PRICE_TAB = 4;

		private static GoodsExchange HalfPriceGoods(uint index)
		{
			GoodsExchange g = new GoodsExchange();
			g.index = index;
			g.get.Add(Source(1, (uint)CoinType.CoinType_Copper, 5000));
			g.cost.Add(Source(1, (uint)CoinType.CoinType_Diamonds, 50));
			return g;
		}

		// Each award of config/sevenday: its step counts what its Type names (SevenStep), done (status 1) at its Num, taken (2) once
		// claimed; a half-price good counts step 1 once bought.
		private static void SendSeven(Connection conn)
		{
			foreach (SevendaysAwardData data in SevendaysAwardData.GetSevendaysAwardDataDic().Values)
				SendSeven(conn, data);
		}

		private static void SendSeven(Connection conn, SevendaysAwardData data)
		{
			bool taken = conn.player.sevenTaken.Contains(data.sevendaysAwardId);
			LOBBY2CLIENTSevenNtf ntf = new LOBBY2CLIENTSevenNtf();
			ntf.seven = new ClientSevenDayElement();
			ntf.seven.index = data.sevendaysAwardId;
			ntf.seven.step = data.tabId == HALF_PRICE_TAB ? (taken ? 1u : 0u) : SevenStep(conn.player, data);
			ntf.seven.status = taken ? 2u : data.tabId == HALF_PRICE_TAB || ntf.seven.step >= data.num ? 1u : 0u;
			Send(conn, PacketDef.LOBBY2CLIENT_SEVEN_NTF, ntf);
		}

		// What an award's Type counts: the times the player did a kind that the quests count (ETaskTarget's numbers: 4 the general
		// shop's refreshes, 135 the shops' purchases...), any other Type the days logged in.
		private static uint SevenStep(PlayerState p, SevendaysAwardData data)
		{
			uint done;
			if (!Enum.IsDefined(typeof(ETaskTarget), (int)data.sevendaysAwardType))
				return (uint)p.loginDays.Count;
			return p.targetsDone.TryGetValue(data.sevendaysAwardType, out done) ? done : 0;
		}

		// Each open day's ranking (from the server's opening, one a day up to the seventh): the players by their power, with the
		// seconds left of the day (0 for the days gone).
		private void SevenRank(Connection conn, CLIENT2LOBBY_GetSevenDayRank_Req req)
		{
			LOBBY2CLIENT_GetSevenDayRank_Ret ret = new LOBBY2CLIENT_GetSevenDayRank_Ret();
			uint gone = Now() - _openTime, today = Math.Min(7, gone / 86400 + 1);
			List<PlayerState> all = AllPlayers().FindAll(p => p.HasCharacter);
			all.Sort((a, b) => b.power.CompareTo(a.power));
			for (uint day = 1; day <= today; day++)
			{
				ClientSevenDayRank rank = new ClientSevenDayRank();
				rank.day = day;
				rank.seconds = day == today && gone < 7 * 86400 ? day * 86400 - gone : 0;
				for (int i = 0; i < Math.Min(10, all.Count); i++)
					rank.item.Add(new ClientSevenDayRankEle { rank = (uint)i + 1, charid = all[i].charId, name = all[i].name, level = all[i].level, photo = all[i].photo, value = all[i].power });
				ret.item.Add(rank);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETSEVENDAYRANK_RET, ret);
		}

		// An award's config/sevenday reward, once its task is done; of a choose-one award (Type 98 or 201), the reward chosen
		// (the request's choose, from 0).
		private static void SevenReward(Connection conn, CLIENT2LOBBYGetSevenRewardReq req)
		{
			PlayerState p = conn.player;
			SevendaysAwardData data = SevendaysAwardData.GetSevendaysAwardData(req.index);
			LOBBY2CLIENTGetSevenRewardRet ret = new LOBBY2CLIENTGetSevenRewardRet();
			bool choose = data != null && (data.sevendaysAwardType == 98 || data.sevendaysAwardType == 201);
			if (p == null || data == null || data.tabId == HALF_PRICE_TAB || choose && req.choose >= data.awards.Length)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_EXECERR;
			else if (p.sevenTaken.Contains(req.index))
				ret.ret = (uint)emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if (SevenStep(p, data) < data.num)
				ret.ret = (uint)emLobby2ClientErr.L2C_QUEST_NOT_FINISH;
			else
			{
				p.sevenTaken.Add(req.index);
				foreach (GameResData res in choose ? new[] { data.awards[req.choose] } : data.awards)
					ret.sources.Add(Source(res));
				Credit(conn, ret.sources);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GET_SEVEN_REWARD_RET, ret);
			if (ret.ret == 0)
				SendSeven(conn, data);
		}

		// A half-price good, once per player, for its diamonds.
		private void SevenHalfBuy(Connection conn, CLIENT2LOBBYSevenHalfBuyReq req)
		{
			PlayerState p = conn.player;
			SevendaysAwardData data = SevendaysAwardData.GetSevendaysAwardData(req.index);
			LOBBY2CLIENTSevenHalfBuyRet ret = new LOBBY2CLIENTSevenHalfBuyRet();
			ret.index = req.index;
			uint diamonds = 0;
			if (p != null)
				p.coins.TryGetValue(CoinType.CoinType_Diamonds, out diamonds);
			GoodsExchange goods = data == null ? null : HalfPriceGoods(data.achieveId);
			if (p == null || data == null || data.tabId != HALF_PRICE_TAB)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_EXECERR;
			else if (p.sevenTaken.Contains(req.index))
				ret.ret = (uint)emLobby2ClientErr.L2C_REWARD_ALREADY_GOT;
			else if (diamonds < goods.cost[0].sourceNum)
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				p.sevenTaken.Add(req.index);
				p.coins[CoinType.CoinType_Diamonds] = diamonds - goods.cost[0].sourceNum;
				SendCoins(conn, CoinType.CoinType_Diamonds);
				ret.sources.AddRange(goods.get);
				Credit(conn, ret.sources);
				lock (_halfPriceSold)
				{
					uint sold;
					_halfPriceSold.TryGetValue(data.achieveId, out sold);
					_halfPriceSold[data.achieveId] = sold + 1;
				}
				SendSeven(conn, data);
				// the sold count, which the stock label reads as the reply comes
				Send(conn, PacketDef.LOBBY2CLIENT_GLOBAL_NTF, SevenGlobal());
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SEVEN_HALF_BUY_RET, ret);
		}
	}
}
