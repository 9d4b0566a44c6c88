// Arena jobs of the stand-in server: the arena's opponents, resets and challenges, the uncharted chapters (info, entering and leaving one), and the world bosses (list, reminder).
using System.Collections.Generic;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		// A new player stands at this arena rank; the opponents are the three places above it.
		private const uint ArenaRank = 100;

		private void ArenaJobs()
		{
			On<CLIENT2LOBBY_GetArenaInfo_Req>(PacketDef.CLIENT2LOBBY_GET_ARENAINFO_REQ, ArenaInfo);
			On<CLIENT2LOBBY_ResetArena_Req>(PacketDef.CLIENT2LOBBY_RESET_ARENA_REQ, ResetArena);
			On<CLIENT2LOBBY_ChallengeArena_Req>(PacketDef.CLIENT2LOBBY_CHALLENGE_ARENA_REQ, ChallengeArena);
			On<CLIENT2LOBBY_GetSecretHoleInfo_Req>(PacketDef.CLIENT2LOBBY_GETSECRETHOLEINFO_REQ, SecretHoleInfo);
			On<CLIENT2LOBBY_ChooseSecretHole_Req>(PacketDef.CLIENT2LOBBY_CHOOSESECRETHOLE_REQ, ChooseSecretHole);
			On<CLIENT2LOBBYRebelArmyBossReq>(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_REQ, RebelArmyBosses);
			On<CLIENT2LOBBYRebelArmyBossTipReq>(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_TIP_REQ, (conn, req) =>
				Send(conn, PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET, new LOBBY2CLIENTRebelArmyBossTipRet { num = (uint)WorldBosses(conn).Count }));
		}

		private static ClientBattlePlayer ArenaPlayer(PlayerState p)
		{
			return new ClientBattlePlayer { charId = p.charId, charName = p.name, charLevel = p.level, photo = p.photo, vipLevel = p.vipLevel };
		}

		private static List<ClientArenaOpponent> ArenaOpponents(Connection conn)
		{
			List<ClientArenaOpponent> list = new List<ClientArenaOpponent>();
			for (uint r = ArenaRank - 3; r < ArenaRank; r++)
				list.Add(new ClientArenaOpponent { rank = r, battle_player = new ClientBattlePlayer { charName = "Guard " + r, charLevel = conn.player.level, photo = conn.player.photo, isRobot = 1, effect = 1000 * (ArenaRank - r) } });
			return list;
		}

		private static void ArenaInfo(Connection conn, CLIENT2LOBBY_GetArenaInfo_Req req)
		{
			LOBBY2CLIENT_GetArenaInfo_Ret ret = new LOBBY2CLIENT_GetArenaInfo_Ret { rank = ArenaRank, bestRank = ArenaRank };
			ret.formation.AddRange(conn.player.formation);
			ret.opponentList.AddRange(ArenaOpponents(conn));
			Send(conn, PacketDef.LOBBY2CLIENT_GET_ARENAINFO_RET, ret);
		}

		// Type 2 buys attempts with the diamonds the client showed; every reset hands the opponents back.
		private static void ResetArena(Connection conn, CLIENT2LOBBY_ResetArena_Req req)
		{
			LOBBY2CLIENT_ResetArena_Ret ret = new LOBBY2CLIENT_ResetArena_Ret { type = req.type };
			ret.opponentList.AddRange(ArenaOpponents(conn));
			Send(conn, PacketDef.LOBBY2CLIENT_RESET_ARENA_RET, ret);
		}

		private static void ChallengeArena(Connection conn, CLIENT2LOBBY_ChallengeArena_Req req)
		{
			List<ClientArenaOpponent> all = ArenaOpponents(conn);
			LOBBY2CLIENT_ChallengeArena_Ret ret = new LOBBY2CLIENT_ChallengeArena_Ret();
			if (req.opponentIndex >= all.Count)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
			{
				ret.battle_player = ArenaPlayer(conn.player);
				ret.enemy_player = all[(int)req.opponentIndex].battle_player;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHALLENGE_ARENA_RET, ret);
		}

		// Every character has found one boss of its own level (config/rebelarmy 1), at full health.
		private static List<RebelArmyBoss> WorldBosses(Connection conn)
		{
			List<RebelArmyBoss> list = new List<RebelArmyBoss>();
			if (conn.player != null && conn.player.HasCharacter)
				list.Add(new RebelArmyBoss { ownerUserId = conn.player.charId, index = 1, lv = conn.player.level, maxHealth = 10000 * conn.player.level,
					curHealth = 10000 * conn.player.level, createTime = conn.player.createTime, name = System.Text.Encoding.UTF8.GetBytes(conn.player.name) });
			return list;
		}

		private static void RebelArmyBosses(Connection conn, CLIENT2LOBBYRebelArmyBossReq req)
		{
			LOBBY2CLIENTRebelArmyBossRet ret = new LOBBY2CLIENTRebelArmyBossRet();
			ret.bossList.AddRange(WorldBosses(conn));
			ret.num = (uint)ret.bossList.Count;
			Send(conn, PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_RET, ret);
		}

		// One chapter is open, with no stage cleared; the chosen chapter is kept on the connection's run.
		private static void SecretHoleInfo(Connection conn, CLIENT2LOBBY_GetSecretHoleInfo_Req req)
		{
			LOBBY2CLIENT_GetSecretHoleInfo_Ret ret = new LOBBY2CLIENT_GetSecretHoleInfo_Ret { currid = conn.player.secretHole };
			ret.hole.Add(new SecretHole { id = 1 });
			if (ret.currid != 0) ret.robot.AddRange(SecretHoleRobots());
			Send(conn, PacketDef.LOBBY2CLIENT_GETSECRETHOLEINFO_RET, ret);
		}

		// The power of the chapter's robots (config/damijing: robots 1 to 3, one per difficulty).
		private static List<RobotEffect> SecretHoleRobots()
		{
			List<RobotEffect> list = new List<RobotEffect>();
			for (uint id = 1; id <= 3; id++)
				list.Add(new RobotEffect { id = id, effect = 500 * id });
			return list;
		}

		private static void ChooseSecretHole(Connection conn, CLIENT2LOBBY_ChooseSecretHole_Req req)
		{
			LOBBY2CLIENT_ChooseSecretHole_Ret ret = new LOBBY2CLIENT_ChooseSecretHole_Ret { enterorquit = req.enterorquit, max_id = 1 };
			if (req.enterorquit == 1 && req.id != 1)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
			{
				conn.player.secretHole = ret.currid = req.enterorquit == 1 ? req.id : 0;
				conn.player.Save();
				if (ret.currid != 0) ret.robot.AddRange(SecretHoleRobots());
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHOOSESECRETHOLE_RET, ret);
		}
	}
}
