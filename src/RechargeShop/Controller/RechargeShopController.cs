/*
 * A singleton component that sends recharge-shop purchase and first-charge choice requests and
 * handles their replies. Start registers the two reply handlers with the Facade under packet-id
 * strings, and OnDestroy removes them. A buy reply is stored in RechargeShopProxy as a result
 * record plus refreshed goods. Each refreshed good priced in one of two currencies is then
 * reported to the platform SDK. A successful choice reply opens the recharge shop view.
 */
using UnityEngine;
using Observers;
using Observers.Interfaces;
using GameBase.Protocol;
using System;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.RechargeShop.Model;
using Zenlavio.Protocol;
using Zenlavio.RechargeShop.View;
using Zenlavio.Mgr;
using Zenlavio.ChargeShop.Model;
using Zenlavio.Platform.Sdk;

namespace Zenlavio.RechargeShop.Controller
{
	/// <summary>
	/// 充值商店控制器
	/// </summary>
	public sealed class RechargeShopController : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake; a second instance throws instead of replacing it.
		/// </summary>
		public static RechargeShopController instance;

		#region Unity Callbacks
		private void Awake()
		{
			if ( instance != null )
			{
				throw new Exception( "HeroController must be singleton" );
			}
			instance = this;
		}

		private void Start()
		{
			RegisterProtocol();
		}

		private void OnDestroy()
		{
			UnregisterProtocol();
		}
		#endregion

		#region Private Methods
		private void RegisterProtocol()
		{
			Facade.Instance.RegisterObserver( ((int)PacketDef.LOBBY2CLIENT_SHOP_BUY_GOODS_RET).ToString(), LOBBY2CLIENT_SHOP_BUY_GOODS_RETHandler );
			Facade.Instance.RegisterObserver( ((int)PacketDef.LOBBY2CLIENT_FIRSTCHARGECHOOSE_RET).ToString(), LOBBY2CLIENT_FIRSTCHARGECHOOSE_RETHandler);
		}

		private void UnregisterProtocol()
		{
			// Removal is skipped when Facade.Instance is null, so teardown does not fault.
			if ( Facade.Instance != null )
			{
				Facade.Instance.RemoveObserver( ((int)PacketDef.LOBBY2CLIENT_SHOP_BUY_GOODS_RET).ToString(), LOBBY2CLIENT_SHOP_BUY_GOODS_RETHandler );
				Facade.Instance.RemoveObserver( ((int)PacketDef.LOBBY2CLIENT_FIRSTCHARGECHOOSE_RET).ToString(), LOBBY2CLIENT_FIRSTCHARGECHOOSE_RETHandler);
			}
		}

		/// <summary>
		/// 英雄狂热红利（专属）选择信息返回
		/// </summary>
		/// <param name="note"></param>
		private bool LOBBY2CLIENT_FIRSTCHARGECHOOSE_RETHandler( INotification note )
		{
			LOBBY2CLIENT_FirstChargeChoose_Ret ret = note .Body as LOBBY2CLIENT_FirstChargeChoose_Ret;
			// On failure the numeric code doubles as the language id of the message shown.
			emLobby2ClientErr e = (emLobby2ClientErr)ret.ret;
			switch (e)
			{
			case emLobby2ClientErr.L2C_SUCCESS:
			{
				UIMgr.instance.Open<RechargeShopView>( RechargeShopView.PrefabPath );
				break;
			}
			default:
			{
				Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(ret.ret));
				break;
			}
			}
			
			return true;
		}

		private bool LOBBY2CLIENT_SHOP_BUY_GOODS_RETHandler( INotification note )
		{
			LOBBY2CLIENT_ShopBuyGoods_Ret ret = note.Body as LOBBY2CLIENT_ShopBuyGoods_Ret;

			ReChargeShopInfo reChargeShopInfo = new ReChargeShopInfo ();
			reChargeShopInfo.ret = ret.ret ;
			reChargeShopInfo.shopId =  ret.shopid;

			// The result record is stored before the goods, then the goods list is refreshed from
			// the same reply.
			RechargeShopProxy.instance.AddRechargeShopInfo ( reChargeShopInfo, ret.source );

			RechargeShopProxy.instance.AddRechargeShopGoodsInfos (ret.chargeShop, false);

			for (int i = 0, max = ret.chargeShop.Count; i < max; i++) 
			{
				// Looked up after the refresh, so the entry holds the new server values; shop ids
				// the proxy does not return are skipped.
				RechargeShopGoodsInfo rechargeShopGoodsInfo = RechargeShopProxy.instance.GetRechargeShopGoodsInfo(ret.chargeShop[i].shopId);

				if(rechargeShopGoodsInfo == null)
				{
					continue;
				}

				int Type = -1;
				GameResData baseResData = rechargeShopGoodsInfo.basePrice;
				// Base price subId 104 reports type 1 and 121 reports type 2; goods priced in
				// anything else are not reported.
				if(baseResData.subId == 104)//钻石赞助
				{
					Type = 1;
				}
				else if(baseResData.subId == 121)//绑钻赞助
				{
					Type = 2;
				}

				if(Type != -1)
				{
					// The event is one string of key=value pairs joined by '|'. It reads goods[0],
					// so every reported item needs at least one good.
					SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", "EventId=EVENT_NAME_PURCHASE_ITEM|Type=" + Type + "|Amount=" + rechargeShopGoodsInfo.price + "|ItemId=" + rechargeShopGoodsInfo.goods[0].subId);
				}
			}

			return true;
		}

		#endregion

		#region Public methods
		/// <summary>
		/// 赞助
		/// </summary>
		/// <param name="count">Count.</param>
		public void BuyRechargeShopGoods( uint shopId, uint count )
		{
			CLIENT2LOBBY_ShopBuyGoods_Req req = new CLIENT2LOBBY_ShopBuyGoods_Req();
			req.shopid = shopId;
			req.number = count;
			
			// The reply arrives through LOBBY2CLIENT_SHOP_BUY_GOODS_RETHandler.
			ProtocolProxy.Instance.SendProtocol(req);
		}

		/// <summary>
		/// 充值奖励选择
		/// </summary>
		/// <param name="index">Index.</param>
		public void CanSelectCamp(uint index)
		{
			// No request is sent once the FirstChargeTimes refresh count is above 0; a sent choice
			// is answered in LOBBY2CLIENT_FIRSTCHARGECHOOSE_RETHandler.
			if (GameProxy.instance.GetRefreshCount (ERefershType.FirstChargeTimes) > 0) 
			{
				return;
			}

			CLIENT2LOBBYFirstChargeChooseReq req = new CLIENT2LOBBYFirstChargeChooseReq ();
			req.choose = index;
			ProtocolProxy.Instance.SendProtocol (req);
		}
		#endregion
	}
}
