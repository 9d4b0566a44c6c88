/*
 * Runs the client from launch to the home screen as a singleton MonoBehaviour. Start plays the
 * opening video, and its end notification shows an optional channel logo and then the login view,
 * after attaching LoginServerController and CheckResVerController and subscribing to their
 * server-list events. Choosing a server triggers a resource version check. After that check,
 * ConnectGameServer either restarts the config-server flow on a session timeout or runs a
 * coroutine that reloads language text and config tables and connects to the game server. A
 * successful connection sends the auth request, and the reply leads to character creation, home
 * loading or reconnect handling.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameBase;
using GameBase.Protocol;
using Zenlavio.Protocol;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Platform;
using Zenlavio.Util;
using Zenlavio.Shop.Model;
using Zenlavio.UI;
using Zenlavio.Startup;
using System;
using System.Text;
using Zenlavio.CreatePlayer.View;
using Zenlavio.NewHand.Model;
using Zenlavio.UI.Component;
using Zenlavio.EquipNew.Model;
using Zenlavio.Equip.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Battle.Model;
using Zenlavio.Map.Model;
using Zenlavio.Arena.Model;
using Zenlavio.Crusade.Model;
using Zenlavio.GodWeapon.Model;
using Zenlavio.Guild.Model;
using Zenlavio.HeroAwake.Model;
using Zenlavio.Home.Model;
using Zenlavio.Lottery.Model;
using Zenlavio.Item.Model;
using Zenlavio.WorldBoss.Model;
using Zenlavio.OfficialRank.Model;
using Zenlavio.AccessWay.Model;
using Zenlavio.OnLinePrize.Model;
using Zenlavio.Notice.Model;
using RechargeShop.Model;
using Zenlavio.RechargeShop.Model;
using Zenlavio.Setting.Model;
using Zenlavio.Story.Model;
using Zenlavio.TeamBattle.Model;
using Zenlavio.Vip.Model;
using Zenlavio.Task.Model;
using Zenlavio.Treasure.Model;
using Zenlavio.SignIn.Model;
using Zenlavio.SearchDragonGetGold.Model;
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.ServerWar.Model;
using Zenlavio.SevendaysAward.Model;
using Zenlavio.Refresh.Model;
using Zenlavio.Uncharted.Model;


namespace Zenlavio.Startup
{
	/// <summary>
	/// 游戏启动类.
	/// </summary>
	public sealed class Startup : MonoBehaviour
	{
		const string MANIFEST_HASH = "MANIFEST_HASH";

		/// <summary>
		/// Compared in ConnectGameServer against the elapsed time passed back by the version check.
		/// </summary>
		public const int SESSION_TIME_OUT = 170;//SESSION_TIMEOUT超时时间(s)

        /// <summary>
        /// 实例.
        /// </summary>
        public static Startup instance;

        /// <summary>
        /// 登录界面.
        /// </summary>
        private LoginView _loginView;

		//连接Gameserver 是不是第一次进来游戏
		private bool _isFirstConnected = true; 
		
        /// <summary>
        /// Startup.
        /// </summary>
        void Awake()
        {
            if (null != instance)
            {
                // A second Startup fails immediately instead of replacing the static instance.
                throw new Exception("Startup must be singleton");
            }
            instance = this;

            // The highest possible LOD value lets every shader subshader be used.
            Shader.globalMaximumLOD = int.MaxValue;

            Application.targetFrameRate = 30;
            // A value of -1 keeps the screen from dimming or sleeping while the game runs.
            Screen.sleepTimeout = -1;
        }

        public LoginView LoginView
        {
            get
            {
                return _loginView;
            }
        }


        /// <summary>
        /// start.
        /// </summary>
        /// <returns></returns>
        IEnumerator Start()
        {
            // Yielding a non-null value delays the rest of Start by one frame.
            yield return 1;

            Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("Play_OpeningAnimation");

			// The observer is registered before playback starts so that the end notification for
			// op.mp4 cannot be missed.
			Observers.Facade.Instance.RegisterObserver("op.mp4", PlayVideoEnd);
			Zenlavio.Platform.PlatformController.instance.PlayVideo("op.mp4", false);

        }

        bool PlayVideoEnd(Observers.Interfaces.INotification note)
        {
            Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("OpeningAnimation_End");

			// Removed first so the handler acts only once even if the notification repeats.
			Observers.Facade.Instance.RemoveObserver("op.mp4", PlayVideoEnd);
            // These are copies of the GameData ID lists; sdkSign is cast to uint for the lookups
            // below.
            var showIxsaVikIDs = new List<uint>(GameData.GetGameData().showXinDongIDs);
            var showBeldaLiaIDs = new List<uint>(GameData.GetGameData().showVStarIDs);
            var showDranetecIDs = new List<uint>(GameData.GetGameData().showSohaIDs);
            // The sdkSign value is looked up in each logo list; the first match in the order
            // IxsaVik, BeldaLia, Dranetec wins, and no match goes straight to login.
            var showIxsaVik = showIxsaVikIDs.IndexOf((uint)GameProxy.instance.baseConfigVO.sdkSign) != -1;
            var showBeldaLia = showBeldaLiaIDs.IndexOf((uint)GameProxy.instance.baseConfigVO.sdkSign) != -1;
            var showDranetec = showDranetecIDs.IndexOf((uint)GameProxy.instance.baseConfigVO.sdkSign) != -1;
            if (showIxsaVik || showBeldaLia || showDranetec)
            {
				LogoView logoView = UIMgr.instance.Open<LogoView>(LogoView.PrefabPath);

                if (showIxsaVik)
                {
                    logoView.ShowLogoIxsaVik();
                }
                else if (showBeldaLia)
                {
                    logoView.ShowLogoBeldalia();
                }
                else if (showDranetec)
                {
                    logoView.ShowLogoDranetec();
                }

			    // The login view waits for the logo animation to finish; without a logo it is
			    // shown at once.
			    logoView.finishAnimAction = () => {this.ShowLogionView();};
            }
            else
            {
                this.ShowLogionView();
            }

			return true;
		}

        /// <summary>
        /// The two controllers are added before the SDK login and before the subscriptions made
        /// through LoginServerController.instance.
        /// </summary>
        void ShowLogionView()
        {
            //添加登入服务器的控制器
            this.gameObject.AddComponent<Zenlavio.Startup.LoginServerController>();

            //添加资源版本验证的控制器
            this.gameObject.AddComponent<Zenlavio.Startup.CheckResVerController>();

			Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("LandingInterface_End");
			
			//平台初始化中如果发生过重启 可能在初始化中调用SDK的LOGIN 所以在显示UI后才能调用SDK的LOGIN
			Zenlavio.Platform.Sdk.SdkBase.instance.Login();

            //显示登陆界面
            _loginView = UIMgr.instance.Open<LoginView>(LoginView.PrefabPath, EUILayer.MainUI);

			Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("Pop_LandingInterface");
            
            //注册登录服务器初始化完成事件
            LoginServerController.instance.getedServerList += GetedServerList;
			
            LoginServerController.instance.choosedServerList += ChoosedServerList;

			// The loading indicator is hidden once the login view is open and the subscriptions
			// are in place.
			_loginView.ShowLoading(false);
        }

        void OnDestroy()
        {
			//应该在OnDestory里面取消这两个回调,不然会调用该控制器
			if (LoginServerController.instance != null)
			{
				// Unsubscribing keeps the controller from calling back into a destroyed Startup;
				// the static instance is cleared only in this branch.
				LoginServerController.instance.getedServerList -= GetedServerList;
			
				LoginServerController.instance.choosedServerList -= ChoosedServerList;

				instance = null;
			}

			if (Observers.Facade.Instance != null)
			{
				Observers.Facade.Instance.RemoveObserver("op.mp4", PlayVideoEnd);
			}
			
        }

        /// <summary>
        /// 服务器列表获得完成.
        /// </summary>
        private void GetedServerList()
        {
            // The login view starts with the last server used as its current selection.
            _loginView.CurrentServerData = GameProxy.instance.baseConfigVO.lastServerData;
        }

        /// <summary>
        /// 选择服务器完成,连接到服务器.
        /// </summary>
        private void ChoosedServerList()
        {
            // The game server connection waits for the resource check, which calls
            // ConnectGameServer with the elapsed time.
            CheckResVerController.instance.CheckResVersion(ConnectGameServer);
        }


        //连接游戏服务器.
        private bool ConnectGameServer(float costTime)
        {
            // Example: costTime 200 exceeds 170, so a fresh LoginServerController reconnects to
            // the config server and false is returned; costTime 100 starts the connect coroutine
            // and returns true.
            if (costTime > SESSION_TIME_OUT)//SESSION_TIMEOUT超时时间(s)
            {
                instance.gameObject.AddComponent<LoginServerController>();
                // The new controller needs its own subscription so that the next server choice
                // comes back here.
                LoginServerController.instance.choosedServerList += ChoosedServerList;
                LoginServerController.instance.ConnectConfigServerForSeccionTimeout();
                return false;
            }

            // The coroutine is started by name, so renaming ConnectGameServerCoroutine breaks this
            // call.
            StartCoroutine("ConnectGameServerCoroutine");
            return true;
        }

		IEnumerator ConnectGameServerCoroutine()
		{
            // The loading view opens on the Loading layer and is reset before progress moves
            // through the steps below.
            var loadingView = UIMgr.instance.Open<LoadingView>("ui/loading/loading_view", EUILayer.Loading);
            loadingView.isDiscrete = true;
            loadingView.ResetSpeed();
            loadingView.Clear();
            // Language text is cleared and reparsed from words and then uiwords, with a one-frame
            // yield after each so the progress bar can redraw.
            Language.instance.Clear();
            Language.instance.ParseCSVString("config/words");
            yield return null;

            loadingView.Progress = 0.05f;
            Language.instance.ParseCSVString("config/uiwords");
            yield return null;

            loadingView.Progress = 0.12f;
            // Every listed config table drops its cached data so that the next access reparses it;
            // GameData is read again just below, after its own Clear.
            AdvancedData.Clear();
            BuffData.Clear();
            ChapterData.Clear();
            ComboSkillData.Clear();
            CrusadeData.Clear();
            SignInData.Clear();
            UnchartedChapterData.Clear();
            UnchartedBuffData.Clear();
            EquipData.Clear();
            EquipNewGoalData.Clear();
            EquipNewData.Clear();
            EquipNewStarData.Clear();
            EquipNewStrengData.Clear();
            EquipNewSuitData.Clear();
            FashionData.Clear();
            FateData.Clear();
            ActivityData.Clear();
            FirstRechargeData.Clear();
            FunctionData.Clear();
            GameData.Clear();
            GodWeaponData.Clear();
            GuildData.Clear();
            GuildSkillData.Clear();
            GuildTechData.Clear();
            GuildTerritoryData.Clear();
            HeroData.Clear();
            HeroAwakeData.Clear();
            HeroExpData.Clear();
            HuaShenData.Clear();
            HotData.Clear();
            ItemData.Clear();
            MapData.Clear();
            MapRewardData.Clear();
            MonsterData.Clear();
            NpcData.Clear();
            OnlineRewardData.Clear();
            PlayerExpData.Clear();
            RandomNameData.Clear();
            OfficialRankData.Clear();
            TeamBattleData.Clear();
            RankRewardData.Clear();
            RefreshData.Clear();
            SdkChannelData.Clear();
            ServerWarRankData.Clear();
            SevendaysTabsData.Clear();
            SevenDaysRankData.Clear();
            SevendaysAwardData.Clear();
            ShopData.Clear();
            SkillData.Clear();
            SkillLevelUpData.Clear();
            SourceData.Clear();
            StoryData.Clear();
            SuitData.Clear();
            AccessWayData.Clear();
            TaskData.Clear();
            TaskScoreData.Clear();
            TreasureData.Clear();
            VipData.Clear();
            VipInfoData.Clear();
            WingsData.Clear();
            WorldBossData.Clear();
            WorldBossRankRewardData.Clear();
            XunLongData.Clear();
            XunLongEventData.Clear();
            ServerTeamData.Clear();
            ServerTeamRankingData.Clear();

            // Logging is switched on or off by the freshly loaded GameData.
            MDebug.enableLog = GameData.GetGameData().enableLog;
            SettingProxy.instance.Init();
            Alert.ShowWaitingView();

            GameController.instance.InitGame();
            yield return null;

            loadingView.Progress = 0.3f;
            // Marks this connection as going to the game server rather than the login server.
            ProtocolProxy.Instance.IsLoginServer = false;
            // The handler is added before Connect so the completion callback reaches
            // ConnectGameServerComplete.
            ProtocolProxy.Instance.connectedHandler += ConnectGameServerComplete;
            ProtocolProxy.Instance.Connect(GameProxy.instance.baseConfigVO.gameServerHost, GameProxy.instance.baseConfigVO.gameServerPort);
            Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("Link_GameServer");
            // The version check controller is removed once its check has led here.
            Destroy(CheckResVerController.instance);
		}


        /// <summary>
        /// 连接服务器完成.
        /// </summary>
        /// <param name="connected">If set to <c>true</c> connected.</param>
        private void ConnectGameServerComplete(bool connected)
        {
            Alert.HideWaitingView();
            // On failure, the player gets a confirm dialog that reloads the game, and the loading
            // view is closed.
            if (!connected)
            {
                Alert.Confirm(null,Language.GetLanguageById(10040051),GameController.instance.ReLoadGame);
                UIMgr.instance.Close("ui/loading/loading_view");
                return;
            }

			{
				// The work below (hiding loading on the login view, the success event and
				// reachability monitoring) runs only on the first successful connection.
				if (_isFirstConnected)
				{
					_isFirstConnected = false;
				
					if (_loginView != null)
					{
						_loginView.ShowLoading(false);
					}

					Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("Link_GameServer_Success");
				
					Zenlavio.Platform.PlatformController.instance.StartReachability();
				}
			}


            LoadingView loadingView = UIMgr.instance.Get<LoadingView>("ui/loading/loading_view");
            if (loadingView != null)
            {
				// Progress moves to 0.48 only if the loading view is still open.
				loadingView.Progress = 0.48f;
            }

            StartGame();
        }

        /// <summary>
        /// 开始游戏.
        /// </summary>
        private void StartGame()
        {
            // Auth request fields: accountId widened to UInt64, platform and device strings as
            // UTF-8 bytes, sdkSign as the platform, and the current language.
            CLIENT2LOBBY_AuthReq req = new CLIENT2LOBBY_AuthReq();

			req.charId = (UInt64)GameProxy.instance.baseConfigVO.accountId;
            req.deviceName = Encoding.UTF8.GetBytes(Application.platform.ToString());
			req.deviceType = Encoding.UTF8.GetBytes(SystemInfo.deviceModel);
			req.deviceUid = Encoding.UTF8.GetBytes(SystemInfo.deviceUniqueIdentifier); //平台唯一标识
			req.platform = (uint)GameProxy.instance.baseConfigVO.sdkSign;
            req.language = (uint)Language.instance.CurrentLanguage;

            // The reply observer is registered before the request is sent so the response cannot
            // arrive unhandled.
            Observers.Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_LOGIN_FAILED).ToString(), LOBBY2CLIENT_LOGIN_FAILED_Handler);

            ProtocolProxy.Instance.SendProtocol(req);

			Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("ToServer_Send_LoadingMessage");
        }


        bool LOBBY2CLIENT_LOGIN_FAILED_Handler(Observers.Interfaces.INotification note)
        {
            // Removed first so that each registration handles exactly one reply.
            Observers.Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_LOGIN_FAILED).ToString(), LOBBY2CLIENT_LOGIN_FAILED_Handler);

            LOBBY2CLIENT_LoginFailed loginFailed;
            // On a reconnect, all of this is skipped and only the successful relogin is reported.
            if (!ProtocolProxy.Instance.IsReConnect)
            {
                loginFailed = note.Body as LOBBY2CLIENT_LoginFailed;
                if (loginFailed.error != 0)
                {
                    // A nonzero error is itself used as the language id of the message shown, and
                    // confirming reloads the game.
                    Alert.Confirm(string.Empty, Language.GetLanguageById(loginFailed.error), GameController.instance.ReLoadGame);
                    return false;
                }

                Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("Loading_Success");
				
                if (loginFailed.bCreateChar)
                {
                    // Only a step above 200 opens the create view and closes the loading and login
                    // views; either way, the handler returns without entering home.
                    if (NewHandProxy.instance.CurrentStep > 200)
					{
						Zenlavio.Platform.PlatformController.instance.TalkingUmengDataEvent("Start_Rookie");
						
                        UIMgr.instance.Open(CreateView.PrefabPath);
                        if(UIMgr.instance.IsOpening("ui/loading/loading_view"))
                        {
                            UIMgr.instance.Get<LoadingView>("ui/loading/loading_view").CloseView(null);
                        }
                        UIMgr.instance.Close(LoginView.PrefabPath);
                        _loginView = null;
                    }
                        return true;

                }

                // EnterHome is started by name, the same way as the connect coroutine.
                StartCoroutine("EnterHome");
                return true;
            }


            //若重连成功，向界面发送通知，解除断线界面的禁用状态
            ProtocolProxy.Instance.ReConnLoginSucc();
            return true;
        }
		/// <summary>
		/// 进入主界面.
		/// </summary>
		/// <returns>The home.</returns>
		IEnumerator EnterHome()
		{
			// Home loading waits frame by frame until the init protocol processing is done.
			while (GameController.instance.IsProcessingInitProtocol)
			{
				yield return null;
			}

			GameController.instance.LoadHome();

			UIMgr.instance.Close(LoginView.PrefabPath);
			_loginView = null;

			// Example: server 3 named S3 is reported as "ServerId=3|ServerName=S3";
			// currentServerData must already be set at this point.
			Zenlavio.Platform.Sdk.SdkBase.instance.CommonUnityCallSdk("Default", "ReportSelectServer", 
			                                                     string.Format(@"ServerId={0}|ServerName={1}", 
						GameProxy.instance.baseConfigVO.currentServerData.serverId, 
						GameProxy.instance.baseConfigVO.currentServerData.serverName));
		}

    }
}
