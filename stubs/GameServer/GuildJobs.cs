// Guild requests of the stand-in server: the guilds live in this process's memory, their members are the players' states.
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlavio.Protocol;

namespace GameServer
{
	public class GuildState
	{
		public GuildInfo info = new GuildInfo();
		public readonly List<PlayerState> members = new List<PlayerState>();
		// Each member's ritual of the day, by character id.
		public readonly Dictionary<ulong, ClientGuildRitual> rituals = new Dictionary<ulong, ClientGuildRitual>();
		// Each member's guild skill levels, by character id then skill id.
		public readonly Dictionary<ulong, Dictionary<uint, uint>> skills = new Dictionary<ulong, Dictionary<uint, uint>>();
		// The guild chosen to fight in the war, 0 before one is chosen.
		public uint enemy;
		// The stage chapter the guild attacks, 0 before one is chosen.
		public uint chapter;
	}

	public partial class LobbyServer
	{
		private const int GUILD_PAGE = 10;
		private const uint GUILD_MEMBER_MAX = 30;
		private readonly Dictionary<uint, GuildState> _guilds = new Dictionary<uint, GuildState>();
		private uint _nextGuildId = 1;

		private void GuildJobs()
		{
			On<CLIENT2LOBBY_GetGuildList_Req>(PacketDef.CLIENT2LOBBY_GETGUILDLIST_REQ, GuildList);
			On<CLIENT2LOBBY_CreateGuild_Req>(PacketDef.CLIENT2LOBBY_CREATEGUILD_REQ, CreateGuild);
			On<CLIENT2LOBBY_QuitGuild_Req>(PacketDef.CLIENT2LOBBY_QUITGUILD_REQ, QuitGuild);
			On<CLIENT2LOBBY_GetGuildMemberList_Req>(PacketDef.CLIENT2LOBBY_GETGUILDMEMBERLIST_REQ, GuildMembers);
			On<CLIENT2LOBBY_GetGuildState_Req>(PacketDef.CLIENT2LOBBY_GETGUILDSTATE_REQ, (conn, req) =>
				Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDSTATE_RET, new LOBBY2CLIENT_GetGuildState_Ret()));
			On<CLIENT2LOBBY_GuildRitual_Req>(PacketDef.CLIENT2LOBBY_GUILDRITUAL_REQ, Ritual);
			On<CLIENT2LOBBY_GetGuildRitualRateReward_Req>(PacketDef.CLIENT2LOBBY_GETGUILDRITUALRATEREWARD_REQ, RitualChest);
			On<CLIENT2LOBBY_GetGuildRitual7DayReward_Req>(PacketDef.CLIENT2LOBBY_GETGUILDRITUAL7DAYREWARD_REQ, (conn, req) =>
				Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDRITUAL7DAYREWARD_RET, new LOBBY2CLIENT_GetGuildRitual7DayReward_Ret { ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR }));
			On<CLIENT2LOBBY_UnlockGuildSkill_Req>(PacketDef.CLIENT2LOBBY_UNLOCKGUILDSKILL_REQ, UnlockGuildSkill);
			On<CLIENT2LOBBY_UpGuildSkill_Req>(PacketDef.CLIENT2LOBBY_UPGUILDSKILL_REQ, UpGuildSkill);
			On<CLIENT2LOBBY_GetGuildWarInfo_Req>(PacketDef.CLIENT2LOBBY_GETGUILDWARINFO_REQ, GuildWarInfo);
			On<CLIENT2LOBBY_GetGuildWarEnemyList_Req>(PacketDef.CLIENT2LOBBY_GETGUILDWARENEMYLIST_REQ, GuildWarEnemies);
			On<CLIENT2LOBBY_SelectGuildWarEnemy_Req>(PacketDef.CLIENT2LOBBY_SELECTGUILDWARENEMY_REQ, SelectGuildWarEnemy);
			On<CLIENT2LOBBY_SelectGuildChapter_Req>(PacketDef.CLIENT2LOBBY_SELECTGUILDCHAPTER_REQ, SelectGuildChapter);
			On<CLIENT2LOBBY_GetGuildApplyList_Req>(PacketDef.CLIENT2LOBBY_GETGUILDAPPLYLIST_REQ, (conn, req) =>
				Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDAPPLYLIST_RET, new LOBBY2CLIENT_GetGuildApplyList_Ret()));
		}

		private GuildState GuildOf(PlayerState p)
		{
			lock (_guilds)
				return p == null ? null : _guilds.Values.FirstOrDefault(g => g.members.Any(m => m.charId == p.charId));
		}

		private static ClientGuildInfo GuildView(GuildState g, PlayerState p)
		{
			ClientGuildInfo c = new ClientGuildInfo();
			c.info = g.info;
			c.membernum = (uint)g.members.Count;
			c.membermax = GUILD_MEMBER_MAX;
			c.leadername = g.members.First(m => m.charId == g.info.leader).name;
			c.myjob = p != null && g.members.Any(m => m.charId == p.charId) ? (p.charId == g.info.leader ? 1u : 3u) : 0;
			return c;
		}

		private static void SendGuildInfo(Connection conn, GuildState g)
		{
			LOBBY2CLIENT_GuildInfo_Ntf ntf = new LOBBY2CLIENT_GuildInfo_Ntf();
			ntf.info = GuildView(g, conn.player);
			Send(conn, PacketDef.LOBBY2CLIENT_GUILDINFO_NTF, ntf);
		}

		// Page 0 asks for the first page.
		private void GuildList(Connection conn, CLIENT2LOBBY_GetGuildList_Req req)
		{
			LOBBY2CLIENT_GetGuildList_Ret ret = new LOBBY2CLIENT_GetGuildList_Ret();
			lock (_guilds)
			{
				ret.totalpage = (uint)Math.Max(1, (_guilds.Count + GUILD_PAGE - 1) / GUILD_PAGE);
				ret.page = Math.Min(Math.Max(req.page, 1), ret.totalpage);
				foreach (GuildState g in _guilds.Values.Skip((int)(ret.page - 1) * GUILD_PAGE).Take(GUILD_PAGE))
					ret.items.Add(GuildView(g, conn.player));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDLIST_RET, ret);
		}

		private void CreateGuild(Connection conn, CLIENT2LOBBY_CreateGuild_Req req)
		{
			LOBBY2CLIENT_CreateGuild_Ret ret = new LOBBY2CLIENT_CreateGuild_Ret();
			GuildState g = null;
			lock (_guilds)
			{
				if (conn.player == null || GuildOf(conn.player) != null)
					ret.ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
				else if (string.IsNullOrEmpty(req.name) || _guilds.Values.Any(x => x.info.name == req.name))
					ret.ret = (uint)emLobby2ClientErr.L2C_NAME_REPEATED;
				else
				{
					g = new GuildState();
					g.info.id = _nextGuildId++;
					g.info.level = 1;
					g.info.name = req.name;
					g.info.photo = req.photo;
					g.info.manifesto = req.manifesto ?? "";
					g.info.notice = "";
					g.info.creater = g.info.leader = conn.player.charId;
					g.info.createtime = Now();
					g.members.Add(conn.player);
					_guilds[g.info.id] = g;
				}
			}
			if (g != null)
			{
				SendGuildInfo(conn, g);
				SendRitual(conn, g);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CREATEGUILD_RET, ret);
		}

		// The last member to leave disbands the guild; a leader leaving hands the guild to the next member.
		private void QuitGuild(Connection conn, CLIENT2LOBBY_QuitGuild_Req req)
		{
			LOBBY2CLIENT_QuitGuild_Ret ret = new LOBBY2CLIENT_QuitGuild_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
				else
				{
					g.members.RemoveAll(m => m.charId == conn.player.charId);
					if (g.members.Count == 0)
						_guilds.Remove(g.info.id);
					else if (g.info.leader == conn.player.charId)
						g.info.leader = g.members[0].charId;
					ret.type = 1;
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_QUITGUILD_RET, ret);
		}

		private void GuildMembers(Connection conn, CLIENT2LOBBY_GetGuildMemberList_Req req)
		{
			LOBBY2CLIENT_GetGuildMemberList_Ret ret = new LOBBY2CLIENT_GetGuildMemberList_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g != null)
					foreach (PlayerState m in g.members)
					{
						ClientGuildMember c = new ClientGuildMember();
						c.charid = m.charId;
						c.name = m.name;
						c.photo = m.photo;
						c.level = m.level;
						c.vip = m.vipLevel;
						c.online = 1;
						c.job = m.charId == g.info.leader ? 1u : 3u;
						ret.member.Add(c);
					}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDMEMBERLIST_RET, ret);
		}

		// The ritual's options as config/global's GuildRitual and GuildBoxRate give them: progress and guild exp per option, the chests' thresholds.
		private static readonly uint[] RitualGain = { 10, 30, 60 };
		private static readonly CoinType[] RitualCoin = { CoinType.CoinType_Copper, CoinType.CoinType_Diamonds, CoinType.CoinType_Diamonds };
		private static readonly uint[] RitualCost = { 100, 20, 50 };
		private static readonly uint[] RitualChestRate = { 30, 60, 90, 120 };

		private static ClientGuildRitual RitualOf(GuildState g, ulong charId)
		{
			ClientGuildRitual mine;
			if (!g.rituals.TryGetValue(charId, out mine))
				g.rituals[charId] = mine = new ClientGuildRitual();
			return mine;
		}

		private static void SendRitual(Connection conn, GuildState g)
		{
			ClientGuildRitual mine = RitualOf(g, conn.player.charId);
			mine.rate = g.info.ritual;
			mine.guildlevel = g.info.level;
			mine.guildexp = g.info.exp;
			Send(conn, PacketDef.LOBBY2CLIENT_GUILDRITUAL_NTF, new LOBBY2CLIENT_GuildRitual_Ntf { data = mine });
		}

		// One ritual a day: option type (1-3) adds its progress and exp to the guild.
		private void Ritual(Connection conn, CLIENT2LOBBY_GuildRitual_Req req)
		{
			LOBBY2CLIENT_GuildRitual_Ret ret = new LOBBY2CLIENT_GuildRitual_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				ClientGuildRitual mine = g == null ? null : RitualOf(g, conn.player.charId);
				uint have = 0;
				if (mine == null || req.type < 1 || req.type > RitualGain.Length || mine.ritual != 0)
					ret.ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
				else if (!conn.player.coins.TryGetValue(RitualCoin[req.type - 1], out have) || have < RitualCost[req.type - 1])
					ret.ret = (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
				else
				{
					conn.player.coins[RitualCoin[req.type - 1]] = have - RitualCost[req.type - 1];
					conn.player.Save();
					SendCoins(conn, RitualCoin[req.type - 1]);
					mine.ritual = req.type;
					mine.days++;
					g.info.ritual += RitualGain[req.type - 1];
					g.info.exp += RitualGain[req.type - 1];
					SendRitual(conn, g);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GUILDRITUAL_RET, ret);
		}

		// Chest boxindex (1-4) opens once the guild's progress reaches its threshold.
		private void RitualChest(Connection conn, CLIENT2LOBBY_GetGuildRitualRateReward_Req req)
		{
			LOBBY2CLIENT_GetGuildRitualRateReward_Ret ret = new LOBBY2CLIENT_GetGuildRitualRateReward_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				ClientGuildRitual mine = null;
				uint bit = req.boxindex >= 1 && req.boxindex <= RitualChestRate.Length ? 1u << (int)(req.boxindex - 1) : 0;
				if (g == null || bit == 0 || !g.rituals.TryGetValue(conn.player.charId, out mine) || (mine.ratereward & bit) != 0 || g.info.ritual < RitualChestRate[req.boxindex - 1])
					ret.ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
				else
				{
					mine.ratereward |= bit;
					ret.sources.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_Copper, sourceNum = 500 * req.boxindex });
					SendRitual(conn, g);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDRITUALRATEREWARD_RET, ret);
		}

		// The leader or a deputy unlocks a guild skill (config/guildskill ids) for the whole guild.
		private void UnlockGuildSkill(Connection conn, CLIENT2LOBBY_UnlockGuildSkill_Req req)
		{
			LOBBY2CLIENT_UnlockGuildSkill_Ret ret = new LOBBY2CLIENT_UnlockGuildSkill_Ret();
			ret.skillid = req.skillid;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null || g.info.leader != conn.player.charId || req.skillid == 0 || g.info.unlocked_skill.Contains(req.skillid))
					ret.ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
				else
					g.info.unlocked_skill.Add(req.skillid);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_UNLOCKGUILDSKILL_RET, ret);
		}

		// A member raises their own level of an unlocked skill by one.
		private void UpGuildSkill(Connection conn, CLIENT2LOBBY_UpGuildSkill_Req req)
		{
			LOBBY2CLIENT_UpGuildSkill_Ret ret = new LOBBY2CLIENT_UpGuildSkill_Ret();
			ret.skillid = req.skillid;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null || !g.info.unlocked_skill.Contains(req.skillid))
					ret.ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
				else
				{
					Dictionary<uint, uint> mine;
					if (!g.skills.TryGetValue(conn.player.charId, out mine))
						g.skills[conn.player.charId] = mine = new Dictionary<uint, uint>();
					uint level;
					mine.TryGetValue(req.skillid, out level);
					ret.skilllevel = mine[req.skillid] = level + 1;
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_UPGUILDSKILL_RET, ret);
		}

		// The war runs until the end of the day (UTC); the opponent is the guild chosen for it, if any.
		private void GuildWarInfo(Connection conn, CLIENT2LOBBY_GetGuildWarInfo_Req req)
		{
			LOBBY2CLIENT_GetGuildWarInfo_Ret ret = new LOBBY2CLIENT_GetGuildWarInfo_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player), enemy;
				if (g == null)
					return;
				ret.opening = true;
				ret.seconds = 86400 - Now() % 86400;
				ret.total_exp = g.info.guildwar_enemy_exp;
				if (_guilds.TryGetValue(g.enemy, out enemy))
					ret.enemyGuild = GuildView(enemy, conn.player);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDWARINFO_RET, ret);
		}

		private void GuildWarEnemies(Connection conn, CLIENT2LOBBY_GetGuildWarEnemyList_Req req)
		{
			LOBBY2CLIENT_GetGuildWarEnemyList_Ret ret = new LOBBY2CLIENT_GetGuildWarEnemyList_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				foreach (GuildState other in _guilds.Values)
					if (other != g)
						ret.item.Add(GuildView(other, conn.player));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDWARENEMYLIST_RET, ret);
		}

		private void SelectGuildWarEnemy(Connection conn, CLIENT2LOBBY_SelectGuildWarEnemy_Req req)
		{
			LOBBY2CLIENT_SelectGuildWarEnemy_Ret ret = new LOBBY2CLIENT_SelectGuildWarEnemy_Ret();
			ret.guildid = req.guildid;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null || g.info.leader != conn.player.charId || g.info.id == req.guildid || !_guilds.ContainsKey(req.guildid))
					ret.ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
				else
					g.enemy = req.guildid;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SELECTGUILDWARENEMY_RET, ret);
		}

		// The leader or a deputy picks the chapter the guild attacks; its first map is the one under attack.
		private void SelectGuildChapter(Connection conn, CLIENT2LOBBY_SelectGuildChapter_Req req)
		{
			LOBBY2CLIENT_SelectGuildChapter_Ret ret = new LOBBY2CLIENT_SelectGuildChapter_Ret();
			GuildMapInfo map = null;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null || g.info.leader != conn.player.charId || req.chapterId == 0 || g.chapter != 0)
					ret.ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
				else
				{
					g.chapter = req.chapterId;
					map = new GuildMapInfo { select_chapterid = req.chapterId };
				}
			}
			if (map != null)
				Send(conn, PacketDef.LOBBY2CLIENT_GUILDMAPINFO_NTF, new LOBBY2CLIENT_GuildMapInfo_Ntf { info = map });
			Send(conn, PacketDef.LOBBY2CLIENT_SELECTGUILDCHAPTER_RET, ret);
		}
	}
}
