// Cross-server war jobs of the stand-in server (registered from ArenaJobs): the score war of this one server's players, each in
// the faction it chose (kept in its state), with robots of the other factions where too few players have joined; its opponents,
// refreshes, challenges and their results, and the score ranking; the championship, whose places are the score ranking's: a player
// challenges those placed above it (a won fight scores as in the score war), and its ranking.
using System.Collections.Generic;
using Zenlavio.Protocol;
using Zenlavio.Task.Model;

namespace GameServer
{
	public partial class LobbyServer
	{
		// The day's free refreshes (vip 0, config/vip serverwarjifenrefreshcount), the diamonds of a paid one (config/global
		// JifenRefreshOpponentCost), and the score and honour a won and a lost fight bring.
		private const uint ServerWarFreeRefreshes = 1;
		private const uint ServerWarRefreshCost = 10;
		private const uint ServerWarWinScore = 10;
		private const uint ServerWarLoseScore = 2;
		private const uint ServerWarHonor = 5;

		// The opponent each player fights, from the challenge to its result.
		private readonly Dictionary<ulong, ClientServerWarPlayer> _serverWarFights = new Dictionary<ulong, ClientServerWarPlayer>();

		private void ServerWarJobs()
		{
			On<CLIENT2LOBBY_ServerWarGetScoreInfo_Req>(PacketDef.CLIENT2LOBBY_SERVERWARGETSCOREINFO_REQ, ServerWarInfo);
			On<CLIENT2LOBBY_ServerWarSetCountry_Req>(PacketDef.CLIENT2LOBBY_SERVERWARSETCOUNTRY_REQ, ServerWarCountry);
			On<CLIENT2LOBBY_ServerWarRefreshEnemy_Req>(PacketDef.CLIENT2LOBBY_SERVERWARREFRESHENEMY_REQ, ServerWarRefresh);
			On<CLIENT2LOBBY_ServerWarGetScoreRank_Req>(PacketDef.CLIENT2LOBBY_SERVERWARGETSCORERANK_REQ, ServerWarRank);
			On<CLIENT2LOBBY_ServerWarGetFightInfo_Req>(PacketDef.CLIENT2LOBBY_SERVERWARGETFIGHTINFO_REQ, ChampionshipInfo);
			On<CLIENT2LOBBY_ServerWarGetFightRank_Req>(PacketDef.CLIENT2LOBBY_SERVERWARGETFIGHTRANK_REQ, ChampionshipRank);
			On<CLIENT2LOBBY_ServerWarAttack_Req>(PacketDef.CLIENT2LOBBY_SERVERWARATTACK_REQ, ServerWarAttack);
			On<CLIENT2LOBBY_ServerWarAttackResult_Req>(PacketDef.CLIENT2LOBBY_SERVERWARATTACKRESULT_REQ, ServerWarAttackResult);
		}

		private static ClientServerWarPlayer WarPlayer(PlayerState p)
		{
			ClientBattlePlayer b = ArenaPlayer(p);
			b.server_name = "S1";
			return new ClientServerWarPlayer { battle_player = b, country = p.warCountry, score = p.warScore };
		}

		private List<PlayerState> WarPlayers()
		{
			List<PlayerState> all = AllPlayers().FindAll(p => p.warCountry != 0);
			all.Sort((a, b) => a.warScore != b.warScore ? b.warScore.CompareTo(a.warScore) : a.charId.CompareTo(b.charId));
			return all;
		}

		// Three opponents of other factions: the players who joined them, then their robots (the robot players of config/playerrobot, 1 to 3
		// in the list's places, with their heroes and power); those beaten since the last refresh are marked.
		private List<ClientServerWarPlayer> WarOpponents(PlayerState s)
		{
			List<ClientServerWarPlayer> list = new List<ClientServerWarPlayer>();
			foreach (PlayerState p in WarPlayers())
				if (p.warCountry != s.warCountry && list.Count < 3)
					list.Add(WarPlayer(p));
			for (uint c = 1; list.Count < 3; c++)
				if (c != s.warCountry)
				{
					ClientBattlePlayer robot = MdRobot((uint)list.Count + 1);
					robot.charName = new[] { "", "Wei", "Shu", "Wu", "Qun" }[c] + " soldier";
					robot.charLevel = s.level;
					robot.photo = s.photo;
					robot.server_name = "S2";
					robot.charId = c;
					list.Add(new ClientServerWarPlayer { country = c, battle_player = robot });
				}
			foreach (ClientServerWarPlayer o in list)
				o.win = s.warBeaten.Contains(o.battle_player.charId);
			return list;
		}

		// The war is open; the player's score, place, faction and opponents, and the best player of each faction.
		private void ServerWarInfo(Connection conn, CLIENT2LOBBY_ServerWarGetScoreInfo_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ServerWarGetScoreInfo_Ret ret = new LOBBY2CLIENT_ServerWarGetScoreInfo_Ret { status = 1, charid = s.charId, times = s.warTimes };
			List<PlayerState> ranked = WarPlayers();
			if (s.warCountry != 0)
			{
				ret.self = WarPlayer(s);
				ret.myrank = (uint)ranked.FindIndex(p => p.charId == s.charId) + 1;
				ret.enemy.AddRange(WarOpponents(s));
			}
			List<uint> tops = new List<uint>();
			foreach (PlayerState p in ranked)
				if (!tops.Contains(p.warCountry))
				{
					tops.Add(p.warCountry);
					ret.top1.Add(WarPlayer(p));
				}
			Send(conn, PacketDef.LOBBY2CLIENT_SERVERWARGETSCOREINFO_RET, ret);
		}

		// A faction is chosen once.
		private void ServerWarCountry(Connection conn, CLIENT2LOBBY_ServerWarSetCountry_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ServerWarSetCountry_Ret ret = new LOBBY2CLIENT_ServerWarSetCountry_Ret { charid = s.charId };
			if (s.warCountry != 0 || req.country < 1 || req.country > 4)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
			else
			{
				s.warCountry = req.country;
				s.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SERVERWARSETCOUNTRY_RET, ret);
		}

		// The day's free refreshes first, then one for diamonds; the new opponents follow as the war's info.
		private void ServerWarRefresh(Connection conn, CLIENT2LOBBY_ServerWarRefreshEnemy_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ServerWarRefreshEnemy_Ret ret = new LOBBY2CLIENT_ServerWarRefreshEnemy_Ret();
			uint have;
			s.coins.TryGetValue(CoinType.CoinType_Diamonds, out have);
			if (s.warCountry == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
			else if (s.warRefreshes >= ServerWarFreeRefreshes && have < ServerWarRefreshCost)
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				if (s.warRefreshes >= ServerWarFreeRefreshes)
				{
					s.coins[CoinType.CoinType_Diamonds] = have - ServerWarRefreshCost;
					SendCoins(conn, CoinType.CoinType_Diamonds);
				}
				else
					SendRefreshCount(conn, 35, s.warRefreshes + 1);
				s.warRefreshes++;
				s.warBeaten.Clear();
				s.Save();
				ret.enemy.AddRange(WarOpponents(s));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SERVERWARREFRESHENEMY_RET, ret);
		}

		private void ServerWarRank(Connection conn, CLIENT2LOBBY_ServerWarGetScoreRank_Req req)
		{
			LOBBY2CLIENT_ServerWarGetScoreRank_Ret ret = new LOBBY2CLIENT_ServerWarGetScoreRank_Ret();
			ret.item.AddRange(WarRanking());
			Send(conn, PacketDef.LOBBY2CLIENT_SERVERWARGETSCORERANK_RET, ret);
		}

		// The war's players in their places.
		private List<ClientServerWarPlayer> WarRanking()
		{
			List<ClientServerWarPlayer> list = new List<ClientServerWarPlayer>();
			foreach (PlayerState p in WarPlayers())
			{
				ClientServerWarPlayer w = WarPlayer(p);
				w.rank = (uint)list.Count + 1;
				list.Add(w);
			}
			return list;
		}

		// The championship's opponents: the (at most 15) players placed above the player.
		private List<ClientServerWarPlayer> ChampionshipOpponents(PlayerState s)
		{
			List<ClientServerWarPlayer> all = WarRanking();
			int mine = all.FindIndex(w => w.battle_player.charId == s.charId);
			return mine < 0 ? new List<ClientServerWarPlayer>() : all.GetRange(System.Math.Max(0, mine - 15), System.Math.Min(mine, 15));
		}

		private void ChampionshipInfo(Connection conn, CLIENT2LOBBY_ServerWarGetFightInfo_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ServerWarGetFightInfo_Ret ret = new LOBBY2CLIENT_ServerWarGetFightInfo_Ret { charid = s.charId, status = 1, times = s.warTimes };
			ret.myrank = (uint)WarRanking().FindIndex(w => w.battle_player.charId == s.charId) + 1;
			ret.enemy.AddRange(ChampionshipOpponents(s));
			Send(conn, PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTINFO_RET, ret);
		}

		private void ChampionshipRank(Connection conn, CLIENT2LOBBY_ServerWarGetFightRank_Req req)
		{
			LOBBY2CLIENT_ServerWarGetFightRank_Ret ret = new LOBBY2CLIENT_ServerWarGetFightRank_Ret();
			ret.item.AddRange(WarRanking());
			Send(conn, PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTRANK_RET, ret);
		}

		// A challenge (of the score war or the championship) takes one of the day's challenges: the vip level's (config/vip
		// serverjifenfreetimes) and those bought.
		private void ServerWarAttack(Connection conn, CLIENT2LOBBY_ServerWarAttack_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ServerWarAttack_Ret ret = new LOBBY2CLIENT_ServerWarAttack_Ret();
			uint bought;
			s.bought.TryGetValue(eRefershType.ePriceType_ServerWarTimes, out bought);
			ClientServerWarPlayer foe = s.warCountry == 0 ? null : WarOpponents(s).Find(o => o.battle_player.charId == req.enemy_charid)
				?? ChampionshipOpponents(s).Find(o => o.battle_player.charId == req.enemy_charid);
			if (foe == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_NOT_EXISTS;
			else if (s.warTimes >= uint.Parse(EqCell("vip", s.vipLevel, "serverjifenfreetimes")) + bought)
				ret.ret = (uint)emLobby2ClientErr.L2C_ARENA_TIMES_LIMIT;
			else
			{
				s.warTimes++;
				s.Save();
				SendRefreshCount(conn, 33, s.warTimes);
				lock (_serverWarFights)
					_serverWarFights[s.charId] = foe;
				ret.self = WarPlayer(s);
				ret.enemy = foe;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SERVERWARATTACK_RET, ret);
		}

		// A win (a skipped fight settled by SkipWon) brings score, marks the opponent beaten and counts for the war's point rewards
		// (config/task Show 3, handed in as quests); every fight brings honour.
		private void ServerWarAttackResult(Connection conn, CLIENT2LOBBY_ServerWarAttackResult_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ServerWarAttackResult_Ret ret = new LOBBY2CLIENT_ServerWarAttackResult_Ret { isSkip = req.isSkip };
			ClientServerWarPlayer foe;
			lock (_serverWarFights)
				if (_serverWarFights.TryGetValue(s.charId, out foe))
					_serverWarFights.Remove(s.charId);
			if (foe == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
			{
				ret.iswin = req.isSkip != 0 ? SkipWon(s, foe.battle_player.effect) : req.iswin;
				if (ret.iswin)
					s.warBeaten.Add(foe.battle_player.charId);
				uint score = ret.iswin ? ServerWarWinScore : ServerWarLoseScore;
				s.warScore += score;
				Credit(s, CoinType.CoinType_ServerWarHonor, ServerWarHonor);
				s.Save();
				SendCoins(conn, CoinType.CoinType_ServerWarHonor);
				if (ret.iswin)
					QuestProgress(conn, ETaskTarget.ETargetType_ServerWarWin);
				ret.sources.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_ServerWarHonor, sourceNum = ServerWarHonor });
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SERVERWARATTACKRESULT_RET, ret);
		}
	}
}
