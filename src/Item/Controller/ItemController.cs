/*
 * Handles item and equipment protocol traffic between client and lobby. The singleton registers
 * four server message ids with the Facade in Start and removes them in OnDestroy. Each S2C handler
 * turns a reply into ItemProxy or EquipNewProxy updates and reward or error UI. The Send methods
 * build the matching requests and pass them to ProtocolProxy.
 */
using System;
using GameBase.Language;
using UnityEngine;
using Observers;
using System.Collections.Generic;
using Observers.Interfaces;
using Zenlavio.Item.Model;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using GameBase.Protocol;
using Zenlavio.UI;
using Zenlavio.Item.View;
using Zenlavio.Util;
using Zenlavio.GetAward;
using Zenlavio.GetAward.Controller;
using Zenlavio.Game;
using Zenlavio.GodWeapon;
using Zenlavio.GodWeapon.Model;
using Zenlavio.EquipNew;
using Zenlavio.EquipNew.Model;
using Zenlavio.Hero.Model;

namespace Zenlavio.Item.Controller
{
	public class ItemController : MonoBehaviour
	{
		/// <summary>
		/// Sent as composeType, so Combine is 1 and Use is 2.
		/// </summary>
		public enum ECombineType
		{
			Combine = 1,
			Use
		}

		public static ItemController instance;

		private void Awake()
		{
			if (null != ItemController.instance)
			{
				throw new Exception("ItemController must be singleton.");
			}
			ItemController.instance = this;
		}

		private void Start()
		{
			this.RegisterProtocol();
		}

		private void OnDestroy()
		{
			this.UnregisterProtocol();
		}

		private void RegisterProtocol()
		{
			Facade.Instance.RegisterObserver(200205.ToString(), new Func<INotification, bool>(this.S2C_RecvAllItem));
			Facade.Instance.RegisterObserver(200010.ToString(), new Func<INotification, bool>(this.S2C_SaleItemResult));
			Facade.Instance.RegisterObserver(200009.ToString(), new Func<INotification, bool>(this.S2C_CombineItem));
			Facade.Instance.RegisterObserver(200635.ToString(), new Func<INotification, bool>(this.S2C_SaleEquipResult));
		}

		private void UnregisterProtocol()
		{
			if (Facade.Instance == null)
			{
				return;
			}
			Facade.Instance.RemoveObserver(200205.ToString(), new Func<INotification, bool>(this.S2C_RecvAllItem));
			Facade.Instance.RemoveObserver(200010.ToString(), new Func<INotification, bool>(this.S2C_SaleItemResult));
			Facade.Instance.RemoveObserver(200009.ToString(), new Func<INotification, bool>(this.S2C_CombineItem));
			Facade.Instance.RemoveObserver(200635.ToString(), new Func<INotification, bool>(this.S2C_SaleEquipResult));
		}

		/// <summary>
		/// Throws on a missing message or bag. An entry for which list.Contains reports a match is
		/// skipped, so what counts as a duplicate depends on Model.ItemInfo's equality. The god
		/// weapon reminders are refreshed only after the bag has been replaced.
		/// </summary>
		private bool S2C_RecvAllItem(INotification ntf)
		{
			LOBBY2CLIENT_LoadBagRet lOBBY2CLIENT_LoadBagRet = ntf.Body as LOBBY2CLIENT_LoadBagRet;
			if (lOBBY2CLIENT_LoadBagRet == null || lOBBY2CLIENT_LoadBagRet.propBag == null)
			{
				throw new Exception("S2C: receive null message (item list).");
			}
			List<Model.ItemInfo> list = new List<Model.ItemInfo>();
			int count = lOBBY2CLIENT_LoadBagRet.propBag.Count;
			Protocol.ItemInfo itemInfo = null;
			for (int i = 0; i < count; i++)
			{
				itemInfo = lOBBY2CLIENT_LoadBagRet.propBag[i];
				Model.ItemInfo item = new Model.ItemInfo(itemInfo.templateid, itemInfo.totalnum);
				if (!list.Contains(item))
				{
					list.Add(item);
				}
				itemInfo = null;
			}
			ItemProxy.instance.InitAllItems(list);
			GodWeaponProxy.instance.RefreshReminders();
			return true;
		}

		private bool S2C_SaleEquipResult(INotification ntf)
		{
			LOBBY2CLIENT_SaleEquip_Ret lOBBY2CLIENT_SaleEquip_Ret = ntf.Body as LOBBY2CLIENT_SaleEquip_Ret;
			// When the sale fails only an error text is shown and the equipment is kept.
			if (lOBBY2CLIENT_SaleEquip_Ret.ret != 0u)
			{
				Alert.FlyWordErr(Language.GetLanguageById(lOBBY2CLIENT_SaleEquip_Ret.ret, new object[0]));
				return true;
			}
			EquipNewProxy.instance.SaleEquip(lOBBY2CLIENT_SaleEquip_Ret.equipId);
			return true;
		}

		/// <summary>
		/// Unlike the equipment sale, a nonzero ret is still passed on to ItemProxy after the error
		/// text, so the proxy sees both success and failure.
		/// </summary>
		private bool S2C_SaleItemResult(INotification ntf)
		{
			LOBBY2CLIENT_SaleItemRet lOBBY2CLIENT_SaleItemRet = ntf.Body as LOBBY2CLIENT_SaleItemRet;
			if (lOBBY2CLIENT_SaleItemRet.ret != 0u)
			{
				Alert.FlyWordErr(Language.GetLanguageById(lOBBY2CLIENT_SaleItemRet.ret, new object[0]));
			}
			ItemProxy.instance.SaleItemResult(lOBBY2CLIENT_SaleItemRet.ret);
			return true;
		}

		/// <summary>
		/// Copies the source fields as they are, casting sourceType directly to EGameResType.
		/// </summary>
		private GameResData GetResData(ClientSource source)
		{
			GameResData gameResData = new GameResData();
			gameResData.eGameResType = (EGameResType)source.sourceType;
			gameResData.subId = source.sourceId;
			gameResData.count = source.sourceNum;
			return gameResData;
		}

		/// <summary>
		/// The mask view is hidden before anything else, so it is gone on every outcome. An error
		/// shows err_str and returns false. An empty item list shows nothing and skips
		/// CombineChipResult.
		/// </summary>
		private bool S2C_CombineItem(INotification ntf)
		{
			Alert.HideMaskView();
			LOBBY2CLIENT_SynItemRet lOBBY2CLIENT_SynItemRet = ntf.Body as LOBBY2CLIENT_SynItemRet;
			if (lOBBY2CLIENT_SynItemRet == null)
			{
				throw new Exception("S2C: receive null message (combine item).");
			}
			if (lOBBY2CLIENT_SynItemRet.ret != 0u)
			{
				Alert.FlyWordErr(lOBBY2CLIENT_SynItemRet.err_str);
				return false;
			}
			if (lOBBY2CLIENT_SynItemRet.items.Count > 0)
			{
				// A reply holding exactly one HERO opens the hero view instead of the award list.
				if (lOBBY2CLIENT_SynItemRet.items.Count == 1 && this.GetResData(lOBBY2CLIENT_SynItemRet.items[0]).eGameResType == EGameResType.HERO)
				{
					GetHeroView getHeroView = UIMgr.instance.Open<GetHeroView>(GetHeroView.m_strPrefabPath);
					getHeroView.ShowModelInterface(this.GetResData(lOBBY2CLIENT_SynItemRet.items[0]).subId, EGameResType.HERO, 0u);
				}
				else
				{
					List<GameResData> list = new List<GameResData>();
					int i = 0;
					int count = lOBBY2CLIENT_SynItemRet.items.Count;
					while (i < count)
					{
						GameResData resData = this.GetResData(lOBBY2CLIENT_SynItemRet.items[i]);
						list.Add(resData);
						i++;
					}
					// If the consumed item is of subtype HeroOrders, the raw items go to the hero
					// display. A single RES reward with subId 124 shows only a fly text with its
					// count. Every other result opens the award panel.
					ItemData itemData = ItemData.GetItemData(lOBBY2CLIENT_SynItemRet.useditemid);
					if (itemData.subType == EItemSubType.HeroOrders)
					{
						ItemProxy.instance.ShowHeroView(lOBBY2CLIENT_SynItemRet.items);
					}
					else if (list.Count == 1 && list[0].eGameResType == EGameResType.RES && list[0].subId == 124u)
					{
						Alert.FlyWordErr(Language.GetLanguageById(10032019u, new object[]
						{
							list[0].count
						}));
					}
					else
					{
						GetAwardController.instance.SetAwardList(list);
					}
				}
				// Type 1 is the value ECombineType.Combine has, and only such replies notify
				// ItemProxy of a chip combine result.
				if (lOBBY2CLIENT_SynItemRet.type == 1u)
				{
					ItemProxy.instance.CombineChipResult();
				}
			}
			return true;
		}

		public void Send_C2S_SaleEquip(ulong id)
		{
			CLIENT2LOBBY_SaleEquip_Req cLIENT2LOBBY_SaleEquip_Req = new CLIENT2LOBBY_SaleEquip_Req();
			cLIENT2LOBBY_SaleEquip_Req.equipId = id;
			ProtocolProxy.Instance.SendProtocol(cLIENT2LOBBY_SaleEquip_Req);
		}

		/// <summary>
		/// Each request carries one item entry with the template id and the count to sell.
		/// </summary>
		public void SendMsg_C2S_SaleItem(uint uiItemCfgID, uint uiCount)
		{
			CLIENT2LOBBY_SaleItemReq cLIENT2LOBBY_SaleItemReq = new CLIENT2LOBBY_SaleItemReq();
			Protocol.ItemInfo itemInfo = new Protocol.ItemInfo();
			itemInfo.templateid = uiItemCfgID;
			itemInfo.totalnum = uiCount;
			cLIENT2LOBBY_SaleItemReq.items.Add(itemInfo);
			ProtocolProxy.Instance.SendProtocol(cLIENT2LOBBY_SaleItemReq);
		}

		/// <summary>
		/// selectIndex is sent as useGotIdx and defaults to 0 when the caller does not choose one.
		/// </summary>
		public void SendMsg_C2S_CombineItem(uint id, ItemController.ECombineType type, uint num, uint selectIndex = 0u)
		{
			CLIENT2LOBBY_SynItemReq cLIENT2LOBBY_SynItemReq = new CLIENT2LOBBY_SynItemReq();
			cLIENT2LOBBY_SynItemReq.itemId = id;
			cLIENT2LOBBY_SynItemReq.composeType = (uint)type;
			cLIENT2LOBBY_SynItemReq.itemNum = num;
			cLIENT2LOBBY_SynItemReq.useGotIdx = selectIndex;
			ProtocolProxy.Instance.SendProtocol(cLIENT2LOBBY_SynItemReq);
		}
	}
}
