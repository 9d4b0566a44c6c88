// Hero jobs of the stand-in server: hero wings (activating, upgrading), formation, hero awakening, item bag (the bag at login, selling items), recycle (resolving items, equipment and heroes, hero rebirth).
using System;
using System.Collections.Generic;
using System.Linq;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Protocol;

namespace GameServer
{
	public partial class LobbyServer
	{
		private void HeroJobs()
		{
			On<CLIENT2LOBBY_HeroUpWings_Req>(PacketDef.CLIENT2LOBBY_HEROUPWINGS_REQ, UpWings);
			On<CLIENT2LOBBY_ChangeFormation_Req>(PacketDef.CLIENT2LOBBY_CHANGEFO_RMATION_REQ, ChangeFormation);
			On<CLIENT2LOBBY_HeroAwake_Req>(PacketDef.CLIENT2LOBBY_HERO_AWAKE_REQ, HeroAwake);
			On<CLIENT2LOBBY_SaleItemReq>(PacketDef.CLIENT2LOBBY_SALE_ITEM_REQ, SaleItem);
			On<CLIENT2LOBBY_ResolveReq>(PacketDef.CLIENT2LOBBY_RESOLVEREQ, Resolve);
			After(PacketDef.CLIENT2LOBBY_AUTH_TOEKN_REQ, SendBag);
			HeroGrowJobs();
			ItemJobs();
		}

		private static HeroState Hero(Connection conn, uint templateId)
		{
			return conn.player == null ? null : conn.player.heroes.Find(h => h.templateId == templateId);
		}

		// Each request raises the hero's wings one level (level 1 activates them), paying the UpNeed of its wings' row (config/wings, by the hero's WingsID) up to the last row.
		private static void UpWings(Connection conn, CLIENT2LOBBY_HeroUpWings_Req req)
		{
			LOBBY2CLIENT_HeroUpWings_Ret ret = new LOBBY2CLIENT_HeroUpWings_Ret();
			HeroState h = Hero(conn, req.templateId);
			List<uint> rows = h == null ? null : HeroData.GetHeroData(h.templateId).wingsID;
			if (h == null)
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else if (h.wings >= rows.Count)
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_LEVEL_MAX;
			else if (h.wings > 0 && !Pay(conn, WingsData.GetWingsData(rows[(int)h.wings - 1]).upNeedResList))
				ret.ret = (uint)emLobby2ClientErr.L2C_GOLD_NOT_ENOUGH;
			else
			{
				h.wings++;
				conn.player.Save();
				ret.templateId = h.templateId;
				ret.wingsLev = h.wings;
			}
			Send(conn, PacketDef.LOBBY2CLIENT_HEROUPWINGS_RET, ret);
		}

		// The line-up is taken as sent when every hero in it is owned; the main (campaign) line-up and its support heroes are kept.
		private static void ChangeFormation(Connection conn, CLIENT2LOBBY_ChangeFormation_Req req)
		{
			LOBBY2CLIENT_ChangeFormation_Ret ret = new LOBBY2CLIENT_ChangeFormation_Ret();
			ret.type = (uint)req.type;
			if (conn.player == null || req.formation.Exists(id => id != 0 && Hero(conn, id) == null))
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else
			{
				if (req.type == ChangeFormationType.ChangeFormationType_Copy)
				{
					conn.player.formation = new List<uint>(req.formation);
					conn.player.assistFormations[req.type] = new List<uint>(req.assistFormation);
					conn.player.Save();
					SendPower(conn);
				}
				ret.formation.AddRange(req.formation);
				ret.assistformation.AddRange(req.assistFormation);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_CHANGE_FORMATION_RET, ret);
		}

		// An awakening (a config/heroawake id) is done once.
		private static void HeroAwake(Connection conn, CLIENT2LOBBY_HeroAwake_Req req)
		{
			LOBBY2CLIENT_HeroAwake_Ret ret = new LOBBY2CLIENT_HeroAwake_Ret();
			ret.templateId = req.templateId;
			if (conn.player == null || conn.player.awakened.Contains(req.templateId))
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_EXIST;
			else
			{
				conn.player.awakened.Add(req.templateId);
				conn.player.Save();
			}
			Send(conn, PacketDef.LOBBY2CLIENT_HERO_AWAKE_RET, ret);
		}

		private static Zenlavio.Protocol.ItemInfo Item(uint id, uint count)
		{
			Zenlavio.Protocol.ItemInfo item = new Zenlavio.Protocol.ItemInfo();
			item.templateid = id;
			item.totalnum = count;
			return item;
		}

		private static void SendBag(Connection conn)
		{
			LOBBY2CLIENT_LoadBagRet bag = new LOBBY2CLIENT_LoadBagRet();
			foreach (KeyValuePair<uint, uint> item in conn.player.items)
				bag.propBag.Add(Item(item.Key, item.Value));
			bag.curBagNum = (uint)bag.propBag.Count;
			Send(conn, PacketDef.LOBBY2CLIENT_LOAD_BAG_RET, bag);
		}

		// Selling bag items: each sells for its config/item SellGolds in gold.
		private static void SaleItem(Connection conn, CLIENT2LOBBY_SaleItemReq req)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_SaleItemRet ret = new LOBBY2CLIENT_SaleItemRet();
			uint have = 0, gold = 0;
			foreach (Zenlavio.Protocol.ItemInfo item in req.items)
			{
				ItemData data = ItemData.GetItemData(item.templateid);
				if (s == null || data == null || data.sellGolds == 0 || item.totalnum == 0 || !s.items.TryGetValue(item.templateid, out have) || have < item.totalnum)
					ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
				gold += data == null ? 0 : data.sellGolds * item.totalnum;
			}
			if (ret.ret == 0 && req.items.Count > 0)
				TakeItemsGiveCoins(conn, req.items, new Dictionary<CoinType, uint> { { CoinType.CoinType_Copper, gold } });
			Send(conn, PacketDef.LOBBY2CLIENT_SALE_ITEM_RET, ret);
		}

		// Removes the items from the bag and adds the coins, telling the client of both.
		private static void TakeItemsGiveCoins(Connection conn, List<Zenlavio.Protocol.ItemInfo> items, Dictionary<CoinType, uint> coins)
		{
			PlayerState s = conn.player;
			LOBBY2CLIENT_ReduceThings taken = new LOBBY2CLIENT_ReduceThings();
			foreach (Zenlavio.Protocol.ItemInfo item in items)
			{
				s.items[item.templateid] -= item.totalnum;
				// the client reads the count left
				taken.items.Add(Item(item.templateid, s.items[item.templateid]));
				if (s.items[item.templateid] == 0) s.items.Remove(item.templateid);
			}
			LOBBY2CLIENT_CharBaseInfoUpdate upd = new LOBBY2CLIENT_CharBaseInfoUpdate();
			foreach (KeyValuePair<CoinType, uint> coin in coins)
			{
				uint old;
				s.coins.TryGetValue(coin.Key, out old);
				s.coins[coin.Key] = old + coin.Value;
				ClientBaseAttr attr = new ClientBaseAttr();
				attr.attrType = coin.Key;
				attr.attrVal = old + coin.Value;
				upd.attrList.Add(attr);
			}
			s.Save();
			Send(conn, PacketDef.LOBBY2CLIENT_REDUCE_THINGS_NTF, taken);
			Send(conn, PacketDef.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE, upd);
		}

		// Resolving hero cards (bag items, by item id): each gives its config/item ReclaimSoul coins; equipment, its RecyclingReward; a hero other
		// than the main one (HeroDel, by template id) leaves the hero list, giving back what a rebirth does and its config/hero FenjiResult; a hero alone is reborn.
		private void Resolve(Connection conn, CLIENT2LOBBY_ResolveReq req)
		{
			if (req.items.Count == 1 && req.items[0].type == EResolveType.EResolveType_Hero)
			{
				Rebirth(conn, (uint)req.items[0].id);
				return;
			}
			PlayerState s = conn.player;
			LOBBY2CLIENT_ResolveRet ret = new LOBBY2CLIENT_ResolveRet();
			List<Zenlavio.Protocol.ItemInfo> items = new List<Zenlavio.Protocol.ItemInfo>();
			Dictionary<CoinType, uint> coins = new Dictionary<CoinType, uint>();
			List<EquipState> equips = new List<EquipState>();
			List<HeroState> heroes = new List<HeroState>();
			foreach (ResolveItem r in req.items)
			{
				uint have = 0, old;
				if (r.type == EResolveType.EResolveType_HeroDel)
				{
					HeroState h = Hero(conn, (uint)r.id);
					if (h == null || _start.heroIds.Contains(h.templateId) || heroes.Contains(h))
					{
						ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
						break;
					}
					heroes.Add(h);
					continue;
				}
				// a piece of equipment not worn gives its config/equipnew RecyclingReward coins
				EquipState e = r.type == EResolveType.EResolveType_Equip ? Equip(conn, r.id) : null;
				if (e != null && e.hero == 0 && !equips.Contains(e))
				{
					equips.Add(e);
					foreach (GameResData g in Zenlavio.EquipNew.Model.EquipNewData.GetEquipNewData(e.templateId)._recyclingReward)
					{
						coins.TryGetValue((CoinType)g.subId, out old);
						coins[(CoinType)g.subId] = old + g.count;
					}
					continue;
				}
				ItemData data = r.type == EResolveType.EResolveType_HeroCard ? ItemData.GetItemData((uint)r.id) : null;
				if (s == null || data == null || data._reclaimSoul == null || r.num == 0 || !s.items.TryGetValue((uint)r.id, out have) || have < r.num
					|| Array.Exists(data._reclaimSoul, g => g.eGameResType != EGameResType.RES))
				{
					ret.ret = (uint)emLobby2ClientErr.L2C_ITEM_NOT_ENOUGH;
					break;
				}
				items.Add(Item((uint)r.id, r.num));
				foreach (GameResData g in data._reclaimSoul)
				{
					coins.TryGetValue((CoinType)g.subId, out old);
					coins[(CoinType)g.subId] = old + g.count * r.num;
				}
			}
			if (ret.ret == 0 && (items.Count > 0 || equips.Count > 0 || heroes.Count > 0))
			{
				LOBBY2CLIENT_ReduceThings gone = new LOBBY2CLIENT_ReduceThings();
				foreach (EquipState e in equips)
				{
					s.equips.Remove(e);
					gone.equipNew.Add(EquipNew(e));
				}
				if (equips.Count > 0)
					Send(conn, PacketDef.LOBBY2CLIENT_REDUCE_THINGS_NTF, gone);
				TakeItemsGiveCoins(conn, items, coins);
				foreach (KeyValuePair<CoinType, uint> coin in coins)
				{
					ClientSource src = new ClientSource();
					src.sourceType = (uint)EGameResType.RES;
					src.sourceId = (uint)coin.Key;
					src.sourceNum = coin.Value;
					ret.items.Add(src);
				}
				LOBBY2CLIENT_HeroDelete_Ntf del = new LOBBY2CLIENT_HeroDelete_Ntf();
				List<GameResData> back = new List<GameResData>();
				foreach (HeroState h in heroes)
				{
					s.heroes.Remove(h);
					del.id.Add(h.templateId);
					back.AddRange(Refund(h));
					back.AddRange(HeroData.GetHeroData(h.templateId).fenjieRes);
				}
				if (heroes.Count > 0)
				{
					Send(conn, PacketDef.LOBBY2CLIENT_HERODELETE_NTF, del);
					// one row a kind, as the client's list before showed them
					Give(conn, back.GroupBy(g => new { g.eGameResType, g.subId }).Select(g => Res(g.Key.eGameResType, g.Key.subId, (uint)g.Sum(x => x.count))), ret.items);
				}
			}
			Send(conn, PacketDef.LOBBY2CLIENT_RESOLVERET, ret);
		}

		// A hero other than the main one is reborn for config/global RebirthConsumption diamonds: back to level 1, break 0 and
		// deification 0, giving back what Refund counts.
		private void Rebirth(Connection conn, uint templateId)
		{
			LOBBY2CLIENT_ResolveRet ret = new LOBBY2CLIENT_ResolveRet();
			HeroState h = Hero(conn, templateId);
			if (h == null || _start.heroIds.Contains(h.templateId))
				ret.ret = (uint)emLobby2ClientErr.L2C_HERO_NOT_EXIST;
			else if (!Pay(conn, new[] { Res(EGameResType.RES, (uint)CoinType.CoinType_Diamonds, GameData.GetGameData().rebirthConsumption) }))
				ret.ret = (uint)emLobby2ClientErr.L2C_CASH_NOT_ENOUGH;
			else
			{
				List<GameResData> back = Refund(h);
				h.level = 1;
				h.exp = 0;
				h.force = 0;
				h.deification = 0;
				LOBBY2CLIENT_HeroInfoUpdate update = new LOBBY2CLIENT_HeroInfoUpdate();
				update.heroInfo.Add(HeroInfo(h));
				Send(conn, PacketDef.LOBBY2CLIENT_HEROINFO_UPDATE, update);
				Give(conn, back, ret.items);
			}
			Send(conn, PacketDef.LOBBY2CLIENT_RESOLVERET, ret);
		}

		// A hero's break and deification costs, and its exp in the training items (the largest first).
		private static List<GameResData> Refund(HeroState h)
		{
			HeroData data = HeroData.GetHeroData(h.templateId);
			List<GameResData> back = new List<GameResData>();
			for (uint i = 0; i < h.force; i++)
				back.AddRange(AdvancedData.GetAdvancedData(data.GetStrengthenIdByStrengthenLevel((ushort)i)).resArr);
			for (uint i = 1; i <= h.deification; i++)
				back.AddRange(HuaShenData.GetHuaShenData(h.templateId, i).useResList);
			uint exp = h.exp;
			for (uint i = 1; i < h.level; i++)
				exp += HeroExpData.GetHeroExp(i);
			GameResData[] training = GameData.GetGameData().TrainingItemList;
			GameResData great = training[training.Length - 1], middle = training[0];
			if (exp / great.count > 0)
				back.Add(Res(great.eGameResType, great.subId, exp / great.count));
			if (exp % great.count / middle.count > 0)
				back.Add(Res(middle.eGameResType, middle.subId, exp % great.count / middle.count));
			return back;
		}
	}
}
