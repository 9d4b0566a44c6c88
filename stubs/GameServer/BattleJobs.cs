// Battle area of the stand-in server: stage challenges, bought attempts and the crusade reset.
using System;
using System.Collections.Generic;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		private void BattleJobs()
		{
			On<CLIENT2LOBBY_ChallengeInstanceReq>(PacketDef.CLIENT2LOBBY_CHALLENGE_INSTANCE_REQ, ChallengeInstance);
			On<CLIENT2LOBBY_ResetExpedition_Req>(PacketDef.CLIENT2LOBBY_RESET_EXPEDITION_REQ, ResetExpedition);
			On<CLIENT2LOBBY_BuyPriceTimes_Req>(PacketDef.CLIENT2LOBBY_BUYPRICETIMES_REQ, BuyPriceTimes);
			ModeJobs();
			StageJobs();
		}

		// The battle is played by the client: the reply carries the player's formation as its side and the rewards a win brings
		// (the map's first-clear rewards until it has stars, then its plain ones); the stamina is taken when the win is reported.
		// A sweep (sweepTimes 1) is a challenge whose win the client reports at once.
		private static void ChallengeInstance(Connection conn, CLIENT2LOBBY_ChallengeInstanceReq req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ChallengeInstanceRet ret = new LOBBY2CLIENT_ChallengeInstanceRet();
			ret.instanceId = req.instanceId;
			uint error = StageRefusal(s, req.instanceId, req.sweepTimes);
			if (error != 0)
			{
				ret.ret = error;
				Send(conn, PacketDef.LOBBY2CLIENT_CHALLENGE_INSTANCE_RET, ret);
				return;
			}
			StageState stage;
			s.stages.TryGetValue(req.instanceId, out stage);
			string rewardId = EqCell("map", req.instanceId, "MapReward");
			string rewards = EqCell("mapreward", uint.Parse(rewardId), stage != null && stage.stars > 0 ? "StaticRewards" : "FDReward") ?? "";
			InstanceReward reward = new InstanceReward();
			foreach (string r in rewards.Split('|', System.StringSplitOptions.RemoveEmptyEntries))
			{
				string[] p = r.Split(';');
				if (p[1] == ((uint)CoinType.CoinType_Exp).ToString())
					reward.rewardExp += uint.Parse(p[2]);
				else
				{
					CoinInfo coin = new CoinInfo();
					coin.coinType = uint.Parse(p[1]);
					coin.coinNum = uint.Parse(p[2]);
					reward.coin.Add(coin);
				}
			}
			ret.rewardList.Add(reward);
			s.stageFighting = req.instanceId;
			s.stageReward = rewards;
			ret.battle_player = BattlePlayer(s);
			Send(conn, PacketDef.LOBBY2CLIENT_CHALLENGE_INSTANCE_RET, ret);
		}

		// The player's side in a fight: the heroes of their formation, and its power (PowerJobs.cs).
		private static ClientBattlePlayer BattlePlayer(PlayerState s)
		{
			ClientBattlePlayer me = new ClientBattlePlayer();
			me.charId = s.charId;
			me.charName = s.name;
			me.charLevel = s.level;
			me.photo = s.photo;
			me.vipLevel = s.vipLevel;
			me.position = s.position;
			me.effect = s.power;
			foreach (HeroState h in s.heroes)
				if (s.formation.Contains(h.templateId))
				{
					ClientBattleHero hero = new ClientBattleHero();
					hero.templateId = h.templateId;
					hero.level = h.level;
					hero.evolutionLevel = h.star;
					// its seat in the line-up
					hero.postion = (uint)s.formation.IndexOf(h.templateId);
					me.hero.Add(hero);
				}
			return me;
		}

		private void ResetExpedition(Connection conn, CLIENT2LOBBY_ResetExpedition_Req req)
		{
			LOBBY2CLIENT_ResetExpedition_Ret ret = new LOBBY2CLIENT_ResetExpedition_Ret();
			ret.refreshTimes = Use(conn.player, eRefershType.ePriceType_Conquer);
			Send(conn, PacketDef.LOBBY2CLIENT_RESET_EXPEDITION_RET, ret);
		}

		// VIP column that limits the purchases of a price type; a type without one is not limited.
		private static readonly Dictionary<eRefershType, string> BuyLimitColumn = new Dictionary<eRefershType, string>
		{
			{ eRefershType.ePriceType_SourceMapTimes, "herobuytimes" },
			{ eRefershType.ePriceType_GodMapTimes, "herobuytimes" },
			{ eRefershType.ePriceType_SecretHoleTimes, "unchartedbattletimes" },
		};

		// One more attempt of that type: the price is config/refresh's row of the type at the count bought so far, paid
		// in diamonds; the VIP level's column caps the count. The reply carries the new count.
		private void BuyPriceTimes(Connection conn, CLIENT2LOBBY_BuyPriceTimes_Req req)
		{
			LOBBY2CLIENT_BuyPriceTimes_Ret ret = new LOBBY2CLIENT_BuyPriceTimes_Ret();
			ret.type = (uint)req.type;
			uint bought;
			conn.player.bought.TryGetValue(req.type, out bought);
			string column;
			string[] prices = (EqCell("refresh", (uint)req.type, "RefreshValue") ?? "0").Split('|');
			uint price = uint.Parse(prices[Math.Min(bought, (uint)prices.Length - 1)]);
			if (BuyLimitColumn.TryGetValue(req.type, out column) && bought >= uint.Parse(EqCell("vip", conn.player.vipLevel, column)))
				ret.ret = (uint)emLobby2ClientErr.L2C_BUYMAPTIMES_LIMIT;
			else if (!EqPay(conn, "1;" + (uint)CoinType.CoinType_Diamonds + ";" + price))
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				conn.player.bought[req.type] = ++bought;
				conn.player.Save();
			}
			ret.value = bought;
			Send(conn, PacketDef.LOBBY2CLIENT_BUYPRICETIMES_RET, ret);
		}

		// One more of the day's times of a price type; the new count.
		private static uint Use(PlayerState s, eRefershType type)
		{
			uint n;
			s.used.TryGetValue(type, out n);
			return s.used[type] = n + 1;
		}
	}
}
