// Hero growth jobs of the stand-in server: training with exp items, breaking (config/advanced), raising stars (souls and gold), fashion, deification (config/herohuashen), talents (config/equip).
using System.Collections.Generic;
using Zenlavio.Equip.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		private void HeroGrowJobs()
		{
			On<CLIENT2LOBBY_UseExpItem_Req>(PacketDef.CLIENT2LOBBY_USE_EXPITEM_REQ, UseExpItem);
			On<CLIENT2LOBBY_HeroForce_Req>(PacketDef.CLIENT2LOBBY_HERO_FORCE_REQ, HeroForce);
			On<CLIENT2LOBBY_HeroEvolution_Req>(PacketDef.CLIENT2LOBBY_HERO_EVOLUTION_REQ, HeroEvolution);
			On<CLIENT2LOBBY_PutFashion_Req>(PacketDef.CLIENT2LOBBY_PUTFASHION_REQ, PutFashion);
			On<CLIENT2LOBBY_HeroDeification_Req>(PacketDef.CLIENT2LOBBY_HERO_DEIFICATION_REQ, HeroDeification);
			On<CLIENT2LOBBY_EquipForce_Req>(PacketDef.CLIENT2LOBBY_EQUIP_FORCE_REQ, EquipForce);
		}

		// True when the player holds every cost (coins and bag items); then they are taken and the client told of what is left.
		private static bool Pay(Connection conn, IEnumerable<GameResData> costs)
		{
			PlayerState s = conn.player;
			Dictionary<CoinType, uint> coins = new Dictionary<CoinType, uint>();
			Dictionary<uint, uint> items = new Dictionary<uint, uint>();
			foreach (GameResData c in costs)
			{
				Dictionary<uint, uint> held = c.eGameResType == EGameResType.ITEM ? s.items : null;
				uint have = 0, sum;
				if (c.eGameResType == EGameResType.RES)
				{
					s.coins.TryGetValue((CoinType)c.subId, out have);
					coins.TryGetValue((CoinType)c.subId, out sum);
					coins[(CoinType)c.subId] = sum + c.count;
				}
				else if (held != null)
				{
					held.TryGetValue(c.subId, out have);
					items.TryGetValue(c.subId, out sum);
					items[c.subId] = sum + c.count;
				}
				else
					return false;
			}
			foreach (KeyValuePair<CoinType, uint> c in coins)
			{
				uint have;
				if (!s.coins.TryGetValue(c.Key, out have) || have < c.Value)
					return false;
			}
			foreach (KeyValuePair<uint, uint> c in items)
			{
				uint have;
				if (!s.items.TryGetValue(c.Key, out have) || have < c.Value)
					return false;
			}
			LOBBY2CLIENT_ReduceThings taken = new LOBBY2CLIENT_ReduceThings();
			foreach (KeyValuePair<uint, uint> c in items)
			{
				s.items[c.Key] -= c.Value;
				taken.items.Add(Item(c.Key, s.items[c.Key]));
				if (s.items[c.Key] == 0)
					s.items.Remove(c.Key);
			}
			LOBBY2CLIENT_CharBaseInfoUpdate upd = new LOBBY2CLIENT_CharBaseInfoUpdate();
			foreach (KeyValuePair<CoinType, uint> c in coins)
			{
				s.coins[c.Key] -= c.Value;
				ClientBaseAttr attr = new ClientBaseAttr();
				attr.attrType = c.Key;
				attr.attrVal = s.coins[c.Key];
				upd.attrList.Add(attr);
			}
			s.Save();
			if (taken.items.Count > 0)
				Send(conn, PacketDef.LOBBY2CLIENT_REDUCE_THINGS_NTF, taken);
			if (upd.attrList.Count > 0)
				Send(conn, PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE, upd);
			return true;
		}

		private static GameResData Res(EGameResType type, uint id, uint count)
		{
			return new GameResData { eGameResType = type, subId = id, count = count };
		}

		// The items' exp (config/global TrainingItemList) raises the hero's level, up to the player level's HeroLvLimit.
		private static void UseExpItem(Connection conn, CLIENT2LOBBY_UseExpItem_Req req)
		{
			LOBBY2CLIENT_UseExpItemRet ret = new LOBBY2CLIENT_UseExpItemRet();
			HeroState h = Hero(conn, req.heroTemplateId);
			GameResData exp = System.Array.Find(GameData.GetGameData().TrainingItemList, r => r.subId == req.itemTemplateId);
			uint max = conn.player == null ? 0 : PlayerExpData.GetPlayerExpData(conn.player.level).heroLvMax;
			ret.heroId = req.heroTemplateId;
			if (h == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else if (exp == null || req.itemNum == 0 || h.level >= max || !Pay(conn, new[] { Res(EGameResType.ITEM, req.itemTemplateId, req.itemNum) }))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				h.exp += exp.count * req.itemNum;
				while (h.level < max && h.exp >= HeroExpData.GetHeroExp(h.level))
					h.exp -= HeroExpData.GetHeroExp(h.level++);
				conn.player.Save();
			}
			if (h != null)
			{
				ret.newLevel = h.level;
				ret.newExp = h.exp;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_USE_EXPITEM_RET, ret);
		}

		// The next break pays the Cost of the hero's AdvancedID for its break level, once the hero has its HeroLv.
		private static void HeroForce(Connection conn, CLIENT2LOBBY_HeroForce_Req req)
		{
			LOBBY2CLIENT_HeroForce_Ret ret = new LOBBY2CLIENT_HeroForce_Ret();
			HeroState h = Hero(conn, req.templateId);
			ret.templateId = req.templateId;
			AdvancedData next = h == null ? null : AdvancedData.GetAdvancedData(HeroData.GetHeroData(h.templateId).GetStrengthenIdByStrengthenLevel((ushort)h.force));
			if (h == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else if (next == null || h.level < next.heroLv)
				ret.ret = (uint)emLobby2ClientErr.L2C_LEVEL_NOT_ENOUGH;
			else if (!Pay(conn, next.resArr))
				ret.ret = (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
			else
			{
				h.force++;
				conn.player.Save();
			}
			ret.newLevel = h == null ? 0 : h.force;
			Send(conn, PacketDef.LOBBY2CLIENT_HERO_FORCE_RET, ret);
		}

		// The next star pays the hero's SoulMaterial for its star: souls (HeroSoulID) and gold.
		private static void HeroEvolution(Connection conn, CLIENT2LOBBY_HeroEvolution_Req req)
		{
			LOBBY2CLIENT_HeroEvolution_Ret ret = new LOBBY2CLIENT_HeroEvolution_Ret();
			HeroState h = Hero(conn, req.templateId);
			HeroData data = h == null ? null : HeroData.GetHeroData(h.templateId);
			ret.templateId = req.templateId;
			if (h == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else if (h.star >= data.starMax || !Pay(conn, new[] { Res(EGameResType.ITEM, data.heroSoulID, data.GetUpgradeStarSoulNumByStar((byte)(h.star - 1))),
				Res(EGameResType.RES, (uint)CoinType.CoinType_Copper, data.GetUpgradeStarGoldNumByStar((byte)(h.star - 1))) }))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				h.star++;
				conn.player.Save();
			}
			ret.newLevel = h == null ? 0 : h.star;
			Send(conn, PacketDef.LOBBY2CLIENT_HERO_EVOLUTION_RET, ret);
		}
	
		// A hero puts on its fashion (config/fashion, by the hero's FashionID) while the player holds the fashion's item, or takes it off.
		private static void PutFashion(Connection conn, CLIENT2LOBBY_PutFashion_Req req)
		{
			LOBBY2CLIENT_PutFashion_Ret ret = new LOBBY2CLIENT_PutFashion_Ret();
			HeroState h = Hero(conn, req.heroId);
			FashionData fashion = h == null ? null : FashionData.GetFashionData(HeroData.GetHeroData(h.templateId).fashionID);
			ret.heroId = req.heroId;
			ret.flag = req.flag;
			if (h == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else if (req.flag != 0 && (fashion == null || !conn.player.items.ContainsKey(fashion.itemID)))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				h.fashion = req.flag != 0 ? fashion.fashionID : 0;
				conn.player.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_PUTFASHION_RET, ret);
		}
	
		// The hero's next deification row (config/herohuashen) is paid once the hero has the level and break that config/global asks; its HeroStar is the hero's star from then on, when higher.
		private static void HeroDeification(Connection conn, CLIENT2LOBBY_HeroDeification_Req req)
		{
			LOBBY2CLIENT_HeroDeification_Ret ret = new LOBBY2CLIENT_HeroDeification_Ret();
			HeroState h = Hero(conn, req.templateId);
			HuaShenData next = h == null ? null : HuaShenData.GetHuaShenData(h.templateId, h.deification + 1);
			ret.templateId = req.templateId;
			if (h == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else if (next == null || h.level < GameData.GetGameData().huaShenLevel || h.force < GameData.GetGameData().huaShenStrengthenLevel)
				ret.ret = (uint)emLobby2ClientErr.L2C_LEVEL_NOT_ENOUGH;
			else if (!Pay(conn, next.useResList))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				h.deification++;
				h.star = System.Math.Max(h.star, next.heroStar);
				conn.player.Save();
			}
			if (h != null)
			{
				ret.newLevel = h.deification;
				ret.star = h.star;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_HERO_DEIFICATION_RET, ret);
		}

		// The hero's talents: those of its config/hero row until it keeps its own.
		private static List<uint> Talents(HeroState h)
		{
			if (h.talents.Count == 0)
				h.talents.AddRange(HeroData.GetHeroData(h.templateId).EquipIdArr);
			return h.talents;
		}

		// The talent of the slot strengthened pays its UpCost (config/equip) and becomes its UpEquipID (0: the last).
		private static void EquipForce(Connection conn, CLIENT2LOBBY_EquipForce_Req req)
		{
			LOBBY2CLIENT_EquipForce_Ret ret = new LOBBY2CLIENT_EquipForce_Ret();
			HeroState h = Hero(conn, req.templateId);
			List<uint> talents = h == null ? new List<uint>() : Talents(h);
			EquipData talent = req.equipIndex < talents.Count ? EquipData.GetEquipData(talents[(int)req.equipIndex]) : null;
			ret.templateId = req.templateId;
			ret.equipIndex = req.equipIndex;
			ret.opType = req.opType;
			if (talent == null || req.opType != (uint)EquipMessageType.Strengthen)
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else if (talent.upEquipID == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_LEVEL_NOT_ENOUGH;
			else if (!Pay(conn, talent._equipUpResData))
				ret.ret = (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
			else
			{
				talents[(int)req.equipIndex] = talent.upEquipID;
				ret.newEquipInfo = new HeroEquipInfo { templateId = talent.upEquipID };
				conn.player.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_EQUIP_FORCE_RET, ret);
		}
	}
}
