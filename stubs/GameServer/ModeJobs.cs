// Battle modes of the stand-in server: the crusade's robots and opponents, and the fights of the other modes of the battle hub.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		// Team battle rooms by leader: the raid (config/raid id) and the members' links, leader first.
		private class RaidRoom
		{
			public uint raid;
			public readonly List<Connection> members = new List<Connection>();
			// Friends the leader asked to help, from their saved states (they need not be online).
			public readonly List<PlayerState> helpers = new List<PlayerState>();
			// The fight: on from the battle start, the bosses fought, when the current one's time ends, and the round's clock.
			public bool battling;
			public uint count;
			public uint endTime;
			public System.Threading.Timer timer;
		}

		// Seconds of the start countdown and of each boss of a team battle.
		private const uint RaidCountdown = 3;
		private const uint RaidBossSeconds = 10;

		private readonly Dictionary<ulong, RaidRoom> _raidRooms = new Dictionary<ulong, RaidRoom>();

		private void ModeJobs()
		{
			On<CLIENT2LOBBY_GetRobotEffect_Req>(PacketDef.CLIENT2LOBBY_GETROBOTEFFECT_REQ, RobotEffects);
			On<CLIENT2LOBBY_GetExpeditionBattlePlayer_Req>(PacketDef.CLIENT2LOBBY_GETEXPEDITIONBATTLEPLAYER_REQ, CrusadeOpponent);
			On<CLIENT2LOBBY_GetSearchTombInfo_Req>(PacketDef.CLIENT2LOBBY_GETSEARCHTOMBINFO_REQ, (conn, req) => TombInfo(conn, null, false));
			On<CLIENT2LOBBY_SearchTombGo_Req>(PacketDef.CLIENT2LOBBY_SEARCHTOMBGO_REQ, TombGo);
			On<CLIENT2LOBBY_SearchTombEventDone_Req>(PacketDef.CLIENT2LOBBY_SEARCHTOMBEVENTDONE_REQ, TombEventDone);
			// The hunt's state comes with the login data, and with a new character.
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, conn => { if (conn.player != null && conn.player.HasCharacter) TombInfo(conn, null, false); });
			After(PacketDef.CLIENT2LOBBY_CREATE_CHAR_REQ, conn => { if (conn.player != null && conn.player.HasCharacter) TombInfo(conn, null, false); });
			On<CLIENT2LOBBYGetRaidTeamReq>(PacketDef.CLIENT2LOBBY_GET_RAID_TEAM_REQ, RaidTeams);
			On<CLIENT2LOBBYCreateRaidTeamReq>(PacketDef.CLIENT2LOBBY_CREATE_RAID_TEAM_REQ, CreateRaidTeam);
			On<CLIENT2LOBBYOptRaidTeamReq>(PacketDef.CLIENT2LOBBY_OPT_RAID_TEAM_REQ, OptRaidTeam);
			On<CLIENT2LOBBY_InviteFriendTeam_Req>(PacketDef.CLIENT2LOBBY_INVITEFRIENDTEAM_REQ, InviteRaidFriend);
			On<CLIENT2LOBBYRobPlayerReq>(PacketDef.CLIENT2LOBBY_ROBPLAYER_REQ, RobPlayers);
			On<CLIENT2LOBBYRobTreasureBattleStartReq>(PacketDef.CLIENT2LOBBY_ROB_TREASURE_BATTLE_START_REQ, RobStart);
			On<CLIENT2LOBBYRobTreasureBattleEndReq>(PacketDef.CLIENT2LOBBY_ROB_TREASURE_BATTLE_END_REQ, RobEnd);
			On<CLIENT2LOBBYRobOpenBoxReq>(PacketDef.CLIENT2LOBBY_ROB_OPEN_BOX_REQ, RobOpenBox);
			On<CLIENT2LOBBYTreasureCombineReq>(PacketDef.CLIENT2LOBBY_TREASURE_COMBINE_REQ, TreasureCombine);
			On<CLIENT2LOBBYUseItemSpecialReq>(PacketDef.CLIENT2LOBBY_USE_ITEM_SPECAIL_REQ, UseTruce);
			On<CLIENT2LOBBY_ExpeditionResult>(PacketDef.CLIENT2LOBBY_EXPEDITION_RESULT, CrusadeResult);
			// A reset takes the ladder back to its first stage; the stages cleared before may then be swept.
			After(PacketDef.CLIENT2LOBBY_RESET_EXPEDITION_REQ, conn => { conn.player.crusade = 0; conn.player.Save(); CrusadeSweepable(conn); });
			On<CLIENT2LOBBY_AttackSecretHole_Req>(PacketDef.CLIENT2LOBBY_ATTACKSECRETHOLE_REQ, HoleAttack);
			On<CLIENT2LOBBY_AttackSecretHoleResult_Req>(PacketDef.CLIENT2LOBBY_ATTACKSECRETHOLERESULT_REQ, HoleResult);
			On<CLIENT2LOBBY_OpenSecretHoleBox_Req>(PacketDef.CLIENT2LOBBY_OPENSECRETHOLEBOX_REQ, HoleOpenBox);
			On<CLIENT2LOBBY_SweepSecretHole_Req>(PacketDef.CLIENT2LOBBY_SWEEPSECRETHOLE_REQ, HoleSweep);
			On<CLIENT2LOBBY_BuySecretHoleBuff_Req>(PacketDef.CLIENT2LOBBY_BUYSECRETHOLEBUFF_REQ, HoleBuyBuff);
			On<CLIENT2LOBBY_BuySecretHoleGoods_Req>(PacketDef.CLIENT2LOBBY_BUYSECRETHOLEGOODS_REQ, HoleBuyGoods);
			On<CLIENT2LOBBYRebelArmyBattleEndReq>(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BATTLE_END_REQ, WorldBossEnd);
			// The modes' rankings; the other rankings stay with the handler before.
			Action<Connection, byte[]> ranks = handlers[(uint)PacketDef.CLIENT2LOBBY_GETRANKDATA_REQ];
			handlers[(uint)PacketDef.CLIENT2LOBBY_GETRANKDATA_REQ] = (conn, body) =>
			{
				CLIENT2LOBBY_GetRankData_Req req = (CLIENT2LOBBY_GetRankData_Req)GameBase.Protocol.ProtocolPacket.Deserialize(typeof(CLIENT2LOBBY_GetRankData_Req), body);
				if (ModeRankValue(req.type, conn.player) == null)
					ranks(conn, body);
				else
					ModeRank(conn, req.type);
			};
			// Leaving the uncharted chapter ends its run.
			After(PacketDef.CLIENT2LOBBY_CHOOSESECRETHOLE_REQ, conn => { if (conn.player.secretHole == 0) { conn.player.holeFloor = conn.player.holeStars = conn.player.holeBoxes = 0; conn.player.Save(); } });
			On<CLIENT2LOBBYRebelArmyBattleStartReq>(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BATTLE_START_REQ, WorldBossAttack);
			On<CLIENT2LOBBYRebelArmyBossShareReq>(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_SHARE_REQ, (conn, req) =>
			{
				conn.player.bossShared = true;
				conn.player.Save();
				Send(conn, PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET, new LOBBY2CLIENTRebelArmyBossShareRet());
			});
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

		// A robot's side: its heroes (config/playerrobot/<id> HeroRobotID_1..6, each config/herorobot/<id>).
		private static ClientBattlePlayer MdRobot(uint robotId)
		{
			ClientBattlePlayer robot = new ClientBattlePlayer { charId = robotId, isRobot = 1, effect = RobotPower(robotId) };
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "config", "playerrobot", robotId + ".asset.json");
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				for (uint i = 1; i <= 6; i++)
				{
					JsonElement id;
					if (!doc.RootElement.TryGetProperty("heroRobotID_" + i, out id) || id.GetUInt32() == 0)
						continue;
					string heroFile = Path.Combine(AppContext.BaseDirectory, "Resources", "config", "herorobot", id.GetUInt32() + ".asset.json");
					using (JsonDocument hero = JsonDocument.Parse(File.ReadAllText(heroFile)))
						robot.hero.Add(new ClientBattleHero { templateId = hero.RootElement.GetProperty("heroId").GetUInt32(),
							level = hero.RootElement.GetProperty("heroLv").GetUInt32(), evolutionLevel = hero.RootElement.GetProperty("star").GetUInt32(), postion = i - 1 });
				}
			return robot;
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
				// Each hero's attack (its config/hero base attack), which the client sets for the fight (tripled for full force).
				foreach (ClientBattleHero h in ret.battle_player.hero)
					h.effect = (uint)new Zenlavio.Hero.Model.HeroInfo(h.templateId).data.propertyData.basePhyAtk;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET, ret);
		}
	
		// Adds coins and sends their new values.
		private static void MdGive(Connection conn, CoinType coin, uint n)
		{
			uint have;
			if (coin == CoinType.CoinType_Exp)
				have = (conn.player.exp += n) - n;
			else
			{
				conn.player.coins.TryGetValue(coin, out have);
				conn.player.coins[coin] = have + n;
			}
			conn.player.Save();
			LOBBY2CLIENT_CharBaseInfoUpdate upd = new LOBBY2CLIENT_CharBaseInfoUpdate();
			upd.attrList.Add(new ClientBaseAttr { attrType = coin, attrVal = have + n });
			Send(conn, PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE, upd);
		}

		// The hunt (one chapter, config/xunlong 1): the squares passed, the event waiting, the one just done with its rewards.
		private static void TombInfo(Connection conn, LOBBY2CLIENT_GetSearchTombInfo_Ntf ret, bool moved)
		{
			PlayerState s = conn.player;
			ret = ret ?? new LOBBY2CLIENT_GetSearchTombInfo_Ntf();
			ret.id = 1;
			ret.step = 1;
			ret.rate = s.tombRate;
			ret.@event = s.tombEvent;
			ret.isgo = moved;
			ret.self = MdMe(s);
			if (EqCell("xunlongevent", s.tombEvent, "eventtype") == "2")
			{
				// The rival hunter: a robot player (config/playerrobot 2).
				ret.opponent = MdRobot(2);
				ret.opponent.charName = RobotName(2);
				ret.opponent.charLevel = RobotPower(2) / 100;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETSEARCHTOMBINFO_NTF, ret);
		}

		// A move costs a move point and passes a square; the event of that square (config/xunlongevent, by square) waits there.
		private static void TombGo(Connection conn, CLIENT2LOBBY_SearchTombGo_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_GetSearchTombInfo_Ntf ret = new LOBBY2CLIENT_GetSearchTombInfo_Ntf();
			if (s.tombEvent != 0 || s.tombRate >= uint.Parse(EqCell("xunlong", 1, "total")))
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (!EqPay(conn, "1;" + (uint)CoinType.CoinType_TombMovePoint + ";1"))
				ret.ret = (uint)emLobby2ClientErr.L2C_ENERY_NOT_ENOUGH;
			else
			{
				s.tombRate++;
				s.tombEvent = EqCell("xunlongevent", s.tombRate, "id") == null ? 0 : s.tombRate;
				s.Save();
			}
			TombInfo(conn, ret, ret.ret == 0);
		}

		// Choice 1 meets the event (a trap takes its key item; a fight counts when won) and moves on its success squares with
		// 100 gold; choice 2 runs away with its fail squares. At the end of the hunt (no event, all squares passed) the fight is
		// the boss's: won, it brings 100 gold and the hunt starts over.
		private static void TombEventDone(Connection conn, CLIENT2LOBBY_SearchTombEventDone_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_GetSearchTombInfo_Ntf ret = new LOBBY2CLIENT_GetSearchTombInfo_Ntf { iswin = req.iswin };
			string key = EqCell("xunlongevent", s.tombEvent, "keyitem");
			bool met = req.choose == 1 && req.iswin;
			bool boss = s.tombEvent == 0 && s.tombRate >= uint.Parse(EqCell("xunlong", 1, "total"));
			if (key == null && !boss)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (met && !boss && key != "0" && !EqPay(conn, key))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				ret.done_event = s.tombEvent;
				if (!boss)
					s.tombRate += uint.Parse(EqCell("xunlongevent", s.tombEvent, met ? "jindusuccess" : "jindufail"));
				else if (met)
					s.tombRate = 0;
				s.tombEvent = 0;
				if (met)
				{
					ret.sources.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_Copper, sourceNum = 100 });
					MdGive(conn, CoinType.CoinType_Copper, 100);
				}
				s.Save();
			}
			TombInfo(conn, ret, false);
		}
	
		private static ClientRaidTeamArmy RaidArmy(ulong leader, RaidRoom room)
		{
			ClientRaidTeamArmy army = new ClientRaidTeamArmy { index = room.raid, leaderId = leader, status = room.battling ? RaidTeamStatus.RTS_BATTLEING : RaidTeamStatus.RTS_READY,
				monsterIndex = uint.Parse(EqCell("raid", room.raid, "bossid")), needTime = RaidBossSeconds, endTime = room.endTime, count = room.count };
			List<PlayerState> players = room.members.ConvertAll(m => m.player);
			players.AddRange(room.helpers);
			foreach (PlayerState p in players)
			{
				ClientRaidTeamInfo info = new ClientRaidTeamInfo { charId = p.charId, charName = System.Text.Encoding.UTF8.GetBytes(p.name), photo = p.photo, charLevel = p.level, vipLevel = p.vipLevel,
					effect = p.power };
				uint pos = 0;
				foreach (HeroState h in p.heroes)
					if (p.formation.Contains(h.templateId))
						info.hero.Add(new ClientRaidTeamHeroInfo { heroIndex = h.templateId, evolutionLevel = h.star, position = pos++ });
				army.player.Add(info);
			}
			return army;
		}

		// Tells each member (and the one who left or was removed) what changed in the room.
		private static void RaidNotice(RaidRoom room, ulong leader, RaidTeamNtf what, ulong who, ulong dst, IEnumerable<Connection> also)
		{
			List<Connection> to = new List<Connection>(room.members);
			to.AddRange(also);
			foreach (Connection m in to)
				if (!m.closed)
					Send(m, PacketDef.LOBBY2CLIENT_RAID_TEAM_NTF, new LOBBY2CLIENTRaidTeamNtf { opt = what, charId = who, dstCharId = dst, team = RaidArmy(leader, room) });
		}

		private void RaidTeams(Connection conn, CLIENT2LOBBYGetRaidTeamReq req)
		{
			LOBBY2CLIENTGetRaidTeamRet ret = new LOBBY2CLIENTGetRaidTeamRet();
			lock (_raidRooms)
			{
				foreach (KeyValuePair<ulong, RaidRoom> r in _raidRooms)
					ret.team.Add(RaidArmy(r.Key, r.Value));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GET_RAID_TEAM_RET, ret);
		}

		// A player leads one room of a raid of config/raid that the level reaches.
		private void CreateRaidTeam(Connection conn, CLIENT2LOBBYCreateRaidTeamReq req)
		{
			LOBBY2CLIENTCreateRaidTeamRet ret = new LOBBY2CLIENTCreateRaidTeamRet();
			string need = EqCell("raid", req.index, "needlv");
			lock (_raidRooms)
			{
				if (need == null || conn.player.level < uint.Parse(need) || InRaidRoom(conn.player.charId) != 0)
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				Send(conn, PacketDef.LOBBY2CLIENT_CREATE_RAID_TEAM_RET, ret);
				if (ret.ret != 0)
					return;
				RaidRoom room = new RaidRoom { raid = req.index };
				room.members.Add(conn);
				_raidRooms[conn.player.charId] = room;
				RaidNotice(room, conn.player.charId, RaidTeamNtf.RTN_ENTER, conn.player.charId, 0, new Connection[0]);
			}
		}

		// The leader of the room the player is in (0: none).
		private ulong InRaidRoom(ulong charId)
		{
			foreach (KeyValuePair<ulong, RaidRoom> r in _raidRooms)
				if (r.Value.members.Exists(m => m.player.charId == charId))
					return r.Key;
			return 0;
		}

		// Entering a room with a free place, leaving it (the leader's leaving disbands it), and the leader removing a member.
		private void OptRaidTeam(Connection conn, CLIENT2LOBBYOptRaidTeamReq req)
		{
			LOBBY2CLIENTOptRaidTeamRet ret = new LOBBY2CLIENTOptRaidTeamRet { opt = (uint)req.opt };
			ulong me = conn.player.charId;
			lock (_raidRooms)
			{
				RaidRoom room;
				_raidRooms.TryGetValue(req.leaderId, out room);
				Connection target = room == null ? null : room.members.Find(m => m.player.charId == req.charId);
				PlayerState helper = room == null ? null : room.helpers.Find(h => h.charId == req.charId);
				if (room == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				else if (req.opt == RaidTeamOpt.RTO_ENTER && (InRaidRoom(me) != 0 || room.members.Count + room.helpers.Count >= uint.Parse(EqCell("raid", room.raid, "team"))))
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				else if (req.opt == RaidTeamOpt.RTO_KICK_PERSON && me != req.leaderId)
					ret.ret = (uint)emLobby2ClientErr.L2C_RAID_TEAM_NOT_LEADER;
				else if (req.opt == RaidTeamOpt.RTO_KICK_PERSON && ((target == null && helper == null) || target == conn))
					ret.ret = (uint)emLobby2ClientErr.L2C_RAID_TEAM_KICKED_NOT_TEAM;
				else if (req.opt == RaidTeamOpt.RTO_CANCEL && !room.members.Contains(conn))
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				else if (req.opt == RaidTeamOpt.RTO_BATTLE_TIMER && (me != req.leaderId || room.battling))
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				else if (req.opt == RaidTeamOpt.RTO_BATTLE_START && !room.members.Contains(conn))
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				else if (req.opt != RaidTeamOpt.RTO_ENTER && req.opt != RaidTeamOpt.RTO_KICK_PERSON && req.opt != RaidTeamOpt.RTO_CANCEL
					&& req.opt != RaidTeamOpt.RTO_BATTLE_TIMER && req.opt != RaidTeamOpt.RTO_BATTLE_START)
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				Send(conn, PacketDef.LOBBY2CLIENT_OPT_RAID_TEAM_RET, ret);
				if (ret.ret != 0)
					return;
				if (req.opt == RaidTeamOpt.RTO_ENTER)
				{
					room.members.Add(conn);
					RaidNotice(room, req.leaderId, RaidTeamNtf.RTN_ENTER, me, 0, new Connection[0]);
				}
				else if (req.opt == RaidTeamOpt.RTO_KICK_PERSON && target != null)
				{
					room.members.Remove(target);
					RaidNotice(room, req.leaderId, RaidTeamNtf.RTN_KICK_PERSON, me, target.player.charId, new[] { target });
				}
				else if (req.opt == RaidTeamOpt.RTO_KICK_PERSON)
				{
					// A friend helping leaves the room too; told when online.
					room.helpers.Remove(helper);
					RaidNotice(room, req.leaderId, RaidTeamNtf.RTN_KICK_PERSON, me, helper.charId, Readers(new List<ulong> { helper.charId }));
				}
				else if (req.opt == RaidTeamOpt.RTO_BATTLE_TIMER)
				{
					foreach (Connection m in room.members)
						if (!m.closed)
							Send(m, PacketDef.LOBBY2CLIENT_RAID_TEAM_NTF, new LOBBY2CLIENTRaidTeamNtf { opt = RaidTeamNtf.RTN_BATTLE_TIMER, charId = me, team = RaidArmy(req.leaderId, room), timer = RaidCountdown });
				}
				else if (req.opt == RaidTeamOpt.RTO_BATTLE_START)
				{
					// Each member's countdown asks for the start: the first one starts the fight.
					if (room.battling)
						return;
					room.battling = true;
					room.endTime = Now() + RaidBossSeconds;
					RaidNotice(room, req.leaderId, RaidTeamNtf.RTN_BATTLE_START, me, 0, new Connection[0]);
					ulong leader = req.leaderId;
					room.timer = new System.Threading.Timer(_ => RaidBossEnd(leader, room), null, RaidBossSeconds * 1000, RaidBossSeconds * 1000);
				}
				else if (me == req.leaderId)
				{
					if (room.timer != null)
						room.timer.Dispose();
					_raidRooms.Remove(req.leaderId);
					RaidNotice(room, req.leaderId, RaidTeamNtf.RTN_TEAM_CANCEL, me, 0, new Connection[0]);
				}
				else
				{
					room.members.Remove(conn);
					RaidNotice(room, req.leaderId, RaidTeamNtf.RTN_PERSON_CANCEL, me, 0, new[] { conn });
				}
			}
		}
	
		// The leader of a room not yet fighting adds a friend who is in no room to a free place; the room hears of it as an entry.
		private void InviteRaidFriend(Connection conn, CLIENT2LOBBY_InviteFriendTeam_Req req)
		{
			ulong me = conn.player.charId;
			PlayerState friend = Player(req.friendid);
			lock (_raidRooms)
			{
				RaidRoom room;
				if (!_raidRooms.TryGetValue(me, out room) || room.battling || friend == null || !conn.player.friends.Contains(friend.charId)
					|| InRaidRoom(friend.charId) != 0 || room.helpers.Exists(h => h.charId == friend.charId)
					|| room.members.Count + room.helpers.Count >= uint.Parse(EqCell("raid", room.raid, "team")))
					return;
				room.helpers.Add(friend);
				RaidNotice(room, me, RaidTeamNtf.RTN_ENTER, friend.charId, 0, new Connection[0]);
			}
		}

		// A boss's time is out: each member with a team battle count left pays one and gets the raid's loot and box; all get the
		// next boss. While a member fights, each friend helping with a count left gets them too, on the saved state.
		private void RaidBossEnd(ulong leader, RaidRoom room)
		{
			lock (_raidRooms)
			{
				RaidRoom now;
				if (!_raidRooms.TryGetValue(leader, out now) || now != room)
				{
					room.timer.Dispose();
					return;
				}
				room.count++;
				room.endTime = Now() + RaidBossSeconds;
				foreach (Connection m in room.members)
				{
					if (m.closed)
						continue;
					LOBBY2CLIENTRaidTeamNtf ntf = new LOBBY2CLIENTRaidTeamNtf { opt = RaidTeamNtf.RTN_BATTLE_RESTART, charId = m.player.charId, team = RaidArmy(leader, room) };
					ntf.attackCount = RaidLoot(m.player, m, room, ntf);
					Send(m, PacketDef.LOBBY2CLIENT_RAID_TEAM_NTF, ntf);
				}
				if (room.members.Exists(m => !m.closed))
					foreach (PlayerState h in room.helpers)
					{
						Connection live = Readers(new List<ulong> { h.charId }).FirstOrDefault();
						RaidLoot(live != null ? live.player : Player(h.charId), live, room, new LOBBY2CLIENTRaidTeamNtf());
					}
			}
		}

		// Pays one of the player's team battle counts for the raid's loot (into the notice's sources) and box (its boxes), telling
		// the player's link of the new values; with no link they go on the saved state (coins and bag items). The count there was.
		private static uint RaidLoot(PlayerState p, Connection live, RaidRoom room, LOBBY2CLIENTRaidTeamNtf ntf)
		{
			uint left;
			p.coins.TryGetValue(CoinType.CoinType_RaidTeamCount, out left);
			if (left == 0)
				return 0;
			p.coins[CoinType.CoinType_RaidTeamCount] = left - 1;
			GameResData[] loot = Zenlavio.Util.CSVUtil.ParseGameResData(EqCell("raid", room.raid, "loot"));
			GameResData[] box = Zenlavio.Util.CSVUtil.ParseGameResData(EqCell("raid", room.raid, "box"));
			if (live == null)
			{
				foreach (GameResData g in loot.Concat(box))
				{
					uint have;
					if (g.eGameResType == EGameResType.RES)
						p.coins[(CoinType)g.subId] = (p.coins.TryGetValue((CoinType)g.subId, out have) ? have : 0) + g.count;
					else if (g.eGameResType == EGameResType.ITEM)
						p.items[g.subId] = (p.items.TryGetValue(g.subId, out have) ? have : 0) + g.count;
				}
				p.Save();
				return left;
			}
			LOBBY2CLIENT_CharBaseInfoUpdate upd = new LOBBY2CLIENT_CharBaseInfoUpdate();
			upd.attrList.Add(new ClientBaseAttr { attrType = CoinType.CoinType_RaidTeamCount, attrVal = left - 1 });
			Send(live, PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE, upd);
			Give(live, loot, ntf.sources);
			Give(live, box, ntf.boxes);
			return left;
		}

		// A robot's name (config/playerrobot/<id>, its first language).
		private static string RobotName(uint robotId)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "config", "playerrobot", robotId + ".asset.json");
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
				return doc.RootElement.GetProperty("nameLangugageList")[0].GetProperty("robotName").GetString();
		}

		// Whether config/treasure's treasure is combined from this fragment ("type;id;count|..." Compose).
		private static bool IsFragmentOf(uint treasure, uint item)
		{
			string compose = EqCell("treasure", treasure, "Compose");
			return compose != null && Array.Exists(compose.Split('|'), c => c.Split(';')[1] == item.ToString());
		}

		// Gives bag items, telling the client the count now held.
		private static void MdGiveItem(Connection conn, uint item, uint n)
		{
			uint have;
			conn.player.items.TryGetValue(item, out have);
			conn.player.items[item] = have + n;
			LOBBY2CLIENT_SendThings things = new LOBBY2CLIENT_SendThings();
			things.items.Add(new Zenlavio.Protocol.ItemInfo { templateid = item, totalnum = have + n });
			Send(conn, PacketDef.LOBBY2CLIENT_SEND_THINGS_NTF, things);
		}

		// Takes bag items, telling the client the count left; false when there are too few.
		private static bool MdTakeItem(Connection conn, uint item, uint n)
		{
			uint have;
			if (!conn.player.items.TryGetValue(item, out have) || have < n)
				return false;
			if ((conn.player.items[item] = have - n) == 0)
				conn.player.items.Remove(item);
			LOBBY2CLIENT_ReduceThings taken = new LOBBY2CLIENT_ReduceThings();
			taken.items.Add(new Zenlavio.Protocol.ItemInfo { templateid = item, totalnum = have - n });
			Send(conn, PacketDef.LOBBY2CLIENT_REDUCE_THINGS_NTF, taken);
			return true;
		}

		// The fragment's holders: the robot players (config/playerrobot 1 to 3).
		private static void RobPlayers(Connection conn, CLIENT2LOBBYRobPlayerReq req)
		{
			LOBBY2CLIENTRobPlayerRet ret = new LOBBY2CLIENTRobPlayerRet();
			if (!IsFragmentOf(req.treasureId, req.itemId))
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
				for (uint id = 1; id <= 3; id++)
				{
					ClientBattlePlayer robot = MdRobot(id);
					robot.charName = RobotName(id);
					robot.charLevel = RobotPower(id) / 100;
					ret.player.Add(robot);
				}
			Send(conn, PacketDef.LOBBY2CLIENT_ROBPLAYER_RET, ret);
		}

		// A raid costs the treasure's energy (JingLi), five raids five times as much.
		private static void RobStart(Connection conn, CLIENT2LOBBYRobTreasureBattleStartReq req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENTRobTreasureBattleStartRet ret = new LOBBY2CLIENTRobTreasureBattleStartRet { opt = req.opt, treasureId = req.treasureId, itemId = req.itemId };
			string energy = EqCell("treasure", req.treasureId, "JingLi");
			if (req.opt > 1 || !IsFragmentOf(req.treasureId, req.itemId) || req.charId < 1 || req.charId > 3)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (!EqPay(conn, "1;" + (uint)CoinType.CoinType_Energy + ";" + uint.Parse(energy) * (req.opt == 1 ? 5 : 1)))
				ret.ret = (uint)emLobby2ClientErr.L2C_ENERY_NOT_ENOUGH;
			else
			{
				s.robTreasure = req.treasureId;
				s.robItem = req.itemId;
				s.robOpt = req.opt;
				s.robFoe = (uint)req.charId;
				// raiding ends the truce
				s.avoidTime = 0;
				s.Save();
				ret.battle_player = MdMe(s);
				ret.enemy_player = MdRobot((uint)req.charId);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET, ret);
		}

		// Each raid won brings 100 gold; the fragment comes with the raid that ends the begun raids (the fifth of five).
		private static void RobEnd(Connection conn, CLIENT2LOBBYRobTreasureBattleEndReq req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENTRobTreasureBattleEndRet ret = new LOBBY2CLIENTRobTreasureBattleEndRet { opt = req.opt, itemId = req.itemId, isSkip = req.isSkip,
				iswin = req.isSkip == 0 ? req.iswin : SkipWon(s, RobotPower(s.robFoe)) ? 1u : 0u };
			if (s.robTreasure == 0 || req.opt != s.robOpt || req.itemId != s.robItem)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (ret.iswin == 1)
			{
				int raids = s.robOpt == 1 ? 5 : 1;
				for (int i = 0; i < raids; i++)
				{
					RobPrize prize = new RobPrize();
					prize.@base.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_Copper, sourceNum = 100 });
					if (i == raids - 1)
						prize.@base.Add(new ClientSource { sourceType = 2, sourceId = s.robItem, sourceNum = 1 });
					// the single raid's box: its cards, config/treasure Box
					if (raids == 1)
						prize.show.AddRange(RobCards(s.robTreasure));
					ret.prize.Add(prize);
				}
				MdGive(conn, CoinType.CoinType_Copper, 100 * (uint)raids);
				MdGiveItem(conn, s.robItem, 1);
			}
			s.robBox = s.robOpt == 0 && s.robTreasure != 0;
			s.robTreasure = s.robItem = s.robOpt = 0;
			s.Save();
			Send(conn, PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET, ret);
		}

		// Combining takes one of each fragment and gives the treasure.
		private static void TreasureCombine(Connection conn, CLIENT2LOBBYTreasureCombineReq req)
		{
			LOBBY2CLIENTTreasureCombineRet ret = new LOBBY2CLIENTTreasureCombineRet { treasureIndex = req.treasureIndex };
			string compose = EqCell("treasure", req.treasureIndex, "Compose");
			List<uint> parts = new List<uint>();
			foreach (string c in (compose ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries))
				parts.Add(uint.Parse(c.Split(';')[1]));
			uint have;
			if (parts.Count == 0 || !parts.TrueForAll(p => conn.player.items.TryGetValue(p, out have) && have > 0))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				foreach (uint p in parts)
					MdTakeItem(conn, p, 1);
				string[] treasure = EqCell("treasure", req.treasureIndex, "TreasureCon").Split(';');
				Give(conn, new[] { Res(EGameResType.EQUIP, uint.Parse(treasure[1]), 1) }, new List<ClientSource>());
			}
			Send(conn, PacketDef.LOBBY2CLIENT_TREASURE_COMBINE_RET, ret);
		}

		// A truce flag is used up: the normal one (125000190, an hour) or the advanced one (125000200, eight hours), each adding its
		// time to the truce, which the prize notice carries.
		private static void UseTruce(Connection conn, CLIENT2LOBBYUseItemSpecialReq req)
		{
			LOBBY2CLIENTUseItemSpecialRet ret = new LOBBY2CLIENTUseItemSpecialRet();
			bool advanced = req.value == (uint)Zenlavio.Game.eFreeWar.advanced;
			if (!MdTakeItem(conn, advanced ? 125000200u : 125000190u, 1))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				conn.player.avoidTime = Math.Max(conn.player.avoidTime, Now()) + (advanced ? 8u : 1u) * 3600;
				Send(conn, PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF, new LOBBY2CLIENT_PrizeInfoNtf { onlinetime = OnlineTime(conn) });
			}
			conn.player.Save();
			Send(conn, PacketDef.LOBBY2CLIENT_USE_ITEM_SPECAIL_RET, ret);
		}
	
		// A crusade stage won moves the ladder on with 50 gold; a sweep wins the next stage only up to the most ever cleared.
		private static void CrusadeResult(Connection conn, CLIENT2LOBBY_ExpeditionResult req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ExpeditionResult_Ret ret = new LOBBY2CLIENT_ExpeditionResult_Ret { chapterId = req.chapterId, bSweep = req.bSweep, isSkip = req.isSkip };
			bool win = req.bSweep ? s.crusade < s.crusadeMax : req.bWin;
			if (req.chapterId != s.crusade + 1 || EqCell("crusade", req.chapterId, "RobotID") == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_CRUSADE_MAX_NOT_ENOUGH;
			else if (win)
			{
				s.crusade++;
				s.crusadeMax = Math.Max(s.crusadeMax, s.crusade);
				ret.sources.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_Copper, sourceNum = 50 });
				MdGive(conn, CoinType.CoinType_Copper, 50);
			}
			ret.iswin = win;
			s.Save();
			Send(conn, PacketDef.LOBBY2CLIENT_EXPEDITIONRESULT_RET, ret);
			if (req.bSweep)
				CrusadeSweepable(conn);
		}

		// Whether the crusade's sweep is offered (refresh count 28): while stages cleared before lie ahead.
		private static void CrusadeSweepable(Connection conn)
		{
			Send(conn, PacketDef.LOBBY2CLIENT_REFERSHTIMES_NTF, new LOBBY2CLIENT_RefershTimes_Ntf { type = (uint)Zenlavio.Game.ERefershType.CrusadeResetTimes,
				value = conn.player.crusade < conn.player.crusadeMax ? 1u : 0u });
		}

		// An attack on the next floor of the chapter entered, at a difficulty (1 to 3): the floor's robot of that difficulty
		// (config/damijing chanllenge, floors split by '#', difficulties by '|').
		private static void HoleAttack(Connection conn, CLIENT2LOBBY_AttackSecretHole_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_AttackSecretHole_Ret ret = new LOBBY2CLIENT_AttackSecretHole_Ret();
			string[] floors = (EqCell("damijing", req.id, "chanllenge") ?? "").Split('#', StringSplitOptions.RemoveEmptyEntries);
			if (s.secretHole == 0 || req.id != s.secretHole || req.floor != s.holeFloor + 1 || req.floor > floors.Length || req.choose < 1 || req.choose > 3)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
			{
				s.holeChoose = req.choose;
				s.Save();
				ret.self = MdMe(s);
				ret.self.secrethole_buff.AddRange(s.holeBuffs);
				ret.enemy = MdRobot(uint.Parse(floors[req.floor - 1].Split('|')[req.choose - 1]));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ATTACKSECRETHOLE_RET, ret);
		}

		// A floor won gives stars as many as its difficulty and the difficulty's reward (config/damijing diff1..3).
		private static void HoleResult(Connection conn, CLIENT2LOBBY_AttackSecretHoleResult_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_AttackSecretHoleResult_Ret ret = new LOBBY2CLIENT_AttackSecretHoleResult_Ret { id = s.secretHole, iswin = req.iswin };
			if (s.holeChoose == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
			{
				if (req.iswin)
				{
					ret.floor_star = s.holeChoose;
					s.holeStars += s.holeChoose;
					s.holeStarsBest = Math.Max(s.holeStarsBest, s.holeStars);
					s.holeFloor++;
					HoleRecord(s, s.holeChoose);
					string[] reward = EqCell("damijing", s.secretHole, "diff" + s.holeChoose).Split(';');
					ret.sources.Add(new ClientSource { sourceType = uint.Parse(reward[0]), sourceId = uint.Parse(reward[1]), sourceNum = uint.Parse(reward[2]) });
					if (reward[0] == "1")
						MdGive(conn, (CoinType)uint.Parse(reward[1]), uint.Parse(reward[2]));
					// A group of three floors won offers the buffs (config/damijingbuff); the chapter's last floor its sale goods.
					if (s.holeFloor % 3 == 0)
					{
						s.holeBuffOffer = HoleBuffIds();
						ret.buff.AddRange(s.holeBuffOffer);
					}
					if (s.holeFloor == uint.Parse(EqCell("damijing", s.secretHole, "step")))
						s.holeGoods = s.secretHole;
				}
				ret.floor = s.holeFloor;
				ret.totalstar = s.holeStarsBest;
				ret.stars = s.holeStars - s.holeStarsSpent;
				ret.goods = HoleGoods(s);
				s.holeChoose = 0;
				s.holeBoxes = 0;
				if (s.holeStars == 3 * s.holeFloor && s.holeFloor > s.holeBest)
					s.holeBest = s.holeFloor;
				s.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ATTACKSECRETHOLERESULT_RET, ret);
		}

		// A chest after a group of three floors: config/global SecretHoleOpenBoxFree free, then config/refresh 50's
		// diamond prices, up to SecretHoleOpenBoxMax; each gives the chapter's box reward (config/damijing box).
		private static void HoleOpenBox(Connection conn, CLIENT2LOBBY_OpenSecretHoleBox_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_OpenSecretHoleBox_Ret ret = new LOBBY2CLIENT_OpenSecretHoleBox_Ret();
			uint free = uint.Parse(EqCell("global", null, "SecretHoleOpenBoxFree"));
			string[] prices = (EqCell("refresh", 50, "RefreshValue") ?? "0").Split('|');
			uint price = s.holeBoxes < free ? 0 : uint.Parse(prices[Math.Min(s.holeBoxes - free, (uint)prices.Length - 1)]);
			if (s.secretHole == 0 || s.holeFloor == 0 || s.holeFloor % 3 != 0 || s.holeBoxes >= uint.Parse(EqCell("global", null, "SecretHoleOpenBoxMax")))
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (price > 0 && !EqPay(conn, "1;" + (uint)CoinType.CoinType_Diamonds + ";" + price))
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				ret.boxtimes = ++s.holeBoxes;
				s.Save();
				ret.sources.AddRange(HoleGive(conn, EqCell("damijing", s.secretHole, "box")));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_OPENSECRETHOLEBOX_RET, ret);
		}

		// A sweep clears, with three stars each, the floors ahead that an earlier run cleared all with three stars, up to
		// the end of their group of three; each gives the hard difficulty's reward (config/damijing diff3). Outside a run it clears none.
		private static void HoleSweep(Connection conn, CLIENT2LOBBY_SweepSecretHole_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_SweepSecretHole_Ret ret = new LOBBY2CLIENT_SweepSecretHole_Ret { id = s.secretHole };
			if (s.secretHole != 0)
			{
				uint end = Math.Min(s.holeBest, (s.holeFloor / 3 + 1) * 3);
				while (s.holeFloor < end)
				{
					SweepSecretHoleInfo floor = new SweepSecretHoleInfo { floor = ++s.holeFloor };
					floor.sources.AddRange(HoleGive(conn, EqCell("damijing", s.secretHole, "diff3")));
					s.holeStars += 3;
					s.holeBoxes = 0;
					HoleRecord(s, 3);
					ret.item.Add(floor);
				}
				s.holeStarsBest = Math.Max(s.holeStarsBest, s.holeStars);
				ret.floor = s.holeFloor;
				ret.stars = s.holeStars - s.holeStarsSpent;
				ret.floor_stars = s.holeStars;
				s.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SWEEPSECRETHOLE_RET, ret);
		}

		// The chapter's record keeps the most stars each floor has had.
		private static void HoleRecord(PlayerState s, uint stars)
		{
			if (s.holeRecord.Count < s.holeFloor)
				s.holeRecord.Add(0);
			s.holeRecord[(int)s.holeFloor - 1] = Math.Max(s.holeRecord[(int)s.holeFloor - 1], stars);
		}

		// The buff ids of config/damijingbuff.
		private static List<uint> HoleBuffIds()
		{
			List<uint> ids = new List<uint>();
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "config", "damijingbuff.csv"));
			for (int i = 1; i < lines.Length; i++)
				if (lines[i].Length > 0)
					ids.Add(uint.Parse(lines[i].Split(',')[0]));
			return ids;
		}

		// A buff offered, paid with its stars (config/damijingbuff prize) from those the run has left; it joins the run's buffs.
		private static void HoleBuyBuff(Connection conn, CLIENT2LOBBY_BuySecretHoleBuff_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_BuySecretHoleBuff_Ret ret = new LOBBY2CLIENT_BuySecretHoleBuff_Ret();
			if (s.secretHole == 0 || !s.holeBuffOffer.Contains(req.buffid))
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (s.holeStars - s.holeStarsSpent < uint.Parse(EqCell("damijingbuff", req.buffid, "prize")))
				ret.ret = (uint)emLobby2ClientErr.L2C_STAR_NOT_ENOUGH;
			else
			{
				s.holeStarsSpent += uint.Parse(EqCell("damijingbuff", req.buffid, "prize"));
				s.holeBuffs.Add(req.buffid);
				s.holeBuffOffer.Clear();
				s.Save();
			}
			ret.buff.AddRange(s.holeBuffs);
			ret.stars = s.holeStars - s.holeStarsSpent;
			Send(conn, PacketDef.LOBBY2CLIENT_BUYSECRETHOLEBUFF_RET, ret);
		}

		// The sale goods offered for the chapter run to its end (config/damijing goods, for goodscost at goodsdiscount), once.
		private static ClientGoodsInfo HoleGoods(PlayerState s)
		{
			if (s.holeGoods == 0)
				return null;
			ClientGoodsInfo goods = new ClientGoodsInfo { bSale = true, maxNum = 1,
				discount = float.Parse(EqCell("damijing", s.holeGoods, "goodsdiscount"), System.Globalization.CultureInfo.InvariantCulture) };
			goods.sell.AddRange(HoleSources(EqCell("damijing", s.holeGoods, "goods")));
			goods.cost.AddRange(HoleSources(EqCell("damijing", s.holeGoods, "goodscost")));
			return goods;
		}

		private static List<ClientSource> HoleSources(string reward)
		{
			List<ClientSource> list = new List<ClientSource>();
			string[] r = reward.Split(';');
			list.Add(new ClientSource { sourceType = uint.Parse(r[0]), sourceId = uint.Parse(r[1]), sourceNum = uint.Parse(r[2]) });
			return list;
		}

		private static void HoleBuyGoods(Connection conn, CLIENT2LOBBY_BuySecretHoleGoods_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_BuySecretHoleGoods_Ret ret = new LOBBY2CLIENT_BuySecretHoleGoods_Ret();
			if (s.holeGoods == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (!EqPay(conn, EqCell("damijing", s.holeGoods, "goodscost")))
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				ret.sources.AddRange(HoleGive(conn, EqCell("damijing", s.holeGoods, "goods")));
				s.holeGoods = 0;
				s.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_BUYSECRETHOLEGOODS_RET, ret);
		}

		// Credits an uncharted reward ("type;id;count", coins only) and returns it as sources.
		private static List<ClientSource> HoleGive(Connection conn, string reward)
		{
			if ((reward ?? "").Split(';').Length < 3)
				return new List<ClientSource>();
			List<ClientSource> list = HoleSources(reward);
			if (list[0].sourceType == 1)
				MdGive(conn, (CoinType)list[0].sourceId, list[0].sourceNum);
			return list;
		}

		// The damage dealt is taken from the boss's health and counts toward the day's damage, and one exploit a hundred damage,
		// credited.
		private static void WorldBossEnd(Connection conn, CLIENT2LOBBYRebelArmyBattleEndReq req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENTRebelArmyBattleEndRet ret = new LOBBY2CLIENTRebelArmyBattleEndRet();
			RebelArmyBoss boss = WorldBosses(conn).Find(b => b.ownerUserId == req.ownerUserId);
			if (boss == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
			{
				uint harm = (uint)Math.Min(req.harm, boss.curHealth);
				uint exploits = harm / 100;
				s.bossHarm += harm;
				s.bossExploits += exploits;
				boss.curHealth -= harm;
				s.bossHealth = boss.curHealth;
				ret.boss = boss;
				ret.rebelarmy = new RebelArmyInfo { dayHarm = s.bossHarm, dayExploits = s.bossExploits };
				if (exploits > 0)
				{
					ret.sources.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_Exploits, sourceNum = exploits });
					MdGive(conn, CoinType.CoinType_Exploits, exploits);
					ExploitQuests(conn);
				}
				s.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET, ret);
		}
	
		// A player's value in a mode's ranking: exploits and damage of the day, best crusade stage, most uncharted stars of a run; null for
		// other rankings.
		private static uint? ModeRankValue(ERankType type, PlayerState p)
		{
			switch (type)
			{
				case ERankType.ERankType_Exploits: return p.bossExploits;
				case ERankType.ERankType_Harm: return p.bossHarm;
				case ERankType.ERankType_Crusade: return p.crusadeMax;
				case ERankType.ERankType_SecretHoleStar: return p.holeStarsBest;
				default: return null;
			}
		}

		// The characters with a value in that ranking, highest first.
		private void ModeRank(Connection conn, ERankType type)
		{
			LOBBY2CLIENT_GetRankData_Ret ret = new LOBBY2CLIENT_GetRankData_Ret();
			ret.info = new ClientRankList { type = type };
			List<PlayerState> all = AllPlayers().FindAll(p => ModeRankValue(type, p) > 0);
			all.Sort((a, b) => ModeRankValue(type, b).Value.CompareTo(ModeRankValue(type, a).Value));
			foreach (PlayerState p in all)
			{
				ClientRank r = new ClientRank { type = type, rank = (uint)ret.info.items.Count + 1, charid = p.charId, playerLev = p.level, vipLev = p.vipLevel,
					playerName = p.name, playerGuild = GuildName(p), photo = p.photo, effect = p.power, value = ModeRankValue(type, p).Value };
				ret.info.items.Add(r);
				if (p.charId == conn.player.charId)
				{
					ret.info.myrank = r.rank;
					ret.info.myvalue = (uint)r.value;
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETRANKDATA_RET, ret);
		}
	
		// The cards of a treasure's box (config/treasure Box).
		private static List<ClientSource> RobCards(uint treasure)
		{
			List<ClientSource> cards = new List<ClientSource>();
			foreach (string c in (EqCell("treasure", treasure, "Box") ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] p = c.Split(';');
				cards.Add(new ClientSource { sourceType = uint.Parse(p[0]), sourceId = uint.Parse(p[1]), sourceNum = uint.Parse(p[2]) });
			}
			return cards;
		}

		// The box after a single raid opens once: as many of its cards as the vip level's picks (config/vip treasuretimes), picked at
		// random and credited; the client plays them one a pick.
		private static void RobOpenBox(Connection conn, CLIENT2LOBBYRobOpenBoxReq req)
		{
			LOBBY2CLIENTRobOpenBoxRet ret = new LOBBY2CLIENTRobOpenBoxRet();
			List<ClientSource> cards = RobCards(req.treasureIndex);
			if (!conn.player.robBox || cards.Count == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
			{
				conn.player.robBox = false;
				ret.sources.AddRange(cards.OrderBy(c => Random.Shared.Next()).Take(int.Parse(EqCell("vip", conn.player.vipLevel, "treasuretimes"))));
				Credit(conn, ret.sources);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ROB_OPEN_BOX_RET, ret);
		}
	}
}
