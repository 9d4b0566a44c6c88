/*
 * Runs the home scene: it takes the cached home soldiers that GameController has prepared, places
 * the main player at a saved or default spot and the other players around NPCs or at random
 * points, and spawns the NPCs from config. Start does the setup and clears the cache list, then
 * subscribes to GameProxy and HeroProxy change events so that the main player's name, model,
 * weapon and wings stay current. OnDestroy removes those subscriptions and saves the main player's
 * position and facing to PlayerPrefs. While the component is enabled it watches view-open
 * notifications and cancels the main player's auto walk when most views open. Static hide flags
 * can be set before the scene exists, and Start applies them.
 */
using GameBase.Language;
using Observers;
using Zenlavio.Battle.Soldier;
using Zenlavio.Battle.Soldier.AI.Home;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.GodWeapon.Model;
using Zenlavio.Helper;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Home.Controller;
using Zenlavio.MainUI;
using Zenlavio.Mgr;
using Zenlavio.NewHand.Model;
using Zenlavio.Platform.Sdk;
using Zenlavio.UI;
using Zenlavio.Util;
using Observers.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Home.Model
{
	public class HomeProxy:MonoBehaviour
	{
		private const string HOME_MAIN_PLAYER_POS_X = "HOME_MAIN_PLAYER_POS_X";

		private const string HOME_MAIN_PLAYER_POS_Z = "HOME_MAIN_PLAYER_POS_Z";

		private const string HOME_MAIN_PLAYER_ROT_Y = "HOME_MAIN_PLAYER_ROT_Y";

		private const string HOME_MAIN_PLAYER_VER = "HOME_MAIN_PLAYER_VER";

		private const float BORN_POSITION_X = 0f;

		private const float BORN_POSITION_Z = -8f;

		private const int CURRENT_HOME_VER = 2;

		public static HomeProxy instance = null;

		public GameObject npcRoot;

		public GameObject playerRoot;

		public GameObject effRoot;

		private Dictionary<uint, SoldierInstance> _npcDic;

		private Dictionary<ulong, HomeSoldierInstance> _playerDic = new Dictionary<ulong, HomeSoldierInstance>();

		private HomeSoldierInstance _mainPlayer;

		private static bool _hideHomeAll = false;

		private static bool _hideHomeDecoration = false;

		private bool _isFirstOpen = true;

		/// <summary>
		/// Radius around an NPC at which other players are placed: 5 units for NPC id 2 and 3.5 for
		/// every other id.
		/// </summary>
		public static float NpcMoveSpan(uint npcId)
		{
			if (npcId == 2u)
			{
				return 5f;
			}
            return 3.5f;
		}

		/// <summary>
		/// The saved position is used only when the stored layout version equals CURRENT_HOME_VER
		/// (2). A missing key reads as -1, so a first run or an older version writes 2 and returns
		/// the born position (0, 0, -8), which discards older saved coordinates. Y is always 0
		/// because only X and Z are stored.
		/// </summary>
		private Vector3 GetMainPlayerPos()
		{
			Vector3 result = new Vector3(0f, 0f, -8f);
			if (PlayerPrefs.GetInt("HOME_MAIN_PLAYER_VER", -1) != 2)
			{
				PlayerPrefs.SetInt("HOME_MAIN_PLAYER_VER", 2);
			}
			else
			{
				result.x = PlayerPrefs.GetFloat("HOME_MAIN_PLAYER_POS_X", 0f);
				result.z = PlayerPrefs.GetFloat("HOME_MAIN_PLAYER_POS_Z", -8f);
			}
			return result;
		}

		/// <summary>
		/// Facing is not versioned; with no saved value the yaw defaults to 180 degrees.
		/// </summary>
		private Quaternion GetMainPlayerRot()
		{
			Vector3 zero = Vector3.zero;
			zero.y = PlayerPrefs.GetFloat("HOME_MAIN_PLAYER_ROT_Y", 180f);
			return Quaternion.Euler(zero);
		}

		/// <summary>
		/// Called from OnDestroy. It stores local X, Z and yaw, and returns false without writing
		/// anything when no main player exists.
		/// </summary>
		private bool SaveMainPlayerPosAndRot()
		{
			if (this._mainPlayer == null)
			{
				return false;
			}
			Vector3 localPosition = this._mainPlayer.transform.localPosition;
			Vector3 eulerAngles = this._mainPlayer.transform.localRotation.eulerAngles;
			PlayerPrefs.SetFloat("HOME_MAIN_PLAYER_POS_X", localPosition.x);
			PlayerPrefs.SetFloat("HOME_MAIN_PLAYER_POS_Z", localPosition.z);
			PlayerPrefs.SetFloat("HOME_MAIN_PLAYER_ROT_Y", eulerAngles.y);
			PlayerPrefs.Save();
			return true;
		}

		public Dictionary<ulong, HomeSoldierInstance> PlayerDic
		{
			get
			{
				return this._playerDic;
			}
		}

		public HomeSoldierInstance MainPlayer
		{
			get
			{
				return this._mainPlayer;
			}
		}

		/// <summary>
		/// Setter only. The flag is kept in a static field even when no HomeProxy exists, and Start
		/// applies it again, so a value set before the scene loads still takes effect.
		/// </summary>
		public static bool HideHomeAll
		{
			set
			{
				HomeProxy._hideHomeAll = value;
				if (HomeProxy.instance != null)
				{
					HomeProxy.instance.gameObject.SetActive(!HomeProxy._hideHomeAll);
				}
			}
		}

		/// <summary>
		/// Only the NPC, player and effect roots are toggled. The main player is parented beside
		/// playerRoot, not under it, so it stays visible.
		/// </summary>
		public static bool HideHomeDecoration
		{
			set
			{
				HomeProxy._hideHomeDecoration = value;
				if (HomeProxy.instance != null)
				{
					HomeProxy.instance.npcRoot.SetActive(!HomeProxy._hideHomeDecoration);
					HomeProxy.instance.playerRoot.SetActive(!HomeProxy._hideHomeDecoration);
					HomeProxy.instance.effRoot.SetActive(!HomeProxy._hideHomeDecoration);
				}
			}
		}

		/// <summary>
		/// Enforces one live instance and throws if a second one wakes. OnDestroy clears the
		/// instance, which lets a later scene load pass this check.
		/// </summary>
		private void Awake()
		{
			if (HomeProxy.instance != null)
			{
				throw new Exception("HomeProxy must be singleton");
			}
			HomeProxy.instance = this;
			GameProxy instance = GameProxy.instance;
			SdkBase.instance.TraditionalCallSdk("Default", "Report9sPlayEvent", string.Format("EventId=EVENT_NAME_GAME_START|ServerId={0}", instance.baseConfigVO.currentServerData.serverId));
		}

		/// <summary>
		/// The order matters here. Both Init methods read GameController's cache list, and the list
		/// is cleared only after they finish. The main player must come from index 0 before
		/// InitPlayers reads from index 1.
		/// </summary>
		private void Start()
		{
			GameObject gameObject = GameObject.Find("/home/1");
			if (gameObject == null)
			{
				throw new Exception("HomeProxy staticBatchRoot must not be null!!");
			}
			StaticBatchingUtility.Combine(gameObject);
			this.InitMainPlayer();
			this.InitNpc();
			this.InitPlayers();
			GameController.instance.cacheHomeSoldierInstanceList.Clear();
			GameProxy.instance.setPlayerNameHendler += new GameProxy.SetPlayerNameHendler(this.SetPlayerNameHandler);
			GameProxy.instance.setBaseResHandler += new GameProxy.SetBaseResHandler(this.SetBaseResHandler);
			HeroProxy.instance.setFashionHandler += new HeroProxy.SetFashionHandler(this.SetFashionHandler);
			HeroProxy.instance.setWingsLevelHandler += new HeroProxy.SetWingsLevelHandler(this.SetWingLvHandler);
			HeroProxy.instance.setStarLevelHandler += new HeroProxy.SetStarLevelHandler(this.SetStarLevelHandler);
			SoundMgr.PlayBG(GameData.GetGameData().soundBgHome, true);
			UIMgr.instance.Open(MainUIView.PrefabPath, EUILayer.MainUI);
			// Setting the properties to their own stored values applies the flags now that
			// instance, and so the roots, exist.
			HomeProxy.HideHomeAll = HomeProxy._hideHomeAll;
			HomeProxy.HideHomeDecoration = HomeProxy._hideHomeDecoration;
			UIMgr.instance.Close("ui/loading/loading_view");
			// The ad view is requested only when NewHandProxy.instance.InNewHand is false.
			if (this._isFirstOpen)
			{
				this._isFirstOpen = false;
				if (!NewHandProxy.instance.InNewHand)
				{
					SdkBase.instance.CommonUnityCallSdk("Default", "ShowAdView", string.Empty);
				}
			}
		}

		private void OnEnable()
		{
			Facade.Instance.RegisterObserver("UIMGR_OPEN_ONE_VIEW", new Func<INotification, bool>(this.OpenOneView));
		}

		/// <summary>
		/// Facade.Instance is checked because the facade may already be gone during shutdown. Any
		/// auto-path UI and the move-target effect are hidden as well.
		/// </summary>
		private void OnDisable()
		{
			if (Facade.Instance != null)
			{
				Facade.Instance.RemoveObserver("UIMGR_OPEN_ONE_VIEW", new Func<INotification, bool>(this.OpenOneView));
			}
			Alert.ShowAutoFindPathView(false);
			HomeCameraController.instance.HideMoveTargetEffGo();
		}

		/// <summary>
		/// Returns false when there is no main player and does nothing when it is standing still.
		/// While it walks, opening any view except the alert, waiting or auto-findpath view stops
		/// the walk: the path view is hidden, MoveTo is called with its current position and speed
		/// 0, and the target effect is hidden.
		/// </summary>
		private bool OpenOneView(INotification note)
		{
			if (this._mainPlayer == null)
			{
				return false;
			}
			if (!this._mainPlayer.IsMoving)
			{
				return true;
			}
			switch (note.Body.ToString())
			{
				case "ui/alert/alert_view":
				case "ui/loading/waiting_view":
				case "ui/home/auto_findpath_view":
					break;
				default:
					Alert.ShowAutoFindPathView(false);
					this._mainPlayer.MoveTo(this._mainPlayer.transform.localPosition, 0f, null, new object[0]);
					HomeCameraController.instance.HideMoveTargetEffGo();
					break;
			}
			return true;
		}

		private IEnumerator PlayerRandomTalk()
		{
			WaitForSeconds wfs = new WaitForSeconds(10f);
			WaitForSeconds wfs2 = new WaitForSeconds(3f);
			for (;;)
			{
				yield return wfs;
				List<HomeSoldierInstance> playerList = new List<HomeSoldierInstance>(this._playerDic.Values);
				int playerCount = playerList.Count;
				if (playerCount > 0)
				{
					int index = UnityEngine.Random.Range(0, playerCount);
					HomeSoldierInstance homeSI = playerList[index];
					List<HomeSoldierInstance> talkHomeSIList = new List<HomeSoldierInstance>();
					talkHomeSIList.Add(homeSI);
					if (playerCount > 1 && UnityEngine.Random.Range(0, 2) > 0)
					{
						int index2 = UnityEngine.Random.Range(0, playerCount);
						if (index != index2)
						{
							HomeSoldierInstance homeSI2 = playerList[index2];
							talkHomeSIList.Add(homeSI2);
						}
					}
					int i = 0;
					int count = talkHomeSIList.Count;
					while (i < count)
					{
						SoldierInstance si = talkHomeSIList[i].SoldierInstance;
						si.SoldierHeadView.Talk(string.Concat(new object[]
						{
							"shit",
							i
						}));
						si.PlayAni("win");
						i++;
					}
					yield return wfs2;
					int j = 0;
					count = talkHomeSIList.Count;
					while (j < count)
					{
						talkHomeSIList[j].SoldierInstance.SoldierHeadView.Talk(null);
						j++;
					}
				}
			}
		}

		/// <summary>
		/// Removes the same five handlers that Start added and saves the main player's position and
		/// facing before the singleton is cleared.
		/// </summary>
		private void OnDestroy()
		{
			GameProxy.instance.setPlayerNameHendler -= new GameProxy.SetPlayerNameHendler(this.SetPlayerNameHandler);
			GameProxy.instance.setBaseResHandler -= new GameProxy.SetBaseResHandler(this.SetBaseResHandler);
			HeroProxy.instance.setFashionHandler -= new HeroProxy.SetFashionHandler(this.SetFashionHandler);
			HeroProxy.instance.setStarLevelHandler -= new HeroProxy.SetStarLevelHandler(this.SetStarLevelHandler);
			HeroProxy.instance.setWingsLevelHandler -= new HeroProxy.SetWingsLevelHandler(this.SetWingLvHandler);
			this.SaveMainPlayerPosAndRot();
			HomeProxy.instance = null;
		}

		/// <summary>
		/// Builds a fresh map on each call and empties npcRoot first, so calling it again does not
		/// leave duplicate NPC objects. Keys come from the config dictionary, so the Add call never
		/// sees a duplicate.
		/// </summary>
		private void InitNpc()
		{
			this._npcDic = new Dictionary<uint, SoldierInstance>();
			Dictionary<uint, NpcData> npcDataDic = NpcData.GetNpcDataDic();
			TransformUtil.ClearChildren(this.npcRoot.transform, true);
			using (Dictionary<uint, NpcData>.Enumerator enumerator = npcDataDic.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<uint, NpcData> keyValuePair = enumerator.Current;
					SoldierInstance npc = CacheProxy.instance.GetNpc(keyValuePair.Key);
					npc.transform.SetParent(this.npcRoot.transform, false);
					this._npcDic.Add(keyValuePair.Key, npc);
				}
			}
		}

		/// <summary>
		/// Returns null for an unknown id. It is usable only after Start has run InitNpc, because
		/// _npcDic is null before then.
		/// </summary>
		public SoldierInstance GetNpcById(uint npcId)
		{
			SoldierInstance result;
			if (this._npcDic.TryGetValue(npcId, out result))
			{
				return result;
			}
			return null;
		}

		/// <summary>
		/// Requires at least one entry in the cache list. The player is parented to playerRoot's
		/// parent, so RemovePlayerAll and HideHomeDecoration leave it alone. Passing false to
		/// SetParent keeps the local values that are set next.
		/// </summary>
		private void InitMainPlayer()
		{
			this._mainPlayer = GameController.instance.cacheHomeSoldierInstanceList[0];
			this._mainPlayer.gameObject.SetActive(true);
			this._mainPlayer.EnableNavMeshAgent(true);
			TransformUtil.SetLayerRecursion(this._mainPlayer.SoldierInstance.SoldierHeadView.transform, LayerMask.NameToLayer("Default"));
			this._mainPlayer.transform.SetParent(this.playerRoot.transform.parent, false);
			this._mainPlayer.transform.localPosition = this.GetMainPlayerPos();
			this._mainPlayer.transform.localRotation = this.GetMainPlayerRot();
		}

		/// <summary>
		/// Entries from index 1 onward are other players. A guid already in _playerDic is skipped,
		/// so repeated entries in the list do not throw.
		/// </summary>
		private void InitPlayers()
		{
			for (int i = 1; i < GameController.instance.cacheHomeSoldierInstanceList.Count; i++)
			{
				HomeSoldierInstance homeSoldierInstance = GameController.instance.cacheHomeSoldierInstanceList[i];
				if (!this._playerDic.ContainsKey(homeSoldierInstance.SoldierInstance.homePlayerInfo.guid))
				{
					homeSoldierInstance.gameObject.SetActive(true);
					homeSoldierInstance.EnableNavMeshAgent(true);
					TransformUtil.SetLayerRecursion(homeSoldierInstance.SoldierInstance.SoldierHeadView.transform, LayerMask.NameToLayer("Default"));
					homeSoldierInstance.transform.SetParent(this.playerRoot.transform, false);
					this.SetPlayerRawPosAI(homeSoldierInstance);
					this._playerDic.Add(homeSoldierInstance.SoldierInstance.homePlayerInfo.guid, homeSoldierInstance);
				}
			}
		}

		/// <summary>
		/// Range(0, 100) &lt; 70 is true for 70 of 100 values, so about 70% of players stand around
		/// a random NPC and the rest stand at a random home point with a yaw from 0 to 359.
		/// Example: an offset of (0.6, 0, -0.8) has length 1, and times 3.5 it becomes (2.1, 0,
		/// -2.8) from the NPC, facing the NPC. An offset too short to normalize becomes zero, which
		/// places the player on the NPC.
		/// </summary>
		private void SetPlayerRawPosAI(HomeSoldierInstance homeSI)
		{
			if (UnityEngine.Random.Range(0, 100) < 70)
			{
				NpcData randomNpc =MoveToRandom.GetRandomNpc();
				Vector3 a = new Vector3(UnityEngine.Random.Range(-1f, 1f), 0f, UnityEngine.Random.Range(-1f, 1f));
				a.Normalize();
				a *= HomeProxy.NpcMoveSpan(randomNpc.id);
				Vector3 localPosition = randomNpc.position + a;
				homeSI.transform.localPosition = localPosition;
				homeSI.transform.LookAt(randomNpc.position);
			}
			else
			{
				Vector3 homeRandomPos = GameData.GetGameData().GetHomeRandomPos();
				homeSI.transform.localPosition = homeRandomPos;
				homeSI.transform.localRotation = Quaternion.Euler(new Vector3(0f, (float)UnityEngine.Random.Range(0, 360), 0f));
			}
		}

		private bool RemovePlayer(ulong guid)
		{
			HomeSoldierInstance homeSoldierInstance;
			if (this._playerDic.TryGetValue(guid, out homeSoldierInstance))
			{
				this._playerDic.Remove(guid);
				UnityEngine.Object.Destroy(homeSoldierInstance.gameObject);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Destroys every object under playerRoot and empties the map. The main player is not under
		/// playerRoot and is kept.
		/// </summary>
		public void RemovePlayerAll()
		{
			TransformUtil.ClearChildren(this.playerRoot.transform, true);
			this._playerDic.Clear();
		}

		private HomeSoldierInstance GetPlayer(ulong guid)
		{
			HomeSoldierInstance result;
			if (this._playerDic.TryGetValue(guid, out result))
			{
				return result;
			}
			return null;
		}

		private void SetPlayerNameHandler(string oldName, string newName)
		{
			if (this._mainPlayer == null)
			{
				return;
			}
			HomePlayerInfo homePlayerInfo = this._mainPlayer.SoldierInstance.homePlayerInfo;
			homePlayerInfo.playerName = newName;
			this._mainPlayer.SoldierInstance.SoldierHeadView.SoldierName = homePlayerInfo.ColorName;
		}

		/// <summary>
		/// Reacts only to AvatarId. It rebuilds the model, then the weapon (weaponModel_A without
		/// fashion, B with it), then the wings, all from the updated info.
		/// </summary>
		private void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
		{
			if (eBaseResType != EBaseResType.AvatarId)
			{
				return;
			}
			if (this._mainPlayer == null)
			{
				return;
			}
			HomePlayerInfo homePlayerInfo = this._mainPlayer.SoldierInstance.homePlayerInfo;
			homePlayerInfo.photoId = newValue;
			this._mainPlayer.SoldierInstance.ChangeSoldierModel(this._mainPlayer.SoldierInstance.transform, HeroUtil.GetHeroModel(homePlayerInfo.HeroData.model, homePlayerInfo.isActiveFashion), false, "home");
			this._mainPlayer.SoldierInstance.ChangeWeapon((!homePlayerInfo.isActiveFashion) ? homePlayerInfo.HeroData.weaponModel_A : homePlayerInfo.HeroData.weaponModel_B);
			this._mainPlayer.SoldierInstance.ChangeWing(HeroUtil.GetWingsModelName(homePlayerInfo));
		}

		/// <summary>
		/// Applies only when the changed hero is the main hero. Model, weapon and wings are rebuilt
		/// because all three depend on isActiveFashion.
		/// </summary>
		private void SetFashionHandler(uint heroID, bool isActive)
		{
			if (this._mainPlayer == null)
			{
				return;
			}
			if (GameUtil.GetMainHeroId() != heroID)
			{
				return;
			}
			HomePlayerInfo homePlayerInfo = this._mainPlayer.SoldierInstance.homePlayerInfo;
			homePlayerInfo.isActiveFashion = isActive;
			this._mainPlayer.SoldierInstance.ChangeSoldierModel(this._mainPlayer.SoldierInstance.transform, HeroUtil.GetHeroModel(homePlayerInfo.HeroData.model, homePlayerInfo.isActiveFashion), false, "home");
			this._mainPlayer.SoldierInstance.ChangeWeapon((!homePlayerInfo.isActiveFashion) ? homePlayerInfo.HeroData.weaponModel_A : homePlayerInfo.HeroData.weaponModel_B);
			this._mainPlayer.SoldierInstance.ChangeWing(HeroUtil.GetWingsModelName(homePlayerInfo));
		}

		/// <summary>
		/// The ulong guid is compared with the main hero id, and only the wings are rebuilt.
		/// </summary>
		private void SetWingLvHandler(ulong guid, uint oldLevel, uint newLevel, HeroInfo oldHeroInfo)
		{
			if (this._mainPlayer == null)
			{
				return;
			}
			if (GameUtil.GetMainHeroId() != guid)
			{
				return;
			}
			HomePlayerInfo homePlayerInfo = this._mainPlayer.SoldierInstance.homePlayerInfo;
			homePlayerInfo.wingLv = newLevel;
			this._mainPlayer.SoldierInstance.ChangeWing(HeroUtil.GetWingsModelName(homePlayerInfo));
		}

		/// <summary>
		/// After the star level is stored, the head label is refreshed from ColorName.
		/// </summary>
		private void SetStarLevelHandler(ulong guid, byte oldStarLevel, byte newStarLevel, HeroInfo oldHeroInfo)
		{
			if (this._mainPlayer == null)
			{
				return;
			}
			if (GameUtil.GetMainHeroId() != guid)
			{
				return;
			}
			HomePlayerInfo homePlayerInfo = this._mainPlayer.SoldierInstance.homePlayerInfo;
			homePlayerInfo.starLevel = newStarLevel;
			this._mainPlayer.SoldierInstance.SoldierHeadView.SoldierName = homePlayerInfo.ColorName;
		}
	}
}
