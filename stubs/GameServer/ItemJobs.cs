// Item-bag jobs of the stand-in server: combining fragments and souls (config/item PointComItemID, PointComItemVal) into heroes, items or equipment, using plain items, opening pick-one boxes (4select1); a character's first weapon is told to the client, once (its guide).
using System.Collections.Generic;
using System.Linq;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		// What using a plain item gives (the server's own table; the client's config/item does not hold it): the gold pouch, 100 gold;
		// Corvin's letter, the hero Corvin; Galen's oath (the tutorial's), the hero Galen.
		private static readonly Dictionary<uint, GameResData> UseGives = new Dictionary<uint, GameResData> {
			{ 121000170, new GameResData { eGameResType = EGameResType.RES, subId = (uint)CoinType.CoinType_Copper, count = 100 } },
			{ 121000180, new GameResData { eGameResType = EGameResType.HERO, subId = 3, count = 1 } },
			{ 123009000, new GameResData { eGameResType = EGameResType.HERO, subId = 33, count = 1 } } };

		private void ItemJobs()
		{
			On<CLIENT2LOBBY_SynItemReq>(PacketDef.CLIENT2LOBBY_SYN_ITEM_REQ, SynItem);
		}

		// Gives the player heroes, coins, bag items and equipment, telling the client of them; a hero already owned is not given again.
		private static void Give(Connection conn, IEnumerable<GameResData> things, List<ClientSource> given)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_SendThings sent = new LOBBY2CLIENT_SendThings();
			ulong firstWeapon = 0;
			foreach (GameResData g in things)
			{
				if (g.eGameResType == EGameResType.HERO && !s.heroes.Exists(h => h.templateId == g.subId))
				{
					HeroState hero = new HeroState();
					hero.templateId = g.subId;
					s.heroes.Add(hero);
					sent.heros.Add(HeroInfo(hero));
				}
				else if (g.eGameResType == EGameResType.RES)
				{
					uint have;
					s.coins.TryGetValue((CoinType)g.subId, out have);
					s.coins[(CoinType)g.subId] = have + g.count;
					LOBBY2CLIENT_CharBaseInfoUpdate upd = new LOBBY2CLIENT_CharBaseInfoUpdate();
					ClientBaseAttr attr = new ClientBaseAttr();
					attr.attrType = (CoinType)g.subId;
					attr.attrVal = have + g.count;
					upd.attrList.Add(attr);
					Send(conn, PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE, upd);
				}
				else if (g.eGameResType == EGameResType.ITEM)
				{
					uint have;
					s.items.TryGetValue(g.subId, out have);
					s.items[g.subId] = have + g.count;
					sent.items.Add(Item(g.subId, have + g.count));
				}
				else if (g.eGameResType == EGameResType.EQUIP)
				{
					for (uint i = 0; i < g.count; i++)
					{
						EquipState e = new EquipState { id = s.equips.Count == 0 ? 1 : s.equips.Max(x => x.id) + 1, templateId = g.subId };
						// the character's first weapon (none held before) starts its guide, once
						if (!s.firstWeapon && Weapon(e) && !s.equips.Exists(Weapon))
						{
							s.firstWeapon = true;
							firstWeapon = e.id;
						}
						s.equips.Add(e);
						sent.equipNew.Add(EquipNew(e));
					}
				}
				else
					continue;
				ClientSource src = new ClientSource();
				src.sourceType = (uint)g.eGameResType;
				src.sourceId = g.subId;
				src.sourceNum = g.count;
				given.Add(src);
			}
			s.Save();
			if (sent.heros.Count > 0 || sent.items.Count > 0 || sent.equipNew.Count > 0)
				Send(conn, PacketDef.LOBBY2CLIENT_SEND_THINGS_NTF, sent);
			if (firstWeapon != 0)
				Send(conn, PacketDef.LOBBY2CLIENT_GETFIRSTWEAPON_NTF, new LOBBY2CLIENT_GetFirstWeapon_Ntf { id = firstWeapon });
			if (sent.heros.Count > 0)
				SendPower(conn);
		}

		private static bool Weapon(EquipState e)
		{
			return Zenlavio.EquipNew.Model.EquipNewData.GetEquipNewData(e.templateId).partType == EEquipNewType.Weapon;
		}

		// Combining (composeType 1): PointComItemVal of the item (and its ComposeCost) make what its PointComItemID names, itemNum times.
		private static void SynItem(Connection conn, CLIENT2LOBBY_SynItemReq req)
		{
			if (req.composeType == 2 && req.itemId == POTION_ITEM)
			{
				UseItem(conn, req);
				return;
			}
			LOBBY2CLIENT_SynItemRet ret = new LOBBY2CLIENT_SynItemRet();
			ItemData data = ItemData.GetItemData(req.itemId);
			ret.type = req.composeType;
			ret.useditemid = req.itemId;
			List<GameResData> cost = new List<GameResData>();
			List<GameResData> made = new List<GameResData>();
			if (conn.player != null && data != null && req.composeType == 1 && data._pointComItemIDArr != null && data.pointComItemVal > 0 && req.itemNum > 0)
			{
				cost.Add(Res(EGameResType.ITEM, req.itemId, data.pointComItemVal * req.itemNum));
				for (int i = 0; i < data.GetComposeCostCount(); i++)
					cost.Add(Res(data.GetComposeCostByIdx(i).eGameResType, data.GetComposeCostByIdx(i).subId, data.GetComposeCostByIdx(i).count * req.itemNum));
				foreach (GameResData g in data._pointComItemIDArr)
					made.Add(Res(g.eGameResType, g.subId, g.count * req.itemNum));
			}
			// Using (composeType 2) itemNum plain items gives what UseGives names for each.
			else if (conn.player != null && req.composeType == 2 && UseGives.ContainsKey(req.itemId) && req.itemNum > 0)
			{
				cost.Add(Res(EGameResType.ITEM, req.itemId, req.itemNum));
				made.Add(Res(UseGives[req.itemId].eGameResType, UseGives[req.itemId].subId, UseGives[req.itemId].count * req.itemNum));
			}
			// Using (composeType 2) a pick-one box: itemNum boxes give the chosen (useGotIdx, from 1) of its 4select1 rewards each.
			else if (conn.player != null && data != null && req.composeType == 2 && data.multiResData != null && req.useGotIdx >= 1 && req.useGotIdx <= data.multiResData.Count && req.itemNum > 0)
			{
				GameResData g = data.multiResData[(int)req.useGotIdx - 1];
				cost.Add(Res(EGameResType.ITEM, req.itemId, req.itemNum));
				made.Add(Res(g.eGameResType, g.subId, g.count * req.itemNum));
			}
			if (made.Count == 0)
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			// a hero is given once: one owned, or more than one at a time (itemNum above 1), is refused and the items kept
			else if (made.Exists(g => g.eGameResType == EGameResType.HERO && (g.count > 1 || Hero(conn, g.subId) != null)))
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_EXIST;
			else if (!Pay(conn, cost))
				ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
			else
				Give(conn, made, ret.items);
			// the client shows the reply's own text
			if (ret.ret == (uint)emLobby2ClientErr.L2C_HERO_EXIST)
				ret.err_str = "You already have this hero.";
			else if (ret.ret != 0)
				ret.err_str = "Not enough items.";
			Send(conn, PacketDef.LOBBY2CLIENT_SYN_ITEM_RET, ret);
		}
	}
}
