// Battle modes of the stand-in server: the crusade's robots and opponents, and the fights of the other modes of the battle hub.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		private void ModeJobs()
		{
			On<CLIENT2LOBBY_GetRobotEffect_Req>(PacketDef.CLIENT2LOBBY_GETROBOTEFFECT_REQ, RobotEffects);
			On<CLIENT2LOBBY_GetExpeditionBattlePlayer_Req>(PacketDef.CLIENT2LOBBY_GETEXPEDITIONBATTLEPLAYER_REQ, CrusadeOpponent);
			On<CLIENT2LOBBYRebelArmyBattleStartReq>(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BATTLE_START_REQ, WorldBossAttack);
			On<CLIENT2LOBBYRebelArmyBossShareReq>(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_SHARE_REQ, (conn, req) =>
				Send(conn, PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET, new LOBBY2CLIENTRebelArmyBossShareRet()));
		}

		// A robot's power: its level (config/playerrobot/<id>) times 100.
		private static uint RobotPower(uint robotId)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "config", "playerrobot", robotId + ".asset.json");
			if (!File.Exists(file))
				return 0;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				return doc.RootElement.GetProperty("playerRobotLv").GetUInt32() * 100;
		}

		private static void RobotEffects(Connection conn, CLIENT2LOBBY_GetRobotEffect_Req req)
		{
			LOBBY2CLIENT_GetRobotEffect_Ret ret = new LOBBY2CLIENT_GetRobotEffect_Ret();
			foreach (uint id in req.robotid)
				ret.item.Add(new RobotEffect { id = id, effect = RobotPower(id) });
			Send(conn, PacketDef.LOBBY2CLIENT_GetRobotEffect_RET, ret);
		}

		// The player's side: the heroes of the formation.
		private static ClientBattlePlayer MdMe(PlayerState s)
		{
			ClientBattlePlayer me = new ClientBattlePlayer { charId = s.charId, charName = s.name, charLevel = s.level, photo = s.photo, vipLevel = s.vipLevel, position = s.position };
			uint pos = 0;
			foreach (HeroState h in s.heroes)
				if (s.formation.Contains(h.templateId))
					me.hero.Add(new ClientBattleHero { templateId = h.templateId, level = h.level, evolutionLevel = h.star, postion = pos++ });
			return me;
		}

		// A robot's side: the client builds its heroes from config/playerrobot.
		private static ClientBattlePlayer MdRobot(uint robotId)
		{
			return new ClientBattlePlayer { charId = robotId, isRobot = 1, effect = RobotPower(robotId) };
		}

		// The next crusade stage's opponent: config/crusade's robot of the stage after those cleared.
		private static void CrusadeOpponent(Connection conn, CLIENT2LOBBY_GetExpeditionBattlePlayer_Req req)
		{
			LOBBY2CLIENT_GetExpeditionBattlePlayer_Ret ret = new LOBBY2CLIENT_GetExpeditionBattlePlayer_Ret();
			ret.chapterId = conn.player.crusade + 1;
			string robot = EqCell("crusade", ret.chapterId, "RobotID");
			if (robot == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_CRUSADE_MAX_NOT_ENOUGH;
			else
			{
				ret.battle_player = MdMe(conn.player);
				ret.enemy_player = MdRobot(uint.Parse(robot));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET, ret);
		}
	
		// An attack on a found boss costs its tokens (config/global BossNormalAttackResource, BossToBlowResource: 1 or 3).
		private static void WorldBossAttack(Connection conn, CLIENT2LOBBYRebelArmyBattleStartReq req)
		{
			LOBBY2CLIENTRebelArmyBattleStartRet ret = new LOBBY2CLIENTRebelArmyBattleStartRet { attackType = req.attackType };
			RebelArmyBoss boss = WorldBosses(conn).Find(b => b.ownerUserId == req.ownerUserId);
			string cost = EqCell("global", null, req.attackType == 0 ? "BossNormalAttackResource" : "BossToBlowResource");
			if (boss == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (!EqPay(conn, cost))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				conn.player.Save();
				ret.boss = boss;
				ret.battle_player = MdMe(conn.player);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET, ret);
		}
	}
}
