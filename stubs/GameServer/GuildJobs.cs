// Guild requests of the stand-in server: the guilds are kept in state/guild/guilds.json beside the program, their members are the players' states.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using GameBase.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Protocol;

namespace GameServer
{
	public class GuildMemberState
	{
		public ulong charId;
		// eGuildJob: 1 leader, 2 deputy, 3 elite, 4 member.
		public uint job = 4;
	}

	public class GuildRitualState
	{
		// The day (yyyyMMdd) of the last ritual, the option then held (1-3), the days held, the chests opened (a bit each), the 7-day reward taken.
		public string date = "";
		public uint ritual;
		public uint days;
		public uint chests;
		public bool sevenDayTaken;
	}

	public class GuildNewsState
	{
		public eGuildStateType type;
		public uint job;
		public string name = "";
		public string name2 = "";
		public uint value;
	}

	public class GuildRewardState
	{
		public uint type;
		public uint id;
		public uint num;
	}

	// A territory a member patrols: the hero sent, when, and what the patrol brings back; the riot the patrol meets as it sets out
	// (what it holds: the territory's items), until another member suppresses it (who).
	public class GuildPatrolState
	{
		public uint chapter;
		public uint hero;
		public uint begin;
		public List<GuildRewardState> sources = new List<GuildRewardState>();
		public GuildTerritoryEventType riot = GuildTerritoryEventType.GuildTerritoryEventType_Rioting;
		public ulong suppressor;
		public string suppressorName = "";
	}

	// A member's territories: config/guildTerritory chapters up to the last one won are theirs.
	public class GuildTerritoryState
	{
		public uint passed;
		public List<GuildPatrolState> patrols = new List<GuildPatrolState>();
	}

	public class GuildState
	{
		public uint id;
		public uint level = 1;
		public uint exp;
		public uint photo;
		public string name = "";
		public string notice = "";
		public string manifesto = "";
		public ulong creator;
		public uint createTime;
		// The ritual progress of the day (ritualDate, yyyyMMdd).
		public uint ritual;
		public string ritualDate = "";
		public uint techLevel;
		public uint techExp;
		public List<uint> unlockedSkills = new List<uint>();
		public List<GuildMemberState> members = new List<GuildMemberState>();
		public List<ulong> applicants = new List<ulong>();
		public Dictionary<ulong, GuildRitualState> rituals = new Dictionary<ulong, GuildRitualState>();
		// Each member's guild skill levels, by character id then skill id.
		public Dictionary<ulong, Dictionary<uint, uint>> skills = new Dictionary<ulong, Dictionary<uint, uint>>();
		// Tech-level rewards taken, by character id: the tech levels whose reward was taken.
		public Dictionary<ulong, List<uint>> techRewards = new Dictionary<ulong, List<uint>>();
		public List<GuildNewsState> news = new List<GuildNewsState>();
		// The guild chosen to fight in the war, 0 before one is chosen; the war exp won; each member's war attacks today (the day in
		// warAttacksDate) and the opponent's member each one is matched with.
		public uint enemy;
		public uint warExp;
		public Dictionary<ulong, uint> warAttacks = new Dictionary<ulong, uint>();
		public string warAttacksDate = "";
		public Dictionary<ulong, ulong> warMatches = new Dictionary<ulong, ulong>();
		// The war's log: a line for each attack's result, its own guild's and the attacks on it, sent with the war info; the day (UTC, days
		// since 1970) the log is of. The day's war's end, each side's, once it closed, and who of the members heard it.
		public List<ClientGuildWarMsg> warMessages = new List<ClientGuildWarMsg>();
		public uint warDay;
		public List<ClientGuildWarEndMsg> warEnd = new List<ClientGuildWarEndMsg>();
		public List<ulong> warEndHeard = new List<ulong>();
		// The stage chapter the guild attacks, 0 before one is chosen; the chapters cleared, the map under attack and its monsters' hp
		// (monster id, hp; none before the first fight), whether the chapter is cleared.
		public uint chapter;
		public uint passedChapter;
		public uint mapId;
		public Dictionary<uint, uint> monsters = new Dictionary<uint, uint>();
		public bool chapterCleared;
		public uint clearTime;
		// The chapter's clear rewards, one for each member to take: what it is and who took it (0: nobody yet).
		public List<GuildRewardState> clearRewards = new List<GuildRewardState>();
		public List<ulong> clearRewardTakers = new List<ulong>();
		// Each member's stage fights today and the extra fights bought today (the day in attacksDate).
		public Dictionary<ulong, uint> attacks = new Dictionary<ulong, uint>();
		public Dictionary<ulong, uint> attacksBought = new Dictionary<ulong, uint>();
		public string attacksDate = "";
		// Each member's territories, by character id.
		public Dictionary<ulong, GuildTerritoryState> territories = new Dictionary<ulong, GuildTerritoryState>();
		// Each member's riot suppressions today (the day in suppressionsDate).
		public Dictionary<ulong, uint> suppressions = new Dictionary<ulong, uint>();
		public string suppressionsDate = "";

		public GuildMemberState Member(ulong charId)
		{
			return members.FirstOrDefault(m => m.charId == charId);
		}

		public ulong Leader
		{
			get { return members.Where(m => m.job == 1).Select(m => m.charId).FirstOrDefault(); }
		}
	}

	public partial class LobbyServer
	{
		// The guild list's page (the client asks page by page and wraps around): two guilds.
		private const int GUILD_PAGE = 2;
		private const uint GUILD_LEADER = (uint)eGuildJob.eGuildJob_Leader, GUILD_DEPUTY = (uint)eGuildJob.eGuildJob_Deputy, GUILD_MEMBER = (uint)eGuildJob.eGuildJob_Member, GUILD_DEPUTY_MAX = 2;
		private static readonly string GuildFile = Path.Combine(AppContext.BaseDirectory, "state", "guild", "guilds.json");
		private static readonly JsonSerializerOptions GuildJson = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };
		private List<GuildState> _guilds;

		private void GuildJobs()
		{
			_guilds = File.Exists(GuildFile) ? JsonSerializer.Deserialize<List<GuildState>>(File.ReadAllText(GuildFile), GuildJson) : new List<GuildState>();
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, GuildLogin);
			On<CLIENT2LOBBY_GetGuildList_Req>(PacketDef.CLIENT2LOBBY_GETGUILDLIST_REQ, GuildList);
			On<CLIENT2LOBBY_CreateGuild_Req>(PacketDef.CLIENT2LOBBY_CREATEGUILD_REQ, CreateGuild);
			On<CLIENT2LOBBY_ApplyGuild_Req>(PacketDef.CLIENT2LOBBY_APPLYGUILD_REQ, ApplyGuild);
			On<CLIENT2LOBBY_GetGuildApplyList_Req>(PacketDef.CLIENT2LOBBY_GETGUILDAPPLYLIST_REQ, GuildApplicants);
			On<CLIENT2LOBBY_ApplyGuildRespond_Req>(PacketDef.CLIENT2LOBBY_APPLyGUILDRESPOND_REQ, RespondApplication);
			On<CLIENT2LOBBY_QuitGuild_Req>(PacketDef.CLIENT2LOBBY_QUITGUILD_REQ, QuitGuild);
			On<CLIENT2LOBBY_GetGuildMemberList_Req>(PacketDef.CLIENT2LOBBY_GETGUILDMEMBERLIST_REQ, GuildMembers);
			On<CLIENT2LOBBY_OperateGuildMember_Req>(PacketDef.CLIENT2LOBBY_OPERATEGUILDMEMBER_REQ, OperateMember);
			On<CLIENT2LOBBY_ModifyGuildText_Req>(PacketDef.CLIENT2LOBBY_MODIFYGUILDTEXT_REQ, ModifyGuildText);
			On<CLIENT2LOBBY_GetGuildState_Req>(PacketDef.CLIENT2LOBBY_GETGUILDSTATE_REQ, GuildNews);
			On<CLIENT2LOBBY_GuildRitual_Req>(PacketDef.CLIENT2LOBBY_GUILDRITUAL_REQ, Ritual);
			On<CLIENT2LOBBY_GetGuildRitualRateReward_Req>(PacketDef.CLIENT2LOBBY_GETGUILDRITUALRATEREWARD_REQ, RitualChest);
			On<CLIENT2LOBBY_GetGuildRitual7DayReward_Req>(PacketDef.CLIENT2LOBBY_GETGUILDRITUAL7DAYREWARD_REQ, RitualSevenDays);
			On<CLIENT2LOBBY_UnlockGuildSkill_Req>(PacketDef.CLIENT2LOBBY_UNLOCKGUILDSKILL_REQ, UnlockGuildSkill);
			On<CLIENT2LOBBY_UpGuildSkill_Req>(PacketDef.CLIENT2LOBBY_UPGUILDSKILL_REQ, UpGuildSkill);
			On<CLIENT2LOBBY_GetGuildWarInfo_Req>(PacketDef.CLIENT2LOBBY_GETGUILDWARINFO_REQ, GuildWarInfo);
			On<CLIENT2LOBBY_GetGuildWarEnemyList_Req>(PacketDef.CLIENT2LOBBY_GETGUILDWARENEMYLIST_REQ, GuildWarEnemies);
			On<CLIENT2LOBBY_ShowGuildWarEnemyMembers_Req>(PacketDef.CLIENT2LOBBY_SHOWGUILDWARENEMYMEMBERS_REQ, GuildWarEnemyMembers);
			On<CLIENT2LOBBY_SelectGuildWarEnemy_Req>(PacketDef.CLIENT2LOBBY_SELECTGUILDWARENEMY_REQ, SelectGuildWarEnemy);
			On<CLIENT2LOBBY_SelectGuildChapter_Req>(PacketDef.CLIENT2LOBBY_SELECTGUILDCHAPTER_REQ, SelectGuildChapter);
			Prize(ePrizeGet.ePrizeGet_GuildTechnologyReward, TechReward);
			On<CLIENT2LOBBY_AttackGuildWarEnemy_Req>(PacketDef.CLIENT2LOBBY_ATTACKGUILDWARENEMY_REQ, AttackWarEnemy);
			On<CLIENT2LOBBY_AttackGuildWarEnemyResult_Req>(PacketDef.CLIENT2LOBBY_ATTACKGUILDWARENEMYRESULT_REQ, WarResult);
			On<CLIENT2LOBBY_AttackGuildMap_Req>(PacketDef.CLIENT2LOBBY_ATTACKGUILDMAP_REQ, AttackStage);
			On<CLIENT2LOBBY_AttackGuildMapResult_Req>(PacketDef.CLIENT2LOBBY_ATTACKGUILDMAPRESULT_REQ, StageResult);
			On<CLIENT2LOBBY_GetGuildMapRewardList_Req>(PacketDef.CLIENT2LOBBY_GETGUILDMAPREWARDLIST_REQ, StageRewards);
			Prize(ePrizeGet.ePrizeGet_GuildMapReward, TakeStageReward);
			On<CLIENT2LOBBY_ShowGuildMapRewardList_Req>(PacketDef.CLIENT2LOBBY_SHOWGUILDMAPREWARDLIST_REQ, StageRewardPreview);
			On<CLIENT2LOBBY_GetGuildTerritoryInfo_Req>(PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYINFO_REQ, TerritoryInfo);
			On<CLIENT2LOBBY_GetGuildMembersTerritoryList_Req>(PacketDef.CLIENT2LOBBY_GETGUILDMEMBERSTERRITORYLIST_REQ, MembersTerritories);
			On<CLIENT2LOBBY_GetGuildMemberTerritoryInfo_Req>(PacketDef.CLIENT2LOBBY_GETGUILDMEMBERTERRITORYINFO_REQ, MemberTerritoryInfo);
			On<CLIENT2LOBBY_PatrolGuildTerritory_Req>(PacketDef.CLIENT2LOBBY_PATROLGUILDTERRITORY_REQ, PatrolTerritory);
			On<CLIENT2LOBBY_GetGuildTerritoryReward_Req>(PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYREWARD_REQ, PatrolReward);
			On<CLIENT2LOBBY_SuppressGuildMemberTerritory_Req>(PacketDef.CLIENT2LOBBY_SUPPRESSGUILDMEMBERTERRITORY_REQ, SuppressTerritory);
			On<CLIENT2LOBBY_GetGuildTerritoryBattlePlayer_Req>(PacketDef.CLIENT2LOBBY_GETGUILDTERRITORYBATTLEPLAYER_REQ, TerritoryBattlePlayer);
			On<CLIENT2LOBBY_AttackGuildTerritoryResult_Req>(PacketDef.CLIENT2LOBBY_ATTACKGUILDTERRITORYRESULT_REQ, TerritoryBattleResult);
			// Extra stage fights are bought through the purchase request that the battle area answers for the other kinds.
			Action<Connection, byte[]> otherPurchases;
			handlers.TryGetValue((uint)PacketDef.CLIENT2LOBBY_BUYPRICETIMES_REQ, out otherPurchases);
			handlers[(uint)PacketDef.CLIENT2LOBBY_BUYPRICETIMES_REQ] = (conn, body) =>
			{
				CLIENT2LOBBY_BuyPriceTimes_Req req = (CLIENT2LOBBY_BuyPriceTimes_Req)ProtocolPacket.Deserialize(typeof(CLIENT2LOBBY_BuyPriceTimes_Req), body);
				if (req.type == eRefershType.ePriceType_AttackGuildMapTimes) BuyStageAttack(conn, req);
				else if (otherPurchases != null) otherPurchases(conn, body);
			};
			// The guild war's ranking comes through the ranking request that the social area answers for the other rankings.
			Action<Connection, byte[]> otherRanks;
			handlers.TryGetValue((uint)PacketDef.CLIENT2LOBBY_GETRANKDATA_REQ, out otherRanks);
			handlers[(uint)PacketDef.CLIENT2LOBBY_GETRANKDATA_REQ] = (conn, body) =>
			{
				CLIENT2LOBBY_GetRankData_Req req = (CLIENT2LOBBY_GetRankData_Req)ProtocolPacket.Deserialize(typeof(CLIENT2LOBBY_GetRankData_Req), body);
				if (req.type == ERankType.ERankType_GuildWar) GuildWarRanking(conn, req);
				else if (otherRanks != null) otherRanks(conn, body);
			};
		}

		private void SaveGuilds()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(GuildFile));
			File.WriteAllText(GuildFile, JsonSerializer.Serialize(_guilds, GuildJson));
		}

		private GuildState GuildOf(PlayerState p)
		{
			return p == null ? null : _guilds.FirstOrDefault(g => g.Member(p.charId) != null);
		}

		private GuildState GuildById(uint id)
		{
			return _guilds.FirstOrDefault(g => g.id == id);
		}

		// A member's saved character; the one on this link is the live one.
		private PlayerState Player(Connection conn, ulong charId)
		{
			return conn.player != null && conn.player.charId == charId ? conn.player : PlayerState.Load(charId, _start);
		}

		private static uint GuildMemberMax(GuildState g)
		{
			GuildData data;
			return GuildData.GetGuildDataDic().TryGetValue(g.level, out data) ? data.guildMemberLimit : 0;
		}

		private ClientGuildInfo GuildView(GuildState g, Connection conn)
		{
			Zenlavio.Protocol.GuildInfo info = new Zenlavio.Protocol.GuildInfo();
			info.id = g.id;
			info.level = g.level;
			info.exp = g.exp;
			info.photo = g.photo;
			info.name = g.name;
			info.notice = g.notice;
			info.manifesto = g.manifesto;
			info.creater = g.creator;
			info.leader = g.Leader;
			info.createtime = g.createTime;
			info.ritual = g.ritualDate == Today() ? g.ritual : 0;
			info.technology_level = g.techLevel;
			info.technology_exp = g.techExp;
			info.unlocked_skill.AddRange(g.unlockedSkills);
			info.guildwar_enemy = GuildById(g.enemy)?.name ?? "";
			info.guildwar_enemy_exp = g.warExp;
			ClientGuildInfo c = new ClientGuildInfo();
			c.info = info;
			c.membernum = (uint)g.members.Count;
			c.membermax = GuildMemberMax(g);
			c.leadername = Player(conn, g.Leader).name;
			GuildMemberState me = conn.player == null ? null : g.Member(conn.player.charId);
			c.myjob = me == null ? 0 : me.job;
			c.isapply = conn.player != null && g.applicants.Contains(conn.player.charId) ? 1u : 0;
			return c;
		}

		private ClientGuildMember MemberView(Connection conn, ulong charId, uint job)
		{
			PlayerState m = Player(conn, charId);
			ClientGuildMember c = new ClientGuildMember();
			c.charid = m.charId;
			c.name = m.name;
			c.photo = m.photo;
			c.level = m.level;
			c.vip = m.vipLevel;
			c.effect = m.power;
			// online while a link of the member's is open (ChatJobs' Online)
			c.online = Connected(charId) ? 1u : 0;
			c.job = job;
			uint devote;
			m.coins.TryGetValue(CoinType.CoinType_GuildDevote, out devote);
			c.devote = devote;
			c.dailyDevote = m.devoteDate == Today() ? m.devoteToday : 0;
			return c;
		}

		private void SendGuildInfo(Connection conn, GuildState g)
		{
			Send(conn, PacketDef.LOBBY2CLIENT_GUILDINFO_NTF, new LOBBY2CLIENT_GuildInfo_Ntf { info = GuildView(g, conn) });
		}

		private static void SendGuildTech(Connection conn, GuildState g)
		{
			ClientGuildTechnology tech = new ClientGuildTechnology();
			tech.technology_level = g.techLevel;
			tech.technology_exp = g.techExp;
			tech.unlocked_skill.AddRange(g.unlockedSkills);
			Send(conn, PacketDef.LOBBY2CLIENT_GUILDTECHNOLOGY_NTF, new LOBBY2CLIENT_GuildTechnology_Ntf { data = tech });
		}

		// A member's contribution is a coin of theirs; it is there (0) from the day they join. The day's is counted too (the member rows).
		private static void GiveDevote(Connection conn, uint amount)
		{
			uint have;
			conn.player.coins.TryGetValue(CoinType.CoinType_GuildDevote, out have);
			conn.player.coins[CoinType.CoinType_GuildDevote] = have + amount;
			conn.player.devoteToday = (conn.player.devoteDate == Today() ? conn.player.devoteToday : 0) + amount;
			conn.player.devoteDate = Today();
			conn.player.Save();
			SendCoins(conn, CoinType.CoinType_GuildDevote);
		}

		// What a member sees of their guild as they log in.
		private void GuildLogin(Connection conn)
		{
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					return;
				SendGuildInfo(conn, g);
				SendRitual(conn, g);
				SendGuildTech(conn, g);
				SendStage(conn, g);
				if (!conn.player.coins.ContainsKey(CoinType.CoinType_GuildDevote))
					GiveDevote(conn, 0);
				if (Suppressions(g, conn.player.charId) > 0)
					SendRefreshCount(conn, (uint)ERefershType.GuildSuppressTimes, Suppressions(g, conn.player.charId));
				if (WarAttacks(g, conn.player.charId) > 0)
					SendRefreshCount(conn, (uint)ERefershType.GuildWarTimes, WarAttacks(g, conn.player.charId));
				if (StageAttacks(g, conn.player.charId) > 0)
					SendRefreshCount(conn, (uint)ERefershType.AttackGuildMapTimes, StageAttacks(g, conn.player.charId));
				if (StageAttacksBought(g, conn.player.charId) > 0)
					Send(conn, PacketDef.LOBBY2CLIENT_BUYPRICETIMES_RET, new LOBBY2CLIENT_BuyPriceTimes_Ret { type = 20, value = StageAttacksBought(g, conn.player.charId) });
				List<uint> taken;
				if (g.techRewards.TryGetValue(conn.player.charId, out taken) && taken.Contains(g.techLevel))
					SendTechRewardTaken(conn, g.techLevel);
			}
		}

		// The tech level whose reward the member took, as the client keeps it among the prizes (the notice carries the time online too).
		private void SendTechRewardTaken(Connection conn, uint techLevel)
		{
			LOBBY2CLIENT_PrizeInfoNtf ntf = new LOBBY2CLIENT_PrizeInfoNtf();
			ntf.onlinetime = OnlineTime(conn);
			ntf.item.Add(new PrizeInfo { type = (int)ePrizeGet.ePrizeGet_GuildTechnologyReward, got = 1, value = (int)techLevel });
			Send(conn, PacketDef.LOBBY2CLIENT_PRIZEINFO_NTF, ntf);
		}

		// A news item goes on as it comes to the members online whose game holds the news list: those who asked for it on their link.
		private void AddNews(GuildState g, eGuildStateType type, uint job, string name, string name2, uint value)
		{
			GuildNewsState n = new GuildNewsState { type = type, job = job, name = name, name2 = name2 ?? "", value = value };
			g.news.Add(n);
			LOBBY2CLIENT_GuildState_Ntf ntf = new LOBBY2CLIENT_GuildState_Ntf();
			ntf.item.Add(NewsView(n));
			foreach (Connection reader in Readers(g.members.Select(m => m.charId).ToList()))
				if (reader.newsGuild == g.id)
					Send(reader, PacketDef.LOBBY2CLIENT_GUILDSTATE_NTF, ntf);
		}

		private static ClientGuildState NewsView(GuildNewsState n)
		{
			return new ClientGuildState { type = n.type, job = n.job, name = n.name, name2 = n.name2, value = n.value };
		}

		// Page 0 asks for the first page.
		private void GuildList(Connection conn, CLIENT2LOBBY_GetGuildList_Req req)
		{
			LOBBY2CLIENT_GetGuildList_Ret ret = new LOBBY2CLIENT_GetGuildList_Ret();
			lock (_guilds)
			{
				ret.totalpage = (uint)Math.Max(1, (_guilds.Count + GUILD_PAGE - 1) / GUILD_PAGE);
				ret.page = Math.Min(Math.Max(req.page, 1), ret.totalpage);
				foreach (GuildState g in _guilds.Skip((int)(ret.page - 1) * GUILD_PAGE).Take(GUILD_PAGE))
					ret.items.Add(GuildView(g, conn));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDLIST_RET, ret);
		}

		// Founding costs config/global's CreateGuildCost in diamonds.
		private void CreateGuild(Connection conn, CLIENT2LOBBY_CreateGuild_Req req)
		{
			LOBBY2CLIENT_CreateGuild_Ret ret = new LOBBY2CLIENT_CreateGuild_Ret();
			GuildState g = null;
			uint cost = GameData.GetGameData().createGuildCost, have = 0;
			lock (_guilds)
			{
				if (conn.player != null)
					conn.player.coins.TryGetValue(CoinType.CoinType_Diamonds, out have);
				if (conn.player == null || GuildOf(conn.player) != null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_ALREADY_EXIST;
				else if (string.IsNullOrEmpty(req.name))
					ret.ret = (uint)emLobby2ClientErr.L2C_NAME_LEN_ERROR;
				else if (_guilds.Any(x => x.name == req.name))
					ret.ret = (uint)emLobby2ClientErr.L2C_NAME_REPEATED;
				else if (have < cost)
					ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
				else
				{
					conn.player.coins[CoinType.CoinType_Diamonds] = have - cost;
					SendCoins(conn, CoinType.CoinType_Diamonds);
					g = new GuildState();
					g.id = _guilds.Count == 0 ? 1 : _guilds.Max(x => x.id) + 1;
					g.name = req.name;
					g.photo = req.photo;
					g.manifesto = req.manifesto ?? "";
					g.creator = conn.player.charId;
					g.createTime = Now();
					g.members.Add(new GuildMemberState { charId = conn.player.charId, job = GUILD_LEADER });
					foreach (GuildState other in _guilds)
						other.applicants.Remove(conn.player.charId);
					_guilds.Add(g);
					SaveGuilds();
					GiveDevote(conn, 0);
				}
				if (g != null)
				{
					SendGuildInfo(conn, g);
					SendRitual(conn, g);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CREATEGUILD_RET, ret);
		}

		// A player outside any guild asks to join one; its leader or a deputy answers.
		private void ApplyGuild(Connection conn, CLIENT2LOBBY_ApplyGuild_Req req)
		{
			LOBBY2CLIENT_ApplyGuild_Ret ret = new LOBBY2CLIENT_ApplyGuild_Ret();
			lock (_guilds)
			{
				GuildState g = GuildById(req.guildid);
				if (conn.player == null || GuildOf(conn.player) != null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_ALREADY_EXIST;
				else if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (g.members.Count >= GuildMemberMax(g))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MEMBER_FULL;
				else if (!g.applicants.Contains(conn.player.charId))
				{
					g.applicants.Add(conn.player.charId);
					SaveGuilds();
					SendOnline(g.members.Where(m => m.job <= GUILD_DEPUTY).Select(m => m.charId), PacketDef.LOBBY2CLIENT_GUILDAPPLY_NTF,
						new LOBBY2CLIENT_GuildApply_Ntf { apply = MemberView(conn, conn.player.charId, 0) });
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_APPLYGUILD_RET, ret);
		}

		// A notice to those of the players who are online.
		private void SendOnline(IEnumerable<ulong> charIds, PacketDef id, object msg)
		{
			foreach (Connection reader in Readers(charIds.ToList()))
				Send(reader, id, msg);
		}

		private static bool CanManage(GuildState g, PlayerState p)
		{
			GuildMemberState me = g == null || p == null ? null : g.Member(p.charId);
			return me != null && me.job <= GUILD_DEPUTY;
		}

		private void GuildApplicants(Connection conn, CLIENT2LOBBY_GetGuildApplyList_Req req)
		{
			LOBBY2CLIENT_GetGuildApplyList_Ret ret = new LOBBY2CLIENT_GetGuildApplyList_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (!CanManage(g, conn.player))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_JOB_NOT_ENOUGH;
				else
					foreach (ulong id in g.applicants)
						ret.member.Add(MemberView(conn, id, 0));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDAPPLYLIST_RET, ret);
		}

		// isagree 1 takes the applicant in (if they joined no other guild meanwhile); anything else turns them away.
		private void RespondApplication(Connection conn, CLIENT2LOBBY_ApplyGuildRespond_Req req)
		{
			LOBBY2CLIENT_ApplyGuildRespond_Ret ret = new LOBBY2CLIENT_ApplyGuildRespond_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (!CanManage(g, conn.player))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_JOB_NOT_ENOUGH;
				else if (!g.applicants.Contains(req.charid))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MEMBER_NOT_EXIST;
				else if (req.isagree == 1 && _guilds.Any(x => x.Member(req.charid) != null))
				{
					g.applicants.Remove(req.charid);
					SaveGuilds();
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_ALREADY_EXIST;
				}
				else if (req.isagree == 1 && g.members.Count >= GuildMemberMax(g))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MEMBER_FULL;
				else
				{
					g.applicants.Remove(req.charid);
					if (req.isagree == 1)
					{
						foreach (GuildState other in _guilds)
							other.applicants.Remove(req.charid);
						g.members.Add(new GuildMemberState { charId = req.charid, job = GUILD_MEMBER });
						AddNews(g, eGuildStateType.eGuildStateType_NewMember, GUILD_MEMBER, Player(conn, req.charid).name, null, 0);
						// The guild info first: the member notice counts the client's member list into the info it holds.
						SendGuildInfo(conn, g);
						SendGuildMember(conn, req.charid, GUILD_MEMBER, eGuildMemberType.eGuildMemberType_New);
					}
					SaveGuilds();
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_APPLYGUILDRESPOND_RET, ret);
		}

		// The last member to leave disbands the guild; a leader leaving hands the guild to the next member.
		private void QuitGuild(Connection conn, CLIENT2LOBBY_QuitGuild_Req req)
		{
			LOBBY2CLIENT_QuitGuild_Ret ret = new LOBBY2CLIENT_QuitGuild_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else
				{
					GuildMemberState me = g.Member(conn.player.charId);
					g.members.Remove(me);
					if (g.members.Count == 0)
						_guilds.Remove(g);
					else if (me.job == GUILD_LEADER)
						g.members[0].job = GUILD_LEADER;
					SaveGuilds();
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
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else
					foreach (GuildMemberState m in g.members)
						ret.member.Add(MemberView(conn, m.charId, m.job));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDMEMBERLIST_RET, ret);
		}

		// EGuildMemberOperate, by the leader: promote a rank (up to deputy), demote a rank, hand the leadership over; expel, by the leader or a deputy, one of lower rank.
		private void OperateMember(Connection conn, CLIENT2LOBBY_OperateGuildMember_Req req)
		{
			LOBBY2CLIENT_OperateGuildMember_Ret ret = new LOBBY2CLIENT_OperateGuildMember_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildMemberState me = g == null ? null : g.Member(conn.player.charId), target = g == null ? null : g.Member(req.charid);
				EGuildMemberOperate op = (EGuildMemberOperate)req.type;
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (target == null || target == me)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MEMBER_NOT_EXIST;
				else if (me.job >= target.job || (op != EGuildMemberOperate.Expel && me.job != GUILD_LEADER)
					|| (op == EGuildMemberOperate.Promote && target.job <= GUILD_DEPUTY) || (op == EGuildMemberOperate.Degrade && target.job >= GUILD_MEMBER)
					|| op < EGuildMemberOperate.Promote || op > EGuildMemberOperate.Expel)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_JOB_NOT_ENOUGH;
				else if (op == EGuildMemberOperate.Promote && target.job - 1 == GUILD_DEPUTY && g.members.Count(m => m.job == GUILD_DEPUTY) >= GUILD_DEPUTY_MAX)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_DEPUTY_FULL;
				else
				{
					string name = Player(conn, target.charId).name;
					switch (op)
					{
						case EGuildMemberOperate.Promote:
						case EGuildMemberOperate.Degrade:
							target.job = op == EGuildMemberOperate.Promote ? target.job - 1 : target.job + 1;
							AddNews(g, eGuildStateType.eGuildStateType_JobChange, target.job, name, null, op == EGuildMemberOperate.Promote ? 1u : 2u);
							break;
						case EGuildMemberOperate.HandLeader:
							target.job = GUILD_LEADER;
							me.job = GUILD_MEMBER;
							AddNews(g, eGuildStateType.eGuildStateType_LeaderChange, GUILD_LEADER, conn.player.name, name, 0);
							break;
						default:
							g.members.Remove(target);
							break;
					}
					SaveGuilds();
					SendGuildInfo(conn, g);
					if (op == EGuildMemberOperate.HandLeader)
						SendGuildMember(conn, me.charId, me.job, eGuildMemberType.eGuildMemberType_Update);
					SendGuildMember(conn, target.charId, target.job, op == EGuildMemberOperate.Expel ? eGuildMemberType.eGuildMemberType_Quit : eGuildMemberType.eGuildMemberType_Update);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_OPERATEGUILDMEMBER_RET, ret);
		}

		private void SendGuildMember(Connection conn, ulong charId, uint job, eGuildMemberType type)
		{
			ClientGuildMember member = MemberView(conn, charId, job);
			member.type = type;
			Send(conn, PacketDef.LOBBY2CLIENT_GUILDMEMBER_NTF, new LOBBY2CLIENT_GuildMember_Ntf { member = member });
		}

		// The leader or a deputy edits the notice or the manifesto (the request carries the one edited; the other, left empty, is not sent).
		private void ModifyGuildText(Connection conn, CLIENT2LOBBY_ModifyGuildText_Req req)
		{
			LOBBY2CLIENT_ModifyGuildText_Ret ret = new LOBBY2CLIENT_ModifyGuildText_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (!CanManage(g, conn.player))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_JOB_NOT_ENOUGH;
				else
				{
					if (req.notice != "")
						g.notice = req.notice;
					if (req.manifesto != "")
						g.manifesto = req.manifesto;
					SaveGuilds();
					SendGuildInfo(conn, g);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_MODIFYGUILDTEXT_RET, ret);
		}

		private void GuildNews(Connection conn, CLIENT2LOBBY_GetGuildState_Req req)
		{
			LOBBY2CLIENT_GetGuildState_Ret ret = new LOBBY2CLIENT_GetGuildState_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else
				{
					conn.newsGuild = g.id;
					foreach (GuildNewsState n in g.news)
						ret.item.Add(NewsView(n));
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDSTATE_RET, ret);
		}

		private static GuildRitualState RitualOf(GuildState g, ulong charId)
		{
			GuildRitualState mine;
			if (!g.rituals.TryGetValue(charId, out mine))
				g.rituals[charId] = mine = new GuildRitualState();
			if (mine.date != Today())
			{
				mine.ritual = 0;
				mine.chests = 0;
			}
			return mine;
		}

		private static void SendRitual(Connection conn, GuildState g)
		{
			GuildRitualState mine = RitualOf(g, conn.player.charId);
			ClientGuildRitual data = new ClientGuildRitual();
			data.rate = g.ritualDate == Today() ? g.ritual : 0;
			data.ritual = mine.ritual;
			data.days = mine.days;
			data.ratereward = mine.chests;
			data.rewardgot = mine.sevenDayTaken ? 1u : 0;
			data.guildlevel = g.level;
			data.guildexp = g.exp;
			Send(conn, PacketDef.LOBBY2CLIENT_GUILDRITUAL_NTF, new LOBBY2CLIENT_GuildRitual_Ntf { data = data });
		}

		// One ritual a day: option type (1-3, config/global's GuildRitual) costs its price and gives the member contribution and the guild
		// exp and the day's progress. The contribution also goes to the guild's tech exp.
		private void Ritual(Connection conn, CLIENT2LOBBY_GuildRitual_Req req)
		{
			LOBBY2CLIENT_GuildRitual_Ret ret = new LOBBY2CLIENT_GuildRitual_Ret();
			List<GuildRitualData> options = GameData.GetGameData().GuildRitualData;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildRitualState mine = g == null ? null : RitualOf(g, conn.player.charId);
				GuildRitualData option = req.type >= 1 && req.type <= options.Count ? options[(int)req.type - 1] : null;
				CoinType coin = option == null ? 0 : (CoinType)option.costType;
				uint have = 0;
				if (option != null && conn.player != null)
					conn.player.coins.TryGetValue(coin, out have);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (option == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				else if (mine.ritual != 0)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_RITUAL_DONE;
				else if (have < option.cost)
					ret.ret = coin == CoinType.CoinType_Diamonds ? (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH : (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
				else
				{
					conn.player.coins[coin] = have - option.cost;
					conn.player.Save();
					SendCoins(conn, coin);
					GiveDevote(conn, option.contribution);
					mine.ritual = req.type;
					mine.date = Today();
					mine.days++;
					if (g.ritualDate != Today())
						g.ritual = 0;
					g.ritualDate = Today();
					g.ritual += option.ritualProgress;
					g.exp += option.guildExp;
					GuildData bar;
					while (GuildData.GetGuildDataDic().TryGetValue(g.level, out bar) && bar.guildExp > 0 && g.exp >= bar.guildExp && GuildData.GetGuildDataDic().ContainsKey(g.level + 1))
					{
						g.exp -= bar.guildExp;
						g.level++;
					}
					AddTechExp(g, option.contribution);
					GuildMemberState me = g.Member(conn.player.charId);
					AddNews(g, eGuildStateType.eGuildStateType_Ritual, me.job, conn.player.name, null, req.type);
					SaveGuilds();
					SendRitual(conn, g);
					SendGuildInfo(conn, g);
					SendGuildTech(conn, g);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GUILDRITUAL_RET, ret);
		}

		// Tech exp fills the tech level's bar (config/guildtechnology) and goes on to the next level.
		private static void AddTechExp(GuildState g, uint exp)
		{
			g.techExp += exp;
			GuildTechData data = GuildTechData.GetGuildTechDataByLevel(g.techLevel);
			while (data != null && data.requireExp > 0 && g.techExp >= data.requireExp && GuildTechData.GetGuildTechDataByLevel(g.techLevel + 1) != null)
			{
				g.techExp -= data.requireExp;
				g.techLevel++;
				data = GuildTechData.GetGuildTechDataByLevel(g.techLevel);
			}
		}

		// Credits what a reward gives: coins and bag items; sent as the coin and item notices the client reads.
		private static ClientSource Credit(Connection conn, GameResData res)
		{
			PlayerState p = conn.player;
			ClientSource src = new ClientSource { sourceType = (uint)res.eGameResType, sourceId = res.subId, sourceNum = res.count };
			uint have;
			if (res.eGameResType == EGameResType.HERO)
			{
				LOBBY2CLIENT_SendThings things = new LOBBY2CLIENT_SendThings();
				for (uint i = 0; i < res.count && !p.heroes.Exists(h => h.templateId == res.subId); i++)
				{
					HeroState hero = new HeroState { templateId = res.subId };
					p.heroes.Add(hero);
					things.heros.Add(HeroInfo(hero));
				}
				p.Save();
				Send(conn, PacketDef.LOBBY2CLIENT_SEND_THINGS_NTF, things);
				SendPower(conn);
			}
			else if (res.eGameResType == EGameResType.ITEM)
			{
				p.items.TryGetValue(res.subId, out have);
				p.items[res.subId] = have + res.count;
				p.Save();
				SendBag(conn);
			}
			else
			{
				CoinType coin = (CoinType)res.subId;
				p.coins.TryGetValue(coin, out have);
				p.coins[coin] = have + res.count;
				p.Save();
				SendCoins(conn, coin);
			}
			return src;
		}

		// Chest boxindex (1-4) opens once the guild's progress of the day reaches its threshold (config/global's GuildBoxRate and GuildBoxReward).
		private void RitualChest(Connection conn, CLIENT2LOBBY_GetGuildRitualRateReward_Req req)
		{
			LOBBY2CLIENT_GetGuildRitualRateReward_Ret ret = new LOBBY2CLIENT_GetGuildRitualRateReward_Ret();
			GameData data = GameData.GetGameData();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildRitualState mine = g == null ? null : RitualOf(g, conn.player.charId);
				bool known = req.boxindex >= 1 && req.boxindex <= data.guildRitualChestRateArr.Length && req.boxindex <= data.GuildRitualReward.Count;
				uint bit = known ? 1u << (int)(req.boxindex - 1) : 0;
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (!known)
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				else if ((mine.chests & bit) != 0)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_REWARD_GOT;
				else if (g.ritualDate != Today() || g.ritual < data.guildRitualChestRateArr[req.boxindex - 1])
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_REWARD_NOT_ENOUGH;
				else
				{
					mine.chests |= bit;
					mine.date = Today();
					SaveGuilds();
					foreach (GameResData res in data.GuildRitualReward[(int)req.boxindex - 1])
						ret.sources.Add(Credit(conn, res));
					SendRitual(conn, g);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDRITUALRATEREWARD_RET, ret);
		}

		// After seven days of rituals a member takes config/global's Guild7DayDevote in contribution, once.
		private void RitualSevenDays(Connection conn, CLIENT2LOBBY_GetGuildRitual7DayReward_Req req)
		{
			LOBBY2CLIENT_GetGuildRitual7DayReward_Ret ret = new LOBBY2CLIENT_GetGuildRitual7DayReward_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildRitualState mine = g == null ? null : RitualOf(g, conn.player.charId);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (mine.sevenDayTaken)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_REWARD_GOT;
				else if (mine.days < 7)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_REWARD_NOT_ENOUGH;
				else
				{
					mine.sevenDayTaken = true;
					SaveGuilds();
					GiveDevote(conn, GameData.GetGameData().guildSevenDayReward);
					SendRitual(conn, g);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDRITUAL7DAYREWARD_RET, ret);
		}

		// The leader or a deputy unlocks a guild skill (config/guildskill ids) for the whole guild, paid in guild tech exp.
		private void UnlockGuildSkill(Connection conn, CLIENT2LOBBY_UnlockGuildSkill_Req req)
		{
			LOBBY2CLIENT_UnlockGuildSkill_Ret ret = new LOBBY2CLIENT_UnlockGuildSkill_Ret();
			ret.skillid = req.skillid;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildSkillData data = req.skillid == 0 || req.skillid > byte.MaxValue ? null : GuildSkillData.GetSkillDataByIDAndLevel((byte)req.skillid, 0);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (!CanManage(g, conn.player))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_JOB_NOT_ENOUGH;
				else if (data == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
				else if (g.unlockedSkills.Contains(req.skillid))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_SKILL_UNLOCKED;
				else if (g.techExp < data.unlockCost)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TECHNOLOGY_EXP_NOT_ENOUGH;
				else
				{
					g.techExp -= data.unlockCost;
					g.unlockedSkills.Add(req.skillid);
					SaveGuilds();
					SendGuildTech(conn, g);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_UNLOCKGUILDSKILL_RET, ret);
		}

		// A member raises their own level of an unlocked skill by one, paying the next level's LvUpCost.
		private void UpGuildSkill(Connection conn, CLIENT2LOBBY_UpGuildSkill_Req req)
		{
			LOBBY2CLIENT_UpGuildSkill_Ret ret = new LOBBY2CLIENT_UpGuildSkill_Ret();
			ret.skillid = req.skillid;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				Dictionary<uint, uint> mine = null;
				uint level = 0;
				if (g != null && !g.skills.TryGetValue(conn.player.charId, out mine))
					g.skills[conn.player.charId] = mine = new Dictionary<uint, uint>();
				if (mine != null)
					mine.TryGetValue(req.skillid, out level);
				GuildSkillData next = g == null || req.skillid > byte.MaxValue ? null : GuildSkillData.GetSkillDataByIDAndLevel((byte)req.skillid, (int)level);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (!g.unlockedSkills.Contains(req.skillid))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_SKILL_LOCKED;
				else if (next == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_SKILL_LV_MAX;
				else if (next.levelUpCost.Any(c => Have(conn.player, c) < c.count))
					ret.ret = next.levelUpCost.Any(c => c.subId == (uint)CoinType.CoinType_Diamonds && Have(conn.player, c) < c.count) ? (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH : (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
				else
				{
					foreach (GameResData c in next.levelUpCost)
					{
						conn.player.coins[(CoinType)c.subId] = Have(conn.player, c) - c.count;
						SendCoins(conn, (CoinType)c.subId);
					}
					conn.player.Save();
					ret.skilllevel = mine[req.skillid] = level + 1;
					SaveGuilds();
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_UPGUILDSKILL_RET, ret);
		}

		private static uint Have(PlayerState p, GameResData coin)
		{
			uint have;
			p.coins.TryGetValue((CoinType)coin.subId, out have);
			return have;
		}

		// Each tech level's reward (config/guildtechnology Reward) once per member, up to the guild's tech level.
		private void TechReward(Connection conn, CLIENT2LOBBYGetPrizeReq req)
		{
			LOBBY2CLIENTGetPrizeRet ret = new LOBBY2CLIENTGetPrizeRet();
			ret.choose = req.choose;
			ret.para = req.para;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				List<uint> taken = null;
				if (g != null && !g.techRewards.TryGetValue(conn.player.charId, out taken))
					g.techRewards[conn.player.charId] = taken = new List<uint>();
				GuildTechData data = g == null ? null : GuildTechData.GetGuildTechDataByLevel(g.techLevel);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (taken.Contains(g.techLevel))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_REWARD_GOT;
				else if (data == null || data.techRewards == null || data.techRewards.Length == 0)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TECHNOLOGY_LEVEL_NOT_ENOUGH;
				else
				{
					taken.Add(g.techLevel);
					SaveGuilds();
					foreach (GameResData res in data.techRewards)
						ret.sources.Add(Credit(conn, res));
					SendTechRewardTaken(conn, g.techLevel);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GET_PRIZE_RET, ret);
		}

		// The war runs until the end of the day (UTC); the opponent is the guild chosen for it, if any; the log of the guild's attacks and those on it,
		// or the end of an earlier day's war to a member who has not heard it.
		private void GuildWarInfo(Connection conn, CLIENT2LOBBY_GetGuildWarInfo_Req req)
		{
			LOBBY2CLIENT_GetGuildWarInfo_Ret ret = new LOBBY2CLIENT_GetGuildWarInfo_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player), enemy;
				if (g == null)
					return;
				CloseWars();
				if (g.warEnd.Count > 0 && !g.warEndHeard.Contains(conn.player.charId))
				{
					foreach (ClientGuildWarEndMsg end in g.warEnd)
						Send(conn, PacketDef.LOBBY2CLIENT_GUILDWARENDPLAYERMSG_NTF, new LOBBY2CLIENT_GuildWarEndPlayerMsg_Ntf { msg = end });
					g.warEndHeard.Add(conn.player.charId);
					SaveGuilds();
				}
				ret.opening = true;
				ret.seconds = 86400 - Now() % 86400;
				ret.total_exp = g.warExp;
				ret.msg.AddRange(g.warMessages);
				enemy = GuildById(g.enemy);
				if (enemy != null)
					ret.enemyGuild = GuildView(enemy, conn);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDWARINFO_RET, ret);
		}

		private void GuildWarEnemies(Connection conn, CLIENT2LOBBY_GetGuildWarEnemyList_Req req)
		{
			LOBBY2CLIENT_GetGuildWarEnemyList_Ret ret = new LOBBY2CLIENT_GetGuildWarEnemyList_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				foreach (GuildState other in _guilds)
					if (other != g)
						ret.item.Add(GuildView(other, conn));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDWARENEMYLIST_RET, ret);
		}

		private void GuildWarEnemyMembers(Connection conn, CLIENT2LOBBY_ShowGuildWarEnemyMembers_Req req)
		{
			LOBBY2CLIENT_ShowGuildWarEnemyMembers_Ret ret = new LOBBY2CLIENT_ShowGuildWarEnemyMembers_Ret();
			lock (_guilds)
			{
				GuildState g = GuildById(req.guildid);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else
					foreach (GuildMemberState m in g.members)
						ret.item.Add(MemberView(conn, m.charId, m.job));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SHOWGUILDWARENEMYMEMBERS_RET, ret);
		}

		// Guilds by the war exp they won, most first.
		private void GuildWarRanking(Connection conn, CLIENT2LOBBY_GetRankData_Req req)
		{
			LOBBY2CLIENT_GetRankData_Ret ret = new LOBBY2CLIENT_GetRankData_Ret();
			ret.info = new ClientRankList();
			ret.info.type = req.type;
			lock (_guilds)
			{
				GuildState mine = GuildOf(conn.player);
				foreach (GuildState g in _guilds.Where(x => x.warExp > 0).OrderByDescending(x => x.warExp).ThenBy(x => x.id))
				{
					ClientRank r = new ClientRank();
					r.type = req.type;
					r.rank = (uint)ret.info.items.Count + 1;
					r.playerGuild = g.name;
					r.playerName = Player(conn, g.Leader).name;
					r.photo = g.photo;
					r.value = g.warExp;
					ret.info.items.Add(r);
					if (g == mine)
					{
						ret.info.myrank = r.rank;
						ret.info.myvalue = g.warExp;
					}
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETRANKDATA_RET, ret);
		}

		private static uint WarAttacks(GuildState g, ulong charId)
		{
			uint n;
			if (g.warAttacksDate != Today())
			{
				g.warAttacks.Clear();
				g.warAttacksDate = Today();
			}
			g.warAttacks.TryGetValue(charId, out n);
			return n;
		}

		// A member attacks the chosen opponent, as many times a day as their VIP level's guildwartimes: matched with one of its members.
		private void AttackWarEnemy(Connection conn, CLIENT2LOBBY_AttackGuildWarEnemy_Req req)
		{
			LOBBY2CLIENT_AttackGuildWarEnemy_Ret ret = new LOBBY2CLIENT_AttackGuildWarEnemy_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player), enemy = g == null ? null : GuildById(g.enemy);
				Zenlavio.Vip.Model.VipData vip = conn.player == null ? null : Zenlavio.Vip.Model.VipData.GetVipData(conn.player.vipLevel);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (enemy == null || enemy.members.Count == 0)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_WAR_ENEMY_NOT_SELECT;
				else if (vip == null || WarAttacks(g, conn.player.charId) >= vip.guildWarTimes)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_WAR_ATTACK_LIMIT;
				else
				{
					GuildMemberState foe = enemy.members[(int)(WarAttacks(g, conn.player.charId) % enemy.members.Count)];
					g.warMatches[conn.player.charId] = foe.charId;
					SaveGuilds();
					ret.battle_player = BattlePlayer(conn.player);
					ret.battle_player.guild_job = g.Member(conn.player.charId).job;
					ret.enemy_player = BattlePlayer(Player(conn, foe.charId));
					ret.enemy_player.guild_job = foe.job;
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ATTACKGUILDWARENEMY_RET, ret);
		}

		// The attack's end: it counts among the day's attacks; a win brings the guild war exp, the opponent guild's level. Its line goes to both
		// guilds' logs, and the defenders online hear of it.
		private void WarResult(Connection conn, CLIENT2LOBBY_AttackGuildWarEnemyResult_Req req)
		{
			LOBBY2CLIENT_AttackGuildWarEnemyResult_Ret ret = new LOBBY2CLIENT_AttackGuildWarEnemyResult_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player), enemy = g == null ? null : GuildById(g.enemy);
				ulong foe;
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (enemy == null || !g.warMatches.TryGetValue(conn.player.charId, out foe))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_WAR_OPPONENT_ERROR;
				else
				{
					g.warMatches.Remove(conn.player.charId);
					ret.attacked_times = g.warAttacks[conn.player.charId] = WarAttacks(g, conn.player.charId) + 1;
					ClientGuildWarMsg msg = new ClientGuildWarMsg();
					msg.is_attack = true;
					msg.is_attacker_win = req.iswin;
					msg.attacker_name = conn.player.name;
					msg.defender_name = Player(conn, foe).name;
					msg.enemy_guild_name = enemy.name;
					if (req.iswin)
					{
						msg.exp = enemy.level;
						g.warExp += enemy.level;
					}
					msg.total_exp = g.warExp;
					g.warMessages.Add(msg);
					// the defending guild's line: the attacker's guild is its enemy, and the total its own war exp
					ClientGuildWarMsg defended = new ClientGuildWarMsg { is_attack = false, is_attacker_win = req.iswin, attacker_name = msg.attacker_name,
						defender_name = msg.defender_name, enemy_guild_name = g.name, exp = msg.exp, total_exp = enemy.warExp };
					enemy.warMessages.Add(defended);
					g.warDay = enemy.warDay = Now() / 86400;
					SaveGuilds();
					LOBBY2CLIENT_GuildWarMsg_Ntf ntf = new LOBBY2CLIENT_GuildWarMsg_Ntf();
					ntf.msg.Add(msg);
					Send(conn, PacketDef.LOBBY2CLIENT_GUILDWARMSG_NTF, ntf);
					LOBBY2CLIENT_GuildWarMsg_Ntf told = new LOBBY2CLIENT_GuildWarMsg_Ntf();
					told.msg.Add(defended);
					SendOnline(enemy.members.Select(m => m.charId), PacketDef.LOBBY2CLIENT_GUILDWARMSG_NTF, told);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ATTACKGUILDWARENEMYRESULT_RET, ret);
		}

		// The day's war closes with the day (UTC, as the war info counts its seconds; config has no war times): at the first war info asked
		// after it (the war view asks as its countdown ends), each guild's log of an earlier day becomes its end, a line for its attacks and
		// one for each guild's attacks on it, told to the members online and to the others as they next ask; the log starts again.
		private void CloseWars()
		{
			foreach (GuildState g in _guilds.Where(x => x.warMessages.Count > 0 && x.warDay != Now() / 86400))
			{
				g.warEnd.Clear();
				g.warEndHeard.Clear();
				foreach (IGrouping<string, ClientGuildWarMsg> side in g.warMessages.GroupBy(m => m.is_attack + m.enemy_guild_name))
					g.warEnd.Add(new ClientGuildWarEndMsg { is_attack = side.First().is_attack, enemy_guild_name = side.First().enemy_guild_name,
						exp = (uint)side.Sum(m => m.exp), attack_total = (uint)side.Count(), attack_win = (uint)side.Count(m => m.is_attacker_win) });
				g.warMessages.Clear();
				LOBBY2CLIENT_GuildWarEndMsg_Ntf ntf = new LOBBY2CLIENT_GuildWarEndMsg_Ntf();
				ntf.msg.AddRange(g.warEnd);
				foreach (Connection reader in Readers(g.members.Select(m => m.charId).ToList()))
				{
					Send(reader, PacketDef.LOBBY2CLIENT_GUILDWARENDMSG_NTF, ntf);
					g.warEndHeard.Add(reader.player.charId);
				}
				SaveGuilds();
			}
		}

		private void SelectGuildWarEnemy(Connection conn, CLIENT2LOBBY_SelectGuildWarEnemy_Req req)
		{
			LOBBY2CLIENT_SelectGuildWarEnemy_Ret ret = new LOBBY2CLIENT_SelectGuildWarEnemy_Ret();
			ret.guildid = req.guildid;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (!CanManage(g, conn.player))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_JOB_NOT_ENOUGH;
				else if (g.enemy != 0)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_WAR_ENEMY_SELECTED;
				else if (g.id == req.guildid || GuildById(req.guildid) == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_WAR_ENEMY_CANT_SELECT;
				else
				{
					g.enemy = req.guildid;
					SaveGuilds();
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SELECTGUILDWARENEMY_RET, ret);
		}

		// The leader or a deputy picks the chapter the guild attacks, the one after the last cleared; its first map is the one under attack.
		private void SelectGuildChapter(Connection conn, CLIENT2LOBBY_SelectGuildChapter_Req req)
		{
			LOBBY2CLIENT_SelectGuildChapter_Ret ret = new LOBBY2CLIENT_SelectGuildChapter_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildTerritoryData data = GuildTerritoryData.GetTerritoryData(req.chapterId);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (!CanManage(g, conn.player))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_JOB_NOT_ENOUGH;
				else if (g.chapter != 0 && !g.chapterCleared)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MAP_SELECT_DONE;
				else if (data == null || req.chapterId != g.passedChapter + 1)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MAP_SELECT_ERROR;
				else if (g.level < data.requireGuildLv)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_LEVEL_NOT_ENOUGH;
				else
				{
					g.chapter = req.chapterId;
					g.mapId = MapAt(data, 0);
					g.monsters.Clear();
					g.chapterCleared = false;
					g.clearRewards.Clear();
					g.clearRewardTakers.Clear();
					SaveGuilds();
					SendStage(conn, g);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SELECTGUILDCHAPTER_RET, ret);
		}

		// A chapter cleared on an earlier day is no longer the target, as the client drops it at its day change (GuildProxy.DailyRefresh):
		// the next one is for the leader to choose; the chapters passed stay.
		private static void SendStage(Connection conn, GuildState g)
		{
			if (g.chapterCleared && DateTimeOffset.FromUnixTimeSeconds(g.clearTime).ToLocalTime().ToString("yyyyMMdd") != Today())
			{
				g.chapter = g.mapId = 0;
				g.chapterCleared = false;
			}
			GuildMapInfo map = new GuildMapInfo { passed_chapterid = g.passedChapter, select_chapterid = g.chapter, map_id = g.mapId, is_map_pass = g.chapterCleared, pass_time = g.clearTime };
			Send(conn, PacketDef.LOBBY2CLIENT_GUILDMAPINFO_NTF, new LOBBY2CLIENT_GuildMapInfo_Ntf { info = map });
		}

		private static uint StageAttacks(GuildState g, ulong charId)
		{
			uint n;
			if (g.attacksDate != Today())
			{
				g.attacks.Clear();
				g.attacksBought.Clear();
				g.attacksDate = Today();
			}
			g.attacks.TryGetValue(charId, out n);
			return n;
		}

		private static uint StageAttacksBought(GuildState g, ulong charId)
		{
			uint n;
			StageAttacks(g, charId);
			g.attacksBought.TryGetValue(charId, out n);
			return n;
		}

		// An extra stage fight, as many a day as the VIP level's guildbattleaddtimes, for the diamonds config/refresh's row 20 asks for
		// the purchases made so far.
		private void BuyStageAttack(Connection conn, CLIENT2LOBBY_BuyPriceTimes_Req req)
		{
			LOBBY2CLIENT_BuyPriceTimes_Ret ret = new LOBBY2CLIENT_BuyPriceTimes_Ret();
			ret.type = (uint)req.type;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				Zenlavio.Vip.Model.VipData vip = conn.player == null ? null : Zenlavio.Vip.Model.VipData.GetVipData(conn.player.vipLevel);
				Zenlavio.Refresh.Model.RefreshData prices = Zenlavio.Refresh.Model.RefreshData.GetRefreshData((uint)ERefershType.AttackGuildMapTimes);
				uint bought = g == null ? 0 : StageAttacksBought(g, conn.player.charId), price = prices == null ? 0 : prices.GetrefreshValueArrByIndex(bought), have = 0;
				if (conn.player != null)
					conn.player.coins.TryGetValue(CoinType.CoinType_Diamonds, out have);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (vip == null || prices == null || bought >= vip.guildBattleAddTimes)
					ret.ret = (uint)emLobby2ClientErr.L2C_BUYMAPTIMES_LIMIT;
				else if (have < price)
					ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
				else
				{
					conn.player.coins[CoinType.CoinType_Diamonds] = have - price;
					conn.player.Save();
					SendCoins(conn, CoinType.CoinType_Diamonds);
					ret.value = g.attacksBought[conn.player.charId] = bought + 1;
					SaveGuilds();
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_BUYPRICETIMES_RET, ret);
		}

		// A member fights the map under attack, config/global's GuildBattleTime times a day; the monsters keep the hp earlier fights left them.
		private void AttackStage(Connection conn, CLIENT2LOBBY_AttackGuildMap_Req req)
		{
			LOBBY2CLIENT_AttackGuildMap_Ret ret = new LOBBY2CLIENT_AttackGuildMap_Ret();
			uint limit = GameData.GetGameData().guildBattleDailyTimes;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (g.chapter == 0)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MAP_SELECT_ERROR;
				else if (g.chapterCleared)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MAP_PASSED;
				else if (req.mapId != g.mapId)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MAP_ERROR;
				else if (StageAttacks(g, conn.player.charId) >= limit + StageAttacksBought(g, conn.player.charId))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MAP_ATTACK_LIMIT;
				else
				{
					ret.attacked_times = g.attacks[conn.player.charId] = StageAttacks(g, conn.player.charId) + 1;
					SaveGuilds();
					ret.battle_player = BattlePlayer(conn.player);
					foreach (KeyValuePair<uint, uint> m in g.monsters)
						ret.monster.Add(new GuildMapMonster { monster_id = m.Key, hp_per = m.Value });
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ATTACKGUILDMAP_RET, ret);
		}

		// The fight's end: the monsters' hp is kept; a won map gives its config/mapreward StaticRewards, as a campaign stage's win, and
		// gives way to the chapter's next, and the last one clears the chapter: its clear rewards wait for the members and the winner
		// gets the chapter's guild coins.
		private void StageResult(Connection conn, CLIENT2LOBBY_AttackGuildMapResult_Req req)
		{
			LOBBY2CLIENT_AttackGuildMapResult_Ret ret = new LOBBY2CLIENT_AttackGuildMapResult_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildTerritoryData data = g == null ? null : GuildTerritoryData.GetTerritoryData(g.chapter);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (data == null || g.chapterCleared || req.mapId != g.mapId)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MAP_ERROR;
				else
				{
					g.monsters.Clear();
					if (req.iswin)
					{
						ret.sources.AddRange(CreditStage(conn, EqCell("mapreward", Num(EqCell("map", req.mapId, "MapReward")), "StaticRewards"), new List<CoinType>()));
						int next = 0;
						while (MapAt(data, next) != 0 && MapAt(data, next) != g.mapId)
							next++;
						g.mapId = MapAt(data, next + 1);
						if (g.mapId == 0)
						{
							g.mapId = req.mapId;
							g.chapterCleared = true;
							g.clearTime = Now();
							g.passedChapter = g.chapter;
							foreach (GameResData res in data.itemRewards.Concat(data.heroRewards ?? new GameResData[0]))
								foreach (GuildMemberState m in g.members)
								{
									g.clearRewards.Add(new GuildRewardState { type = (uint)res.eGameResType, id = res.subId, num = res.count });
									g.clearRewardTakers.Add(0);
								}
							if (data.clearRewardGuildCoin > 0)
								ret.sources.Add(Credit(conn, new GameResData { eGameResType = EGameResType.RES, subId = (uint)CoinType.CoinType_GuildDevote, count = data.clearRewardGuildCoin }));
						}
					}
					else
						foreach (GuildMapMonster m in req.monster)
							if (m.monster_id != 0)
								g.monsters[m.monster_id] = m.hp_per;
					SaveGuilds();
					SendStage(conn, g);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ATTACKGUILDMAPRESULT_RET, ret);
		}

		// The chapter's i-th map (config/guildTerritory MapID), 0 past its last.
		private static uint MapAt(GuildTerritoryData data, int i)
		{
			try
			{
				return data.GetMapID(i);
			}
			catch (IndexOutOfRangeException)
			{
				return 0;
			}
		}

		private GuildMapItem StageRewardView(Connection conn, GuildState g, int i)
		{
			GuildRewardState r = g.clearRewards[i];
			GuildMapItem item = new GuildMapItem { source = new ClientSource { sourceType = r.type, sourceId = r.id, sourceNum = r.num } };
			if (g.clearRewardTakers[i] != 0)
			{
				PlayerState p = Player(conn, g.clearRewardTakers[i]);
				item.charid = p.charId;
				item.name = p.name;
				item.photo = p.photo;
			}
			return item;
		}

		private void StageRewards(Connection conn, CLIENT2LOBBY_GetGuildMapRewardList_Req req)
		{
			LOBBY2CLIENT_GetGuildMapRewardList_Ret ret = new LOBBY2CLIENT_GetGuildMapRewardList_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g != null)
					for (int i = 0; i < g.clearRewards.Count; i++)
						ret.item.Add(StageRewardView(conn, g, i));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDMAPREWARDLIST_RET, ret);
		}

		// A member takes one of the cleared chapter's rewards (para: its index), one for each member.
		private void TakeStageReward(Connection conn, CLIENT2LOBBYGetPrizeReq req)
		{
			LOBBY2CLIENTGetPrizeRet ret = new LOBBY2CLIENTGetPrizeRet();
			ret.choose = req.choose;
			ret.para = req.para;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (!g.chapterCleared || req.para >= g.clearRewards.Count)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_REWARD_NOT_ENOUGH;
				else if (g.clearRewardTakers.Contains(conn.player.charId))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_REWARD_GOT;
				else if (g.clearRewardTakers[(int)req.para] != 0)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MAP_REWARD_OTHER;
				else
				{
					g.clearRewardTakers[(int)req.para] = conn.player.charId;
					SaveGuilds();
					GuildRewardState r = g.clearRewards[(int)req.para];
					ret.sources.Add(Credit(conn, new GameResData { eGameResType = (EGameResType)r.type, subId = r.id, count = r.num }));
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GET_PRIZE_RET, ret);
		}

		// What clearing the guild's target chapter (or the first one, before one is chosen) gives each member: its items, heroes and guild coins.
		private void StageRewardPreview(Connection conn, CLIENT2LOBBY_ShowGuildMapRewardList_Req req)
		{
			LOBBY2CLIENT_ShowGuildMapRewardList_Ret ret = new LOBBY2CLIENT_ShowGuildMapRewardList_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildTerritoryData data = g == null ? null : GuildTerritoryData.GetTerritoryData(g.chapter != 0 ? g.chapter : GuildTerritoryData.GetGuildTerritoryDataDic().Keys.Min());
				if (data != null)
				{
					foreach (GameResData res in data.itemRewards.Concat(data.heroRewards ?? new GameResData[0]))
						ret.sources.Add(new ClientSource { sourceType = (uint)res.eGameResType, sourceId = res.subId, sourceNum = res.count });
					if (data.clearRewardGuildCoin > 0)
						ret.sources.Add(new ClientSource { sourceType = (uint)EGameResType.RES, sourceId = (uint)CoinType.CoinType_GuildDevote, sourceNum = data.clearRewardGuildCoin });
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SHOWGUILDMAPREWARDLIST_RET, ret);
		}

		private static GuildTerritoryState TerritoriesOf(GuildState g, ulong charId)
		{
			GuildTerritoryState t;
			if (!g.territories.TryGetValue(charId, out t))
				g.territories[charId] = t = new GuildTerritoryState();
			return t;
		}

		// The patrol's events, which the client shows config/global's GuildPatrolApart seconds apart from its start: the riot it meets as it
		// sets out, then a round each (word GuildPatrolEvent + 1) up to the last at the patrol's end, after which the client shows the end.
		private static GuildTerritoryChapter PatrolView(GuildPatrolState patrol)
		{
			GameData data = GameData.GetGameData();
			GuildTerritoryChapter c = new GuildTerritoryChapter { chapter_id = patrol.chapter, hero_id = patrol.hero, begin_time = patrol.begin, source_rate = 1 };
			GuildTerritoryEvent riot = new GuildTerritoryEvent { type = patrol.riot, suppress_charid = patrol.suppressor, suppress_name = patrol.suppressorName };
			foreach (GuildRewardState r in patrol.sources)
			{
				c.sources.Add(new ClientSource { sourceType = r.type, sourceId = r.id, sourceNum = r.num });
				riot.sources.Add(new ClientSource { sourceType = r.type, sourceId = r.id, sourceNum = r.num });
			}
			c.@event.Add(riot);
			for (uint i = 1; i <= data.guildPatrolTime / data.guildPatrolApart; i++)
				c.@event.Add(new GuildTerritoryEvent { id = data.guildPatrolEventWordIDFrom + 1, type = GuildTerritoryEventType.GuildTerritoryEventType_None });
			return c;
		}

		private static bool Rioting(GuildPatrolState patrol)
		{
			return patrol.riot == GuildTerritoryEventType.GuildTerritoryEventType_Rioting && Now() - patrol.begin < GameData.GetGameData().guildPatrolTime;
		}

		private static uint Suppressions(GuildState g, ulong charId)
		{
			uint n;
			if (g.suppressionsDate != Today())
			{
				g.suppressions.Clear();
				g.suppressionsDate = Today();
			}
			g.suppressions.TryGetValue(charId, out n);
			return n;
		}

		private static GuildTerritoryInfo TerritoryView(GuildTerritoryState t)
		{
			GuildTerritoryInfo info = new GuildTerritoryInfo { passed_chapterid = t.passed };
			foreach (GuildPatrolState patrol in t.patrols)
				info.item.Add(PatrolView(patrol));
			return info;
		}

		private void TerritoryInfo(Connection conn, CLIENT2LOBBY_GetGuildTerritoryInfo_Req req)
		{
			LOBBY2CLIENT_GetGuildTerritoryInfo_Ret ret = new LOBBY2CLIENT_GetGuildTerritoryInfo_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else
					ret.info = TerritoryView(TerritoriesOf(g, conn.player.charId));
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYINFO_RET, ret);
		}

		// The other members, how many territories each holds and how many of them are in riot.
		private void MembersTerritories(Connection conn, CLIENT2LOBBY_GetGuildMembersTerritoryList_Req req)
		{
			LOBBY2CLIENT_GetGuildMembersTerritoryList_Ret ret = new LOBBY2CLIENT_GetGuildMembersTerritoryList_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else
					foreach (GuildMemberState m in g.members.Where(x => x.charId != conn.player.charId))
					{
						PlayerState p = Player(conn, m.charId);
						GuildTerritoryState t;
						g.territories.TryGetValue(m.charId, out t);
						ret.item.Add(new GuildMemberTerritoryInfo { charid = p.charId, name = p.name, level = p.level, photo = p.photo, territoryCount = t == null ? 0 : t.passed,
							territoryRiotCount = t == null ? 0 : (uint)t.patrols.Count(Rioting) });
					}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDMEMBERSTERRITORYLIST_RET, ret);
		}

		private void MemberTerritoryInfo(Connection conn, CLIENT2LOBBY_GetGuildMemberTerritoryInfo_Req req)
		{
			LOBBY2CLIENT_GetGuildMemberTerritoryInfo_Ret ret = new LOBBY2CLIENT_GetGuildMemberTerritoryInfo_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (g.Member(req.charid) == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MEMBER_NOT_EXIST;
				else
				{
					GuildTerritoryState t;
					g.territories.TryGetValue(req.charid, out t);
					ret.info = TerritoryView(t ?? new GuildTerritoryState());
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDMEMBERTERRITORYINFO_RET, ret);
		}

		// A hero of the member's patrols one of their territories; it brings back the territory's items (config/guildTerritory ItemReward).
		private void PatrolTerritory(Connection conn, CLIENT2LOBBY_PatrolGuildTerritory_Req req)
		{
			LOBBY2CLIENT_PatrolGuildTerritory_Ret ret = new LOBBY2CLIENT_PatrolGuildTerritory_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildTerritoryState t = g == null ? null : TerritoriesOf(g, conn.player.charId);
				GuildTerritoryData data = GuildTerritoryData.GetTerritoryData(req.chapterid);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (data == null || req.chapterid > t.passed)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TERRITORY_NOT_EXIST;
				else if (t.patrols.Any(x => x.chapter == req.chapterid))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TERRITORY_PATROLED;
				else if (!conn.player.heroes.Any(h => h.templateId == req.heroid))
					ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
				else if (t.patrols.Any(x => x.hero == req.heroid))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TERRITORY_HERO_PATROLING;
				else
				{
					GuildPatrolState patrol = new GuildPatrolState { chapter = req.chapterid, hero = req.heroid, begin = Now() };
					foreach (GameResData res in data.itemRewards)
						patrol.sources.Add(new GuildRewardState { type = (uint)res.eGameResType, id = res.subId, num = res.count });
					t.patrols.Add(patrol);
					SaveGuilds();
					ret.item = PatrolView(patrol);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_PATROLGUILDTERRITORY_RET, ret);
		}

		// Once the patrol's time (config/global's GuildPatrolTime) is over, what it brought back is credited (twice over from config/global's
		// GuildPatrolVIP on) and the territory is free again.
		private void PatrolReward(Connection conn, CLIENT2LOBBY_GetGuildTerritoryReward_Req req)
		{
			LOBBY2CLIENT_GetGuildTerritoryReward_Ret ret = new LOBBY2CLIENT_GetGuildTerritoryReward_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildPatrolState patrol = g == null ? null : TerritoriesOf(g, conn.player.charId).patrols.FirstOrDefault(x => x.chapter == req.chapterid);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (patrol == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TERRITORY_NOT_EXIST;
				else if (Now() - patrol.begin < GameData.GetGameData().guildPatrolTime)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TERRITORY_NOT_FINISHED;
				else
				{
					TerritoriesOf(g, conn.player.charId).patrols.Remove(patrol);
					SaveGuilds();
					uint times = conn.player.vipLevel >= GameData.GetGameData().guildPatrolDoubleRewardVIP ? 2u : 1u;
					foreach (GuildRewardState r in patrol.sources)
						ret.sources.Add(Credit(conn, new GameResData { eGameResType = (EGameResType)r.type, subId = r.id, count = r.num * times }));
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYREWARD_RET, ret);
		}

		// Another member suppresses the riot of a patrolled territory before the patrol ends, config/global's GuildSuppressTimes times a day,
		// and takes what the riot held.
		private void SuppressTerritory(Connection conn, CLIENT2LOBBY_SuppressGuildMemberTerritory_Req req)
		{
			LOBBY2CLIENT_SuppressGuildMemberTerritory_Ret ret = new LOBBY2CLIENT_SuppressGuildMemberTerritory_Ret();
			ret.chapterid = req.chapterid;
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildTerritoryState t = null;
				if (g != null && g.Member(req.charid) != null)
					g.territories.TryGetValue(req.charid, out t);
				GuildPatrolState patrol = t == null ? null : t.patrols.FirstOrDefault(x => x.chapter == req.chapterid);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (g.Member(req.charid) == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_MEMBER_NOT_EXIST;
				else if (patrol == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TERRITORY_NOT_EXIST;
				else if (Now() - patrol.begin >= GameData.GetGameData().guildPatrolTime)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TERRITORY_FINISHED;
				else if (!Rioting(patrol))
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TERRITORY_NOT_RIOTING;
				else if (Suppressions(g, conn.player.charId) >= GameData.GetGameData().guildDailySuppressTimes)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TERRITORY_SUPPRESS_LIMIT;
				else
				{
					patrol.riot = GuildTerritoryEventType.GuildTerritoryEventType_RiotDone;
					patrol.suppressor = conn.player.charId;
					patrol.suppressorName = conn.player.name;
					ret.suppressTimes = g.suppressions[conn.player.charId] = Suppressions(g, conn.player.charId) + 1;
					SaveGuilds();
					foreach (GuildRewardState r in patrol.sources)
						ret.sources.Add(Credit(conn, new GameResData { eGameResType = (EGameResType)r.type, subId = r.id, count = r.num }));
					LOBBY2CLIENT_GuildTerritoryRiotDone_Ntf done = new LOBBY2CLIENT_GuildTerritoryRiotDone_Ntf { charid = conn.player.charId, name = conn.player.name };
					done.sources.AddRange(ret.sources);
					SendOnline(new[] { req.charid }, PacketDef.LOBBY2CLIENT_GUILDTERRITORYRRIOTDONE_NTF, done);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SUPPRESSGUILDMEMBERTERRITORY_RET, ret);
		}

		private void TerritoryBattlePlayer(Connection conn, CLIENT2LOBBY_GetGuildTerritoryBattlePlayer_Req req)
		{
			LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret ret = new LOBBY2CLIENT_GetGuildTerritoryBattlePlayer_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else
				{
					ret.chapter_id = TerritoriesOf(g, conn.player.charId).passed + 1;
					ret.battle_player = BattlePlayer(conn.player);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETGUILDTERRITORYBATTLEPLAYER_RET, ret);
		}

		// Winning the fight for the territory after the last one held makes it the member's, with its items and heroes.
		private void TerritoryBattleResult(Connection conn, CLIENT2LOBBY_AttackGuildTerritoryResult_Req req)
		{
			LOBBY2CLIENT_AttackGuildTerritoryResult_Ret ret = new LOBBY2CLIENT_AttackGuildTerritoryResult_Ret();
			lock (_guilds)
			{
				GuildState g = GuildOf(conn.player);
				GuildTerritoryState t = g == null ? null : TerritoriesOf(g, conn.player.charId);
				GuildTerritoryData data = GuildTerritoryData.GetTerritoryData(req.chapterid);
				if (g == null)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_NOT_EXIST;
				else if (data == null || req.chapterid != t.passed + 1)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_TERRITORY_NOT_EXIST;
				else if (g.level < data.requireGuildLv)
					ret.ret = (uint)emLobby2ClientErr.L2C_GUILD_LEVEL_NOT_ENOUGH;
				else if (req.iswin)
				{
					t.passed = req.chapterid;
					SaveGuilds();
					foreach (GameResData res in data.itemRewards.Concat(data.heroRewards ?? new GameResData[0]))
						ret.sources.Add(Credit(conn, res));
				}
				if (t != null)
					ret.passed_chapterid = t.passed;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ATTACKGUILDTERRITORYRESULT_RET, ret);
		}
	}
}
