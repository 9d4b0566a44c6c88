// Campaign stage area of the stand-in server: the reported result of a stage battle (stars kept, stamina taken, rewards
// credited and sent as the coin notice, the level raised and the quests it opens sent, the day's elite wins counted, a world
// boss found, the losses counted), star chests, a stage's tries reset, the stars and chests at login, and the nearby players
// the client asks for after a battle.
// Unknown maps or a result without a fight answer L2C_DB_DATA.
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
			On<CLIENT2LOBBY_GetChapterReward_Req>(PacketDef.CLIENT2LOBBY_GET_CHAPTERREWARD_REQ, GetChapterReward);
			On<CLIENT2LOBBY_ResetEvaluationTimes_Req>(PacketDef.CLIENT2LOBBY_RESETEVALUATIONTIMES_REQ, ResetEvaluationTimes);
			On<CLIENT2LOBBY_GetNearbyPlayers_Req>(PacketDef.CLIENT2LOBBY_GETNEARBYPLAYERS_REQ, GetNearbyPlayers);
		}

		// Why a stage can't be fought (or swept) now (an emLobby2ClientErr), or 0. Sweeping needs three stars.
		private static uint StageRefusal(PlayerState s, uint mapId, uint sweep)
		{
			string cost = EqCell("map", mapId, "TokenCost");
			if (cost == null)
				return (uint)emLobby2ClientErr.L2C_DB_DATA;
			uint have;
			s.coins.TryGetValue(CoinType.CoinType_TiLi, out have);
			if (have < Num(cost))
				return (uint)emLobby2ClientErr.L2C_STAMINA_NOT_ENOUGH;
			StageState stage;
			if (sweep > 0 && (!s.stages.TryGetValue(mapId, out stage) || stage.stars < 3))
				return (uint)emLobby2ClientErr.L2C_STAR_NOT_ENOUGH;
			uint enter = Num(EqCell("map", mapId, "EnterCount"));
			if (enter > 0 && s.stages.TryGetValue(mapId, out stage) && stage.times >= enter)
				return (uint)emLobby2ClientErr.L2C_ENTERCOUNT_MAX;
			return 0;
		}

		private static uint Num(string cell)
		{
			uint n;
			uint.TryParse(cell, out n);
			return n;
		}

		// The price types that count the day's wins of the challenge copies and epic stages, by MapSubType (EMapSubType Activity, Epic,
		// GodChallenge).
		private static readonly Dictionary<string, eRefershType> StageTries = new Dictionary<string, eRefershType>
		{
			{ "3", eRefershType.ePriceType_SourceMapTimes },
			{ "13", eRefershType.ePriceType_EpicMapTimes },
			{ "14", eRefershType.ePriceType_GodMapTimes },
		};

		// A win keeps the better stars, counts the try, takes the stamina, credits what the challenge promised and finds a world boss
		// where the player has none alive; a loss is counted, the stage's losses sent (the client's first pay offer).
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
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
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
				if (EqCell("map", mapId, "MapSubType") == "2")
				{
					s.eliteTimes = EliteTimes(s) + 1;
					s.eliteDate = Today();
				}
				eRefershType tries;
				if (StageTries.TryGetValue(EqCell("map", mapId, "MapSubType"), out tries))
					Use(s, tries);
				ret.boss = FindWorldBoss(conn);
				s.coins[CoinType.CoinType_TiLi] = s.coins[CoinType.CoinType_TiLi] - Math.Min(s.coins[CoinType.CoinType_TiLi], Num(EqCell("map", mapId, "TokenCost")));
				CreditStage(conn, s.stageReward, new List<CoinType> { CoinType.CoinType_TiLi });
				if (EqCell("map", mapId, "MapSubType") == "1")
					QuestProgress(conn, Zenlavio.Task.Model.ETaskTarget.ETaskTarget_FinishNormalStage);
			}
			else
			{
				s.stages[mapId] = stage;
				ret.failTimes = ++stage.fails;
				s.Save();
			}
			s.stageReward = "";
			ret.evaluation = StageEvaluation(mapId, stage);
			ret.elitemap_count = EliteTimes(s);
			Send(conn, PacketDef.LOBBY2CLIENT_CHALLENGE_RESULT, ret);
		}

		// Credits a won map's rewards ("type;coin;count|..." of config/mapreward) and sends the coin notice of them and of the coins
		// changed before; the quests the levels reached open are sent. What was credited, as the reply's sources.
		private static List<ClientSource> CreditStage(Connection conn, string rewards, List<CoinType> changed)
		{
			PlayerState s = conn.player;
			List<ClientSource> sources = new List<ClientSource>();
			uint level = s.level;
			foreach (string r in rewards.Split('|', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] p = r.Split(';');
				changed.Add(Credit(s, (CoinType)Num(p[1]), Num(p[2])));
				sources.Add(new ClientSource { sourceType = Num(p[0]), sourceId = Num(p[1]), sourceNum = Num(p[2]) });
			}
			StageCoins(conn, changed);
			// Each level reached brings its TokenAddVal of stamina, which the client adds itself on the level-up screen: kept
			// here, not sent.
			for (uint l = level + 1; l <= s.level; l++)
				s.coins[CoinType.CoinType_TiLi] += Num(EqCell("playerexp", l, "TokenAddVal"));
			s.Save();
			NewQuests(conn, level);
			return sources;
		}

		// The elite stages won today.
		private static uint EliteTimes(PlayerState s)
		{
			return s.eliteDate == Today() ? s.eliteTimes : 0;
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

		// A stage's tries bought back: the n-th reset of the day costs the n-th diamonds of config/refresh row 9 (the last one
		// after that); the VIP level's resethardmapmax resets a day.
		private void ResetEvaluationTimes(Connection conn, CLIENT2LOBBY_ResetEvaluationTimes_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ResetEvaluationTimes_Ret ret = new LOBBY2CLIENT_ResetEvaluationTimes_Ret();
			ret.instanceId = req.instanceId;
			StageState stage;
			if (!s.stages.TryGetValue(req.instanceId, out stage))
				stage = new StageState();
			string[] prices = (EqCell("refresh", 9, "RefreshValue") ?? "0").Split('|');
			uint price = Num(prices[Math.Min((int)stage.resets, prices.Length - 1)]);
			uint diamonds;
			s.coins.TryGetValue(CoinType.CoinType_Diamonds, out diamonds);
			if (EqCell("map", req.instanceId, "MapID") == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (stage.resets >= Num(EqCell("vip", s.vipLevel, "resethardmapmax")))
				ret.ret = (uint)emLobby2ClientErr.L2C_BUYMAPTIMES_LIMIT;
			else if (diamonds < price)
				ret.ret = (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
			else
			{
				s.coins[CoinType.CoinType_Diamonds] = diamonds - price;
				stage.resets++;
				stage.times = 0;
				s.stages[req.instanceId] = stage;
				s.Save();
				StageCoins(conn, new List<CoinType> { CoinType.CoinType_Diamonds });
			}
			ret.times = stage.resets;
			ret.challengeTimes = stage.times;
			Send(conn, PacketDef.LOBBY2CLIENT_RESETEVALUATIONTIMES_RET, ret);
		}

		// After a battle the client asks for the players to show at home: up to count other characters of the server.
		private static void GetNearbyPlayers(Connection conn, CLIENT2LOBBY_GetNearbyPlayers_Req req)
		{
			LOBBY2CLIENT_GetNearbyPlayers_Ret ret = new LOBBY2CLIENT_GetNearbyPlayers_Ret();
			foreach (PlayerState other in PlayerState.All())
			{
				if (other.charId == conn.player.charId || !other.HasCharacter || ret.players.Count >= req.count)
					continue;
				NearbyPlayer p = new NearbyPlayer();
				p.charid = other.charId;
				p.name = other.name;
				p.level = other.level;
				p.viplevel = other.vipLevel;
				p.gender = other.gender;
				p.photo = other.photo;
				p.star = other.heroes.Count > 0 ? other.heroes[0].star : 1;
				p.effect = other.power;
				p.guild = "";
				ret.players.Add(p);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETNEARBYPLAYERS_RET, ret);
		}

		// The chapter's maps of a copy type (EMapSubType: 1 normal, 2 elite, 13 epic) and its chest column prefix.
		private static readonly Dictionary<uint, string[]> ChestColumns = new Dictionary<uint, string[]>
		{
			{ 1, new[] { "MapID", "CopperChest", "SilverChest", "GoldChest" } },
			{ 2, new[] { "HardMapID", "CopperChestPro", "SilverChestPro", "GoldChestPro" } },
			{ 13, new[] { "EpicMapID", "CopperChestEpic", "SilverChestEpic", "GoldChestEpic" } },
		};

		// A star chest ("stars|type;coin;count|..." in config/chapter): once, when the chapter's maps of that type hold the stars.
		private void GetChapterReward(Connection conn, CLIENT2LOBBY_GetChapterReward_Req req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_GetChapterReward_Ret ret = new LOBBY2CLIENT_GetChapterReward_Ret();
			ret.chapterId = req.chapterId;
			ret.boxIndex = req.boxIndex;
			ret.copyType = req.copyType;
			string[] cols;
			string key = req.chapterId + " " + req.copyType + " " + req.boxIndex;
			string chest = ChestColumns.TryGetValue(req.copyType, out cols) && req.boxIndex < 3 ? EqCell("chapter", req.chapterId, cols[req.boxIndex + 1]) : null;
			if (chest == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (s.chests.Contains(key))
				ret.ret = (uint)emLobby2ClientErr.L2C_QUEST_REWARD_GOT;
			else
			{
				uint stars = 0;
				StageState stage;
				foreach (string map in EqCell("chapter", req.chapterId, cols[0]).Split('|', StringSplitOptions.RemoveEmptyEntries))
					if (s.stages.TryGetValue(Num(map), out stage))
						stars += stage.stars;
				string[] parts = chest.Split('|');
				if (stars < Num(parts[0]))
					ret.ret = (uint)emLobby2ClientErr.L2C_CHAPTER_STAR_NOT_ENOUGH;
				else
				{
					s.chests.Add(key);
					List<CoinType> changed = new List<CoinType>();
					for (int i = 1; i < parts.Length; i++)
					{
						string[] p = parts[i].Split(';');
						changed.Add(Credit(s, (CoinType)Num(p[1]), Num(p[2])));
						ClientSource source = new ClientSource();
						source.sourceType = Num(p[0]);
						source.sourceId = Num(p[1]);
						source.sourceNum = Num(p[2]);
						ret.sources.Add(source);
					}
					s.Save();
					StageCoins(conn, changed);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GET_CHAPTERREWARD_RET, ret);
		}

		// The chests claimed, by chapter, as the login's character info carries them (a flag per box: copper, silver, gold).
		private static List<DBChapterBox> ChapterBoxes(PlayerState s)
		{
			Dictionary<uint, DBChapterBox> boxes = new Dictionary<uint, DBChapterBox>();
			foreach (string key in s.chests)
			{
				string[] k = key.Split(' ');
				DBChapterBox box;
				if (!boxes.TryGetValue(Num(k[0]), out box))
				{
					box = new DBChapterBox();
					box.id = Num(k[0]);
					boxes[box.id] = box;
				}
				List<uint> got = k[1] == "1" ? box.got : k[1] == "2" ? box.elite_got : box.epic_got;
				while (got.Count < 3)
					got.Add(0);
				got[(int)Num(k[2])] = 1;
			}
			return new List<DBChapterBox>(boxes.Values);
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
