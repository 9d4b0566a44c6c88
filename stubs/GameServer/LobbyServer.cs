// Game part of the stand-in server: a handler per request id, each decoding its protobuf-net request and sending replies.
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using GameBase.Protocol;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		// The client drops the link after GameData.heartBeatErrorInterval seconds without a beat.
		private const int HEARTBEAT_MS = 10000;

		public readonly Dictionary<uint, Action<Connection, byte[]>> handlers = new Dictionary<uint, Action<Connection, byte[]>>();
		private readonly NewCharacter _start;
		private readonly uint _openTime = Now();

		public LobbyServer(Settings settings)
		{
			_start = settings.newCharacter;
			// Activity area: the continue-charge first recharge, when the settings offer one.
			_continueCharge = settings.continueCharge;
			// and the eat event's meal windows
			_mealTimes = settings.mealTimes;
			On<CLIENT2LOBBY_AuthReq>(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, Auth);
			On<CLIENT2LOBBY_CreateCharReq>(PacketDef.CLIENT2LOBBY_CREATE_CHAR_REQ, CreateChar);
			On<CLIENT2LOBBYHeartRep>(PacketDef.CLIENT2LOBBY_HEART_REP, (conn, rep) => { });
			On<CLIENT2LOBBYProgressReq>(PacketDef.CLIENT2LOBBY_PROGRESS_REQ, Progress);
			HomeJobs();
			SocialJobs();
			HeroJobs();
			EquipJobs();
			ShopJobs();
			ArenaJobs();
			BattleJobs();
			// Last: the guild's kinds of the ranking and purchase requests are handed on from the areas that answer the other kinds.
			GuildJobs();
			// Activity area, after all the others: a request that spends diamonds is followed by the spending gift's progress.
			SpendingGiftNotices();
		}

		public void On<T>(PacketDef id, Action<Connection, T> handler)
		{
			handlers[(uint)id] = (conn, body) =>
			{
				CoinType[] recovered = Recover(conn.player);
				if (recovered.Length > 0)
					SendCoins(conn, recovered);
				handler(conn, (T)ProtocolPacket.Deserialize(typeof(T), body));
			};
		}

		// What a job area sends after a request's own replies: the request's handler runs first, then `send`.
		private void After(PacketDef id, Action<Connection> send)
		{
			Action<Connection, byte[]> first = handlers[(uint)id];
			handlers[(uint)id] = (conn, body) => { first(conn, body); send(conn); };
		}

		// The prize request (CLIENT2LOBBY_GET_PRIZE_REQ) asks for one kind of prize: each job area registers the kinds it hands out.
		private readonly Dictionary<ePrizeGet, Action<Connection, CLIENT2LOBBYGetPrizeReq>> _prizes = new Dictionary<ePrizeGet, Action<Connection, CLIENT2LOBBYGetPrizeReq>>();

		private void Prize(ePrizeGet choose, Action<Connection, CLIENT2LOBBYGetPrizeReq> handler)
		{
			_prizes[choose] = handler;
		}

		public static void Send(Connection conn, PacketDef id, object msg)
		{
			// Stamina, energy and the world boss's tokens carry their next recovery in every coin notice.
			if (msg is LOBBY2CLIENT_CharBaseInfoUpdate && conn.player != null)
				NextRecoveries(conn.player, ((LOBBY2CLIENT_CharBaseInfoUpdate)msg).attrList);
			// and every prize notice the treasure raid's truce (when it ends)
			if (msg is LOBBY2CLIENT_PrizeInfoNtf && conn.player != null)
				((LOBBY2CLIENT_PrizeInfoNtf)msg).avoidTime = conn.player.avoidTime;
			conn.Send((uint)id, ProtocolPacket.Serialize(msg));
		}

		// Stamina and energy recover a point each config/global TiLiRecoverTime / EnergyRecoverTime minutes (as GameData reads them), and
		// the world boss's tokens one each BossFreeCountRecoverTime seconds, up to their caps (config/playerexp TokenLimitVal at the
		// player's level, config/global energymax, BossFreeMaxCount).
		private static readonly CoinType[] Recovering = { CoinType.CoinType_TiLi, CoinType.CoinType_Energy, CoinType.CoinType_RebelArmyFree };

		private static uint RecoveryMax(PlayerState s, CoinType coin)
		{
			return coin == CoinType.CoinType_TiLi ? PlayerExpData.GetPlayerExpData(s.level).tiLiMax
				: coin == CoinType.CoinType_Energy ? GameData.GetGameData().jinliMax : GameData.GetGameData().bossFreeMaxCount;
		}

		private static uint RecoveryPace(CoinType coin)
		{
			return coin == CoinType.CoinType_TiLi ? GameData.GetGameData().tiLiRecoveryTimeSec
				: coin == CoinType.CoinType_Energy ? GameData.GetGameData().jinLiRecoveryTimeSec : GameData.GetGameData().bossFreeMaxCountRecoverTime;
		}

		// The points recovered since the last recovery, before each request; a coin at its cap starts counting when it drops below it.
		private static CoinType[] Recover(PlayerState s)
		{
			List<CoinType> changed = new List<CoinType>();
			if (s == null || !s.HasCharacter)
				return changed.ToArray();
			foreach (CoinType coin in Recovering)
			{
				uint have, last, max = RecoveryMax(s, coin), pace = RecoveryPace(coin), n;
				s.coins.TryGetValue(coin, out have);
				if (have >= max || !s.recovered.TryGetValue(coin, out last))
				{
					s.recovered[coin] = Now();
					continue;
				}
				if ((n = Math.Min((Now() - last) / pace, max - have)) == 0)
					continue;
				s.coins[coin] = have + n;
				s.recovered[coin] = have + n >= max ? Now() : last + n * pace;
				changed.Add(coin);
			}
			if (changed.Count > 0)
				s.Save();
			return changed.ToArray();
		}

		// The time of the next point of the recovering coins listed, below their caps.
		private static void NextRecoveries(PlayerState s, List<ClientBaseAttr> attrs)
		{
			uint last;
			foreach (ClientBaseAttr attr in attrs)
				if (Array.IndexOf(Recovering, attr.attrType) >= 0 && attr.attrVal < RecoveryMax(s, attr.attrType))
				{
					// one that has not counted yet (a new account's, at its first login) starts now
					if (!s.recovered.TryGetValue(attr.attrType, out last))
						s.recovered[attr.attrType] = last = Now();
					attr.reTime = last + RecoveryPace(attr.attrType);
				}
		}

		private static uint Now()
		{
			return (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		// charId is the account id that the login server gave out.
		private void Auth(Connection conn, CLIENT2LOBBY_AuthReq req)
		{
			conn.player = PlayerState.Load(req.charId, _start);
			Recover(conn.player);
			Console.WriteLine("[game] auth {0}: {1}", req.charId, conn.player.HasCharacter ? conn.player.name : "no character");
			Send(conn, PacketDef.LOBBY2CLIENT_CHARACTER_INFO_NTF, CharInfo(conn.player));
			// Also login data, read by the main screen: the server's settings (open time, no feature flags) and the shops.
			LOBBY2CLIENTGlobalNtf global = new LOBBY2CLIENTGlobalNtf();
			global.openServerTime = Now() - _openTime;
			global.halfbuy = new HalfBuy();
			global.content = "";
			Send(conn, PacketDef.LOBBY2CLIENT_GLOBAL_NTF, global);
			Send(conn, PacketDef.LOBBY2CLIENT_GETSHOPINFO_RET, new LOBBY2CLIENT_GetShopInfo_Ret());
			// and the activity list (after the day is counted), before the replies that lead to the main screen, which offers the first
			// recharge at a start's first showing (MainUIView OnStartProc)
			LoginDay(conn);
			ActivityList(conn);
			LOBBY2CLIENT_LoginFailed ret = new LOBBY2CLIENT_LoginFailed();
			ret.error = 0;
			ret.bCreateChar = !conn.player.HasCharacter;
			Send(conn, PacketDef.LOBBY2CLIENT_LOGIN_FAILED, ret);
			Send(conn, PacketDef.LOBBY2CLIENT_LOGINDATACOMPLETE_NTF, new LOBBY2CLIENT_LoginDataComplete_Ntf());
			StartHeartbeat(conn);
		}

		// The coins the client reads from the login on (shops, profile, guild), sent as 0 where the player has none.
		private static readonly CoinType[] LoginCoins = { CoinType.CoinType_Conquer, CoinType.CoinType_Sports, CoinType.CoinType_GuildDevote, CoinType.CoinType_Crystal,
			CoinType.CoinType_ServerWarHonor, CoinType.CoinType_TeamScore, CoinType.CoinType_TeamHonor, CoinType.CoinType_Courage };

		private LOBBY2CLIENT_CharInfo CharInfo(PlayerState s)
		{
			LOBBY2CLIENT_CharInfo p = new LOBBY2CLIENT_CharInfo();
			p.playerssId = s.charId;
			p.charId = s.charId;
			p.charName = Encoding.UTF8.GetBytes(s.name);
			p.charExp = s.exp;
			p.charlevel = s.level;
			p.vipExp = s.vipExp;
			p.vipLevel = s.vipLevel;
			p.curHeroBagNum = (uint)s.heroes.Count;
			p.gender = s.gender;
			p.photo = s.photo;
			p.serverTime = Now();
			p.serverTimezone = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours;
			p.progress = s.progress;
			p.rebelArmy = new RebelArmyInfo();
			p.crusadeCurId = s.crusade;
			p.crusadeMaxId = s.crusadeMax;
			p.position = s.position;
			p.createtime = s.createTime;
			p.openServerTime = _openTime;
			p.formation.AddRange(s.formation);
			p.arenaHero.AddRange(s.formation);
			p.AwakeHeroes.AddRange(s.awakened);
			p.instanceEvaluation.AddRange(StageEvaluations(s));
			p.elitemap_count = EliteTimes(s);
			p.chapterBox.AddRange(ChapterBoxes(s));
			p.chargeShop.AddRange(ChargeShops(s));
			foreach (HeroState h in s.heroes)
			{
				ClientHeroInfo hero = MainHeroNamed(s, h);
				foreach (EquipState e in s.equips)
					if (e.hero == h.templateId)
						hero.equipNew.Add(e.id);
				p.heroBag.Add(hero);
			}
			foreach (EquipState e in s.equips)
				p.equipNewBag.Add(EquipNew(e));
			foreach (KeyValuePair<uint, uint> w in s.godWeapons)
				p.handbook.Add(new ClientHandBook { key = w.Key, val = w.Value });
			foreach (KeyValuePair<CoinType, uint> coin in s.coins)
			{
				ClientBaseAttr attr = new ClientBaseAttr();
				attr.attrType = coin.Key;
				attr.attrVal = coin.Value;
				p.coins.Add(attr);
			}
			foreach (CoinType coin in LoginCoins)
				if (!s.coins.ContainsKey(coin))
					p.coins.Add(new ClientBaseAttr { attrType = coin });
			NextRecoveries(s, p.coins);
			foreach (KeyValuePair<ChangeFormationType, List<uint>> assist in s.assistFormations)
			{
				ClientAssistFormation a = new ClientAssistFormation { type = (uint)assist.Key };
				a.heroid.AddRange(assist.Value);
				p.assistFor.Add(a);
			}
			// Arena: the defence line-up, where one was set.
			if (s.arenaDefence.Count > 0)
			{
				p.arenaHero.Clear();
				p.arenaHero.AddRange(s.arenaDefence);
			}
			// Cross-server war: its point rewards (config/task Show 3), which the client reads with the character.
			foreach (Zenlavio.Task.Model.TaskData data in OpenQuests(s))
				if (data.show == 3)
					p.quests.Add(Quest(s, data));
			// The day's counts: the times used and bought per price type, and the challenge copies' tries (a copy's maps have its
			// config/festivity id as their ChapterID).
			Dictionary<eRefershType, uint> used = new Dictionary<eRefershType, uint>(s.used);
			foreach (uint kind in s.shopRefreshes.Keys)
				used[(eRefershType)kind] = ShopRefreshes(s, kind);
			used[eRefershType.ePriceType_ArenaTimes] = s.arenaCdResets;
			used[eRefershType.ePriceType_ResetArena] = s.arenaBuys;
			used[eRefershType.ePriceType_ServerWarTimes] = s.warTimes;
			used[eRefershType.ePriceType_ServerWarFreeRefreshTimes] = Math.Min(s.warRefreshes, ServerWarFreeRefreshes);
			used[eRefershType.ePriceType_STeamSourceTimes] = s.teamRewards;
			used[eRefershType.ePriceType_STeamWinTimes] = s.teamWins;
			used[eRefershType.ePriceType_ResetCrusadeTimes] = s.crusade < s.crusadeMax ? 1u : 0u;
			p.RefreshPrice.AddRange(ByPriceType(used));
			p.buyedPrice.AddRange(ByPriceType(s.bought));
			uint n;
			s.bought.TryGetValue(eRefershType.ePriceType_SourceMapTimes, out n);
			p.heromap_buy_count = n;
			Dictionary<uint, uint> copies = new Dictionary<uint, uint>();
			foreach (KeyValuePair<uint, StageState> st in s.stages)
				if (EqCell("map", st.Key, "MapSubType") == "3" || EqCell("map", st.Key, "MapSubType") == "14")
				{
					uint copy = Num(EqCell("map", st.Key, "ChapterID"));
					copies.TryGetValue(copy, out n);
					copies[copy] = n + st.Value.times;
				}
			foreach (KeyValuePair<uint, uint> c in copies)
				p.festivityInfo.Add(new ClientFestivityInfo { festivityId = c.Key, enterCount = c.Value });
			return p;
		}

		// Counts by price type at their type's place in the list.
		private static List<uint> ByPriceType(Dictionary<eRefershType, uint> counts)
		{
			List<uint> list = new List<uint>();
			foreach (KeyValuePair<eRefershType, uint> c in counts)
			{
				while (list.Count <= (int)c.Key)
					list.Add(0);
				list[(int)c.Key] = c.Value;
			}
			return list;
		}

		private static ClientHeroInfo HeroInfo(HeroState h)
		{
			ClientHeroInfo hero = new ClientHeroInfo();
			hero.templateId = h.templateId;
			hero.instanceId = h.templateId;
			hero.level = h.level;
			hero.exp = h.exp;
			hero.evolutionLevel = h.star;
			hero.wingslevel = h.wings;
			hero.forceLevel = h.force;
			hero.fashionId = h.fashion;
			hero.deificationlevel = h.deification;
			foreach (uint t in Talents(h))
				hero.equip.Add(new HeroEquipInfo { templateId = t });
			return hero;
		}

		// The beat carries the server's clock; the client echoes it back.
		private static void StartHeartbeat(Connection conn)
		{
			Timer timer = null;
			timer = new Timer(_ =>
			{
				try
				{
					if (conn.closed)
						throw new ObjectDisposedException("link");
					LOBBY2CLIENTHeartNtf beat = new LOBBY2CLIENTHeartNtf();
					beat.beatTime = Now();
					Send(conn, PacketDef.LOBBY2CLIENT_HEART_NTF, beat);
				}
				catch (Exception)
				{
					timer.Dispose();
				}
			}, null, HEARTBEAT_MS, HEARTBEAT_MS);
		}

		// The chosen gender's starting hero becomes the avatar and the formation, and the state file is written.
		private void CreateChar(Connection conn, CLIENT2LOBBY_CreateCharReq req)
		{
			PlayerState s = conn.player;
			string name = Encoding.UTF8.GetString(req.charName ?? new byte[0]);
			LOBBY2CLIENT_CreateCharFailed ret = new LOBBY2CLIENT_CreateCharFailed();
			if (s == null || s.HasCharacter || req.gender < 1 || req.gender > _start.heroIds.Count)
				ret.error = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
			else if (name.Length == 0)
				ret.error = (uint)emLobby2ClientErr.L2C_NAME_LEN_ERROR;
			else if (PlayerState.NameTaken(name))
				ret.error = (uint)emLobby2ClientErr.L2C_NAME_REPEATED;
			else
			{
				HeroState hero = new HeroState();
				hero.templateId = _start.heroIds[(int)req.gender - 1];
				s.name = name;
				s.gender = req.gender;
				s.photo = hero.templateId;
				s.heroes.Add(hero);
				s.formation.Add(hero.templateId);
				s.Save();
				Console.WriteLine("[game] {0} created {1}, hero {2}", s.charId, name, hero.templateId);
				LOBBY2CLIENT_SendThings things = new LOBBY2CLIENT_SendThings();
				things.heros.Add(HeroInfo(hero));
				Send(conn, PacketDef.LOBBY2CLIENT_SEND_THINGS_NTF, things);
				LoginDay(conn);
				ActivityList(conn);
				ret.photo = s.photo;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CREATE_CHAR_FAILED, ret);
		}

		// A request with only a leave point carries progress 0: nothing to keep.
		private static void Progress(Connection conn, CLIENT2LOBBYProgressReq req)
		{
			if (conn.player == null || req.progress == 0)
				return;
			conn.player.progress = req.progress;
			conn.player.Save();
		}
	}
}
