// Cross-server team war jobs of the stand-in server (registered from ArenaJobs): teams of players online, kept while the server
// runs (create, join an open team, quit, kick, ready), told to every member; the leader's start of the fight, matched against a
// team that waits (kept by its members' ids, so that it fights when its players have gone); and the honour ranking of the server's players.
using System.Collections.Generic;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		// A team's seats (the team view's five).
		private const int TeamSize = 5;

		private class TeamState
		{
			public uint id;
			public bool closed;
			// Members in their places; the first is the leader.
			public readonly List<Connection> members = new List<Connection>();
			public readonly HashSet<ulong> ready = new HashSet<ulong>();
		}

		private readonly List<TeamState> _teams = new List<TeamState>();
		private uint _lastTeamId;
		// The teams that wait for an opponent: their members' ids in their places.
		private readonly List<List<ulong>> _teamsWaiting = new List<List<ulong>>();
		// The honour of a won and of a lost fight while the day's rewarded fights (config/global TeamSourceTimes, and those bought) last; the seconds
		// a team is told to wait; a guard's strength, where a team has fewer players than places.
		private const uint TeamWinHonor = 10;
		private const uint TeamLoseHonor = 5;
		private const uint TeamRewardTimes = 5;
		private const uint TeamWaitSeconds = 60;
		private const uint TeamGuardHp = 50;

		private void ServerTeamWarJobs()
		{
			On<CLIENT2LOBBY_ServerTeamOp_Req>(PacketDef.CLIENT2LOBBY_SERVERTEAMOP_REQ, TeamOp);
			On<CLIENT2LOBBY_ServerTeamGetHonorRank_Req>(PacketDef.CLIENT2LOBBY_SERVERTEAMGETHONORRANK_REQ, TeamHonorRank);
		}

		private TeamState TeamOf(Connection conn)
		{
			_teams.RemoveAll(t => { t.members.RemoveAll(m => m.closed); return t.members.Count == 0; });
			return _teams.Find(t => t.members.Exists(m => m.player.charId == conn.player.charId));
		}

		private static ClientServerTeamPlayer TeamPlayer(TeamState t, Connection m)
		{
			return new ClientServerTeamPlayer { battle_player = ArenaPlayer(m.player), isleader = t.members.IndexOf(m) == 0, pos = (uint)t.members.IndexOf(m) + 1,
				isready = t.ready.Contains(m.player.charId), honor = m.player.teamHonor };
		}

		private static void SendMembers(TeamState t)
		{
			LOBBY2CLIENT_ServerTeamPlayers_Ntf ntf = new LOBBY2CLIENT_ServerTeamPlayers_Ntf();
			foreach (Connection m in t.members)
				ntf.item.Add(TeamPlayer(t, m));
			foreach (Connection m in t.members)
				Send(m, PacketDef.LOBBY2CLIENT_SERVERTEAMPLAYERS_NTF, ntf);
		}

		// A team that waits for an opponent leaves the queue when its members change; they are told the matching is cancelled.
		private void Unqueue(TeamState t)
		{
			if (_teamsWaiting.RemoveAll(w => t.members.Exists(m => w.Contains(m.player.charId))) > 0)
				foreach (Connection m in t.members)
					Send(m, PacketDef.LOBBY2CLIENT_SERVERTEAMWAITFIGHT_NTF, new LOBBY2CLIENT_ServerTeamWaitFight_Ntf { iscancle = true });
		}

		// Leaving (or being kicked) is told to the members left and to the one who left.
		private void LeaveTeam(TeamState t, Connection m, bool kicked)
		{
			Unqueue(t);
			LOBBY2CLIENT_ServerTeamQuit_Ntf ntf = new LOBBY2CLIENT_ServerTeamQuit_Ntf { quitid = m.player.charId, iskick = kicked };
			List<Connection> told = new List<Connection>(t.members);
			t.members.Remove(m);
			t.ready.Remove(m.player.charId);
			foreach (Connection c in told)
				Send(c, PacketDef.LOBBY2CLIENT_SERVERTEAMQUIT_NTF, ntf);
			if (t.members.Count == 0)
				_teams.Remove(t);
		}

		private void TeamOp(Connection conn, CLIENT2LOBBY_ServerTeamOp_Req req)
		{
			LOBBY2CLIENT_ServerTeamOp_Ret ret = new LOBBY2CLIENT_ServerTeamOp_Ret { type = req.type };
			TeamState joined = null;
			lock (_teams)
			{
				TeamState mine = TeamOf(conn);
				switch (req.type)
				{
					case EServerTeamOpType.EServerTeamOpType_Create:
						if (mine != null)
							ret.ret = (uint)emLobby2ClientErr.L2C_STEAM_IN_TEAM;
						else
						{
							joined = new TeamState { id = ++_lastTeamId };
							joined.members.Add(conn);
							_teams.Add(joined);
						}
						break;
					case EServerTeamOpType.EServerTeamOpType_Join:
						// Team 0 searches for any open team with a free place.
						joined = req.teamid == 0 ? _teams.Find(t => !t.closed && t.members.Count < TeamSize) : _teams.Find(t => t.id == req.teamid);
						if (mine != null)
							ret.ret = (uint)emLobby2ClientErr.L2C_STEAM_IN_TEAM;
						else if (joined == null || joined.closed || joined.members.Count >= TeamSize)
						{
							joined = null;
							ret.ret = (uint)emLobby2ClientErr.L2C_STEAM_NOT_EXIST;
						}
						else
						{
							Unqueue(joined);
							joined.members.Add(conn);
						}
						break;
					case EServerTeamOpType.EServerTeamOpType_Quit:
						if (mine == null)
							ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
						else
							LeaveTeam(mine, conn, false);
						break;
					case EServerTeamOpType.EServerTeamOpType_Kick:
						Connection member = mine == null ? null : mine.members.Find(m => m.player.charId == req.memberid);
						if (member == null || mine.members[0] != conn || member == conn)
							ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
						else
							LeaveTeam(mine, member, true);
						break;
					case EServerTeamOpType.EServerTeamOpType_DoReady:
						if (mine == null)
							ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
						else
						{
							bool ready = mine.ready.Add(conn.player.charId) || !mine.ready.Remove(conn.player.charId);
							foreach (Connection m in mine.members)
								Send(m, PacketDef.LOBBY2CLIENT_SERVERTEAMDOREADY_NTF, new LOBBY2CLIENT_ServerTeamDoReady_Ntf { memberid = conn.player.charId, isready = ready });
						}
						break;
					case EServerTeamOpType.EServerTeamOpType_BeginFight:
						if (mine == null || mine.members[0] != conn || mine.members.Exists(m => m != conn && !mine.ready.Contains(m.player.charId)))
							ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
						else
						{
							List<ulong> ids = mine.members.ConvertAll(m => m.player.charId);
							List<ulong> foe = _teamsWaiting.Find(w => !w.Exists(ids.Contains));
							_teamsWaiting.RemoveAll(w => w.Exists(ids.Contains));
							mine.ready.Clear();
							if (foe == null)
							{
								_teamsWaiting.Add(ids);
								foreach (Connection m in mine.members)
									Send(m, PacketDef.LOBBY2CLIENT_SERVERTEAMWAITFIGHT_NTF, new LOBBY2CLIENT_ServerTeamWaitFight_Ntf { seconds = TeamWaitSeconds });
							}
							else
							{
								_teamsWaiting.Remove(foe);
								TeamFight(foe, ids);
							}
						}
						break;
					default:
						ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_PARA_UNVALID;
						break;
				}
				if (joined != null)
					ret.teamid = joined.id;
				else if (mine != null && req.type != EServerTeamOpType.EServerTeamOpType_Quit)
					ret.teamid = mine.id;
				Send(conn, PacketDef.LOBBY2CLIENT_SERVERTEAMOP_RET, ret);
				if (joined != null)
					SendMembers(joined);
			}
		}

		// A member as it fights: online, the state its connection holds; else the saved one.
		private PlayerState TeamMember(ulong id, out Connection online)
		{
			lock (_online)
				online = _online.Find(c => !c.closed && c.player.charId == id);
			return online != null ? online.player : PlayerState.Load(id, _start);
		}

		// The two teams' fighters meet in their places' order, each with the strength of its line-up (its heroes' levels, 100 a
		// level; a guard fills a free place): each loses what the weaker had, and the one left with none is out, the next of its
		// team coming in. The team with a fighter left wins (a win counted for each of its players); the members are told the fight and given
		// their honour (ranked, and as their coin).
		private void TeamFight(List<ulong> team1, List<ulong> team2)
		{
			List<ulong>[] ids = { team1, team2 };
			List<ClientServerTeamPlayer>[] sides = new List<ClientServerTeamPlayer>[2];
			uint[][] hp = { new uint[TeamSize], new uint[TeamSize] };
			PlayerState[][] states = { new PlayerState[TeamSize], new PlayerState[TeamSize] };
			Connection[][] online = { new Connection[TeamSize], new Connection[TeamSize] };
			for (int t = 0; t < 2; t++)
			{
				sides[t] = new List<ClientServerTeamPlayer>();
				for (int i = 0; i < TeamSize; i++)
				{
					ClientBattlePlayer b;
					if (i < ids[t].Count)
					{
						states[t][i] = TeamMember(ids[t][i], out online[t][i]);
						b = ArenaPlayer(states[t][i]);
						foreach (ClientBattleHero h in b.hero)
							hp[t][i] += 100 * h.level;
					}
					else
					{
						b = new ClientBattlePlayer { charName = "Guard", charLevel = 1, photo = 1, isRobot = 1 };
						hp[t][i] = TeamGuardHp;
					}
					b.effect = hp[t][i];
					sides[t].Add(new ClientServerTeamPlayer { battle_player = b, pos = (uint)i + 1, isleader = i == 0, isrobot = i >= ids[t].Count,
						battle_attr = new ServerTeamBattle { hp = hp[t][i] } });
				}
			}
			ClientServerTeamBattleResult res = new ClientServerTeamBattleResult();
			res.item1.AddRange(sides[0]);
			res.item2.AddRange(sides[1]);
			int[] at = { 0, 0 };
			int[][] kills = { new int[TeamSize], new int[TeamSize] };
			while (at[0] < TeamSize && at[1] < TeamSize)
			{
				uint blow = System.Math.Min(hp[0][at[0]], hp[1][at[1]]);
				ClientServerTeamFightTurn turn = new ClientServerTeamFightTurn { pos1 = (uint)at[0], pos2 = (uint)at[1], hp1 = blow, hp2 = blow };
				hp[0][at[0]] -= blow;
				hp[1][at[1]] -= blow;
				turn.dead1 = hp[0][at[0]] == 0;
				turn.dead2 = hp[1][at[1]] == 0;
				res.turn.Add(turn);
				if (turn.dead2 && !turn.dead1)
					kills[0][at[0]]++;
				if (turn.dead1 && !turn.dead2)
					kills[1][at[1]]++;
				if (turn.dead1) at[0]++;
				if (turn.dead2) at[1]++;
			}
			res.winteam = at[0] < TeamSize ? 1u : at[1] < TeamSize ? 2u : 0u;
			// The winners' players who put a fighter out.
			for (int t = 0; t < 2; t++)
				for (int i = 0; i < ids[t].Count; i++)
					if (res.winteam == t + 1 && kills[t][i] > 0)
						res.mvp.Add(ids[t][i]);
			for (int t = 0; t < 2; t++)
				for (int i = 0; i < ids[t].Count; i++)
				{
					PlayerState p = states[t][i];
					bool win = res.winteam == t + 1;
					LOBBY2CLIENT_ServerTeamFightReuslt_Ntf ntf = new LOBBY2CLIENT_ServerTeamFightReuslt_Ntf { iswin = win, charid = p.charId };
					uint bought;
					if (win)
						p.teamWins++;
					p.bought.TryGetValue(eRefershType.ePriceType_STeamSourceTimes, out bought);
					if (p.teamRewards < TeamRewardTimes + bought)
					{
						p.teamRewards++;
						uint honor = win ? TeamWinHonor : TeamLoseHonor;
						p.teamHonor += honor;
						Credit(p, CoinType.CoinType_TeamHonor, honor);
						ntf.sources.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_TeamHonor, sourceNum = honor });
					}
					p.Save();
					if (online[t][i] == null)
						continue;
					ntf.res = new ClientServerTeamBattleResult { myteam = (uint)t + 1, winteam = res.winteam };
					ntf.res.item1.AddRange(res.item1);
					ntf.res.item2.AddRange(res.item2);
					ntf.res.turn.AddRange(res.turn);
					ntf.res.mvp.AddRange(res.mvp);
					ntf.ismvp = res.mvp.Contains(p.charId);
					SendRefreshCount(online[t][i], (uint)Zenlavio.Game.ERefershType.ServerTeamWarCanGetRewardTimes, p.teamRewards);
					SendRefreshCount(online[t][i], (uint)Zenlavio.Game.ERefershType.ServerTeamWarWinTimes, p.teamWins);
					SendCoins(online[t][i], CoinType.CoinType_TeamHonor);
					Send(online[t][i], PacketDef.LOBBY2CLIENT_SERVERTEAMFIGHTRESULT_NTF, ntf);
				}
		}

		// The server's players by honour; `onlymine` asks for the player's own place and honour alone.
		private void TeamHonorRank(Connection conn, CLIENT2LOBBY_ServerTeamGetHonorRank_Req req)
		{
			LOBBY2CLIENT_ServerTeamGetHonorRank_Ret ret = new LOBBY2CLIENT_ServerTeamGetHonorRank_Ret { charid = conn.player.charId, onlymine = req.onlymine };
			List<PlayerState> all = AllPlayers();
			all.Sort((a, b) => a.teamHonor != b.teamHonor ? b.teamHonor.CompareTo(a.teamHonor) : a.charId.CompareTo(b.charId));
			ret.myrank = (uint)all.FindIndex(p => p.charId == conn.player.charId) + 1;
			ret.myhonor = conn.player.teamHonor;
			if (!req.onlymine)
				foreach (PlayerState p in all)
					ret.item.Add(new ClientServerTeamPlayer { battle_player = ArenaPlayer(p), pos = (uint)ret.item.Count + 1, honor = p.teamHonor });
			Send(conn, PacketDef.LOBBY2CLIENT_SERVERTEAMGETHONORRANK_RET, ret);
		}
	}
}
