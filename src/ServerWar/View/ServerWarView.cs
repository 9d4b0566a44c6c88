/*
 * Full-screen entry screen for the cross-server war. Start sets the honor icon and count, requests
 * jifen info when no country is set yet, loads the background and labels, and pushes the current
 * war status into the jifen and zhengba ServerWarTypeView panels. It subscribes to honor-resource
 * changes and to the opening-state event, and OnDestroy removes both subscriptions. The status
 * cached in _sws decides, for each click handler, whether to show an error or open the next
 * screen. Closing plays an animation that then calls RealClose by name to release the prefab.
 */
using UnityEngine;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.ServerWar.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Shop.Controller;
using Zenlavio.ServerWar.Controller;

namespace Zenlavio.ServerWar.View
{
	public class ServerWarView : MonoBehaviour
	{
		public const string PREFAB_PATH = "ui/server_war/server_war_view";

		/// <summary>
		/// When set, destroying this view loads the home scene unless a battle is about to start
		/// (see OnDestroy).
		/// </summary>
		[HideInInspector]
		public bool whenExitLoadHome;

		public GameObject core;
        public UILabel titleLabel;
        public GameObject btnShop;
		public UILabel labelRongyuA;
		public UILabel labelRongyuB;
        public UISprite spriteRongyu;
        public UITexture bgTexture;
	
		public ServerWarTypeView jifenWar;
        public ServerWarTypeView zhengbaWar;

        /// <summary>
        /// Status snapshot refreshed by InitServerWarTime; ClickJifen and ClickZhengba branch on
        /// it, and ClickZhengba hands it to ZhengbaView.
        /// </summary>
        private ServerWarStatus _sws;
        public ServerWarStatus Sws { get { return _sws; } }
		
		void Start()
        {
            spriteRongyu.spriteName = GameResUtil.GetBaseResIcon(EBaseResType.ServerHonor, false);

            // The server is asked only while no country is known; the reply arrives later, outside
            // this method.
            if (ServerWarProxy.instance.ECountry == ECountry.Null)
            {
                ServerWarController.instance.DoRequestJifenInfo();
            }

			UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.FullScreenView);

            bgTexture.mainTexture = ResMgr.instance.Load<Texture>("texture/kuafuzhan_bg");

			titleLabel.text = Language.GetLanguageById(1481_0001);
            btnShop.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(1481_0002);
            labelRongyuA.text = Language.GetLanguageById(1481_0003);
			labelRongyuB.text = GameProxy.instance.GetBaseRes(EBaseResType.ServerHonor).ToString();

            InitServerWarTime();
			
            // Both subscriptions are removed in OnDestroy, so the proxies do not keep calling a
            // destroyed view.
            GameProxy.instance.setBaseResHandler += SetBaseResHandler;
			ServerWarProxy.instance.updateIsOpening += InitServerWarTime;
		}
		
        void OnDestroy()
        {
            // Each proxy is null-checked before unsubscribing, because OnDestroy can run after
            // that proxy's instance is gone.
            if (GameProxy.instance != null)
            {
                GameProxy.instance.setBaseResHandler -= SetBaseResHandler;
            }
            if (ServerWarProxy.instance != null)
            {
                ServerWarProxy.instance.updateIsOpening -= InitServerWarTime;
            }
            
			// Skipping LoadHome while a battle is pending keeps leaving for a fight from sending
			// the player home.
			if (whenExitLoadHome && !GameController.instance.WaitingEnterBattle) {
				GameController.instance.LoadHome();
			}
        }
		
		void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
		{
			if (eBaseResType == EBaseResType.ServerHonor) {
				labelRongyuB.text = newValue.ToString();
			}
		}

        /// <summary>
        /// Runs from Start and again on every updateIsOpening event, so both panels follow the
        /// opening state.
        /// </summary>
        public void InitServerWarTime()
        {
            _sws = ServerWarUtil.ServerWarStatus;
            if (ServerWarProxy.instance.IsOpening)
            {
                jifenWar.SetData(_sws);
                zhengbaWar.SetData(_sws);
            }
            else
            {
                // While the war is closed, each panel gets the other phase's running status. The
                // later write leaves _sws at JifenRunning, and the click handlers then see that
                // value.
                _sws.eServerWarStatus =  EServerWarStatus.ZhengbaRunning;
                jifenWar.SetData(_sws);
                _sws.eServerWarStatus = EServerWarStatus.JifenRunning;
                zhengbaWar.SetData(_sws);
            }
        }

        public void ClickJifen()
        {
            // Checks run in order: war closed, jifen waiting, no country while jifen is running
            // (opens country selection), and otherwise the jifen view.
            if (!ServerWarProxy.instance.IsOpening)
            {
                Alert.FlyWordErr(Language.GetLanguageById(1481_0201));
            }
            else if (_sws.eServerWarStatus == EServerWarStatus.JifenWaiting)
            {
                Alert.FlyWordErr(Language.GetLanguageById(1481_0100));
            }
            else if (ServerWarProxy.instance.ECountry == ECountry.Null &&
                _sws.eServerWarStatus == EServerWarStatus.JifenRunning)
            {
                UIMgr.instance.Open("ui/server_war/select_country_view");
            }
            else
            {
                UIMgr.instance.Open("ui/server_war/jifen_view");
            }
        }

        public void ClickZhengba()
        {
            if (!ServerWarProxy.instance.IsOpening)
            {
                Alert.FlyWordErr(Language.GetLanguageById(1481_0202));
            }
            else if (_sws.eServerWarStatus == EServerWarStatus.ZhengbaWaiting)
            {
                Alert.FlyWordErr(Language.GetLanguageById(1481_0101));
            }
            else
            {
                ZhengbaView zhengbaView = UIMgr.instance.Open<ZhengbaView>(ZhengbaView.PREFAB_PATH);
                // The status is assigned as soon as Open returns, ahead of ZhengbaView.Start,
                // which reads it to pick its mode.
                zhengbaView.serverWarStatus = _sws;
            }
        }

		public void ClickHelp()
		{
            Alert.Help(1481_0004);
		}

		public void ClickShop()
		{
            ShopController.OpenShopViewDirect(FunctionType.CrossServerShop);
		}

		public void ClickClose()
        {
            // The close animation calls back by method name, so RealClose must keep that exact
            // name.
            UIUtil.PlayCloseViewAni(core, base.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
		}
		
        void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }
	}
}
