/*
 * Drives the crusade main screen. Start loads textures and localized texts, then Init copies the
 * proxy's level list onto the fixed level cards and fills the progress and reset-count labels.
 * Awake subscribes to proxy, game and shop events, and OnDestroy removes the same handlers.
 * Resetting runs from ClickResetHandler through a confirm dialog to Reset, which checks the
 * remaining resets and VIP level before asking the controller. The proxy's reset event then reruns
 * Init, either at once or after the cards play their reset effect.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.Refresh.Model;
using Zenlavio.Tips.View;
using Texture = UnityEngine.Texture;
using Zenlavio.Protocol;
using Zenlavio.Crusade.Model;
using GameBase;
using GameBase.Language;
using System;
using GameBase.ResMgr;
using Zenlavio.Crusade.Controller;
using Zenlavio.Rank.Controller;
using Zenlavio.Rank.View;
using Zenlavio.Shop.Controller;
using Zenlavio.Vip.Model;

namespace Zenlavio.Crusade.View
{
	/**
     * descirbe:闯关主界面
     **/
	public class CrusadeView : MonoBehaviour
	{
		public const string PrefabPath = "ui/crusade/crusade_view";
		
		public const string TEXTURE_BG = "main_diban_huawen1";
		
		public GameObject core;

		public UILabel title;

		public UILabel shopBtn;
		
		public UILabel resetBtn;

		public UILabel clearLabel;

		public UILabel rankBtn;

		public UILabel currProgress;

		public UILabel todayCount;
		
		public UILabel vipAtt;

		/// <summary>
		/// Fixed set of cards from the prefab; Init hides any card without a matching level.
		/// </summary>
		public List<CrusadeLevelView> levels;

		public UITexture bgTexture;

		public UITexture mainBg;

		public GameObject clearBtn;

		public GameObject shopReminder;

		private void Start ()
		{
			bgTexture.mainTexture = ResMgr.instance.Load<Texture> ("texture/"+ CrusadeView.TEXTURE_BG);
			mainBg.mainTexture = ResMgr.instance.Load<Texture> ("texture/main_bg_2");
			title.text = Language.GetLanguageById (10510008);
			shopBtn.text = Language.GetLanguageById (10510006);
			resetBtn.text = Language.GetLanguageById (10510007);
			clearLabel.text = Language.GetLanguageById (10170012); //一键清除
			rankBtn.text = Language.GetLanguageById(10510019);    //排行榜
			Init ();
			// The clear button shows only while the crusade reset refresh count is above zero;
			// UpdateResetTimes repeats this check when the game proxy raises its event.
			if (GameProxy.instance.GetRefreshCount (ERefershType.CrusadeResetTimes) > 0)
			{
				clearBtn.SetActive (true);
			} else
			{
				clearBtn.SetActive (false);
			}
			if (core != null)
			{
				UIUtil.PlayOpenViewAni (core, UIUtil.EViewAniType.FullScreenView);
			}
		}

		private void Init ()
		{
			List<CrusadeInfo> levelInfo = CrusadeProxy.instance.GetCrusadeInfoList();
			// When the proxy returns null or an empty list, the cards keep their previous state
			// and only the labels update.
			if (levelInfo != null && levelInfo.Count > 0)
			{
				for (int i = 0, max = levels.Count; i < max; i++)
				{
					// With 10 cards and 8 levels, cards 0 to 7 get Info and cards 8 and 9 are
					// hidden.
					if (i < levelInfo.Count)
					{
						if (!levels[i].gameObject.activeSelf)
						{
							levels [i].gameObject.gameObject.SetActive (true);
						}
						levels [i].Info = levelInfo [i];
					} else
					{
						levels [i].gameObject.SetActive (false);
					}
				}
			}

			// The shown progress is clamped to TotalCount, e.g. current index 16 with 15 levels
			// reads 15 of 15 once all are cleared.
			currProgress.text = string.Format (Language.GetLanguageById (10510009),
			                                   (CrusadeProxy.instance.CurrLevelIndex <= CrusadeProxy.instance.TotalCount ? CrusadeProxy.instance.CurrLevelIndex : CrusadeProxy.instance.TotalCount),
			                                   CrusadeProxy.instance.TotalCount);
			todayCount.text = string.Format (Language.GetLanguageById (10510010), CrusadeProxy.instance.TodayResetCount);
		}

		private void UpdateResetTimes ()
		{
			if (GameProxy.instance.GetRefreshCount (ERefershType.CrusadeResetTimes) > 0)
			{
				clearBtn.SetActive (true);
			} else
			{
				clearBtn.SetActive (false);
			}
		}
		
		public void ClickRuleHandler ()
		{
			Alert.Help (10510012);
		}

		public void ClickShopHandler ()
		{
			ShopController.OpenShopView(FunctionType.CrusadeShop);
		}

		/// <summary>
		/// The diamond cost is looked up by the current refresh count. A zero cost gets a plain
		/// text confirm; otherwise the confirm shows the diamond price. Both paths call Reset on
		/// acceptance.
		/// </summary>
		public void ClickResetHandler ()
		{
			RefreshData rd = RefreshData.GetRefreshData (8);
			uint cost = rd.GetrefreshValueArrByIndex (GameProxy.instance.GetRefreshCount (ERefershType.Conquer));
			GameResData data = new GameResData();
			data.subId = (uint)EBaseResType.Diamond;
			data.eGameResType = EGameResType.RES;
			data.count = cost;
			
			if (cost == 0)
			{
				Alert.Confirm (String.Empty,
				               Language.GetLanguageById (10510018),
				               Language.GetLanguageById (10510007),
				               Language.GetLanguageById (10010002),
				               Reset);
			} else
			{
				Alert.Confirm (Language.GetLanguageById (10510018),
				               Language.GetLanguageById (10140006),
				               data,
				               Reset);
			}
		}

		/// <summary>
		/// Quick clear requires at least one remaining reset and a non-zero CrusadeMaxLevel. It
		/// marks the start level and the OpenClear flag on the proxy before asking the controller
		/// to settle from the current level.
		/// </summary>
		public void ClickClearHandler ()
		{
			if (GameProxy.instance.GetRefreshCount (ERefershType.CrusadeResetTimes) <= 0)
			{
				return;
			}
			if (CrusadeProxy.instance.CrusadeMaxLevel == 0)
			{
				Alert.FlyWordErr (Language.GetLanguageById (10510031));
				return;
			}
			CrusadeProxy.instance.StartClearLevel = CrusadeProxy.instance.CurrLevelIndex;
			CrusadeProxy.instance.OpenClear = true;
			CrusadeController.instance.DoCrusadeResult (CrusadeProxy.instance.CurrLevelIndex, true, true, false);
		}

		public void ClickRankHandler()
		{
			ERankType rankType = RankView.GetType(8);
			RankController.instance.RequestRankData(rankType);
		}

		/// <summary>
		/// With no resets left, a player below max VIP gets the recharge tips, or an error when
		/// ShowVip is false. A player at max VIP gets a plain error. With resets left, the reset is
		/// requested only once the current level index is at least 1.
		/// </summary>
		private void Reset ()
		{
			if (CrusadeProxy.instance.TodayResetCount <= 0)
			{
				if (GameProxy.instance.PlayerInfo.GetBaseRes (EBaseResType.VipLevel) < VipData.GetVipMaxLV ())
				{
                    if (!GameProxy.instance.ShowVip())
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(10610025));

                        return;
                    }

					RechargeTipsView tipsView = UIMgr.instance.Open<RechargeTipsView> ("ui/alert/recharge_tips_view");
					tipsView.content = Language.GetLanguageById (10610024);
					return;
				}
				Alert.FlyWordErr (Language.GetLanguageById (10510014));
				return;
			}
			if (CrusadeProxy.instance.CurrLevelIndex >= 1)
			{
				CrusadeController.instance.DoResetCrusadeInfo ();
			}
		}

		/// <summary>
		/// The close animation is given this gameObject and the method name "RealClose" as a
		/// string, so that method's name and public access matter.
		/// </summary>
		public void CloseHandler ()
		{
			if (core != null)
			{
				UIUtil.PlayCloseViewAni (core,
				                        gameObject,
				                        "RealClose",
				                        UIUtil.EViewAniType.FullScreenView);
			} else
			{
				RealClose ();
			}
		}

		public void RealClose ()
		{
			UIMgr.instance.Close (CrusadeView.PrefabPath);
		}

		private void Awake ()
		{
			RegisterHeroChange ();
		}
		
		private void OnDestroy ()
		{
			UnRegisterHeroChange ();
		}

		private void RegisterHeroChange ()
		{
			CrusadeProxy.instance.resetCrusadeHandler += ResetCrusadeHandler;
			CrusadeProxy.instance.updateCurrentResetCountHandler += SetResetCountHandler;
			GameProxy.instance.CrusadeResetTimesAction += UpdateResetTimes;
			ShopController.instance.refreshShopsInFuncReminder += RefreshShopReminder;
		}
		
		private void UnRegisterHeroChange ()
		{
			CrusadeProxy.instance.resetCrusadeHandler -= ResetCrusadeHandler;
			CrusadeProxy.instance.updateCurrentResetCountHandler -= SetResetCountHandler;
			GameProxy.instance.CrusadeResetTimesAction -= UpdateResetTimes;
			ShopController.instance.refreshShopsInFuncReminder -= RefreshShopReminder;
		}

		/// <summary>
		/// Init is invoked by name after one second so the cards' reset effect plays before they
		/// redraw; renaming Init would silently stop this redraw.
		/// </summary>
		private void ResetCrusadeHandler (bool isPlayEffect)
		{
			if (isPlayEffect)
			{
				for (int i = 0; i < levels.Count; i++)
				{
					levels [i].PlayResetEffect ();
				}
				Invoke ("Init", 1f);
			} else
			{
				Init ();
			}
		}

		private void SetCurrentLevelIndexHandler ()
		{
			MDebug.Log ("更新当前进行的关卡");
			currProgress.text = string.Format (Language.GetLanguageById (10510009),
			                                   CrusadeProxy.instance.CurrLevelIndex,
			                                   CrusadeProxy.instance.TotalCount);
			SetResetCountHandler ();
		}

		private void SetResetCountHandler ()
		{
			todayCount.text = string.Format (Language.GetLanguageById (10510010), CrusadeProxy.instance.TodayResetCount);
		}

		/// <summary>
		/// Only function type 41 toggles the shop reminder; other types are ignored.
		/// </summary>
		private void RefreshShopReminder (uint funcType, bool show)
		{
			if (funcType == 41)
			{
				shopReminder.SetActive (show);
			}
		}
	}
}
