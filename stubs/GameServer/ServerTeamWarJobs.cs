// Cross-server team war jobs of the stand-in server (registered from ArenaJobs): teams of players online, kept while the server
// runs (create, join an open team, quit, kick, ready), told to every member; and the honour ranking of the server's players.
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

		// Leaving (or being kicked) is told to the members left and to the one who left.
		private void LeaveTeam(TeamState t, Connection m, bool kicked)
		{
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
							ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_NOT_EXISTS;
						}
						else
							joined.members.Add(conn);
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
