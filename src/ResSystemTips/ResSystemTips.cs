/*
 * Tells the player how to get a resource they lack. The id-based overload wraps the type and id
 * into a GameResData. For base resources in Lack mode, diamonds open a confirm alert leading to
 * the recharge shop's first tab when recharge is open. VIP level either shows an error or opens
 * the recharge tips view. Both of those return without the access-way window. Every other case
 * opens AccessWayView with the resource's access data, titled with a localized lack message for
 * gold, TiLi and JingLi, or left untitled otherwise.
 */
using GameBase;
using Zenlavio.Tips.View;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using GameBase.Language;
using Zenlavio.Mgr;
using Zenlavio.AccessWay.Model;
using Zenlavio.AccessWay.View;

namespace Zenlavio.ResSystemTips
{
	public static class ResSystemTips
	{
		public static void ShowResTips(EGameResType eGameResType, uint resId, ResTipsType resTipsType = ResTipsType.Lack, string alertContent = null)
		{
			GameResData gameResData = new GameResData ();
			gameResData.subId = resId;
			gameResData.eGameResType = eGameResType;
			ShowResTips (gameResData, resTipsType, alertContent);
		}

		public static void ShowResTips(GameResData grdata, ResTipsType resTipsType = ResTipsType.Lack, string alertContent = null)
		{
			// Stays empty in Normal mode and for non-RES types, which gives an untitled access-way
			// window.
			string contentText = string.Empty;
			if (grdata.eGameResType == EGameResType.RES) {
				switch(resTipsType)
				{
				case ResTipsType.Normal:
					break;
				case ResTipsType.Lack:
					// For RES types, subId is read as a base resource enum value.
					switch ((EBaseResType)grdata.subId) {
					case EBaseResType.Gold:
						contentText = Language.GetLanguageById (136000006);
						break;
					case EBaseResType.TiLi:
						contentText = Language.GetLanguageById (136000010);
						break;
					case EBaseResType.JingLi:
						contentText = Language.GetLanguageById (136000007);
						break;
					case EBaseResType.Diamond:
						// A non-null alertContent replaces the default message; the shop opens
						// only if the recharge function is enabled.
						Alert.Confirm (string.Empty,alertContent!=null?alertContent: Language.GetLanguageById (136000008), Language.GetLanguageById (10610003), () => {
							if (GameProxy.instance.FunctionIsOpen (FunctionType.Recharge))
							{
								Zenlavio.RechargeShop.View.RechargeShopView uiWeak = UIMgr.instance.Open<Zenlavio.RechargeShop.View.RechargeShopView> (Zenlavio.RechargeShop.View.RechargeShopView.PrefabPath);
								uiWeak.m_toggleList [0].value = true;
							}
						});
						return;
					case EBaseResType.VipLevel:
						// When VIP is hidden, only an error fly-word is shown.
						if(!GameProxy.instance.ShowVip()){
							Alert.FlyWordErr(Language.GetLanguageById(10610025));
						}else {
							RechargeTipsView rc = UIMgr.instance.Open<RechargeTipsView> ("ui/alert/recharge_tips_view");
							rc.content = alertContent!=null?alertContent: Language.GetLanguageById (136000009);
						}
						return;
					default:
						// Unknown base types are logged and fall through to the access-way window
						// with an empty title.
						MDebug.Log ("找不到该类型" + (EBaseResType)grdata.subId);
						break;
					}
					break;
				}
			}
			AccessWayData accessWayData = AccessWayData.GetAccessWayData (grdata.subId, grdata.eGameResType);
			AccessWayView aw = UIMgr.instance.Open<AccessWayView> (AccessWayView.PrefabPath);
			aw.SetData (grdata, accessWayData);
			aw.title = contentText;
		}
	}
}
