/*
 * Sends god weapon promotion requests and applies the server's reply. Before sending, the first
 * base cost and the first item cost of the next level are checked against the amounts owned.
 * Sending sets a promoting flag, which the reply handler clears. A successful reply updates
 * GodWeaponProxy, refreshes reminders, notifies the view through refreshWeaponInfoDelegate and
 * recomputes hero properties. Reward notifications that arrive while the flag is set skip their
 * refresh. Observers are registered in Start and removed in OnDestroy.
 */
using System;
using Observers;
using Observers.Interfaces;
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Equip.Model;
using Zenlavio.GodWeapon.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using GameBase.Protocol;
using Zenlavio.Item.View;

namespace Zenlavio.GodWeapon.Controller {
	public class GodWeaponController : MonoBehaviour {
	    #region - const -
	    #endregion : const

	    #region - enum -
	    #endregion : enum

	    #region - struct -
	    #endregion : struct

	    #region - static -
	    public static GodWeaponController instance;

		/// <summary>
		/// Callbacks assigned by views; the ones invoked here are null-checked first.
		/// </summary>
		public Game.DelegatesDefine.VOID_UINT_delegate refreshWeaponInfoDelegate;
		public Game.DelegatesDefine.VOID_VOID_delegate refreshReminderStatDelegate;
		public Game.DelegatesDefine.VOID_VOID_delegate refreshWeaponAllInfoDelegate;

	    #endregion : static

	    #region - field -
		private bool _onPromoting;

	    #endregion : field

	    #region - property -
	    #endregion : property

	    #region - event / delegate -
	    #endregion : event / delegate

	    #region - MonoBehaviour -
		private void Awake()
	    {
			if (instance != null)
			{
				throw new Exception("GodWeaponController must be singleton");
			}

			instance = this;
	    }

		void Start()
		{
			RegisterProtocol();
		}

		void OnDestroy()
		{
			UnregisterProtocol();
		}

		/// <summary>
		/// The reply is keyed by the packet enum value turned into a string. UnregisterProtocol
		/// must use the same key and handler for the removal to match.
		/// </summary>
		private void RegisterProtocol()
		{
			//协议注册
			Facade.Instance.RegisterObserver(((int)Protocol.PacketDef.LOBBY2CLIENT_HANDBOOK_STRENGTH_RET).ToString(), LOBBY2CLIENT_HANDBOOK_STRENGTH_RET_Handler);

			
			Facade.Instance.RegisterObserver("NOTIFICATION_GOT_NEW_REWARDS", GotNewItemsHandler);
		}

		private void UnregisterProtocol()
		{
			// Returns quietly if the facade is already gone when this object is destroyed.
			if(Facade.Instance == null)
			{
				return;
			}
		   

			Facade.Instance.RemoveObserver(((int)Protocol.PacketDef.LOBBY2CLIENT_HANDBOOK_STRENGTH_RET).ToString(), LOBBY2CLIENT_HANDBOOK_STRENGTH_RET_Handler);

			Facade.Instance.RemoveObserver("NOTIFICATION_GOT_NEW_REWARDS", GotNewItemsHandler);
		}
	    #endregion : MonoBehaviour
		#region - function -
		/// <summary>
		///// 点击进阶
		/// </summary>
		public void SendPromoteWeaponRequest(GodWeaponInfo info)
		{
			GodWeaponData godWeaponData = info.GetNextLevelData();
			// Only the first entry of each cost array is checked; a null or empty array skips that
			// check.
			var baseCost = godWeaponData.promoteBaseCost != null && godWeaponData.promoteBaseCost.Length > 0 ? godWeaponData.promoteBaseCost[0] : null;
			var costMaterial = godWeaponData.promoteItemCost != null && godWeaponData.promoteItemCost.Length > 0 ? godWeaponData.promoteItemCost[0] : null;

			// For example, a base cost of 500 with 300 owned shows the lack tip for that resource
			// and sends nothing.
			if (baseCost != null && Zenlavio.Game.GameResUtil.GetGameResCount(baseCost) < baseCost.count)
			{
				ResSystemTips.ResSystemTips.ShowResTips(baseCost.eGameResType, baseCost.subId,ResTipsType.Lack);
				return;
			}

			if (costMaterial != null && Zenlavio.Game.GameResUtil.GetGameResCount(costMaterial) < costMaterial.count)
			{
				ResSystemTips.ResSystemTips.ShowResTips(costMaterial.eGameResType, costMaterial.subId,ResTipsType.Lack);
				return;
			}


			// Set before sending, so GotNewItemsHandler skips its refresh until the reply arrives.
			_onPromoting = true;

			var req = new CLIENT2LOBBYHandBookStrengthReq();
			req.weaponIndex = info.WeaponId;
			ProtocolProxy.Instance.SendProtocol(req);
		}

		private bool LOBBY2CLIENT_HANDBOOK_STRENGTH_RET_Handler(INotification note)
		{
			var protocolItem = note.Body as LOBBY2CLIENTHandBookStrengthRet;

			var result = (emLobby2ClientErr)protocolItem.ret;
			if (result != emLobby2ClientErr.L2C_SUCCESS)
			{
				// The error code is also used as the language id for the message text.
				Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(protocolItem.ret));
				_onPromoting = false;
				return false;
			}

			// The level and reminders are updated before the view delegate runs, so the view reads
			// the new state.
			GodWeaponProxy.instance.RefreshWeaponLevel((uint)protocolItem.weaponIndex, (byte)protocolItem.weaponLv);
			GodWeaponProxy.instance.RefreshReminders();

			if (refreshWeaponInfoDelegate!=null)
			{
				refreshWeaponInfoDelegate((uint)protocolItem.weaponIndex);
			}

			HeroProxy.instance.SetAllHeroPropertyData();

			_onPromoting = false;
			return true;
		}


		private bool GotNewItemsHandler(INotification note)
		{
			// During a promotion the reply handler does the refresh, so this handler returns
			// early.
			if (_onPromoting)
			{
				return true;
			}
			GodWeaponProxy.instance.RefreshReminders();
			if (refreshWeaponAllInfoDelegate != null)
			{
				refreshWeaponAllInfoDelegate();
			}
			return true;
		}
	    #endregion : function

	}
}
