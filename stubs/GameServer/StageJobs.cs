// Campaign stage area of the stand-in server: the reported result of a stage battle (stars kept, stamina taken, rewards
// credited and sent as the coin notice), the stars of each stage at login.
using System;
using System.Collections.Generic;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		private void StageJobs()
		{
			On<CLIENT2LOBBY_ChallengeResult>(PacketDef.CLIENT2LOBBY_CHALLENGE_RESULT, ChallengeResult);
		}

		// Why a stage can't be fought now (an emLobby2ClientErr), or 0.
		private static uint StageRefusal(PlayerState s, uint mapId)
		{
			string cost = EqCell("map", mapId, "TokenCost");
			if (cost == null)
				return (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
			uint have;
			s.coins.TryGetValue(CoinType.CoinType_TiLi, out have);
			if (have < Num(cost))
				return (uint)emLobby2ClientErr.L2C_STAMINA_NOT_ENOUGH;
			StageState stage;
			uint enter = Num(EqCell("map", mapId, "EnterCount"));
			if (enter > 0 && s.stages.TryGetValue(mapId, out stage) && stage.times >= enter * (stage.resets + 1))
				return (uint)emLobby2ClientErr.L2C_ENTERCOUNT_MAX;
			return 0;
		}

		private static uint Num(string cell)
		{
			uint n;
			uint.TryParse(cell, out n);
			return n;
		}

		// A win keeps the better stars, counts the try, takes the stamina and credits what the challenge promised.
		private void ChallengeResult(Connection conn, CLIENT2LOBBY_ChallengeResult req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ChallengeResult ret = new LOBBY2CLIENT_ChallengeResult();
			uint mapId = s.stageFighting;
			ret.instanceId = mapId;
			ret.iswin = req.isWin != 0;
			Console.WriteLine("[game] {0} stage {1}: win {2}, {3} stars", s.charId, mapId, req.isWin, req.evaluation);
			if (mapId == 0)
			{
				ret.ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
				Send(conn, PacketDef.LOBBY2CLIENT_CHALLENGE_RESULT, ret);
				return;
			}
			s.stageFighting = 0;
			StageState stage;
			if (!s.stages.TryGetValue(mapId, out stage))
				stage = new StageState();
			if (ret.iswin)
			{
				s.stages[mapId] = stage;
				stage.stars = Math.Max(stage.stars, Math.Min(req.evaluation, 3u));
				stage.times++;
				List<CoinType> changed = new List<CoinType> { CoinType.CoinType_TiLi };
				s.coins[CoinType.CoinType_TiLi] = s.coins[CoinType.CoinType_TiLi] - Math.Min(s.coins[CoinType.CoinType_TiLi], Num(EqCell("map", mapId, "TokenCost")));
				foreach (string r in s.stageReward.Split('|', StringSplitOptions.RemoveEmptyEntries))
				{
					string[] p = r.Split(';');
					changed.Add(Credit(s, (CoinType)Num(p[1]), Num(p[2])));
				}
				s.Save();
				StageCoins(conn, changed);
			}
			s.stageReward = "";
			ret.evaluation = StageEvaluation(mapId, stage);
			Send(conn, PacketDef.LOBBY2CLIENT_CHALLENGE_RESULT, ret);
		}

		// The coin notice, with the exp and the level as the client reads them.
		private static void StageCoins(Connection conn, List<CoinType> types)
		{
			PlayerState s = conn.player;
			if (types.Contains(CoinType.CoinType_Exp))
				types.Add(CoinType.CoinType_Level);
			LOBBY2CLIENT_CharBaseInfoUpdate update = new LOBBY2CLIENT_CharBaseInfoUpdate();
			foreach (CoinType t in new HashSet<CoinType>(types))
			{
				ClientBaseAttr attr = new ClientBaseAttr();
				attr.attrType = t;
				if (t == CoinType.CoinType_Exp)
					attr.attrVal = s.exp;
				else if (t == CoinType.CoinType_Level)
					attr.attrVal = s.level;
				else
				{
					uint have;
					s.coins.TryGetValue(t, out have);
					attr.attrVal = have;
				}
				update.attrList.Add(attr);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE, update);
		}

		private static ClientInstanceEvaluation StageEvaluation(uint mapId, StageState stage)
		{
			ClientInstanceEvaluation e = new ClientInstanceEvaluation();
			e.instanceId = mapId;
			e.evaluation = stage.stars;
			e.challengeTimes = stage.times;
			e.resetTimes = stage.resets;
			return e;
		}

		// The stages with their stars, as the login's character info carries them.
		private static List<ClientInstanceEvaluation> StageEvaluations(PlayerState s)
		{
			List<ClientInstanceEvaluation> all = new List<ClientInstanceEvaluation>();
			foreach (KeyValuePair<uint, StageState> st in s.stages)
				all.Add(StageEvaluation(st.Key, st.Value));
			return all;
		}

		// Adds a coin; exp raises the level along config/playerexp (PlayerExp: the exp from that level to the next). The coin
		// whose notice tells the client of it.
		private static CoinType Credit(PlayerState s, CoinType coin, uint count)
		{
			if (coin != CoinType.CoinType_Exp)
			{
				uint have;
				s.coins.TryGetValue(coin, out have);
				s.coins[coin] = have + count;
				return coin;
			}
			s.exp += count;
			uint need;
			while ((need = Num(EqCell("playerexp", s.level, "PlayerExp"))) > 0 && s.exp >= need && EqCell("playerexp", s.level + 1, "PlayerExp") != null)
			{
				s.exp -= need;
				s.level++;
			}
			return CoinType.CoinType_Exp;
		}
	}
}
