// Equip-area jobs of the stand-in server: official rank, recruiting, god weapons.
using System;
using System.Collections.Generic;
using System.IO;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		private void EquipJobs()
		{
			On<CLIENT2LOBBY_UpPosition_Req>(PacketDef.CLIENT2LOBBY_UPPOSITION_REQ, EqUpPosition);
			On<CLIENT2LOBBY_GetOpenBoxInfo_Req>(PacketDef.CLIENT2LOBBY_GETOPENBOXINFO_REQ, EqBoxInfo);
			On<CLIENT2LOBBY_OpenBox_Req>(PacketDef.CLIENT2LOBBY_OPEN_BOX_REQ, EqOpenBox);
			On<CLIENT2LOBBYHandBookStrengthReq>(PacketDef.CLIENT2LOBBY_HANDBOOK_STRENGTH_REQ, EqGodWeapon);
			EquipNewJobs();
		}

		// Free draws taken (copper box) and when each free box was last opened, by character.
		private readonly Dictionary<ulong, uint> _eqFreeCopperUsed = new Dictionary<ulong, uint>();
		private readonly Dictionary<string, uint> _eqFreeOpened = new Dictionary<string, uint>();
		private static readonly Random EqRandom = new Random();

		// A cell of Resources/config/<table>.csv in the row whose first cell is id (no id: the first row); null when there is none.
		private static string EqCell(string table, uint? id, string column)
		{
			string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "config", table + ".csv"));
			int col = Array.IndexOf(lines[0].Split(','), column);
			foreach (string line in lines)
			{
				string[] cells = line.Split(',');
				if (line != lines[0] && (id == null || cells[0] == id.ToString()))
					return cells[col];
			}
			return null;
		}

		// Takes "type;coin;count" costs (type 1: a coin) from the player; false when one is short.
		private static bool EqPay(Connection conn, string costs)
		{
			PlayerState s = conn.player;
			List<KeyValuePair<CoinType, uint>> cost = new List<KeyValuePair<CoinType, uint>>();
			foreach (string c in (costs ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries))
			{
				string[] p = c.Split(';');
				uint have;
				CoinType coin = (CoinType)uint.Parse(p[1]);
				if (p[0] != "1" || !s.coins.TryGetValue(coin, out have) || have < uint.Parse(p[2]))
					return false;
				cost.Add(new KeyValuePair<CoinType, uint>(coin, uint.Parse(p[2])));
			}
			LOBBY2CLIENT_CharBaseInfoUpdate upd = new LOBBY2CLIENT_CharBaseInfoUpdate();
			foreach (KeyValuePair<CoinType, uint> c in cost)
			{
				s.coins[c.Key] -= c.Value;
				ClientBaseAttr attr = new ClientBaseAttr();
				attr.attrType = c.Key;
				attr.attrVal = s.coins[c.Key];
				upd.attrList.Add(attr);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE, upd);
			return true;
		}

		// The next rank, paid with its PromoteCost.
		private static void EqUpPosition(Connection conn, CLIENT2LOBBY_UpPosition_Req req)
		{
			LOBBY2CLIENT_UpPosition_Ret ret = new LOBBY2CLIENT_UpPosition_Ret();
			PlayerState s = conn.player;
			string cost = s == null ? null : EqCell("position", s.position + 1, "PromoteCost");
			if (cost == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
			else if (!EqPay(conn, cost))
				ret.ret = (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
			else
			{
				s.position++;
				s.Save();
			}
			ret.position = s == null ? 0 : s.position;
			Send(conn, PacketDef.LOBBY2CLIENT_UPPOSITION_RET, ret);
		}

		// Seconds left before the free box of that kind opens again (its CD in config/global, minutes).
		private uint EqFreeCD(ulong charId, string kind)
		{
			uint opened;
			if (!_eqFreeOpened.TryGetValue(charId + kind, out opened))
				return 0;
			uint end = opened + uint.Parse(EqCell("global", null, kind + "FreeCD")) * 60;
			return end > Now() ? end - Now() : 0;
		}

		private void EqBoxInfo(Connection conn, CLIENT2LOBBY_GetOpenBoxInfo_Req req)
		{
			if (conn.player == null)
				return;
			LOBBY2CLIENT_GetOpenBoxInfo_Ret ret = new LOBBY2CLIENT_GetOpenBoxInfo_Ret();
			uint used;
			_eqFreeCopperUsed.TryGetValue(conn.player.charId, out used);
			ret.openCopperBoxNum = used;
			ret.freeCopperBoxCD = EqFreeCD(conn.player.charId, "CopperBox");
			ret.freeDiamondBoxCD = EqFreeCD(conn.player.charId, "DiamonsBox");
			Send(conn, PacketDef.LOBBY2CLIENT_GRTOPENBOXINFO_RET, ret);
		}

		// A draw pays the box's price (config/global; free boxes wait out their CD) and gives heroes drawn from config/hero.
		private void EqOpenBox(Connection conn, CLIENT2LOBBY_OpenBox_Req req)
		{
			PlayerState s = conn.player;
			if (s == null)
				return;
			LOBBY2CLIENT_OpenBox_Ret ret = new LOBBY2CLIENT_OpenBox_Ret();
			ret.openBoxType = (uint)req.openBoxType;
			int n = 1;
			string cost = null;
			uint used;
			_eqFreeCopperUsed.TryGetValue(s.charId, out used);
			switch (req.openBoxType)
			{
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_CopperFree:
					if (used >= uint.Parse(EqCell("global", null, "CopperBoxFree")) || EqFreeCD(s.charId, "CopperBox") > 0)
						ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
					break;
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_DiamondFree:
					if (EqFreeCD(s.charId, "DiamonsBox") > 0)
						ret.ret = (uint)emLobby2ClientErr.L2C_DB_DATA;
					break;
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_CopperOnce: cost = "1;103;" + EqCell("global", null, "CopperBoxOne"); break;
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_CopperTen: cost = "1;103;" + EqCell("global", null, "CopperBoxTen"); n = 10; break;
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_DiamondOnce: cost = "1;104;" + EqCell("global", null, "DiamonsBoxOne"); break;
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_DiamondTen: cost = "1;104;" + EqCell("global", null, "DiamonsBoxTen"); n = 10; break;
			}
			if (ret.ret == 0 && cost != null && !EqPay(conn, cost))
				ret.ret = (uint)(cost.StartsWith("1;103") ? emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH : emLobby2ClientErr.L2C_CASH_NOT_ENOUGH);
			if (ret.ret == 0)
			{
				if (req.openBoxType == CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_CopperFree)
				{
					_eqFreeCopperUsed[s.charId] = used + 1;
					_eqFreeOpened[s.charId + "CopperBox"] = Now();
				}
				else if (req.openBoxType == CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_DiamondFree)
					_eqFreeOpened[s.charId + "DiamonsBox"] = Now();
				string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "config", "hero.csv"));
				int shown = Array.IndexOf(lines[0].Split(','), "IsShowInTeam");
				// the recruitable heroes, as the recruit preview lists them (not the tutorial's)
				string[] heroes = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(lines, l => l.Split(',')[shown] == "1"));
				LOBBY2CLIENT_SendThings things = new LOBBY2CLIENT_SendThings();
				for (int i = 0; i < n; i++)
				{
					// the tutorial's draw (its saved step 400) brings the hero that the step names, Daria
					uint id = s.progress == 400 ? 42 : uint.Parse(heroes[EqRandom.Next(heroes.Length)].Split(',')[0]);
					ClientSource src = new ClientSource();
					src.sourceType = 3;
					src.sourceId = id;
					src.sourceNum = 1;
					ret.sources.Add(src);
					if (s.heroes.Exists(h => h.templateId == id))
						continue;
					HeroState hero = new HeroState();
					hero.templateId = id;
					s.heroes.Add(hero);
					things.heros.Add(HeroInfo(hero));
				}
				s.Save();
				if (things.heros.Count > 0)
				{
					Send(conn, PacketDef.LOBBY2CLIENT_SEND_THINGS_NTF, things);
					SendPower(conn);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_OPEN_BOX_RET, ret);
		}
	
		// A god weapon's next level (config/godweapon) pays its materialnum and materialid.
		private static void EqGodWeapon(Connection conn, CLIENT2LOBBYHandBookStrengthReq req)
		{
			PlayerState s = conn.player;
			if (s == null)
				return;
			LOBBY2CLIENTHandBookStrengthRet ret = new LOBBY2CLIENTHandBookStrengthRet();
			uint level;
			s.godWeapons.TryGetValue(req.weaponIndex, out level);
			Zenlavio.GodWeapon.Model.GodWeaponData next = Zenlavio.GodWeapon.Model.GodWeaponData.GetWeaponDataByIdAndLevel(req.weaponIndex, (byte)(level + 1));
			if (next == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_LEVEL_MAX;
			else if (!Pay(conn, System.Linq.Enumerable.Concat(next.promoteBaseCost, next.promoteItemCost)))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				s.godWeapons[req.weaponIndex] = ++level;
				s.Save();
			}
			ret.charid = s.charId;
			ret.weaponIndex = req.weaponIndex;
			ret.weaponLv = level;
			Send(conn, PacketDef.LOBBY2CLIENT_HANDBOOK_STRENGTH_RET, ret);
		}
	}
}
