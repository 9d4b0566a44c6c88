// Social jobs of the stand-in server: mail and rankings; friends (FriendJobs.cs), chat and the server's notices (ChatJobs.cs).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		private void SocialJobs()
		{
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, conn => { MailList(conn); FriendList(conn, null); Notice(conn); Online(conn); });
			After(PacketDef.CLIENT2LOBBY_CREATE_CHAR_REQ, conn => { MailList(conn); FriendList(conn, null); Online(conn); });
			On<CLIENT2LOBBY_ReadMail_Req>(PacketDef.CLIENT2LOBBY_READMAIL_REQ, ReadMail);
			On<CLIENT2LOBBY_DelMail_Req>(PacketDef.CLIENT2LOBBY_DELMAIL_REQ, DelMail);
			ChatJobs();
			FriendJobs();
			On<CLIENT2LOBBY_GetRankData_Req>(PacketDef.CLIENT2LOBBY_GETRANKDATA_REQ, Rank);
			On<CLIENT2LOBBY_GetRankHero_Req>(PacketDef.CLIENT2LOBBY_GETRANKHERO_REQ, RankHero);
			On<CLIENT2LOBBY_GetRankWeapon_Req>(PacketDef.CLIENT2LOBBY_GETRANKWEAPON_REQ, RankWeapon);
			PowerJobs();
		}

		// Each character's mailbox, kept with the character; a new one holds a welcome letter and a gift of copper.
		private static List<MailState> Mails(PlayerState s)
		{
			if (s.mails == null)
			{
				s.mails = new List<MailState> { new MailState { id = 1, subject = "Welcome", text = "Welcome to the realm, commander.", time = Now() - 1 },
					new MailState { id = 2, subject = "A gift", text = "Copper for your first steps.", copper = 500, time = Now() - 2 } };
				s.Save();
			}
			return s.mails;
		}

		private static ClientMailInfo Mail(MailState mail)
		{
			ClientMailInfo m = new ClientMailInfo();
			m.instanceId = mail.id;
			m.subjectStr = Encoding.UTF8.GetBytes(mail.subject);
			m.contextStr = Encoding.UTF8.GetBytes(mail.text);
			m.senderStr = Encoding.UTF8.GetBytes("System");
			m.createtime = mail.time;
			m.bRead = mail.read;
			if (mail.copper > 0)
				m.accessory.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_Copper, sourceNum = mail.copper });
			if (mail.diamonds > 0)
				m.accessory.Add(new ClientSource { sourceType = 1, sourceId = (uint)CoinType.CoinType_Diamonds, sourceNum = mail.diamonds });
			return m;
		}

		// A letter that comes to the player's mailbox now, with its notice.
		private static void NewMail(Connection conn, MailState mail)
		{
			List<MailState> mails = Mails(conn.player);
			foreach (MailState m in mails)
				mail.id = Math.Max(mail.id, m.id + 1);
			mail.time = Now();
			mails.Add(mail);
			conn.player.Save();
			Send(conn, PacketDef.LOBBY2CLIENT_NEW_MAIL_NTF, new LOBBY2CLIENT_NewMail_Ntf { newMail = Mail(mail) });
		}

		private void MailList(Connection conn)
		{
			if (conn.player == null || !conn.player.HasCharacter)
				return;
			LOBBY2CLIENT_MailList ntf = new LOBBY2CLIENT_MailList();
			ntf.mailList.AddRange(Mails(conn.player).ConvertAll(Mail));
			Send(conn, PacketDef.LOBBY2CLIENT_MAIL_LIST, ntf);
		}

		// Reading claims the attachments once.
		private void ReadMail(Connection conn, CLIENT2LOBBY_ReadMail_Req req)
		{
			LOBBY2CLIENT_ReadMail_Ret ret = new LOBBY2CLIENT_ReadMail_Ret();
			ret.instanceId = req.instanceId;
			MailState mail = conn.player == null ? null : Mails(conn.player).Find(x => x.id == req.instanceId);
			if (mail == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_LOBBYCREATECHAR_ERR;
			else if (!mail.read)
			{
				ClientMailInfo m = Mail(mail);
				mail.read = true;
				foreach (ClientSource src in m.accessory)
				{
					uint have;
					conn.player.coins.TryGetValue((CoinType)src.sourceId, out have);
					conn.player.coins[(CoinType)src.sourceId] = have + src.sourceNum;
					ret.items.Add(src);
				}
				conn.player.Save();
				if (m.accessory.Count > 0) SendCoins(conn, m.accessory.ConvertAll(x => (CoinType)x.sourceId).ToArray());
			}
			Send(conn, PacketDef.LOBBY2CLIENT_READMAIL_RET, ret);
		}

		private void DelMail(Connection conn, CLIENT2LOBBY_DelMail_Req req)
		{
			LOBBY2CLIENT_DelMail_Ret ret = new LOBBY2CLIENT_DelMail_Ret();
			if (conn.player != null)
			{
				foreach (ulong id in req.instanceId)
					if (Mails(conn.player).RemoveAll(x => x.id == id) > 0)
						ret.instanceId.Add(id);
				conn.player.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_DELMAIL_RET, ret);
		}

		// The rankings of what the server holds: the characters by level, by their best hero (its level), by their campaign stars,
		// by their best weapon (its strengthening, then its refining), by the power of all their heroes and of their line-up (kept
		// by PowerJobs.cs), by the most crusade stages cleared, and the guilds by level; the arena's places in their order, down to
		// the lowest a player holds, each its player's or its guard's (as the arena's opponents show them).
		private void Rank(Connection conn, CLIENT2LOBBY_GetRankData_Req req)
		{
			LOBBY2CLIENT_GetRankData_Ret ret = new LOBBY2CLIENT_GetRankData_Ret();
			ret.info = new ClientRankList();
			ret.info.type = req.type;
			List<ClientRank> rows = new List<ClientRank>();
			if (conn.player != null && (req.type == ERankType.ERankType_PlayerLevel || req.type == ERankType.ERankType_Hero || req.type == ERankType.ERankType_CopyStars
				|| req.type == ERankType.ERankType_Weapon || req.type == ERankType.ERankType_AllHeroEffect || req.type == ERankType.ERankType_FiveHeroEffect
				|| req.type == ERankType.ERankType_Crusade))
				foreach (PlayerState p in AllPlayers())
				{
					ClientRank r = new ClientRank { type = req.type, charid = p.charId, playerLev = p.level, vipLev = p.vipLevel, playerName = p.name, playerGuild = GuildName(p), photo = p.photo };
					HeroState best = BestHero(p);
					if (req.type == ERankType.ERankType_PlayerLevel)
						r.value = p.level;
					else if (req.type == ERankType.ERankType_CopyStars)
						foreach (StageState st in p.stages.Values)
							r.value += st.stars;
					else if (req.type == ERankType.ERankType_Weapon)
					{
						EquipState weapon = BestWeapon(p);
						if (weapon == null)
							continue;
						r.templateId = weapon.templateId;
						r.instanceId = weapon.id;
						r.instanceValue = weapon.refine * 1000 + weapon.streng;
						r.value = weapon.streng;
					}
					else if (req.type == ERankType.ERankType_AllHeroEffect)
						r.value = p.allPower;
					else if (req.type == ERankType.ERankType_FiveHeroEffect)
						r.value = p.power;
					else if (req.type == ERankType.ERankType_Crusade)
						r.value = p.crusadeMax;
					else if (best == null)
						continue;
					else
					{
						r.templateId = best.templateId;
						r.instanceId = best.templateId;
						r.value = best.level;
						r.instanceValue = best.level;
					}
					rows.Add(r);
				}
			else if (conn.player != null && req.type == ERankType.ERankType_Guild)
				lock (_guilds)
					foreach (GuildState g in _guilds)
						rows.Add(new ClientRank { type = req.type, charid = g.Leader, playerName = Player(conn, g.Leader).name, playerGuild = g.name, value = g.level });
			else if (conn.player != null && req.type == ERankType.ERankType_Arena)
			{
				List<PlayerState> ranked = ArenaPlayers();
				uint last = 0;
				foreach (PlayerState p in ranked)
					last = Math.Max(last, p.arenaRank);
				for (uint place = 1; place <= last; place++)
				{
					PlayerState p = ranked.Find(x => x.arenaRank == place);
					rows.Add(p != null ? new ClientRank { type = req.type, charid = p.charId, playerLev = p.level, vipLev = p.vipLevel, playerName = p.name, playerGuild = GuildName(p), photo = p.photo }
						: new ClientRank { type = req.type, playerLev = conn.player.level, playerName = "Guard " + place, playerGuild = "", photo = conn.player.photo });
				}
			}
			if (req.type != ERankType.ERankType_Arena)
				rows.Sort((a, b) => a.value != b.value ? b.value.CompareTo(a.value) : a.charid.CompareTo(b.charid));
			foreach (ClientRank r in rows)
			{
				r.rank = (uint)ret.info.items.Count + 1;
				ret.info.items.Add(r);
				bool mine = req.type == ERankType.ERankType_Guild ? GuildOf(conn.player) != null && GuildOf(conn.player).name == r.playerGuild : r.charid == conn.player.charId;
				if (mine)
				{
					ret.info.myrank = r.rank;
					ret.info.myvalue = (uint)r.value;
					ret.info.templateId = r.templateId;
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETRANKDATA_RET, ret);
		}

		// The name of the player's guild ("": none), as its rows show it.
		private string GuildName(PlayerState p)
		{
			lock (_guilds)
				return GuildOf(p)?.name ?? "";
		}

		private static HeroState BestHero(PlayerState p)
		{
			HeroState best = null;
			foreach (HeroState h in p.heroes)
				if (best == null || h.level > best.level || h.level == best.level && h.star > best.star)
					best = h;
			return best;
		}

		// The weapon (config/equipnew EquipPart 1) most strengthened, then most refined.
		private static EquipState BestWeapon(PlayerState p)
		{
			EquipState best = null;
			foreach (EquipState e in p.equips)
				if (EqCell("equipnew", e.templateId, "EquipPart") == "1" && (best == null || (e.streng > best.streng || e.streng == best.streng && e.refine > best.refine)))
					best = e;
			return best;
		}

		// A ranked player's weapon, as the weapon ranking's row asks for it.
		private void RankWeapon(Connection conn, CLIENT2LOBBY_GetRankWeapon_Req req)
		{
			LOBBY2CLIENT_GetRankWeapon_Ret ret = new LOBBY2CLIENT_GetRankWeapon_Ret();
			PlayerState p = AllPlayers().Find(x => x.charId == req.charId);
			EquipState e = p == null ? null : p.equips.Find(x => x.id == req.instanceId);
			if (e == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_NOT_EXISTS;
			else
				ret.templateId = e.templateId;
			Send(conn, PacketDef.LOBBY2CLIENT_GETRANKWEAPON_RET, ret);
		}

		// A ranked player's hero, as the hero ranking's row asks for it.
		private void RankHero(Connection conn, CLIENT2LOBBY_GetRankHero_Req req)
		{
			LOBBY2CLIENT_GetRankHero_Ret ret = new LOBBY2CLIENT_GetRankHero_Ret();
			PlayerState p = AllPlayers().Find(x => x.charId == req.charId);
			HeroState h = p == null ? null : p.heroes.Find(x => x.templateId == req.templateId);
			if (h == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_FRIEND_NOT_EXISTS;
			else
			{
				ret.templateId = h.templateId;
				ret.level = h.level;
				ret.star = h.star;
				ret.effect = HeroPower(h.templateId);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_GETRANKHERO_RET, ret);
		}

		private List<PlayerState> AllPlayers()
		{
			List<PlayerState> all = new List<PlayerState>();
			string dir = Path.Combine(AppContext.BaseDirectory, "state");
			if (Directory.Exists(dir))
				foreach (string file in Directory.GetFiles(dir, "*.json"))
					all.Add(PlayerState.Load(ulong.Parse(Path.GetFileNameWithoutExtension(file)), _start));
			return all;
		}

	}
}
