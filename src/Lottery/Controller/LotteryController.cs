/*
 * Turns a lottery choice (easy, normal or hard, single or ten pulls) into a box type, sends
 * open-box and box-info requests to the lobby, and handles two lobby messages. The box-info reply
 * writes the remaining easy pulls, both free cooldowns and the rare counters into LotteryProxy,
 * then calls updateBoxInfoDelegate. The hot-box notice forwards four box ids to LotteryProxy. The
 * chosen box type sits in _typeEx, which LotteryProxy.OpecBox reads when rewards arrive and then
 * sets back to BOX_TYPE_INVALID. Start must run before any message arrives, because it registers
 * the handlers; OnDestroy removes them.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio;
using Zenlavio.Hero.View;
using Zenlavio.Lottery.View;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Item.Model.ItemInfo;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Lottery.Model;
using Zenlavio.ResSystemTips;

namespace Zenlavio.Lottery.Controller
{
	public class LotteryController : MonoBehaviour 
	{
		/// <summary>
		/// Set in Awake; a second controller throws there, so every caller goes through this one
		/// object.
		/// </summary>
		public static LotteryController instance = null;
		
		public delegate void RefreshDelegate();
		public RefreshDelegate updateBoxInfoDelegate;

		/// <summary>
		/// Box type of the pending or last open request. It is BOX_TYPE_INVALID until a pull is
		/// chosen and again after LotteryProxy.OpecBox has handled the result.
		/// </summary>
		private eLotteryTypeEx _typeEx;
		public eLotteryTypeEx TypeEx
		{
			get
			{
				return _typeEx;
			}
			set
			{
				_typeEx = value;
			}
		}

		void Awake()
		{
			if (null != instance)
			{
                throw new System.Exception("LotteryController must be singleton");
			}
			else
			{
				instance = this;
			}
		}

		// Use this for initialization
		void	Start () 
		{	
			// Start runs after every Awake, so the type begins as invalid before any handler can
			// be called.
			_typeEx = eLotteryTypeEx.BOX_TYPE_INVALID;
			RegisterProtocol();
		}

		void	OnDestroy()
		{
			UnregisterProtocol();
		}

		void	RegisterProtocol()
		{
			// Observer keys are the numeric packet ids as strings, and UnregisterProtocol must
			// build the same keys with the same handlers to remove them.
			Observers.Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GRTOPENBOXINFO_RET).ToString(), LOBBY2CLIENT_GRTOPENBOXINFO_RET_Handler);
			Observers.Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SUPREMEHOTBOX_NTF).ToString(), LOBBY2CLIENT_SUPREMEHOTBOX_NTF_Handler);
		}

		void	UnregisterProtocol()
		{
			// The facade may already be null when this object is destroyed during teardown, so
			// removal is skipped in that case.
			if (Observers.Facade.Instance != null) {
				Observers.Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GRTOPENBOXINFO_RET).ToString(),LOBBY2CLIENT_GRTOPENBOXINFO_RET_Handler);
				Observers.Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SUPREMEHOTBOX_NTF).ToString(),LOBBY2CLIENT_SUPREMEHOTBOX_NTF_Handler);
			}
		}

		public void C2SGetOpenBoxInfo()
		{
			CLIENT2LOBBY_GetOpenBoxInfo_Req  req = new CLIENT2LOBBY_GetOpenBoxInfo_Req();
			GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
			GameProxy.instance.boxType = GetBoxType.Lottery;
		}

		/// <summary>
		/// SendOneCall and SendTenCall only pick _typeEx; the request is filled in afterwards. If
		/// state is neither One nor Ten, or a ten-pull is asked for the hard type, _typeEx keeps
		/// whatever it held before. The result is always true.
		/// </summary>
		public bool C2SOpenBox(eLotteryType type, eLotteryState state)
		{
			CLIENT2LOBBY_OpenBox_Req req = new CLIENT2LOBBY_OpenBox_Req();
			switch (state)
			{
			case eLotteryState.One:
				SendOneCall(type, ref req);
				break;
			case eLotteryState.Ten:
				SendTenCall(type, ref req);
				break;
			}

			// The recruit-item type is sent as DiamondOnce, and _typeEx itself is overwritten, so
			// OpecBox later also sees DiamondOnce. The enum cast below relies on both enums
			// sharing numeric values.
			if(_typeEx == eLotteryTypeEx.BOX_TYPE_GODHEROCARD)
				_typeEx = eLotteryTypeEx.BOX_TYPE_DiamondOnce;
			req.openBoxType = (CLIENT2LOBBY_OpenBox_Req.BoxType)_typeEx;
			GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
			return true;
		}

		/// <summary>
		/// Returns false for an invalid type, or when the Diamond balance is below the configured
		/// price of the chosen paid type, after showing a lack tip. For example,
		/// easyLotteryTenPrice 100 with 90 diamonds gives the tip and false. Free types and the
		/// recruit-item type fall through to true.
		/// </summary>
		bool CheckResValue()
		{
			GameInfo gameInfo = new GameInfo();
			if(_typeEx == eLotteryTypeEx.BOX_TYPE_INVALID)
				return false;
			if(_typeEx == eLotteryTypeEx.BOX_TYPE_CopperOnce)
			{
				uint _allprice = GameProxy.instance.GetBaseRes(EBaseResType.Diamond);
				uint _thisprice = gameInfo.data.easyLotteryOnePrice;
				if(_thisprice > _allprice)
				{
					ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, (uint)EBaseResType.Diamond, ResTipsType.Lack);
					return false;
				}
			}
			else if(_typeEx == eLotteryTypeEx.BOX_TYPE_CopperTen)
			{
				uint _allprice = GameProxy.instance.GetBaseRes(EBaseResType.Diamond);
				uint _thisprice = gameInfo.data.easyLotteryTenPrice;
				if(_thisprice > _allprice)
				{
					ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, (uint)EBaseResType.Diamond, ResTipsType.Lack);
					return false;
				}
			}
			else if(_typeEx == eLotteryTypeEx.BOX_TYPE_DiamondOnce)
			{
				uint _allprice = GameProxy.instance.GetBaseRes(EBaseResType.Diamond);
				uint _thisprice = gameInfo.data.normalLotteryOnePrice;
				if(_thisprice > _allprice)
				{
					ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, (uint)EBaseResType.Diamond, ResTipsType.Lack);
					return false;
				}
			}
			else if(_typeEx == eLotteryTypeEx.BOX_TYPE_DiamondTen)
			{
				uint _allprice = GameProxy.instance.GetBaseRes(EBaseResType.Diamond);
				uint _thisprice = gameInfo.data.normalLotteryTenPrice;
				if(_thisprice > _allprice)
				{
					ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, (uint)EBaseResType.Diamond, ResTipsType.Lack);
					return false;
				}
			}
			else if(_typeEx == eLotteryTypeEx.BOX_TYPE_DiamondVip)
			{
				uint _allprice = GameProxy.instance.GetBaseRes(EBaseResType.Diamond);
				uint _thisprice = gameInfo.data.hardLotteryOnePrice;
				if(_thisprice > _allprice)
				{
					ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, (uint)EBaseResType.Diamond, ResTipsType.Lack);
					return false;
				}
			}
			else if(_typeEx == eLotteryTypeEx.BOX_TYPE_GODHEROCARD)
			{
				// Both outcomes of this check return true.
				ItemInfo iteminfo = ItemProxy.instance.GetItemInfo(GameData.GetGameData().itemZhaomuId);
				if((iteminfo!=null)&&(iteminfo.m_uiCount>0))
					return true;
			}
			return true;
		}

		/// <summary>
		/// Easy is free only when pulls remain and cooldown 0 is at zero. Normal is free when
		/// cooldown 1 is at zero. Otherwise it uses the recruit item if one is held, else a paid
		/// single. Hard is always the VIP type.
		/// </summary>
		private void SendOneCall(eLotteryType type, ref CLIENT2LOBBY_OpenBox_Req req)
		{
			switch (type)
			{
			case eLotteryType.Easy:
				if (LotteryProxy.instance.EasyLotteryTimes > 0 && LotteryProxy.instance.RecoverTime[0] <= 0)
				{
					_typeEx = eLotteryTypeEx.BOX_TYPE_CopperFree;
				}
				else
				{
					_typeEx = eLotteryTypeEx.BOX_TYPE_CopperOnce;
				}
			break;

			case eLotteryType.Normal:
				if (LotteryProxy.instance.RecoverTime[1] <= 0)
				{
					_typeEx = eLotteryTypeEx.BOX_TYPE_DiamondFree;
				}
				else
				{
					ItemInfo tempItem = ItemProxy.instance.GetItemInfo(GameData.GetGameData().itemZhaomuId);
					if(tempItem != null)
					{
						if(tempItem.m_uiCount>0)
							_typeEx = eLotteryTypeEx.BOX_TYPE_GODHEROCARD;
						else
							_typeEx = eLotteryTypeEx.BOX_TYPE_DiamondOnce;
					}
					else
					{
						_typeEx = eLotteryTypeEx.BOX_TYPE_DiamondOnce;
					}
				}
			break;

			case eLotteryType.Hard:
				_typeEx = eLotteryTypeEx.BOX_TYPE_DiamondVip;
			break;
			}
		}

		/// <summary>
		/// Ten-pulls are always paid; there is no hard case.
		/// </summary>
		private void	SendTenCall(eLotteryType type, ref CLIENT2LOBBY_OpenBox_Req req)
		{
			switch (type)
			{
			case eLotteryType.Easy:
				_typeEx = eLotteryTypeEx.BOX_TYPE_CopperTen;
				break;
			case eLotteryType.Normal:
				_typeEx = eLotteryTypeEx.BOX_TYPE_DiamondTen;
				break;
			}
		}

		private uint _nextRareRemainCount;
		public uint NextRareRemainCount
		{
			get{return _nextRareRemainCount;}
		}

		private bool _isCreateDay;
		public bool IsCreateDay
		{
			get{return _isCreateDay;}
		}

		private uint _nextRareEquipRemainCount;
		public uint NextRareEquipRemainCount
		{
			get{return _nextRareEquipRemainCount;}
		}

		/// <summary>
		/// Remaining easy pulls are the configured daily number minus the opened count. Both are
		/// uint, so an opened count above the configured number wraps to a large value.
		/// </summary>
		bool	LOBBY2CLIENT_GRTOPENBOXINFO_RET_Handler(Observers.Interfaces.INotification note)
		{
			LOBBY2CLIENT_GetOpenBoxInfo_Ret ret = note.Body as LOBBY2CLIENT_GetOpenBoxInfo_Ret;
            GameInfo gameInfo = new GameInfo();
			LotteryProxy.instance.EasyLotteryTimes = gameInfo.data.easyLotteryNum  - ret.openCopperBoxNum;

			// Index 0 is the copper (easy) cooldown and index 1 the diamond (normal) cooldown,
			// matching SendOneCall and LotteryUtil. A new array is assigned through the setter so
			// changeRecoverTimeHandler fires.
			uint[] recoverTime = new uint[2];
			recoverTime[0] = ret.freeCopperBoxCD;
			recoverTime[1] = ret.freeDiamondBoxCD;

			// Rare counters are stored before RecoverTime is assigned, so listeners fired by the
			// setter or the delegate read the new values.
			UpdateNextRareRemainCount(ret.diamondAgeisNum, ret.isCreateDay);
			UpdateNextRareEquipRemainCount(ret.equipAgeisNum);
			LotteryProxy.instance.RecoverTime = recoverTime;

			if(null != updateBoxInfoDelegate)
			{
				updateBoxInfoDelegate();
			}

			return true;
		}

		void		UpdateNextRareRemainCount(uint count, bool isCreateDay)
		{
			_nextRareRemainCount = count;
			_isCreateDay = isCreateDay;
		}

		void		UpdateNextRareEquipRemainCount(uint count)
		{
			_nextRareEquipRemainCount = count;
		}

		/// <summary>
		/// The list order is the week box first, then the three day boxes. LotteryProxy copies the
		/// entries into its own list, so this local list can be cleared afterwards.
		/// </summary>
		bool LOBBY2CLIENT_SUPREMEHOTBOX_NTF_Handler(Observers.Interfaces.INotification note)
		{
			Zenlavio.Protocol.LOBBY2CLIENT_SupremeHotBoxNtf ntf = note.Body as Zenlavio.Protocol.LOBBY2CLIENT_SupremeHotBoxNtf;
			List<uint> hotInfoList = new List<uint> ();
			hotInfoList.Add(ntf.weekBoxId);
			hotInfoList.Add(ntf.dayBox_1);
			hotInfoList.Add(ntf.dayBox_2);
			hotInfoList.Add(ntf.dayBox_3);
			LotteryProxy.instance.InitedHotList(hotInfoList);
			hotInfoList.Clear();
			hotInfoList = null;
			return true;
		}

	
	}
}
