/*
 * Receives lobby server messages, writes their data into the game's model proxies, and drives
 * scene changes between the home scene and battle. Each protocol id is registered with the Facade
 * observer system on Start and removed on destroy. The character info message fills the player
 * model over several frames while raising the loading bar. Battle entry preloads resources before
 * loading the battle scene, and LoadHome fills a cache of soldier models before loading the home
 * scene. A background coroutine checks heartbeat timing and forces a reload when the server goes
 * quiet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using GameBase;
using GameBase.Protocol;
using GameBase.ResMgr;
using Observers;
using Observers.Interfaces;
using Zenlavio.Battle;
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew;
using Zenlavio.Game.Model;
using Zenlavio.GetAward.Controller;
using Zenlavio.Helper;
using Zenlavio.Home;
using Zenlavio.Home.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.NewHand.Model;
using Zenlavio.Protocol;
using Zenlavio.Task.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using UnityEngine;
namespace Zenlavio.Game
{
	/// <summary>
	/// Scene-level singleton that Awake guards; other code reaches it through
	/// GameController.instance.
	/// </summary>
	public class GameController : MonoBehaviour
	{
		public delegate void EnterBattleHandler();
		public delegate void EnterHomeHandler();
		/// <summary>
		/// Sent through the Facade after S2C_AddThings_Handler has added items, heroes and
		/// equipment to their proxies.
		/// </summary>
		public const string NOTIFICATION_GOT_NEW_REWARDS = "NOTIFICATION_GOT_NEW_REWARDS";
		public const string NOTIFICATION_USER_OPERATION = "NOTIFICATION_USER_OPERATION";

        /// <summary>
        /// Starting count for the home loading progress, so the bar begins at 88 out of the total
        /// that LoadHomeCoroutine computes.
        /// </summary>
        public const int BEFORE_LOADING_HOME = 88;

		/// <summary>
		/// Lobby protocol ids; each is registered as the decimal string of its value, because
		/// int.GetHashCode returns the int itself, so 200003 becomes the key "200003".
		/// </summary>
		private const int LOBBY2CLIENT_CHARACTER_INFO_NTF = 200003;
		private const int LOBBY2CLIENT_CHAR_BASEINFO_UPDATE = 200004;
		private const int S2C_AddThings = 200200;
		private const int S2C_RemoveThings = 200201;
		private const int LOBBY2CLIENT_KICK_NTF = 200012;
		private const int LOBBY2CLIENT_OPEN_BOX_RET = 200105;
		private const int LOBBY2CLIENT_LOGINDATACOMPLETE_NTF = 200018;
		private const int LOBBY2CLIENT_HEART_NTF = 210006;
		private const int LOBBY2CLIENT_NEWDAYUPDATE_NTF = 200320;
		private const int LOBBY2CLIENT_ACTION_RECORD_NTF = 210030;
		private const int LOBBY2C_SEND_CHARGE_NTF = 210031;
		private const int LOBBY2CLIENT_GETNEARBYPLAYERS_RET = 220666;
		private const int LOBBY2CLIENT_PRIZEINFO_NTF = 210074;
		private const int LOBBY2CLIENT_GET_PRIZE = 210073;
		private const int LOBBY2CLIENT_BUYPRICETIMES = 210202;
		private const int LOBBY2CLIENT_GLOBAL_NTF = 210002;
		private const int LOBBY2CLIENT_REFERSHTIMES_NTF = 210200;
		private const int LOBBY2CLIENT_TEAMEFFECT_NTF = 210318;

		/// <summary>
		/// Invoked by LoadBattleCoroutine once the battle scene has loaded and the loading view is
		/// closed.
		/// </summary>
		public GameController.EnterBattleHandler enterBattleHandler;

		/// <summary>
		/// Invoked by LoadHomeCoroutine after the home scene finishes loading, one frame before the
		/// caller's own callback.
		/// </summary>
		public GameController.EnterHomeHandler enterHomeHandler;

		public static GameController instance;

		/// <summary>
		/// True from the moment the character info message arrives until its coroutine has
		/// processed every stage.
		/// </summary>
		private bool _isProcessingInitProtocol;

		/// <summary>
		/// _prevHeartBeatTime holds the realtimeSinceStartup of the last heartbeat; NaN means none
		/// has been seen since the last reset, which turns off the timeout check.
		/// </summary>
		private float _intervalHeartBeatTime, _prevHeartBeatTime = float.NaN;

		/// <summary>
		/// Set when a battle start info is assigned and cleared when the battle scene has loaded.
		/// </summary>
		private bool _waitingEnterBattle;

		/// <summary>
		/// One-element holder for the pending battle; the BattleStartInfo getter hands it out once
		/// and then clears it.
		/// </summary>
		private BattleStartInfo[] _battleStartInfoArr;

		/// <summary>
		/// Time of the last memory release; starts at 0, so non-forced calls in the first 120
		/// seconds after startup are skipped.
		/// </summary>
		private float _prevReleaseMemoryTime;

		/// <summary>
		/// Nearby players picked by the nearby players reply; LoadHomeCoroutine builds a home
		/// soldier for each one.
		/// </summary>
		private List<HomePlayerInfo> _homePlayerInfoListWhenLoginCache = new List<HomePlayerInfo>();

		/// <summary>
		/// Inactive home soldiers parented under this object; index 0 is the local player and the
		/// rest follow the cached nearby players in order.
		/// </summary>
		public List<HomeSoldierInstance> cacheHomeSoldierInstanceList = new List<HomeSoldierInstance>();

		public bool IsGuidingToBattle
		{
			get;
			set;
		}

		/// <summary>
		/// 是否阻挡主界面引导检测
		/// </summary>
		public bool ShouldBlockMainUIGuideChecking
		{
			get;
			set;
		}

		private void Awake()
		{
			// A second controller throws here, so only one may exist at a time.
			if (GameController.instance != null)
			{
				throw new Exception("GameController must be singleton");
			}
			GameController.instance = this;
		}

		private void Start()
		{
			// Registration happens in Start rather than Awake, so server messages are handled only
			// after every Awake has run.
			this.RegisterProtocol();
		}

		private void OnEnable()
		{
			// Started by name on each enable; the loop runs until the coroutine is stopped.
			base.StartCoroutine("CheckHeartBeatForTCPCoroutine");
		}

		public void InitGame()
		{
			// Adds the Uncharted controller and proxy to this same object; the FPS counter is
			// added only when the game data turns it on.
			this.gameObject.AddComponent<Zenlavio.Uncharted.Controller.UnchartedController>();
			this.gameObject.AddComponent<Zenlavio.Uncharted.Model.UnchartedProxy>();
			if (Zenlavio.Game.Model.GameData.GetGameData().enableFps)
			{
				this.gameObject.AddComponent<GameBase.Util.FPSCounter>();
			}
		}

		private void OnDestroy()
		{
			this.UnregisterProtocol();
		}

		private void RegisterProtocol()
		{
            // Each id is paired with one handler; a handler that returns true reports that the
            // message was handled.
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_CHARACTER_INFO_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_CHARACTER_INFO_NTF_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_CHAR_BASEINFO_UPDATE.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE_Handler));
            Facade.Instance.RegisterObserver(S2C_AddThings.GetHashCode().ToString(), new Func<INotification, bool>(this.S2C_AddThings_Handler));
            Facade.Instance.RegisterObserver(S2C_RemoveThings.GetHashCode().ToString(), new Func<INotification, bool>(this.S2C_RemoveThings_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_KICK_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_KICK_NTF_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_OPEN_BOX_RET.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_OPEN_BOX_RET_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_LOGINDATACOMPLETE_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_LOGINDATACOMPLETE_NTF_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_HEART_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_HEART_NTF_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_NEWDAYUPDATE_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_NEWDAYUPDATE_NTF_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_ACTION_RECORD_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_ACTION_RECORD_NTF_Handler));
            Facade.Instance.RegisterObserver(LOBBY2C_SEND_CHARGE_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_RECHARGE_NTF_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_GETNEARBYPLAYERS_RET.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_GETNEARBYPLAYERS_RET_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_PRIZEINFO_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_PRIZEINFO_NTF_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_GET_PRIZE.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_GET_PRIZE_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_BUYPRICETIMES.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_BUYPRICETIMES_RET_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_GLOBAL_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_GLOBAL_NTF_Handler));
		    Facade.Instance.RegisterObserver(LOBBY2CLIENT_REFERSHTIMES_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_REFERSHTIMES_NTF_Handler));
            Facade.Instance.RegisterObserver(LOBBY2CLIENT_TEAMEFFECT_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_TEAMEFFECT_NTF_Handler));
		}

		private void UnregisterProtocol()
		{
			// Facade.Instance may already be gone during shutdown, so removal is skipped when it
			// is null.
			if (Facade.Instance != null)
			{
                Facade.Instance.RemoveObserver(LOBBY2CLIENT_CHARACTER_INFO_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_CHARACTER_INFO_NTF_Handler));
                Facade.Instance.RemoveObserver(LOBBY2CLIENT_CHAR_BASEINFO_UPDATE.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_CHAR_BASEINFO_UPDATE_Handler));
                Facade.Instance.RemoveObserver(S2C_AddThings.GetHashCode().ToString(), new Func<INotification, bool>(this.S2C_AddThings_Handler));
			    Facade.Instance.RemoveObserver(S2C_RemoveThings.GetHashCode().ToString(), new Func<INotification, bool>(this.S2C_RemoveThings_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_KICK_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_KICK_NTF_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_OPEN_BOX_RET.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_OPEN_BOX_RET_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_LOGINDATACOMPLETE_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_LOGINDATACOMPLETE_NTF_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_HEART_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_HEART_NTF_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_NEWDAYUPDATE_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_NEWDAYUPDATE_NTF_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_ACTION_RECORD_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_ACTION_RECORD_NTF_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2C_SEND_CHARGE_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_RECHARGE_NTF_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_GETNEARBYPLAYERS_RET.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_GETNEARBYPLAYERS_RET_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_PRIZEINFO_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_PRIZEINFO_NTF_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_GET_PRIZE.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_GET_PRIZE_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_BUYPRICETIMES.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_BUYPRICETIMES_RET_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_GLOBAL_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_GLOBAL_NTF_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_REFERSHTIMES_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_REFERSHTIMES_NTF_Handler));
			    Facade.Instance.RemoveObserver(LOBBY2CLIENT_TEAMEFFECT_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_TEAMEFFECT_NTF_Handler));
			}
		}

		/// <summary>
		/// Sends a request with no parameters; it is called near the end of character info loading.
		/// </summary>
		public void RequestChatRecord()
		{
			CLIENT2LOBBY_GetChatRecord_Req cLIENT2LOBBY_GetChatRecord_Req = new CLIENT2LOBBY_GetChatRecord_Req();
			ProtocolProxy.Instance.SendProtocol(cLIENT2LOBBY_GetChatRecord_Req);
		}

		private bool LOBBY2CLIENT_OPEN_BOX_RET_Handler(INotification note)
		{
			MDebug.LogWarning("开宝箱");
            LOBBY2CLIENT_OpenBox_Ret lOBBY2CLIENT_OpenBox_Ret = note.Body as LOBBY2CLIENT_OpenBox_Ret;
			// The ret code is checked first; any value other than success becomes a localized
			// error text looked up by that code.
			switch ((emLobby2ClientErr)lOBBY2CLIENT_OpenBox_Ret.ret)
			{
			case emLobby2ClientErr.L2C_SUCCESS:
			{
				CLIENT2LOBBY_OpenBox_Req.BoxType openBoxType = (CLIENT2LOBBY_OpenBox_Req.BoxType)lOBBY2CLIENT_OpenBox_Ret.openBoxType;
				// Only the six copper and diamond box types are passed to the lottery proxy with
				// the rewards; other box types are ignored on success.
				switch (openBoxType)
				{
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_CopperFree:
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_CopperOnce:
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_CopperTen:
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_DiamondFree:
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_DiamondOnce:
				case CLIENT2LOBBY_OpenBox_Req.BoxType.BOX_TYPE_DiamondTen:
					Zenlavio.Lottery.Model.LotteryProxy.instance.OpecBox(lOBBY2CLIENT_OpenBox_Ret.sources, lOBBY2CLIENT_OpenBox_Ret.openBoxType);
					break;
				}
				break;
			}
			default:
				Zenlavio.Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(lOBBY2CLIENT_OpenBox_Ret.ret));
				break;
			}
			return true;
		}

		private bool LOBBY2CLIENT_REFERSHTIMES_NTF_Handler(INotification note)
		{
            LOBBY2CLIENT_RefershTimes_Ntf lOBBY2CLIENT_RefershTimes_Ntf = note.Body as LOBBY2CLIENT_RefershTimes_Ntf;
            // Stores the server's new refresh count for one refresh type, where the type comes
            // straight from the message.
            Zenlavio.Game.Model.GameProxy.instance.SetRefreshCount((ERefershType)lOBBY2CLIENT_RefershTimes_Ntf.type, lOBBY2CLIENT_RefershTimes_Ntf.value);
			return true;
		}

		public bool IsProcessingInitProtocol
		{
			get
			{
				return this._isProcessingInitProtocol;
			}
		}

        /// <summary>
        /// Marks init processing as running and hands the message to a coroutine so that the large
        /// setup can spread over several frames.
        /// </summary>
        private bool LOBBY2CLIENT_CHARACTER_INFO_NTF_Handler(INotification note)
		{
			this._isProcessingInitProtocol = true;
			base.StartCoroutine("LOBBY2CLIENT_CHARACTER_INFO_NTF_HandlerCoroutine", note);
			return true;
		}

        /// <summary>
        /// Builds a new PlayerInfo from the login character data and passes each part to its proxy.
        /// Every yield gives up one frame and is followed by a fixed loading bar step, from 0.56 to
        /// 0.86. The order matters: base resources, equipment, prices and time come first, then
        /// heroes, tasks, exploit rewards, map and chapter chests, and the other systems. The flag
        /// is cleared only at the end.
        /// </summary>
        private IEnumerator LOBBY2CLIENT_CHARACTER_INFO_NTF_HandlerCoroutine(INotification note)
		{
			LOBBY2CLIENT_CharInfo p = note.Body as LOBBY2CLIENT_CharInfo;
			PlayerInfo playerInfo = new PlayerInfo();
			// The new PlayerInfo is published to GameProxy before its fields are filled, so
			// anything reading it during these frames sees partial data.
			Zenlavio.Game.Model.GameProxy.instance.PlayerInfo = playerInfo;
			playerInfo.playerssid = p.playerssId;
			playerInfo.charId = p.charId;
			playerInfo.createTime = p.createtime;
            playerInfo.playerName = Encoding.UTF8.GetString(p.charName);
			Zenlavio.NewHand.Model.NewHandProxy.instance.CurrentStep = p.progress;
			Zenlavio.HeroAwake.Model.HeroAwakeProxy.instance.Init(p.AwakeHeroes);
			// With the new-hand guide turned off, progress 2147483647 is sent to the server.
			if (!GameData.GetGameData().useNewHand)
			{
                CLIENT2LOBBYProgressReq cLIENT2LOBBYProgressReq = new CLIENT2LOBBYProgressReq();
				cLIENT2LOBBYProgressReq.progress = 2147483647u;
				ProtocolProxy.Instance.SendProtocol(cLIENT2LOBBYProgressReq);
				MDebug.Log("tong bu xin shou yin dao bu zou" + cLIENT2LOBBYProgressReq.progress);
			}
			playerInfo.SetSortie(p.formation, ESortieHeroType.maze);
			playerInfo.SetSortie(p.arenaHero, ESortieHeroType.Arena);
			// Each assist formation type maps to a sortie type; unknown types map to Null but are
			// still stored.
			List<ClientAssistFormation> assistantFormations = p.assistFor;
			for (int i = 0; i < assistantFormations.Count; i++)
			{
                ChangeFormationType changeFormationType = (ChangeFormationType)assistantFormations[i].type;
				ESortieHeroType type = ESortieHeroType.Null;
                switch (changeFormationType)
				{
                case ChangeFormationType.ChangeFormationType_Arena:
					type = ESortieHeroType.Arena;
					break;
                case ChangeFormationType.ChangeFormationType_Copy:
					type = ESortieHeroType.maze;
					break;
                case ChangeFormationType.ChangeFormationType_Expedition:
					type = ESortieHeroType.Expedition;
					break;
				default:
					type = ESortieHeroType.Null;
					break;
				}
				playerInfo.SetSupportFormation(assistantFormations[i].heroid, type);
			}
			playerInfo.SetBaseRes(EBaseResType.Exp, p.charExp);
			playerInfo.SetBaseRes(EBaseResType.Level, p.charlevel);
			playerInfo.SetBaseRes(EBaseResType.VipLevel, p.vipLevel);
			playerInfo.SetBaseRes(EBaseResType.PlayerGender, p.gender);
			playerInfo.SetBaseRes(EBaseResType.AvatarId, p.photo);
			playerInfo.SetBaseRes(EBaseResType.Recharge, p.recharge);
			playerInfo.SetBaseRes(EBaseResType.Exploits, p.rebelArmy.dayExploits);
			playerInfo.SetBaseRes(EBaseResType.BattleValue, p.rebelArmy.battleValue);
			// The max values come from local data: TiLiMax from the level's row in PlayerExpData,
			// JingLiMax and PunitiveFreeTimeMax from GameData.
			playerInfo.SetBaseRes(EBaseResType.TiLiMax, Zenlavio.Game.Model.PlayerExpData.GetPlayerExpData(p.charlevel).tiLiMax);
			playerInfo.SetBaseRes(EBaseResType.JingLiMax, Zenlavio.Game.Model.GameData.GetGameData().jinliMax);
			playerInfo.SetBaseRes(EBaseResType.PunitiveFreeTimeMax, Zenlavio.Game.Model.GameData.GetGameData().bossFreeMaxCount);
			for (int j = 0, count = p.coins.Count; j < count; j++)
			{
				ClientBaseAttr cba = p.coins[j];
				EBaseResType type = (EBaseResType)cba.attrType;
				// Server values for the max types are skipped so that the local values set above
				// stay; SkillPointMax is skipped too, though nothing here sets it.
				if (type == EBaseResType.TiLiMax || type == EBaseResType.JingLiMax || type == EBaseResType.PunitiveFreeTimeMax || type == EBaseResType.SkillPointMax)
                {
                    continue;
				}
				playerInfo.SetBaseRes((EBaseResType)cba.attrType, cba.attrVal);
				// Each other coin is stored in PlayerInfo and also passed to GameProxy with its
				// reTime value.
				Zenlavio.Game.Model.GameProxy.instance.UpdateBaseResSomeTime((EBaseResType)cba.attrType, cba.attrVal, cba.reTime);
            }
			EquipNewProxy.instance.InitEquipNew(p.equipNewBag);
			this.LoadRefreshPrice(p.RefreshPrice);
			this.LoadBuyTimes(p.buyedPrice);
			Zenlavio.Game.Model.GameProxy.instance.ServerTimeTicksSEC = p.serverTime;
			Zenlavio.Game.Model.GameProxy.instance.TimeZone = p.serverTimezone;
			Zenlavio.SevendaysAward.Model.SevendaysAwardProxy.instance.InitSevendaysData(p.sevenDay);
			this.LoadMapInfo(p.instanceEvaluation, p.festivityInfo);
			yield return null;
			// The loading view may not be open, so every progress update checks it for null.
			Zenlavio.UI.Component.LoadingView loadingView = Zenlavio.UI.UIMgr.instance.Get<Zenlavio.UI.Component.LoadingView>("ui/loading/loading_view");
			if (loadingView != null)
			{
				loadingView.Progress = 0.56f;
			}
			// Each hero in the bag becomes a HeroInfo, and all of them are handed to the proxy in
			// one call.
			List<HeroInfo> heroInfoList = new List<HeroInfo>();
			for (int i = 0, count = p.heroBag.Count; i < count; i++)
			{
				HeroInfo hi = new HeroInfo(p.heroBag[i]);
				heroInfoList.Add(hi);
			}
			HeroProxy.instance.InitHeroes(heroInfoList);
			yield return null;
			if (loadingView != null)
			{
				loadingView.Progress = 0.6f;
			}
			// The three lists are filled by one LoadTask call below, which sorts the quests by
			// their data's show value.
			List<TaskInfo> taskInfoList = new List<TaskInfo>();
			yield return null;
			if (loadingView != null)
			{
				loadingView.Progress = 0.65f;
			}
			List<Zenlavio.WorldBoss.Model.ExploitRewardInfo> exploitRewardInfoList = new List<Zenlavio.WorldBoss.Model.ExploitRewardInfo>();
			yield return null;
			if (loadingView != null)
			{
				loadingView.Progress = 0.71f;
			}
			List<TaskInfo> jifenRewardList = new List<TaskInfo>();
			this.LoadTask(p.quests, ref taskInfoList, ref exploitRewardInfoList, ref jifenRewardList);
			TaskProxy.instance.InitTaskes(taskInfoList);
			yield return null;
			if (loadingView != null)
			{
				loadingView.Progress = 0.75f;
			}
			Zenlavio.WorldBoss.Model.ExploitRewardProxy.instance.InitExploitRewardInfoDic(exploitRewardInfoList);
			yield return null;
			if (loadingView != null)
			{
				loadingView.Progress = 0.78f;
			}
			Zenlavio.ServerWar.Model.ServerWarProxy.instance.JifenRewardList = jifenRewardList;
			// A second activity map fix with null infos, after LoadMapInfo applied the server's
			// activity list earlier in this coroutine.
			Zenlavio.Map.Model.MapProxy.instance.FixPlayerAllActivityMapInfo(null, false);
			yield return null;
			if (loadingView != null)
			{
				loadingView.Progress = 0.79f;
			}
			// Each chapter's three lists hold flags for normal, hard and epic chests in the order
			// copper, silver, gold; a nonzero value means taken. A short list leaves the later
			// flags unchanged, so for got = [1, 0] copper becomes true, silver false, and gold
			// keeps its old value.
			int chapterCount = p.chapterBox.Count;
			for (int chapterIndex = 0; chapterIndex < chapterCount; chapterIndex++)
			{
				Zenlavio.Map.Model.ChapterInfo chapterInfo = Zenlavio.Map.Model.MapProxy.instance.GetChapterInfo(p.chapterBox[chapterIndex].id);
				List<uint> normalChapterChestGot = p.chapterBox[chapterIndex].got;
				List<uint> hardChapterChestGot = p.chapterBox[chapterIndex].elite_got;
				List<uint> epicChapterChestGot = p.chapterBox[chapterIndex].epic_got;
				if (normalChapterChestGot.Count > 0)
				{
					chapterInfo.normalCopperChestGot = (normalChapterChestGot[0] > 0u);
				}
				if (normalChapterChestGot.Count > 1)
				{
					chapterInfo.normalSilverChestGot = (normalChapterChestGot[1] > 0u);
				}
				if (normalChapterChestGot.Count > 2)
				{
					chapterInfo.normalGoldChestGot = (normalChapterChestGot[2] > 0u);
				}
				if (hardChapterChestGot.Count > 0)
				{
					chapterInfo.hardCopperChestGot = (hardChapterChestGot[0] > 0u);
				}
				if (hardChapterChestGot.Count > 1)
				{
					chapterInfo.hardSilverChestGot = (hardChapterChestGot[1] > 0u);
				}
				if (hardChapterChestGot.Count > 2)
				{
					chapterInfo.hardGoldChestGot = (hardChapterChestGot[2] > 0u);
				}
				if (epicChapterChestGot.Count > 0)
				{
					chapterInfo.epicCopperChestGot = (epicChapterChestGot[0] > 0u);
				}
				if (epicChapterChestGot.Count > 1)
				{
					chapterInfo.epicSilverChestGot = (epicChapterChestGot[1] > 0u);
				}
				if (epicChapterChestGot.Count > 2)
				{
					chapterInfo.epicGoldChestGot = (epicChapterChestGot[2] > 0u);
				}
			}
			Zenlavio.WorldBoss.Model.WorldBossLeaderboardProxy.instance.Refresh(p.rebelArmy);
			playerInfo.heroMapShareCount = p.heromap_share_count;
			playerInfo.heroMapBuyCount = p.heromap_buy_count;
			Zenlavio.Map.Model.MapProxy.instance.ResetEliteStageRemainTimes(p.elitemap_count);
			// Epic remaining counts are reset without a server value, while elite counts use
			// elitemap_count.
			Zenlavio.Map.Model.MapProxy.instance.ResetEpicStageRemainTimes();
			this.LoadRechargeShopInfo(p.chargeShop, true);
			Zenlavio.Crusade.Model.CrusadeProxy.instance.Init(p.crusadeCurId, p.crusadeMaxId);
			yield return null;
			if (loadingView != null)
			{
				loadingView.Progress = 0.8f;
			}
			Zenlavio.Platform.PlatformController.instance.SetPlayIdForTalkingData();
			// Reached through the static instance, which is this same object.
			GameController.instance.RequestChatRecord();
			yield return null;
			if (loadingView != null)
			{
				loadingView.Progress = 0.83f;
			}
			Zenlavio.OfficialRank.Controller.OfficialRankController.instance.SetOfficialRank(p.position);
            // Reports a level change from 0 to the loaded level, so the world boss controller
            // handles the login level as a level up.
            Zenlavio.WorldBoss.Controller.WorldBossController.instance.Proc_PlayerLvUp(EBaseResType.Level, 0u, playerInfo.GetBaseRes(EBaseResType.Level));
			yield return null;
			if (loadingView != null)
			{
				loadingView.Progress = 0.84f;
			}
			Zenlavio.Guild.Model.GuildProxy.instance.SetMyGuildSkills(p.guild_skill);
			Zenlavio.GodWeapon.Model.GodWeaponProxy.instance.InitGodWeaponLevels(p.handbook);
			yield return null;
			if (loadingView != null)
			{
				loadingView.Progress = 0.86f;
			}
			// Cleared only after the final stage; an exception in an earlier stage ends the
			// coroutine and leaves the flag set.
			this._isProcessingInitProtocol = false;
			yield break;
		}

		/// <summary>
		/// Asks for the configured number of nearby players; the reply handler may lower that count
		/// on low-memory devices.
		/// </summary>
		public void RequestPlayerList()
		{
			CLIENT2LOBBY_GetNearbyPlayers_Req cLIENT2LOBBY_GetNearbyPlayers_Req = new CLIENT2LOBBY_GetNearbyPlayers_Req();
			cLIENT2LOBBY_GetNearbyPlayers_Req.count = (uint)GameData.GetGameData().homePlayerNum;
			ProtocolProxy.Instance.SendProtocol(cLIENT2LOBBY_GetNearbyPlayers_Req);
		}

		public void RequestGetPrize(ePrizeGet type, uint para)
		{
			CLIENT2LOBBYGetPrizeReq cLIENT2LOBBYGetPrizeReq = new CLIENT2LOBBYGetPrizeReq();
			cLIENT2LOBBYGetPrizeReq.choose = type;
			cLIENT2LOBBYGetPrizeReq.para = para;
			ProtocolProxy.Instance.SendProtocol(cLIENT2LOBBYGetPrizeReq);
		}

        /// <summary>
        /// Rebuilds the login player cache from the reply. Players are sorted by VIP level from
        /// highest to lowest, then the first homePlayerNum are kept. Their avatar ids are limited
        /// to homePlayerModelNum distinct values, with the local player's own avatar counted first.
        /// </summary>
        private bool LOBBY2CLIENT_GETNEARBYPLAYERS_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_GetNearbyPlayers_Ret lOBBY2CLIENT_GetNearbyPlayers_Ret = note.Body as LOBBY2CLIENT_GetNearbyPlayers_Ret;
            this._homePlayerInfoListWhenLoginCache = new List<HomePlayerInfo>();
            GameData gameData = GameData.GetGameData();
            short homePlayerNum = gameData.homePlayerNum;
            short homePlayerModelNum = gameData.homePlayerModelNum;
            // systemMemorySize is in megabytes; below 1000 the player count drops to 30 percent,
            // truncated, so 20 becomes 6.
            if (SystemInfo.systemMemorySize < 1000)
            {
                homePlayerNum = (short)((float)homePlayerNum * 0.3f);
            }
            // Sort is not stable, so players with equal VIP levels may come out in any order.
            lOBBY2CLIENT_GetNearbyPlayers_Ret.players.Sort((a, b) => a.viplevel > b.viplevel ? -1 : (a.viplevel < b.viplevel ? 1 : 0));
            List<uint> list = new List<uint>();

            if (GameProxy.instance.PlayerInfo != null)
            {
                list.Add(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.AvatarId));
            }
            for (int i = 0, count = Mathf.Min(lOBBY2CLIENT_GetNearbyPlayers_Ret.players.Count, homePlayerNum); i < count; i++)
            {
                NearbyPlayer nearbyPlayer = lOBBY2CLIENT_GetNearbyPlayers_Ret.players[i];
                HomePlayerInfo homePlayerInfo = new HomePlayerInfo
                {
                    playerName = nearbyPlayer.name,
                    guid = nearbyPlayer.charid,
                    photoId = nearbyPlayer.photo,
                    armyGroup = nearbyPlayer.guild,
                    fightingCapacity = nearbyPlayer.effect,
                    eGender = (EGender)nearbyPlayer.gender,
                    isActiveFashion = nearbyPlayer.isFashion != 0u,
                    level = (ushort)nearbyPlayer.level,
                    vipLevel = (ushort)nearbyPlayer.viplevel,
                    isFriend = nearbyPlayer.isfriend != 0u,
                    isBlack = nearbyPlayer.isblack != 0u,
                    isApply = nearbyPlayer.isapply != 0u,
                    starLevel = (byte)nearbyPlayer.star
                };
                // Until the set is full, a new avatar id is added and kept. After it is full, each
                // later player gets a random id from the set. For example, with a limit of 3, own
                // avatar 5 and players with 7, 7, 9, 11: the set grows to [5, 7, 9], and the
                // fourth player's 11 is replaced by 5, 7 or 9.
                if (list.Count < homePlayerModelNum)
                {
                    if (!list.Contains(homePlayerInfo.photoId))
                    {
                        list.Add(homePlayerInfo.photoId);
                    }
                }
                else
                {
                    homePlayerInfo.photoId = list[UnityEngine.Random.Range(0, list.Count)];
                }
                this._homePlayerInfoListWhenLoginCache.Add(homePlayerInfo);
            }
            return true;
        }

        /// <summary>
        /// Resets the function-open reward infos first, then, unless the list starts with type 3,
        /// stores each prize by its type along with avoid time, online time and the charge activity
        /// shop.
        /// </summary>
        private bool LOBBY2CLIENT_PRIZEINFO_NTF_Handler(INotification note)
		{
            LOBBY2CLIENT_PrizeInfoNtf lOBBY2CLIENT_PrizeInfoNtf = note.Body as LOBBY2CLIENT_PrizeInfoNtf;
			Zenlavio.Game.Model.GameProxy.instance.InitFunctionOpenRewardInfos();
			// When the first item has type 3 the handler returns right after the reset, so the
			// other items and fields of this message are not applied.
			if (lOBBY2CLIENT_PrizeInfoNtf.item.Count > 0 && lOBBY2CLIENT_PrizeInfoNtf.item[0].type == 3)
			{
				return true;
			}
			for (int i = 0, count = lOBBY2CLIENT_PrizeInfoNtf.item.Count; i < count; i++)
			{
				Zenlavio.Game.Model.GameProxy.instance.SetPrizeInfo((ePrizeGet)lOBBY2CLIENT_PrizeInfoNtf.item[i].type, lOBBY2CLIENT_PrizeInfoNtf.item[i]);
			}
			Zenlavio.Treasure.Model.TreasureProxy.instance.SetAvoidTime(lOBBY2CLIENT_PrizeInfoNtf.avoidTime);
			Zenlavio.Game.Model.GameProxy.instance.SetTotalOnlineTime(lOBBY2CLIENT_PrizeInfoNtf.onlinetime);
			this.LoadChargeActivityInfo(lOBBY2CLIENT_PrizeInfoNtf.chargeshop);
			return true;
		}

        private bool LOBBY2CLIENT_TEAMEFFECT_NTF_Handler(INotification note)
		{
            LOBBY2CLIENT_TeamEffect_Ntf lOBBY2CLIENT_TeamEffect_Ntf = note.Body as LOBBY2CLIENT_TeamEffect_Ntf;
			Zenlavio.Game.Model.GameProxy.instance.SetPlayerEffect(lOBBY2CLIENT_TeamEffect_Ntf.effect);
            return true;
		}
        /// <summary>
        /// A nonzero ret shows the error text and returns false; success sends the guild map and
        /// guild technology prizes to the guild controller and all other prize types to the common
        /// award popup and task checks.
        /// </summary>
        private bool LOBBY2CLIENT_GET_PRIZE_Handler(INotification note)
		{
            LOBBY2CLIENTGetPrizeRet lOBBY2CLIENTGetPrizeRet = note.Body as LOBBY2CLIENTGetPrizeRet;
			if (lOBBY2CLIENTGetPrizeRet.ret != 0u)
			{
				Zenlavio.Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(lOBBY2CLIENTGetPrizeRet.ret));
				return false;
			}
			switch (lOBBY2CLIENTGetPrizeRet.choose)
			{
			case ePrizeGet.ePrizeGet_GuildMapReward:
				Zenlavio.Guild.Controller.GuildController.instance.LOBBY2CLIENT_GET_PRIZE_RET_Handler(lOBBY2CLIENTGetPrizeRet);
				break;
			case ePrizeGet.ePrizeGet_GuildTechnologyReward:
				Zenlavio.Guild.Controller.GuildController.instance.LOBBY2CLIENT_GET_TECH_PRIZE_RET_Handler(lOBBY2CLIENTGetPrizeRet);
				break;
			default:
				this.SetCommonAwardPrompt(lOBBY2CLIENTGetPrizeRet);
				Zenlavio.Task.Model.TaskProxy.instance.GetIsFinishEveryDayTask();
				Zenlavio.Task.Model.TaskProxy.instance.GetIsFinishTask();
				break;
			}
			return true;
		}

		/// <summary>
		/// For para 0 the rewards are grouped in the order resource, item, hero, equipment, and
		/// repeated source ids within a group are merged. Skill rewards and any other types are
		/// dropped. For example, RES 1 x10, ITEM 5 x1, RES 1 x20 becomes [RES 1 x30, ITEM 5 x1].
		/// Any other para value shows the list exactly as sent.
		/// </summary>
		private void SetCommonAwardPrompt(LOBBY2CLIENTGetPrizeRet p)
		{
			if (p.para == 0u)
			{
				List<ClientSource> l1 = new List<ClientSource>();
				List<ClientSource> l2 = new List<ClientSource>();
				List<ClientSource> l3 = new List<ClientSource>();
				List<ClientSource> l4 = new List<ClientSource>();
				int i = 0;
				int count = 0;
				bool isExit = false;
				for (int j = 0, countSources = p.sources.Count; j < countSources; j++)
				{
					// The four cases use the same merge step: scan the group for the source id,
					// add the count to the match, or append the source when none is found.
					switch ((EGameResType)p.sources[j].sourceType)
					{
					case EGameResType.RES:
						isExit = false;
						i = 0;
						count = l1.Count;
						while (i < count)
						{
							if (l1[i].sourceId == p.sources[j].sourceId)
							{
								isExit = true;
								// The count is added to the object already in the group; that
								// object was taken from p.sources, so the message's own entry
								// changes too.
								l1[i].sourceNum += p.sources[j].sourceNum;
							}
							i++;
						}
						if (!isExit)
						{
							l1.Add(p.sources[j]);
						}
						break;
					case EGameResType.ITEM:
						isExit = false;
						i = 0;
						count = l2.Count;
						while (i < count)
						{
							if (l2[i].sourceId == p.sources[j].sourceId)
							{
								isExit = true;
								l2[i].sourceNum += p.sources[j].sourceNum;
							}
							i++;
						}
						if (!isExit)
						{
							l2.Add(p.sources[j]);
						}
						break;
					case EGameResType.HERO:
						isExit = false;
						i = 0;
						count = l3.Count;
						while (i < count)
						{
							if (l3[i].sourceId == p.sources[j].sourceId)
							{
								isExit = true;
								l3[i].sourceNum += p.sources[j].sourceNum;
							}
							i++;
						}
						if (!isExit)
						{
							l3.Add(p.sources[j]);
						}
						break;
					case EGameResType.EQUIP:
						isExit = false;
						i = 0;
						count = l4.Count;
						while (i < count)
						{
							if (l4[i].sourceId == p.sources[j].sourceId)
							{
								isExit = true;
								l4[i].sourceNum += p.sources[j].sourceNum;
							}
							i++;
						}
						if (!isExit)
						{
							l4.Add(p.sources[j]);
						}
						break;
					case EGameResType.SKILL:
						break;
					}
				}
				// Groups are joined into l1 so that the popup receives them in the fixed type
				// order.
				l1.AddRange(l2);
				l1.AddRange(l3);
				l1.AddRange(l4);
                GetAwardController.instance.SetAwardList(l1);
			}
			else
			{
                GetAwardController.instance.SetAwardList(p.sources);
			}
		}

		/// <summary>
		/// The list position is the refresh type, so [3, 0, 5] sets type 0 to 3, type 1 to 0 and
		/// type 2 to 5.
		/// </summary>
		private void LoadRefreshPrice(List<uint> refreshPrices)
		{
			for (int i = 0, count = refreshPrices.Count; i < count; i++)
			{
				Zenlavio.Game.Model.GameProxy.instance.SetRefreshCount((ERefershType)i, refreshPrices[i]);
			}
		}

		/// <summary>
		/// Uses the same position-as-type rule as LoadRefreshPrice, but stores buy counts.
		/// </summary>
		private void LoadBuyTimes(List<uint> buyTimes)
		{
			for (int i = 0, count = buyTimes.Count; i < count; i++)
			{
				Zenlavio.Game.Model.GameProxy.instance.SetBuyTimes((ERefershType)i, buyTimes[i]);
			}
		}

		/// <summary>
		/// Sorts quests by the show value in their data: 1 goes to normal tasks, 2 to exploit
		/// rewards and 3 to the jifen rewards. Quests with no data are logged and skipped, and any
		/// other show value is dropped. The lists are filled in place, so callers pass in empty
		/// ones.
		/// </summary>
		private void LoadTask(List<ClientQuest> quests, ref List<TaskInfo> taskInfoList, ref List<Zenlavio.WorldBoss.Model.ExploitRewardInfo> exploitRewardInfoList, ref List<TaskInfo> jifenRewardList)
		{
			int questCount = quests.Count;
			for (int i = 0; i < questCount; i++)
			{
				ClientQuest quest = quests[i];
				TaskInfo taskInfo = new TaskInfo(quest.questid);
				if (taskInfo.data == null)
				{
					MDebug.Log("quest.questid::" + quest.questid);
					continue;
				}
				if (taskInfo.data.show == 1u)
				{
					if (quest.complete == 0u)
					{
						taskInfo.isComplete = false;
					}
					else
					{
						taskInfo.isComplete = true;
					}
					// isShow changes only for 0 or 1; any other value leaves the TaskInfo default,
					// unlike the show 3 branch, which treats any nonzero value as true.
					if (quest.isShow == 0u)
					{
						taskInfo.isShow = false;
					}
					else if (quest.isShow == 1u)
					{
						taskInfo.isShow = true;
					}
					taskInfo.curCount = quest.targetValue;
					taskInfo.isGet = (quest.isGet == 1u);
					taskInfoList.Add(taskInfo);
				}
				else if (taskInfo.data.show == 2u)
				{
					Zenlavio.WorldBoss.Model.ExploitRewardInfo exploitRewardInfo = new Zenlavio.WorldBoss.Model.ExploitRewardInfo(quest);
					exploitRewardInfoList.Add(exploitRewardInfo);
				}
				else if (taskInfo.data.show == 3u)
				{
					taskInfo.isComplete = (quest.complete != 0u);
					taskInfo.isGet = (quest.isGet != 0u);
					taskInfo.curCount = quest.targetValue;
					taskInfo.isShow = (quest.isShow != 0u);
					jifenRewardList.Add(taskInfo);
				}
			}
		}

		/// <summary>
		/// Parses all instance evaluations and then fixes activity maps; the new day path passes
		/// null activity infos.
		/// </summary>
		private void LoadMapInfo(List<ClientInstanceEvaluation> instanceEvaluations, List<ClientFestivityInfo> activityInfos)
		{
			Zenlavio.Map.Model.MapProxy.instance.ParsePlayerAllMapInfo(instanceEvaluations);
			Zenlavio.Map.Model.MapProxy.instance.FixPlayerAllActivityMapInfo(activityInfos, false);
		}

		/// <summary>
		/// isInit is passed through to the recharge shop proxy; login passes true, while new day
		/// updates and charge activity info pass false.
		/// </summary>
		private void LoadRechargeShopInfo(List<ClientChargeShop> chargeShop, bool isInit)
		{
			Zenlavio.RechargeShop.Model.RechargeShopProxy.instance.AddRechargeShopGoodsInfos(chargeShop, isInit);
		}

		private void LoadChargeActivityInfo(List<ClientChargeShop> chargeShop)
		{
			Zenlavio.RechargeShop.Model.RechargeShopProxy.instance.AddRechargeShopGoodsInfos(chargeShop, false);
		}

        /// <summary>
        /// Applies server-wide settings: half-sale goods with the server open time, online
        /// arguments, the chat address and the recharge shop configuration.
        /// </summary>
        private bool LOBBY2CLIENT_GLOBAL_NTF_Handler(INotification note)
		{
            LOBBY2CLIENTGlobalNtf lOBBY2CLIENTGlobalNtf = note.Body as LOBBY2CLIENTGlobalNtf;
			Zenlavio.SevendaysAward.Controller.SevendaysAwardController.instance.UpdateHalfSaleList(lOBBY2CLIENTGlobalNtf.halfbuy, lOBBY2CLIENTGlobalNtf.goodList, lOBBY2CLIENTGlobalNtf.openServerTime);
			Zenlavio.Game.Model.GameProxy.instance.ParseOnlineArguments(lOBBY2CLIENTGlobalNtf.content);
			Zenlavio.Game.Model.GameProxy.instance.ChatAddUrl = lOBBY2CLIENTGlobalNtf.chatAddr;
			Zenlavio.RechargeShop.Model.RechargeShopProxy.instance.SetRechargeConf(lOBBY2CLIENTGlobalNtf.shop);
			return true;
		}

        /// <summary>
        /// Applies each changed base attribute to GameProxy with its reTime value, skipping the
        /// same four max types that login skips.
        /// </summary>
        private bool LOBBY2CLIENT_CHAR_BASEINFO_UPDATE_Handler(INotification note)
		{
            LOBBY2CLIENT_CharBaseInfoUpdate lOBBY2CLIENT_CharBaseInfoUpdate = note.Body as LOBBY2CLIENT_CharBaseInfoUpdate;
            for (int i = 0, count = lOBBY2CLIENT_CharBaseInfoUpdate.attrList.Count; i < count; i++)
			{
				ClientBaseAttr cba = lOBBY2CLIENT_CharBaseInfoUpdate.attrList[i];
				EBaseResType type = (EBaseResType)cba.attrType;
				if (type == EBaseResType.TiLiMax || type == EBaseResType.JingLiMax || type == EBaseResType.PunitiveFreeTimeMax || type == EBaseResType.SkillPointMax)
					continue;
				EBaseResType type2 = (EBaseResType)cba.attrType;
				Zenlavio.Game.Model.GameProxy.instance.SetBaseRes(type2, cba.attrVal, cba.reTime);
				// A level change is reported to the platform SDK as a pipe-separated key=value
				// string. It uses the new level, the current server, the player name, the diamond
				// count and a fixed country name.
				if (type2 == EBaseResType.Level)
				{
					Zenlavio.Platform.Sdk.SdkBase.instance.CommonUnityCallSdk("Default", "ReportLevelUp", string.Format("RoleId={0}|RoleLv={1}|ServerId={2}|UserName={3}|ServerName={4}|Coin={5}|RolePropertyName={6}", new object[]
					{
						Zenlavio.Game.Model.GameProxy.instance.PlayerInfo.charId,
						cba.attrVal,
						Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.currentServerData.serverId,
						Zenlavio.Game.Model.GameProxy.instance.PlayerInfo.playerName,
						Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.currentServerData.serverName,
						Zenlavio.Game.Model.GameProxy.instance.GetBaseRes(EBaseResType.Diamond),
                        ECountry.WeiLai.ToString()
					}));
				}
			}
			return true;
		}

        /// <summary>
        /// A null body is logged and counted as handled. Otherwise the IAP prizes are shown as an
        /// award list, or a localized line with "+" and the dollar amount when there are none.
        /// After that the shop goods are updated and the SDK is told the money amount.
        /// </summary>
        private bool LOBBY2CLIENT_RECHARGE_NTF_Handler(INotification note)
		{
            LOBBY2CLIENT_Recharge_Ntf lOBBY2CLIENT_Recharge_Ntf = note.Body as LOBBY2CLIENT_Recharge_Ntf;
			if (lOBBY2CLIENT_Recharge_Ntf == null)
			{
				MDebug.LogError("recharge protocl body is null");
				return true;
			}
			if (lOBBY2CLIENT_Recharge_Ntf.iapPrize.Count > 0)
			{
				List<Zenlavio.Game.Model.GameResData> dataList = new List<Zenlavio.Game.Model.GameResData>();
				for (int i = 0, count = lOBBY2CLIENT_Recharge_Ntf.iapPrize.Count; i < count; i++)
				{
					Zenlavio.Game.Model.GameResData data = new Zenlavio.Game.Model.GameResData();
					data.SetGameResData(lOBBY2CLIENT_Recharge_Ntf.iapPrize[i]);
					dataList.Add(data);
				}
                Zenlavio.GetAward.Controller.GetAwardController.instance.SetAwardList(dataList);
			}
			else
			{
				Zenlavio.Util.Alert.FlyWordErr(string.Concat(new object[]
				{
					GameBase.Language.Language.GetLanguageById(10320007u),
					"+",
					lOBBY2CLIENT_Recharge_Ntf.dollar
				}));
			}
			Zenlavio.RechargeShop.Model.RechargeShopProxy.instance.UpdateRechargeShopGoodsInfo(lOBBY2CLIENT_Recharge_Ntf.chargeShop);
			MDebug.Log("dollar=" + lOBBY2CLIENT_Recharge_Ntf.dollar);
			Zenlavio.Platform.Sdk.SdkBase.instance.CallSdkRechargeComplete(lOBBY2CLIENT_Recharge_Ntf.money);
			return true;
		}

        /// <summary>
        /// Adds the granted items, heroes and equipment to their proxies and then broadcasts
        /// NOTIFICATION_GOT_NEW_REWARDS; a null body throws instead of being ignored.
        /// </summary>
        private bool S2C_AddThings_Handler(INotification ntf)
		{
            LOBBY2CLIENT_SendThings lOBBY2CLIENT_SendThings = ntf.Body as LOBBY2CLIENT_SendThings;
			if (lOBBY2CLIENT_SendThings == null)
			{
				throw new Exception("S2C: receive null message (add things).");
			}
			if (lOBBY2CLIENT_SendThings.items.Count > 0)
			{
				ItemProxy.instance.AddItem(lOBBY2CLIENT_SendThings.items);
			}
			for (int i = 0, count = lOBBY2CLIENT_SendThings.heros.Count; i < count; i++)
			{
				HeroInfo hero = new HeroInfo(lOBBY2CLIENT_SendThings.heros[i]);
				// Each hero's property data is set up before the hero is added to the proxy.
				hero.SetProperData();
				HeroProxy.instance.AddHero(hero);
			}
			if (lOBBY2CLIENT_SendThings.equipNew.Count > 0)
			{
				for (int i = 0, count = lOBBY2CLIENT_SendThings.equipNew.Count; i < count; i++)
				{
					Zenlavio.EquipNew.Model.EquipNewInfo info = new Zenlavio.EquipNew.Model.EquipNewInfo(lOBBY2CLIENT_SendThings.equipNew[i]);
					EquipNewProxy.instance.AddEquip(info);
				}
			}
			// The broadcast carries no body, so listeners have to read the proxies to see what
			// changed.
			if (Facade.Instance != null)
			{
                ((INotifier)Facade.Instance).SendNotification(GameController.NOTIFICATION_GOT_NEW_REWARDS);
            }
            return true;
		}

        /// <summary>
        /// Removes items when the list exists, heroes by template id, and each equipment through a
        /// new info built from the message; a null body throws.
        /// </summary>
        private bool S2C_RemoveThings_Handler(INotification ntf)
		{
            LOBBY2CLIENT_ReduceThings lOBBY2CLIENT_ReduceThings = ntf.Body as LOBBY2CLIENT_ReduceThings;
			if (lOBBY2CLIENT_ReduceThings == null)
			{
				throw new Exception("S2C: receive null message (remove things).");
			}
			if (lOBBY2CLIENT_ReduceThings.items != null)
			{
				Zenlavio.Item.Model.ItemProxy.instance.RemoveItem(lOBBY2CLIENT_ReduceThings.items);
			}
			for (int i = 0, count = lOBBY2CLIENT_ReduceThings.heros.Count; i < count; i++)
			{
				Zenlavio.Hero.Model.HeroProxy.instance.RemoveHero(lOBBY2CLIENT_ReduceThings.heros[i].templateId);
			}
			for (int i = 0, count = lOBBY2CLIENT_ReduceThings.equipNew.Count; i < count; i++)
			{
				Zenlavio.EquipNew.Model.EquipNewInfo info = new Zenlavio.EquipNew.Model.EquipNewInfo(lOBBY2CLIENT_ReduceThings.equipNew[i]);
				EquipNewProxy.instance.RemoveEquip(info);
			}
			return true;
		}

        /// <summary>
        /// Picks a localized message by kick type; 102 and unknown types share one text. The
        /// connection is closed first, and the confirm dialog's only action reloads the game.
        /// </summary>
        private bool LOBBY2CLIENT_KICK_NTF_Handler(INotification ntf)
		{
            LOBBY2CLIENT_KickNtf lOBBY2CLIENT_KickNtf = ntf.Body as LOBBY2CLIENT_KickNtf;
			string msg;
			switch (lOBBY2CLIENT_KickNtf.type)
			{
			case 0u:
				msg = GameBase.Language.Language.GetLanguageById(10040001u);
				break;
			case 100u:
				msg = GameBase.Language.Language.GetLanguageById(10040002u);
				break;
			case 101u:
				msg = GameBase.Language.Language.GetLanguageById(10040003u);
				break;
			case 102u:
			default:
				msg = GameBase.Language.Language.GetLanguageById(10040004u);
				break;
			}
			ProtocolProxy.Instance.DisConnect(true);
			Zenlavio.Util.Alert.Confirm(string.Empty, msg, new Action(this.ReLoadGame));
			return true;
		}

        /// <summary>
        /// Removes its own registration, so the login report and the start of the new-hand guide
        /// happen only once per controller.
        /// </summary>
        private bool LOBBY2CLIENT_LOGINDATACOMPLETE_NTF_Handler(INotification ntf)
		{
            Facade.Instance.RemoveObserver(LOBBY2CLIENT_LOGINDATACOMPLETE_NTF.GetHashCode().ToString(), new Func<INotification, bool>(this.LOBBY2CLIENT_LOGINDATACOMPLETE_NTF_Handler));
			Zenlavio.Platform.Sdk.SdkBase.instance.ReportLoginSuccess();
			// Report fields are pipe-separated key=value pairs; the Diamond value fills both Coin
			// and DiamondBalance.
			Zenlavio.Platform.Sdk.SdkBase.instance.CommonUnityCallSdk("Default", "ReportLogin", string.Format("ServerId={0}|ServerName={1}|RoleId={2}|RoleLv={3}|UserName={4}|VipLv={5}|Coin={6}|RolePropertyName={7}|Power={8}|DiamondBalance={9}", new object[]
			{
				Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.currentServerData.serverId,
				Zenlavio.Game.Model.GameProxy.instance.baseConfigVO.currentServerData.serverName,
				Zenlavio.Game.Model.GameProxy.instance.PlayerInfo.charId,
				Zenlavio.Game.Model.GameProxy.instance.GetBaseRes(EBaseResType.Level),
				Zenlavio.Game.Model.GameProxy.instance.PlayerInfo.playerName,
				Zenlavio.Game.Model.GameProxy.instance.GetBaseRes(EBaseResType.VipLevel),
				Zenlavio.Game.Model.GameProxy.instance.GetBaseRes(EBaseResType.Diamond),
                ECountry.WeiLai.ToString(),
				Zenlavio.Game.Model.GameProxy.instance.PlayerInfo.PlayerEffect,
				Zenlavio.Game.Model.GameProxy.instance.GetBaseRes(EBaseResType.Diamond)
			}));
			Zenlavio.NewHand.Controller.NewHandController.instance.StartNewGuide();
			return true;
		}

        /// <summary>
        /// Echoes the server's beatTime back and records the arrival time that the timeout
        /// coroutine measures against.
        /// </summary>
        private bool LOBBY2CLIENT_HEART_NTF_Handler(INotification note)
		{
            LOBBY2CLIENTHeartNtf lOBBY2CLIENTHeartNtf = note.Body as LOBBY2CLIENTHeartNtf;
            CLIENT2LOBBYHeartRep cLIENT2LOBBYHeartRep = new CLIENT2LOBBYHeartRep();
			cLIENT2LOBBYHeartRep.beatTime = lOBBY2CLIENTHeartNtf.beatTime;
			ProtocolProxy.Instance.SendProtocol(cLIENT2LOBBYHeartRep);
			this._prevHeartBeatTime = Time.realtimeSinceStartup;
			return true;
		}

		/// <summary>
		/// Every 1.2 seconds, at the end of a frame, compares the time since the last heartbeat
		/// with heartBeatErrorInterval. For example, with a limit of 10 and the last beat at 100 s,
		/// a check at 111.2 s finds 11.2 and triggers a disconnect and a reload prompt.
		/// </summary>
		private IEnumerator CheckHeartBeatForTCPCoroutine()
		{
			WaitForSeconds wfs = new WaitForSeconds(1.2f);
			WaitForEndOfFrame wfeof = new WaitForEndOfFrame();
			while (true)
			{
				yield return wfs;
				yield return wfeof;
				if (!float.IsNaN(this._prevHeartBeatTime) && ProtocolProxy.Instance.Connected)
				{
					this._intervalHeartBeatTime = Time.realtimeSinceStartup - this._prevHeartBeatTime;
					if (this._intervalHeartBeatTime > GameData.GetGameData().heartBeatErrorInterval)
					{
						ProtocolProxy.Instance.DisConnect(true);
						Zenlavio.Util.Alert.Confirm(string.Empty, GameBase.Language.Language.GetLanguageById(10040001u), new Action(this.ReLoadGame));
					}
				}
				else
				{
					// With no connection the stored time is cleared, so checking resumes only
					// after the next heartbeat arrives.
					this._prevHeartBeatTime = float.NaN;
				}
			}
		}

        /// <summary>
        /// Applies the server's daily reset. Tasks, map evaluations, refresh prices and buy counts
        /// are reloaded from the message, and the shop, crusade, online prize and recharge states
        /// are refreshed. Then each reset item is applied by its type, and the remaining systems
        /// are refreshed.
        /// </summary>
        private bool LOBBY2CLIENT_NEWDAYUPDATE_NTF_Handler(INotification note)
		{
            LOBBY2CLIENT_NewDayUpdate_Ntf lOBBY2CLIENT_NewDayUpdate_Ntf = note.Body as LOBBY2CLIENT_NewDayUpdate_Ntf;
			PlayerInfo playerInfo = Zenlavio.Game.Model.GameProxy.instance.PlayerInfo;
			List<TaskInfo> taskInfoList = new List<TaskInfo>();
			List<Zenlavio.WorldBoss.Model.ExploitRewardInfo> exploitRewardInfoList = new List<Zenlavio.WorldBoss.Model.ExploitRewardInfo>();
			List<TaskInfo> jifenRewardList = new List<TaskInfo>();
			this.LoadTask(lOBBY2CLIENT_NewDayUpdate_Ntf.quests, ref taskInfoList, ref exploitRewardInfoList, ref jifenRewardList);
			// DailyResetTaskes is used here in place of the login-time InitTaskes, with the lists
			// built by LoadTask.
			TaskProxy.instance.DailyResetTaskes(taskInfoList);
			Zenlavio.ServerWar.Model.ServerWarProxy.instance.JifenRewardList = jifenRewardList;
			this.LoadMapInfo(lOBBY2CLIENT_NewDayUpdate_Ntf.instanceEvaluation, null);
			this.LoadRefreshPrice(lOBBY2CLIENT_NewDayUpdate_Ntf.refreshPrice);
			this.LoadBuyTimes(lOBBY2CLIENT_NewDayUpdate_Ntf.buyedPrice);
			Zenlavio.Map.Model.MapProxy.instance.ResetEpicStageRemainTimes();
			Zenlavio.Shop.Controller.ShopController.instance.DailyRefresh();
			Zenlavio.Crusade.Model.CrusadeProxy.instance.SetCrusadeResetCount();
			Zenlavio.Game.Model.GameProxy.instance.CheckOnlinePrizeNewDay();
			this.LoadRechargeShopInfo(lOBBY2CLIENT_NewDayUpdate_Ntf.chargeShop, false);
			Zenlavio.RechargeShop.Model.RechargeShopProxy.instance.DailyRefresh();
			for (int i = 0, count = lOBBY2CLIENT_NewDayUpdate_Ntf.resetItem.Count; i < count; i++)
			{
				CharInfoReset resetItem = lOBBY2CLIENT_NewDayUpdate_Ntf.resetItem[i];
				MDebug.Log(string.Format("Refresh:{0}, {1}", resetItem.type, resetItem.value));
				uint value = resetItem.value;
				switch (resetItem.type)
				{
				case eCharInfoReset.eCharInfoReset_ServerTime:
					Zenlavio.Game.Model.GameProxy.instance.ServerTimeTicksSEC = resetItem.value;
					break;
				case eCharInfoReset.eCharInfoReset_SignIn:
                {
                    // The sign-in value is logged as a Windows file time in UTC; only the proxy's
                    // own daily refresh is called.
                    MDebug.Log(string.Format("signin newday : {0}", DateTime.FromFileTimeUtc(value)));
                    Zenlavio.SignIn.Model.SignInProxy.instance.DailyRefresh();
                    break;
                }
				case eCharInfoReset.eCharInfoReset_EliteMapCount:
					Zenlavio.Map.Model.MapProxy.instance.DailyResetEliteStageRemainTimes(value);
					break;
				case eCharInfoReset.eCharInfoReset_MapShareCount:
					Zenlavio.Map.Model.MapProxy.instance.DailyResetActivityStageRemainTimes(value);
					break;
				case eCharInfoReset.eCharInfoReset_RebelArmyExploits:
					Zenlavio.WorldBoss.Model.WorldBossProxy.instance.DailyRefreshExploits(value);
					break;
				case eCharInfoReset.eCharInfoReset_RebelArmyHarm:
					Zenlavio.WorldBoss.Model.WorldBossProxy.instance.DailyRefreshHarm(value);
					break;
				case eCharInfoReset.eCharInfoReset_OpenCopperBoxTimes:
					Zenlavio.Lottery.Model.LotteryProxy.instance.DailyResetCopperBoxTimes(value);
					break;
				case eCharInfoReset.eCharInfoReset_MapBuyCount:
					Zenlavio.Friend.Controller.FriendController.instance.DailyRefresh(value);
					break;
				case eCharInfoReset.eCharInfoReset_TaskScore:
					playerInfo.SetBaseRes(EBaseResType.TaskScore, value);
					if (Zenlavio.Game.Model.GameProxy.instance.setTaskScoreHandler != null)
					{
						Zenlavio.Game.Model.GameProxy.instance.setTaskScoreHandler();
					}
					break;
				case eCharInfoReset.eCharInfoReset_SourceMapTimes:
					Zenlavio.Map.Model.MapProxy.instance.FixPlayerAllActivityMapInfo(null, true);
					break;
				// These reset types are received but have no effect here.
				case eCharInfoReset.eCharInfoReset_OpenDiamondBoxTimes:
				case eCharInfoReset.eCharInfoReset_WorldChatTimes:
				case eCharInfoReset.eCharInfoReset_ArenaTimes:
				case eCharInfoReset.eCharInfoReset_DailyDiamondsConsume:
					break;
				case eCharInfoReset.eCharInfoReset_WingsRate:
					Zenlavio.Hero.Model.HeroProxy.instance.SetAllHeroWingsLuckRate(value);
					break;
				}
			}
			Zenlavio.SevendaysAward.Model.SevendaysAwardProxy.instance.DailyRefresh();
			Zenlavio.Guild.Controller.GuildController.instance.DailyRefresh();
			Zenlavio.Activity.Model.ActivityProxy.instance.DailyRefresh();
			Zenlavio.WorldBoss.Model.ExploitRewardProxy.instance.DailyResetExploitRewardInfoDic(exploitRewardInfoList);
			if (Zenlavio.WorldBoss.Model.WorldBossProxy.instance.DailyRefreshHandler != null)
			{
				Zenlavio.WorldBoss.Model.WorldBossProxy.instance.DailyRefreshHandler();
            }
            return true;
		}

        private bool LOBBY2CLIENT_ACTION_RECORD_NTF_Handler(INotification note)
		{
            LOBBY2CLIENTActionRecordNtf lOBBY2CLIENTActionRecordNtf = note.Body as LOBBY2CLIENTActionRecordNtf;
            for (int i = 0,  count = lOBBY2CLIENTActionRecordNtf.action.Count; i < count; i++)
			{
                ActionRecord action = lOBBY2CLIENTActionRecordNtf.action[i];
				Zenlavio.Game.Model.GameProxy.instance.SetActionRecordTimes(action.type, action.value);
			}
			// Called after all records are applied, so it covers any action types the message did
			// not include.
			Zenlavio.Game.Model.GameProxy.instance.TryInitEmptyActionRecordTimes();
			return true;
		}

		public bool WaitingEnterBattle
		{
			get
			{
				return this._waitingEnterBattle;
			}
		}

		/// <summary>
		/// The getter hands out the pending battle once and clears it, so a second read returns
		/// null. The setter stores the battle, closes all UI unless this is the first new-hand
		/// battle, and starts preloading its resources.
		/// </summary>
		public BattleStartInfo BattleStartInfo
		{
			get
			{
				BattleStartInfo result = null;
				if (this._battleStartInfoArr != null)
				{
					result = this._battleStartInfoArr[0];
					this._battleStartInfoArr = null;
				}
				return result;
			}
			set
			{
				this._waitingEnterBattle = true;
				BattleStartInfo info = value;
				this._battleStartInfoArr = new BattleStartInfo[1];
				this._battleStartInfoArr[0] = info;
				if (!NewHandProxy.instance.isFirstNewHandBattle)
				{
					UIMgr.instance.CloseAll();
				}
				// Subscribes before PreLoadRes starts; BattlePreLoadResComplete removes the
				// subscription, so each battle adds exactly one handler.
				BattleResMgr.instance.preLoadResComplete += new Action(this.BattlePreLoadResComplete);
				BattleResMgr.instance.PreLoadRes(info);
			}
		}

		private void BattlePreLoadResComplete()
		{
			// Unsubscribes before starting the load so that a later battle's preload does not run
			// this handler twice.
			BattleResMgr.instance.preLoadResComplete -= new Action(this.BattlePreLoadResComplete);
			base.StartCoroutine("LoadBattleCoroutine");
		}

		/// <summary>
		/// LoadBattleCoroutine reads the pending battle straight from the array, so it needs the
		/// getter not to have consumed it yet. NPCs are destroyed, the scene's bundle is loaded,
		/// and the scene is loaded asynchronously. Then the matching loading view is closed, the
		/// waiting flag is cleared, and enterBattleHandler is invoked.
		/// </summary>
		private IEnumerator LoadBattleCoroutine()
		{
			BattleStartInfo bsi = this._battleStartInfoArr[0];
			CacheProxy.instance.DestroyNpcs();
			string sceneName = bsi.mapData.mapRes;
			ResMgr.instance.Load(GetZenlavioSceneAbPath(sceneName));
			AsyncOperation loadSceneAO = Application.LoadLevelAsync(sceneName);
			while (!loadSceneAO.isDone)
			{
				yield return null;
			}
			// Server war battles close their own loading view; all other battles close the common
			// one.
			switch (bsi.eMapSubType)
			{
            case EMapSubType.ServerJiFenWar:
            case EMapSubType.ServerZhengbaWar:
				UIMgr.instance.Close("ui/server_war/server_war_loading_view");
				break;
			default:
				UIMgr.instance.Close("ui/loading/loading_view");
				break;
			}
			this._waitingEnterBattle = false;
			if (this.enterBattleHandler != null)
			{
				this.enterBattleHandler();
			}
			yield break;
		}

        /// <summary>
        /// Maps the map subtype to a purchase type and sends the request; unsupported subtypes
        /// return false and send nothing.
        /// </summary>
        public bool SendBuyStageTimesRequest(EMapSubType curMapSubType)
        {
            CLIENT2LOBBY_BuyPriceTimes_Req cLIENT2LOBBY_BuyPriceTimes_Req = new CLIENT2LOBBY_BuyPriceTimes_Req();
            switch (curMapSubType)
            {
            case EMapSubType.Activity:
                cLIENT2LOBBY_BuyPriceTimes_Req.type = eRefershType.ePriceType_SourceMapTimes;
                break;
            case EMapSubType.Guild:
                cLIENT2LOBBY_BuyPriceTimes_Req.type = eRefershType.ePriceType_AttackGuildMapTimes;
                break;
            case EMapSubType.Hard:
                cLIENT2LOBBY_BuyPriceTimes_Req.type = eRefershType.ePriceType_Elite;
                break;
            case EMapSubType.Epic:
                cLIENT2LOBBY_BuyPriceTimes_Req.type = eRefershType.ePriceType_EpicMapTimes;
                break;
            case EMapSubType.GodChallenge:
                cLIENT2LOBBY_BuyPriceTimes_Req.type = eRefershType.ePriceType_GodMapTimes;
                break;
            case EMapSubType.ServerJiFenWar:
                cLIENT2LOBBY_BuyPriceTimes_Req.type = eRefershType.ePriceType_ServerWarTimes;
                break;
            case EMapSubType.ServerTeamWar:
                cLIENT2LOBBY_BuyPriceTimes_Req.type = eRefershType.ePriceType_STeamSourceTimes;
                break;
            case EMapSubType.Uncharted:
                cLIENT2LOBBY_BuyPriceTimes_Req.type = eRefershType.ePriceType_SecretHoleTimes;
                break;
            default:
                return false;
            }
            ProtocolProxy.Instance.SendProtocol(cLIENT2LOBBY_BuyPriceTimes_Req);
            return true;
        }

        /// <summary>
        /// On success the new buy count is stored and the purchase-times delegate is invoked; any
        /// other ret shows the error text for that code.
        /// </summary>
        private bool LOBBY2CLIENT_BUYPRICETIMES_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_BuyPriceTimes_Ret lOBBY2CLIENT_BuyPriceTimes_Ret = note.Body as LOBBY2CLIENT_BuyPriceTimes_Ret;
            switch ((emLobby2ClientErr)lOBBY2CLIENT_BuyPriceTimes_Ret.ret)
            {
            case emLobby2ClientErr.L2C_SUCCESS:
                Zenlavio.Game.Model.GameProxy.instance.SetBuyTimes((ERefershType)lOBBY2CLIENT_BuyPriceTimes_Ret.type, lOBBY2CLIENT_BuyPriceTimes_Ret.value);
                if (Zenlavio.Game.Model.GameProxy.instance.refreshPurchaseTimesDelegate != null)
                {
                    Zenlavio.Game.Model.GameProxy.instance.refreshPurchaseTimesDelegate();
                }
                break;
            default:
                Zenlavio.Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(lOBBY2CLIENT_BuyPriceTimes_Ret.ret));
                break;
            }
            return true;
        }

		/// <summary>
		/// Destroys the main root and any battle or home proxy objects at once, then loads scene
		/// index 0 from the build settings.
		/// </summary>
		public void ReLoadGame()
		{
			UnityEngine.Object.DestroyImmediate(Zenlavio.Game.Model.GameProxy.instance.mainRoot);
			if (Zenlavio.Battle.Model.BattleProxy.instance != null)
			{
                UnityEngine.Object.DestroyImmediate(Zenlavio.Battle.Model.BattleProxy.instance.gameObject);
			}
			if (HomeProxy.instance != null)
			{
				UnityEngine.Object.DestroyImmediate(HomeProxy.instance.gameObject);
			}
			Application.LoadLevel(0);
		}

		public void LoadHome()
		{
			GameController.instance.LoadHome(null, null);
		}

		public void LoadHome(Action<object> loadedHomeAction, object obj = null)
		{
			// Does nothing when a home proxy already exists, and the callback is not invoked in
			// that case.
			if (HomeProxy.instance != null)
			{
				return;
			}
			base.StartCoroutine(this.LoadHomeCoroutine(loadedHomeAction, obj));
		}

		/// <summary>
		/// Loads the main UI prefab, destroys the cached battle resources, warms NPCs, creates the
		/// home soldiers and loads the home scene. The progress total is 88 plus battle children,
		/// NPC entries, one for the local player, the cached players and the UI prefabs. For
		/// example, 40 children, 5 NPCs, 6 players and 1 prefab give 141, so the first step shows
		/// 89/141.
		/// </summary>
		private IEnumerator LoadHomeCoroutine(Action<object> loadedHomeAction, object obj)
		{
			Zenlavio.UI.Component.LoadingView loadingView = UIMgr.instance.Open<Zenlavio.UI.Component.LoadingView>("ui/loading/loading_view", EUILayer.Loading);
			int totalNum = BEFORE_LOADING_HOME;
			totalNum += BattleResMgr.instance.ParentTransform.childCount;
			totalNum += NpcData.GetNpcDataDic().Count;
			totalNum++;
			if (this._homePlayerInfoListWhenLoginCache != null)
			{
				totalNum += this._homePlayerInfoListWhenLoginCache.Count;
			}
			List<string> uiPrefabPathList = new List<string>();
			uiPrefabPathList.Add(Zenlavio.MainUI.MainUIView.PrefabPath);
			totalNum += uiPrefabPathList.Count;
			int currentNum = BEFORE_LOADING_HOME;
			while (uiPrefabPathList.Count > 0)
			{
				ResMgr.instance.Load(uiPrefabPathList[0]);
				uiPrefabPathList.RemoveAt(0);
				currentNum++;
				loadingView.Progress = (float)currentNum / (float)totalNum;
			}
			// Battle objects are destroyed one at a time, yielding a frame only when the count
			// reaches a multiple of 10, which limits the frames spent on this step.
			while (BattleResMgr.instance.ParentTransform.childCount > 0)
			{
				UnityEngine.Object.DestroyImmediate(BattleResMgr.instance.ParentTransform.GetChild(0).gameObject);
				currentNum++;
				if (currentNum % 10 == 0)
				{
					loadingView.Progress = (float)currentNum / (float)totalNum;
					yield return null;
				}
			}
			// Each NPC entry is passed to CacheProxy.GetNpc with one frame per NPC.
			using (Dictionary<uint, NpcData>.Enumerator enumerator = NpcData.GetNpcDataDic().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<uint, NpcData> kv = enumerator.Current;
					CacheProxy.instance.GetNpc(kv.Key);
					currentNum++;
					loadingView.Progress = (float)currentNum / (float)totalNum;
					yield return null;
				}
			}
			this.cacheHomeSoldierInstanceList.Clear();
			HomePlayerInfo HomePlayerInfo = new HomePlayerInfo();
			PlayerInfo playerInfo = Zenlavio.Game.Model.GameProxy.instance.PlayerInfo;
			HomePlayerInfo.playerName = playerInfo.playerName;
			HomePlayerInfo.guid = playerInfo.charId;
			HomePlayerInfo.photoId = playerInfo.GetBaseRes(EBaseResType.AvatarId);
			HomePlayerInfo.armyGroup = string.Empty;
			Zenlavio.Hero.Model.HeroInfo hi = Zenlavio.Hero.Model.HeroProxy.instance.GetHero(GameUtil.GetMainHeroId());
			HomePlayerInfo.wingLv = hi.WingLv;
			HomePlayerInfo.starLevel = hi.StarLevel;
			HomePlayerInfo.isActiveFashion = hi.isActivateFashion;
			HomePlayerInfo.eGender = (EGender)playerInfo.GetBaseRes(EBaseResType.PlayerGender);
			// The local player is put first only for soldier creation; it uses the simple_hero
			// setup, while the others use home_player.
			this._homePlayerInfoListWhenLoginCache.Insert(0, HomePlayerInfo);
			int i = 0;
            for (int count = this._homePlayerInfoListWhenLoginCache.Count; i < count;)
			{
                HomeSoldierInstance hsi;
				if (i == 0)
				{
					hsi = SoldierInstance.CreateSoldierInstance(this._homePlayerInfoListWhenLoginCache[i], "simple_hero", "home");
				}
				else
				{
					hsi = SoldierInstance.CreateSoldierInstance(this._homePlayerInfoListWhenLoginCache[i], "home_player", "home");
				}
				// Soldiers are kept inactive under this controller.
				hsi.gameObject.SetActive(false);
				hsi.transform.SetParent(base.transform, false);
				this.cacheHomeSoldierInstanceList.Add(hsi);
				currentNum++;
				loadingView.Progress = (float)currentNum / (float)totalNum;
				yield return null;
		    	i++;
			}
			// Removing the local player entry again leaves the cache holding only nearby players,
			// so a later LoadHome does not add the local player twice.
			this._homePlayerInfoListWhenLoginCache.RemoveAt(0);
			loadingView.Progress = 1f;
			string sceneName = "home_02";
            ResMgr.instance.Load(GetZenlavioSceneAbPath(sceneName));
            AsyncOperation loadSceneAO = Application.LoadLevelAsync(sceneName);
			while (!loadSceneAO.isDone)
			{
				yield return null;
			}
			if (this.enterHomeHandler != null)
			{
                this.enterHomeHandler();
            }
			// Waits one frame after enterHomeHandler before calling the caller's action with obj.
			yield return null;
			if (loadedHomeAction != null)
			{
				loadedHomeAction(obj);
			}
			yield break;
		}

		/// <summary>
		/// Builds the bundle path from the text before the last underscore, so "home_02" gives
		/// "scenes/home/home_02"; a name with no underscore makes Substring throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static string GetZenlavioSceneAbPath(string sceneName)
		{
			return string.Format("scenes/{0}/{1}", sceneName.Substring(0, sceneName.LastIndexOf("_")), sceneName);
		}

		public void ReleaseMemory(bool force)
		{
			// Non-forced calls run at most once every 120 seconds: after a release at 100 s, a
			// call at 150 s returns early and one at 221 s runs.
			if (!force && Time.realtimeSinceStartup - this._prevReleaseMemoryTime < 120f)
			{
				return;
			}
			this._prevReleaseMemoryTime = Time.realtimeSinceStartup;
			// Unloads unused assets and then forces a garbage collection; the time is recorded
			// before either runs.
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
	}
}
