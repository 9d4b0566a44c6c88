// New-equipment jobs of the stand-in server: wearing, taking off, strengthening (config/equipstreng), refining (RefineCost), evolving (Evoid, EvoCost),
// awakening (config/equipstar) and selling (config/equipnew RecyclingReward).
using System.Collections.Generic;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		private void EquipNewJobs()
		{
			On<CLIENT2LOBBY_Equip_Req>(PacketDef.CLIENT2LOBBY_EQUIP_REQ, EqWear);
			On<CLIENT2LOBBY_UnEquip_Req>(PacketDef.CLIENT2LOBBY_UNEQUIP_REQ, EqTakeOff);
			On<CLIENT2LOBBY_StrengEquip_Req>(PacketDef.CLIENT2LOBBY_STRENG_EQUIP_REQ, EqStrengthen);
			On<CLIENT2LOBBY_SaleEquip_Req>(PacketDef.CLIENT2LOBBY_SALE_EQUIP_REQ, EqSell);
			On<CLIENT2LOBBY_RefineEquip_Req>(PacketDef.CLIENT2LOBBY_REFINE_EQUIP_REQ, EqRefine);
			On<CLIENT2LOBBY_EvolveEquip_Req>(PacketDef.CLIENT2LOBBY_EVOLVEEQUIP_REQ, EqEvolve);
			On<CLIENT2LOBBY_AwakeEquip_Req>(PacketDef.CLIENT2LOBBY_AWAKEEQUIP_REQ, EqAwake);
		}

		private static HeroEquipNew EquipNew(EquipState e)
		{
			HeroEquipNew p = new HeroEquipNew();
			p.templateId = e.templateId;
			p.instanceId = e.id;
			p.strengLevel = e.streng;
			p.refineLevel = e.refine;
			p.starLevel = e.star;
			return p;
		}

		private static EquipState Equip(Connection conn, ulong id)
		{
			return conn.player == null ? null : conn.player.equips.Find(e => e.id == id);
		}

		// A hero wears an owned piece; what it wore in that part comes off.
		private static void EqWear(Connection conn, CLIENT2LOBBY_Equip_Req req)
		{
			EquipState e = Equip(conn, req.equipId);
			if (e == null || Hero(conn, req.heroId) == null)
				return;
			EEquipNewType part = EquipNewData.GetEquipNewData(e.templateId).partType;
			foreach (EquipState old in conn.player.equips)
				if (old.hero == req.heroId && old != e && EquipNewData.GetEquipNewData(old.templateId).partType == part)
				{
					old.hero = 0;
					Send(conn, PacketDef.LOBBY2CLIENT_UNEQUIP_RET, new LOBBY2CLIENT_UnEquip_Ret { heroId = req.heroId, equipId = old.id });
				}
			e.hero = req.heroId;
			conn.player.Save();
			Send(conn, PacketDef.LOBBY2CLIENT_EQUIP_RET, new LOBBY2CLIENT_Equip_Ret { heroId = req.heroId, equipId = e.id });
		}

		private static void EqTakeOff(Connection conn, CLIENT2LOBBY_UnEquip_Req req)
		{
			EquipState e = Equip(conn, req.equipId);
			if (e == null || e.hero != req.heroId)
				return;
			e.hero = 0;
			conn.player.Save();
			Send(conn, PacketDef.LOBBY2CLIENT_UNEQUIP_RET, new LOBBY2CLIENT_UnEquip_Ret { heroId = req.heroId, equipId = e.id });
		}

		// Each time pays the next level's cost (config/equipstreng, the piece's StrengCostID group), up to the player's level times the StrengthenLimit.
		private static void EqStrengthen(Connection conn, CLIENT2LOBBY_StrengEquip_Req req)
		{
			LOBBY2CLIENT_StrengEquip_Ret ret = new LOBBY2CLIENT_StrengEquip_Ret();
			EquipState e = Equip(conn, req.equipId);
			ret.equipId = req.equipId;
			uint done = 0;
			if (e == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				uint limit = PlayerExpData.GetPlayerExpData(conn.player.level).strengthenLimit;
				for (uint i = 0; i < System.Math.Max(req.strengTimes, 1u); i++)
				{
					EquipNewStrengData next = EquipNewStrengData.GetEquipNewStrengData(e.streng + 1);
					if (next == null || e.streng + 1 > limit)
					{
						if (done == 0) ret.ret = (uint)emLobby2ClientErr.L2C_LEVEL_NOT_ENOUGH;
						break;
					}
					if (!Pay(conn, next.GetStrengCost((int)EquipNewData.GetEquipNewData(e.templateId).costID)))
					{
						if (done == 0) ret.ret = (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
						break;
					}
					e.streng++;
					done++;
				}
				conn.player.Save();
				ret.strengLevel = e.streng;
			}
			ret.strengTimes = done;
			Send(conn, PacketDef.LOBBY2CLIENT_STRENG_EQUIP_RET, ret);
		}

		// A piece not worn sells for its RecyclingReward.
		private static void EqSell(Connection conn, CLIENT2LOBBY_SaleEquip_Req req)
		{
			LOBBY2CLIENT_SaleEquip_Ret ret = new LOBBY2CLIENT_SaleEquip_Ret();
			EquipState e = Equip(conn, req.equipId);
			ret.equipId = req.equipId;
			if (e == null || e.hero != 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
			{
				conn.player.equips.Remove(e);
				Give(conn, EquipNewData.GetEquipNewData(e.templateId)._recyclingReward, ret.source);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_SALE_EQUIP_RET, ret);
		}

		// The next refine level pays its RefineCost entry, up to RefineLim.
		private static void EqRefine(Connection conn, CLIENT2LOBBY_RefineEquip_Req req)
		{
			LOBBY2CLIENT_RefineEquip_Ret ret = new LOBBY2CLIENT_RefineEquip_Ret();
			EquipState e = Equip(conn, req.equipId);
			EquipNewData data = e == null ? null : EquipNewData.GetEquipNewData(e.templateId);
			ret.equipId = req.equipId;
			if (e == null || e.refine >= data.refineLim || !data._refineResDataDic.ContainsKey(e.refine + 1))
				ret.ret = (uint)emLobby2ClientErr.L2C_LEVEL_NOT_ENOUGH;
			else if (!Pay(conn, data._refineResDataDic[e.refine + 1]))
				ret.ret = (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
			else
			{
				e.refine++;
				conn.player.Save();
			}
			ret.refineLevel = e == null ? 0 : e.refine;
			Send(conn, PacketDef.LOBBY2CLIENT_REFINE_EQUIP_RET, ret);
		}

		// A piece with an Evoid becomes that piece, paying its EvoCost.
		private static void EqEvolve(Connection conn, CLIENT2LOBBY_EvolveEquip_Req req)
		{
			LOBBY2CLIENT_EvolveEquip_Ret ret = new LOBBY2CLIENT_EvolveEquip_Ret();
			EquipState e = Equip(conn, req.equipId);
			EquipNewData data = e == null ? null : EquipNewData.GetEquipNewData(e.templateId);
			ret.equipId = req.equipId;
			if (e == null || EquipNewData.GetEquipNewData(data.evoid) == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_LEVEL_NOT_ENOUGH;
			else if (!Pay(conn, data._evoCostArr ?? new GameResData[0]))
				ret.ret = (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
			else
			{
				e.templateId = data.evoid;
				conn.player.Save();
				ret.newTemplateId = e.templateId;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_EVOLVEEQUIP_RET, ret);
		}

		// The next awakening of the piece's Rstarid (config/equipstar) pays its rstarcost.
		private static void EqAwake(Connection conn, CLIENT2LOBBY_AwakeEquip_Req req)
		{
			LOBBY2CLIENT_AwakeEquip_Ret ret = new LOBBY2CLIENT_AwakeEquip_Ret();
			EquipState e = Equip(conn, req.equipId);
			EquipNewStarData next = e == null ? null : EquipNewStarData.GetEquipNewStarData(EquipNewData.GetEquipNewData(e.templateId).rstarid, e.star + 1);
			ret.equipId = req.equipId;
			if (next == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_LEVEL_NOT_ENOUGH;
			else if (!Pay(conn, next._starCostArr ?? new GameResData[0]))
				ret.ret = (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
			else
			{
				e.star++;
				conn.player.Save();
			}
			ret.awakeLevel = e == null ? 0 : e.star;
			Send(conn, PacketDef.LOBBY2CLIENT_AWAKEEQUIP_RET, ret);
		}
	}
}
