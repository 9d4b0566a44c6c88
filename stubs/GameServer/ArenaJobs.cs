// Arena jobs of the stand-in server: the arena's places (kept in the players' states), opponents, resets, purchases, challenges and their results, quick fights, the defence line-up; the uncharted chapters (info, entering and leaving one), and the world bosses (found at a stage win, list, reminder, the rebel army's action record).
using System;
using System.Collections.Generic;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		// A player's first arena visit places it below the players already ranked, from this rank on; the places above it that no
		// player holds are kept by robot guards.
		private const uint ArenaRank = 100;
		// What a challenge costs in energy, the challenges a day (and what one purchase adds), the arena coins a won and a lost fight
		// bring, and the diamond prices of the day's cooldown resets and purchases (config/refresh 15 and 16), as many as vip 0 allows.
		private const uint ArenaEnergy = 2;
		private const uint ArenaTimes = 5;
		private const uint ArenaWinCoins = 10;
		private const uint ArenaLoseCoins = 5;
		private static readonly uint[] ArenaCdPrices = { 10, 20, 30 };
		private static readonly uint[] ArenaBuyPrices = { 20, 40, 80 };
		private const uint ArenaResetsMax = 1;

		// The opponent each player is fighting, from the challenge to its result.
		private readonly Dictionary<ulong, ClientArenaOpponent> _arenaFights = new Dictionary<ulong, ClientArenaOpponent>();

		private void ArenaJobs()
		{
			On<CLIENT2LOBBY_GetArenaInfo_Req>(PacketDef.CLIENT2LOBBY_GET_ARENAINFO_REQ, ArenaInfo);
			On<CLIENT2LOBBY_ResetArena_Req>(PacketDef.CLIENT2LOBBY_RESET_ARENA_REQ, ResetArena);
			On<CLIENT2LOBBY_ChallengeArena_Req>(PacketDef.CLIENT2LOBBY_CHALLENGE_ARENA_REQ, ChallengeArena);
			On<CLIENT2LOBBY_ChallengeArenaResult>(PacketDef.CLIENT2LOBBY_CHALLENGE_ARENA_RESULT, ChallengeArenaResult);
			On<CLIENT2LOBBY_ArenaFastFight_Req>(PacketDef.CLIENT2LOBBY_ARENAFASTFIGHT_REQ, ArenaFastFight);
			// The defence line-up comes as a formation change of the arena's kind (ArrangeHeroMainView.ConfirmFormation); the other kinds
			// stay with the handler before.
			Action<Connection, byte[]> formation = handlers[(uint)PacketDef.CLIENT2LOBBY_CHANGEFO_RMATION_REQ];
			handlers[(uint)PacketDef.CLIENT2LOBBY_CHANGEFO_RMATION_REQ] = (conn, body) =>
			{
				CLIENT2LOBBY_ChangeFormation_Req req = (CLIENT2LOBBY_ChangeFormation_Req)GameBase.Protocol.ProtocolPacket.Deserialize(typeof(CLIENT2LOBBY_ChangeFormation_Req), body);
				if (req.type == ChangeFormationType.ChangeFormationType_Arena)
					ArenaDefence(conn, req);
				else
					formation(conn, body);
			};
			On<CLIENT2LOBBY_GetSecretHoleInfo_Req>(PacketDef.CLIENT2LOBBY_GETSECRETHOLEINFO_REQ, SecretHoleInfo);
			On<CLIENT2LOBBY_ChooseSecretHole_Req>(PacketDef.CLIENT2LOBBY_CHOOSESECRETHOLE_REQ, ChooseSecretHole);
			On<CLIENT2LOBBYRebelArmyBossReq>(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_REQ, RebelArmyBosses);
			// the rebel army's action record (1 once met), which the client keeps from the login on
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, conn => RebelArmyRecord(conn, conn.player.rebelArmyMet));
			On<CLIENT2LOBBYRebelArmyBossTipReq>(PacketDef.CLIENT2LOBBY_REBEL_ARMY_BOSS_TIP_REQ, (conn, req) =>
				Send(conn, PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET, new LOBBY2CLIENTRebelArmyBossTipRet { num = (uint)WorldBosses(conn).Count }));
			ServerWarJobs();
			ServerTeamWarJobs();
		}

		// A player as a fighter: its line-up (the arena defence where it set one), its heroes' levels, and the line-up's power (PowerJobs.cs);
		// its team war wins, which its title reads.
		private static ClientBattlePlayer ArenaPlayer(PlayerState p, bool defence = false)
		{
			ClientBattlePlayer b = new ClientBattlePlayer { charId = p.charId, charName = p.name, charLevel = p.level, photo = p.photo, vipLevel = p.vipLevel, steamwin = p.teamWins };
			List<uint> line = defence && p.arenaDefence.Count > 0 ? p.arenaDefence : p.formation;
			foreach (HeroState h in p.heroes)
				if (line.Contains(h.templateId))
				{
					b.hero.Add(new ClientBattleHero { templateId = h.templateId, level = h.level, evolutionLevel = h.star, forceLevel = 1, heroName = new byte[0] });
					b.effect += HeroPower(h.templateId);
				}
			return b;
		}

		// A skipped fight (the battle view's skip, config/global SkipBattleMapSubType) is the server's to settle: the player's line-up wins
		// against a side of no more power.
		private static bool SkipWon(PlayerState s, uint foePower)
		{
			return ArenaPlayer(s).effect >= foePower;
		}

		private List<PlayerState> ArenaPlayers()
		{
			return AllPlayers().FindAll(p => p.arenaRank != 0);
		}

		// The player's rank, placing it on its first visit.
		private uint ArenaRankOf(PlayerState s)
		{
			if (s.arenaRank == 0)
			{
				s.arenaRank = ArenaRank + (uint)ArenaPlayers().FindAll(p => p.charId != s.charId).Count;
				s.arenaBest = s.arenaRank;
				s.Save();
			}
			return s.arenaRank;
		}

		// The three places above the player: the players that hold them, or their guards.
		private List<ClientArenaOpponent> ArenaOpponents(Connection conn)
		{
			uint rank = ArenaRankOf(conn.player);
			List<PlayerState> ranked = ArenaPlayers();
			List<ClientArenaOpponent> list = new List<ClientArenaOpponent>();
			for (uint r = rank > 3 ? rank - 3 : 1; r < rank; r++)
			{
				PlayerState holder = ranked.Find(p => p.arenaRank == r && p.charId != conn.player.charId);
				ClientBattlePlayer b = holder != null ? ArenaPlayer(holder, true) : new ClientBattlePlayer { charName = "Guard " + r, charLevel = conn.player.level,
					photo = conn.player.photo, isRobot = 1, effect = 1000 * (rank - r) };
				list.Add(new ClientArenaOpponent { rank = r, battle_player = b });
			}
			return list;
		}

		private void ArenaInfo(Connection conn, CLIENT2LOBBY_GetArenaInfo_Req req)
		{
			LOBBY2CLIENT_GetArenaInfo_Ret ret = new LOBBY2CLIENT_GetArenaInfo_Ret();
			ret.opponentList.AddRange(ArenaOpponents(conn));
			ret.rank = conn.player.arenaRank;
			ret.bestRank = conn.player.arenaBest;
			ret.formation.AddRange(conn.player.arenaDefence.Count > 0 ? conn.player.arenaDefence : conn.player.formation);
			Send(conn, PacketDef.LOBBY2CLIENT_GET_ARENAINFO_RET, ret);
		}

		private static void SendRefreshCount(Connection conn, uint type, uint value)
		{
			Send(conn, PacketDef.LOBBY2CLIENT_REFERSHTIMES_NTF, new LOBBY2CLIENT_RefershTimes_Ntf { type = type, value = value });
		}

		// Type 1 resets the challenge cooldown and type 2 buys challenges, each for the diamonds of the day's next purchase; every
		// reset hands the opponents back.
		private void ResetArena(Connection conn, CLIENT2LOBBY_ResetArena_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ResetArena_Ret ret = new LOBBY2CLIENT_ResetArena_Ret { type = req.type };
			if (req.type == 1 || req.type == 2)
			{
				uint done = req.type == 1 ? s.arenaCdResets : s.arenaBuys;
				uint price = (req.type == 1 ? ArenaCdPrices : ArenaBuyPrices)[System.Math.Min(done, 2)];
				uint have;
				s.coins.TryGetValue(CoinType.CoinType_Diamonds, out have);
				if (done >= ArenaResetsMax)
					ret.ret = (uint)emLobby2ClientErr.L2C_VIP_NOT_ENOUGH;
				else if (have < price)
					ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
				else
				{
					s.coins[CoinType.CoinType_Diamonds] = have - price;
					if (req.type == 1)
						s.arenaCdResets++;
					else
						s.arenaBuys++;
					s.Save();
					SendCoins(conn, CoinType.CoinType_Diamonds);
					SendRefreshCount(conn, req.type == 1 ? 15u : 16u, done + 1);
				}
			}
			if (ret.ret == 0)
				ret.opponentList.AddRange(ArenaOpponents(conn));
			Send(conn, PacketDef.LOBBY2CLIENT_RESET_ARENA_RET, ret);
		}

		// A challenge takes energy and one of the day's challenges; 0 when it may start.
		private static uint ArenaCharge(PlayerState s)
		{
			uint energy;
			s.coins.TryGetValue(CoinType.CoinType_Energy, out energy);
			if (energy < ArenaEnergy)
				return (uint)emLobby2ClientErr.L2C_ENERY_NOT_ENOUGH;
			if (s.arenaTimes >= ArenaTimes * (1 + s.arenaBuys))
				return (uint)emLobby2ClientErr.L2C_ARENA_TIMES_LIMIT;
			s.coins[CoinType.CoinType_Energy] = energy - ArenaEnergy;
			s.arenaTimes++;
			return 0;
		}

		private void ChallengeArena(Connection conn, CLIENT2LOBBY_ChallengeArena_Req req)
		{
			List<ClientArenaOpponent> all = ArenaOpponents(conn);
			LOBBY2CLIENT_ChallengeArena_Ret ret = new LOBBY2CLIENT_ChallengeArena_Ret();
			if (req.opponentIndex >= all.Count)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
				ret.ret = ArenaCharge(conn.player);
			if (ret.ret == 0)
			{
				conn.player.Save();
				SendCoins(conn, CoinType.CoinType_Energy);
				lock (_arenaFights)
					_arenaFights[conn.player.charId] = all[(int)req.opponentIndex];
				ret.battle_player = ArenaPlayer(conn.player);
				ret.enemy_player = all[(int)req.opponentIndex].battle_player;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHALLENGE_ARENA_RET, ret);
		}

		// A won fight against a better place takes it (a player there takes the loser's); a new best rank brings a diamond for each place gained,
		// sent as a letter (the win pop-up's "Sent to your mail").
		private void ChallengeArenaResult(Connection conn, CLIENT2LOBBY_ChallengeArenaResult req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ChallengeArenaReward ret = new LOBBY2CLIENT_ChallengeArenaReward { isSkip = req.isSkip };
			ClientArenaOpponent foe;
			lock (_arenaFights)
				if (_arenaFights.TryGetValue(s.charId, out foe))
					_arenaFights.Remove(s.charId);
			if (foe == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
			{
				ret.lastBestRank = s.arenaBest;
				ret.isWin = req.isSkip != 0 ? SkipWon(s, foe.battle_player.effect) : req.bWin;
				if (ret.isWin && foe.rank < s.arenaRank)
				{
					PlayerState holder = ArenaPlayers().Find(p => p.arenaRank == foe.rank && p.charId != s.charId);
					if (holder != null)
					{
						holder.arenaRank = s.arenaRank;
						holder.Save();
					}
					s.arenaRank = foe.rank;
				}
				if (s.arenaRank < s.arenaBest)
				{
					ret.coinDiamond = s.arenaBest - s.arenaRank;
					s.arenaBest = s.arenaRank;
				}
				ret.newRank = s.arenaRank;
				uint coins = ret.isWin ? ArenaWinCoins : ArenaLoseCoins;
				ret.items.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_Conquer, sourceNum = coins });
				Credit(s, CoinType.CoinType_Conquer, coins);
				s.Save();
				SendCoins(conn, CoinType.CoinType_Conquer);
				if (ret.coinDiamond > 0)
					NewMail(conn, new MailState { subject = "Arena best rank", text = "Your best arena rank yet: " + s.arenaRank + ". Its reward:", diamonds = ret.coinDiamond });
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHALLENGE_ARENA_REWARD, ret);
		}

		// Five quick fights against one opponent, each a challenge of its own: the guards are beaten, a player's line-up is not;
		// the places stay as they are.
		private void ArenaFastFight(Connection conn, CLIENT2LOBBY_ArenaFastFight_Req req)
		{
			List<ClientArenaOpponent> all = ArenaOpponents(conn);
			LOBBY2CLIENT_ArenaFastFight_Ret ret = new LOBBY2CLIENT_ArenaFastFight_Ret();
			if (req.opponentIndex >= all.Count)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else
				for (int i = 0; i < 5; i++)
				{
					uint err = ArenaCharge(conn.player);
					if (err != 0)
					{
						if (i == 0) ret.ret = err;
						break;
					}
					FastFightResult fight = new FastFightResult { iswin = all[(int)req.opponentIndex].battle_player.isRobot == 1 };
					uint coins = fight.iswin ? ArenaWinCoins : ArenaLoseCoins;
					fight.sources.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_Conquer, sourceNum = coins });
					Credit(conn.player, CoinType.CoinType_Conquer, coins);
					ret.items.Add(fight);
				}
			if (ret.items.Count > 0)
			{
				conn.player.Save();
				SendCoins(conn, CoinType.CoinType_Energy, CoinType.CoinType_Conquer);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_ARENAFASTFIGHT_RET, ret);
		}

		// The defence line-up, kept for the next visits and for the players who challenge this one.
		private void ArenaDefence(Connection conn, CLIENT2LOBBY_ChangeFormation_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ChangeFormation_Ret ret = new LOBBY2CLIENT_ChangeFormation_Ret();
			ret.type = (uint)req.type;
			if (req.formation.Count == 0 || req.formation.Exists(id => id != 0 && !s.heroes.Exists(h => h.templateId == id)))
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else
			{
				s.arenaDefence = new List<uint>(req.formation);
				s.assistFormations[req.type] = new List<uint>(req.assistFormation);
				s.Save();
				ret.formation.AddRange(s.arenaDefence);
				ret.assistformation.AddRange(req.assistFormation);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHANGE_FORMATION_RET, ret);
		}

		// The character's boss while it has health left; found in the campaign (FindWorldBoss), it keeps its health and share flag
		// until beaten.
		private static List<RebelArmyBoss> WorldBosses(Connection conn)
		{
			List<RebelArmyBoss> list = new List<RebelArmyBoss>();
			PlayerState s = conn.player;
			if (s != null && s.HasCharacter && s.bossHealth > 0)
				list.Add(new RebelArmyBoss { ownerUserId = s.charId, index = 1, lv = s.bossLevel, maxHealth = 10000 * s.bossLevel,
					curHealth = s.bossHealth, createTime = s.createTime, name = System.Text.Encoding.UTF8.GetBytes(s.name), share = s.bossShared ? 1u : 0u });
			return list;
		}

		// A stage won finds a boss of the character's level (config/rebelarmy 1) at full health where it has none alive (null: it
		// has). The first found is the player's first meeting with the rebel army: its record goes from 0 to 1, once, with that result.
		private static RebelArmyBoss FindWorldBoss(Connection conn)
		{
			PlayerState s = conn.player;
			if (s.bossHealth > 0)
				return null;
			s.bossLevel = s.level;
			s.bossHealth = 10000 * s.level;
			s.bossShared = false;
			if (!s.rebelArmyMet)
			{
				s.rebelArmyMet = true;
				RebelArmyRecord(conn, true);
			}
			return WorldBosses(conn)[0];
		}

		private static void RebelArmyRecord(Connection conn, bool met)
		{
			LOBBY2CLIENTActionRecordNtf ntf = new LOBBY2CLIENTActionRecordNtf();
			ntf.action.Add(new ActionRecord { type = eActionType.RebelArmy, value = met ? 1u : 0u });
			Send(conn, PacketDef.LOBBY2CLIENT_ACTION_RECORD_NTF, ntf);
		}

		private static void RebelArmyBosses(Connection conn, CLIENT2LOBBYRebelArmyBossReq req)
		{
			LOBBY2CLIENTRebelArmyBossRet ret = new LOBBY2CLIENTRebelArmyBossRet();
			ret.bossList.AddRange(WorldBosses(conn));
			ret.num = (uint)ret.bossList.Count;
			Send(conn, PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_RET, ret);
		}

		// One chapter is open, with the stars of its record; the chosen chapter is kept on the connection's run.
		private static void SecretHoleInfo(Connection conn, CLIENT2LOBBY_GetSecretHoleInfo_Req req)
		{
			// The run's floors cleared and stars (uncharted, modes area).
			LOBBY2CLIENT_GetSecretHoleInfo_Ret ret = new LOBBY2CLIENT_GetSecretHoleInfo_Ret { currid = conn.player.secretHole, floor = conn.player.holeFloor,
				stars = conn.player.holeStars - conn.player.holeStarsSpent, floor_stars = conn.player.holeStars, totalstar = conn.player.holeStarsBest,
				boxtimes = conn.player.holeBoxes, goods = HoleGoods(conn.player) };
			ret.buff.AddRange(conn.player.holeBuffs);
			ret.buff_buy.AddRange(conn.player.holeBuffOffer);
			ret.hole.Add(new SecretHole { id = 1 });
			ret.hole[0].star.AddRange(conn.player.holeRecord);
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

		// An entry is one of the day's attempts (price type 49): past the free ones (config/global SecretHoleAttackFree) and those
		// bought, it buys one for the diamonds of config/refresh 49 at the count bought.
		private static void ChooseSecretHole(Connection conn, CLIENT2LOBBY_ChooseSecretHole_Req req)
		{
			LOBBY2CLIENT_ChooseSecretHole_Ret ret = new LOBBY2CLIENT_ChooseSecretHole_Ret { enterorquit = req.enterorquit, max_id = 1 };
			PlayerState s = conn.player;
			uint used, bought;
			s.used.TryGetValue(eRefershType.ePriceType_SecretHoleTimes, out used);
			s.bought.TryGetValue(eRefershType.ePriceType_SecretHoleTimes, out bought);
			string[] prices = EqCell("refresh", 49, "RefreshValue").Split('|');
			bool buy = used >= Zenlavio.Game.Model.GameData.GetGameData().unchartedFreeBattleTimes + bought;
			if (req.enterorquit == 1 && req.id != 1)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (req.enterorquit == 1 && buy && !EqPay(conn, "1;" + (uint)CoinType.CoinType_Diamonds + ";" + prices[Math.Min(bought, (uint)prices.Length - 1)]))
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				if (req.enterorquit == 1)
				{
					if (buy)
					{
						s.bought[eRefershType.ePriceType_SecretHoleTimes] = ++bought;
						Send(conn, PacketDef.LOBBY2CLIENT_BUYPRICETIMES_RET, new LOBBY2CLIENT_BuyPriceTimes_Ret { type = 49, value = bought });
					}
					SendRefreshCount(conn, 49, Use(s, eRefershType.ePriceType_SecretHoleTimes));
				}
				conn.player.secretHole = ret.currid = req.enterorquit == 1 ? req.id : 0;
				// A run entered or left drops its buffs; a new run drops the goods left unbought.
				conn.player.holeBuffs.Clear();
				conn.player.holeBuffOffer.Clear();
				conn.player.holeStarsSpent = 0;
				if (req.enterorquit == 1)
					conn.player.holeGoods = 0;
				conn.player.Save();
				if (ret.currid != 0) ret.robot.AddRange(SecretHoleRobots());
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHOOSESECRETHOLE_RET, ret);
		}
	}
}
