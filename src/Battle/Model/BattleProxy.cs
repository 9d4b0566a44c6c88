/*
 * Runs a single battle scene as a singleton MonoBehaviour: Start builds every stage's enemies and
 * the player's soldiers from GameController's BattleStartInfo, then moves through the stages.
 * Soldiers report arrival through OneSoldierReadyForFight, and that triggers the pre-fight story,
 * the stage countdown and the fight. KillSoldier detects a wiped side and sends control either to
 * the next stage (after-fight story, NextEnemySoldierList, SetSoldierTargetPos) or to the finish
 * (red screen, win camera, EndBattle, LaterEndBattle). Stage index, ready counters, the two
 * soldier lists and Time.timeScale are shared state across these steps, and UI listens through the
 * public delegate fields. Team battles skip the stage and end logic and add or remove soldiers on
 * the fly instead.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Zenlavio;
using Zenlavio.Mgr;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Battle.View;
using Zenlavio.Battle.Controller;
using Zenlavio.TeamBattle.Model;
using Zenlavio.Hero.Model;
using Zenlavio.NewHand.Model;
using Zenlavio.Map.Model;
using Zenlavio.Story.Controller;
using Zenlavio.Helper;
using Zenlavio.UI;
using GameBase.ObjectPool;
using GameBase.ResMgr;
using Zenlavio.TeamBattle;

namespace Zenlavio.Battle.Model
{
	public class BattleProxy : UnityEngine.MonoBehaviour
	{
		#region event
		/// <summary>
		/// Each event is a single public delegate field rather than a C# event; the matching public
		/// method or internal step invokes it only when it is non-null, so subscribers must combine
		/// with += to avoid replacing one another.
		/// </summary>
		public delegate void ChangeBuffEffectHandler (SoldierInstance si);
		public ChangeBuffEffectHandler changeBuffEffectHandler;

		public delegate void ChangeSoldierHpHandler(SoldierInstance si, float oldHp, float newHp);
		public ChangeSoldierHpHandler changeSoldierHpHandler;

		public delegate void ChangeSoldierAngerHandler(SoldierInstance si, float oldAnger, float newAnger);
		public ChangeSoldierAngerHandler changeSoldierAngerHandler;

		public delegate void KillSoldierHandler (SoldierInstance si);
		public KillSoldierHandler killSoldierHandler;

		public delegate void StageStartHandler (int stageIndex, int totalNum);
		public StageStartHandler stageStartHandler;

		public delegate void StageEndHandler (int stageIndex);
		public StageEndHandler stageEndHandler;

		public delegate void BattleStartHandler ();
		public BattleStartHandler battleStartHandler;

		public delegate void BattleEndHandler (EBattleEndType eBattleEndType, byte starNum);
		public BattleEndHandler battleEndHandler;

		public delegate void CountDownHandler (int leftTime);
		public CountDownHandler countDownHandler;

		public delegate void RedScreenHandler (SoldierInstance si);
		public RedScreenHandler redScreenHandler;

		public delegate void CreateTeamBattleRewardHandler (UnityEngine.Transform t);
		public CreateTeamBattleRewardHandler createTeamBattleRewardHandler;

		public delegate void DestroyTeamBattleRewardHandler ();
		public DestroyTeamBattleRewardHandler destroyTeamBattleRewardHandler;
		#endregion

		#region GameObjectPool
		/// <summary>
		/// Start loads one font and writes it into the first UILabel found (including inactive
		/// ones) in each of these pools' prefabs, so every assigned prefab must contain at least
		/// one UILabel.
		/// </summary>
		public GameObjectPool poolA;
		public GameObjectPool poolB;
		public GameObjectPool poolC;
		public GameObjectPool poolD;
		public GameObjectPool poolE;
		public GameObjectPool poolF;
		public GameObjectPool poolG;
		public GameObjectPool poolH;
		public GameObjectPool poolI;
		public GameObjectPool poolJ;
		public GameObjectPool poolK;
		public GameObjectPool poolL;
		#endregion

		public UnityEngine.Transform mySoldierRoot;
		public UnityEngine.Transform enemySoldierRoot;
		public UnityEngine.Transform effectRoot;

		/// <summary>
		/// Set true by ReadyForFight once everyone has arrived, immediately in Team mode, and
		/// cleared by EndBattle or when one side is wiped out.
		/// </summary>
		private bool _isFighting;
		/// <summary>战斗是否处于战斗过程中</summary>
		public bool IsFighting {
			get {
				return _isFighting;
			}
		}
		/// <summary>
		/// Set only in PlayAfterFightStoryComplete when NextEnemySoldierList finds no stage left;
		/// from then on readiness leads to the win sequence instead of a new fight.
		/// </summary>
		private bool _killedAllEnemy;
		/// <summary>击杀了所有关卡中的敌人</summary>
		public bool KilledAllEnemy {
			get {
				return _killedAllEnemy;
			}
		}

		public void ChangeBuffEffect(SoldierInstance si) {
			if (changeBuffEffectHandler != null) {
				changeBuffEffectHandler (si);
			}
		}

		public void ChangeSoldierHp(SoldierInstance si, float oldHp, float newHp) {
			if (changeSoldierHpHandler != null) {
				changeSoldierHpHandler (si, oldHp, newHp);
			}
		}

		public void ChangeSoldierAnger(SoldierInstance si, float oldAnger, float newAnger) {
			if (changeSoldierAngerHandler != null) {
				changeSoldierAngerHandler (si, oldAnger, newAnger);
			}
		}
			

		/// <summary>
		/// Only Team battles accept soldiers mid-fight; the slot index picks the spawn point from
		/// heroBornMTList for allies or from stage 0's monsterMTList for enemies, so it must be a
		/// valid index into that list.
		/// </summary>
		public void AddSoldier(BattleSoldierInfo bsi, sbyte index) {
			if (_battleStartInfo.eMapSubType != EMapSubType.Team) {
				GameBase.MDebug.LogWarning ("暂时只会在TeamBattle中用到AddSoldier：战斗过程中突然添加一个人物过来");
				return;
			}
			SoldierInstance si = BattleResMgr.instance.GetSoldierInstance (bsi);
			si.ShowFootShadow (true);
			Util.TransformUtil.SetLayerRecursion (si.SoldierHeadView.transform, UnityEngine.LayerMask.NameToLayer ("SoldierHeadView"));
			si.SoldierHeadView.ShowNameLabel (true);
			si.SoldierHeadView.NameLabelSize = 45;
			// The first argument is isEnemy, so the HP bar is shown only for enemies in Team
			// battles, matching InitMySoldierList, which hides bars for allies in Team mode.
			si.SoldierHeadView.ShowHpBar (
				bsi.isEnemy,
				bsi.isEnemy,
				si.BattleSoldierInfo.monsterData != null && si.BattleSoldierInfo.monsterData.isBoss
			);
			si.formationIndex = index;

			MTransform mt;
			if (!bsi.isEnemy) {
				si.gameObject.transform.parent = mySoldierRoot;
				mt = _battleStartInfo.battleMapData.heroBornMTList [index];
				_mySoldierList.Add (si);

			} else {
				si.transform.parent = enemySoldierRoot;
				mt = _battleStartInfo.battleMapData.battleStageDataList [0].monsterMTList[index];
				_enemySoldierList.Add (si);
			}
			si.transform.localPosition = mt.position;
			si.transform.localRotation = mt.rotation;
			si.ChangeAnger (si.BattleSoldierInfo.propertyData.baseStartAddAnger, false, false);
			// Passes 0 when the info already carries a nonzero Hp and the full hpMax otherwise;
			// the same expression is used in both Init methods.
			si.ChangeHp (si.BattleSoldierInfo.Hp != 0f ? 0f : si.BattleSoldierInfo.propertyData.hpMax,false,false);
			si.PlayBornEff ();

		}

		/// <summary>
		/// 从个人组队战斗中删除人物
		/// </summary>
		/// <returns>The soldier.</returns>
		/// <param name="charId">Char identifier.</param>
		public int RemoveSoldier(ulong charId)
		{
			// Returns the position the soldier held in _mySoldierList when it was removed, or -1
			// when the battle is not Team mode or no soldier has that charId.
			int _formationIndex = -1;
			if (_battleStartInfo.eMapSubType != EMapSubType.Team)
			{
				GameBase.MDebug.LogWarning("暂时只会在TeamBattle中用到RemoveSoldier：战斗过程中突然添加一个人物过来");
				return _formationIndex;
			}
			
			int _count = _mySoldierList.Count;
			for (int i = 0; i < _count; i++)
			{
				SoldierInstance si = _mySoldierList[i];
				// The loop breaks right after RemoveAt, so the shifted list is never iterated
				// further and only the first match is removed.
				if (charId == si.BattleSoldierInfo.playerCharId)
				{
					si.TryStopStrongSkill();
					_formationIndex = i;
					_mySoldierList.RemoveAt(i);
					BattleResMgr.instance.DestroyRescource(si.gameObject);
					break;
				}
			}
			
			return _formationIndex;
		}

		public void KillSoldier(SoldierInstance soldierInstance) {

			// Passive skills are recalculated before the soldier is taken out of its list.
			BattleUtil.CalPassiveSkill (soldierInstance, false);

			if (_mySoldierList.Contains (soldierInstance)) {
				_mySoldierList.Remove (soldierInstance);
				if (killSoldierHandler != null) {
					killSoldierHandler (soldierInstance);
				}
				// Team battles never end here; in other modes the last ally's death ends the
				// battle after 2.5 s, and EndBattle then scores 0 stars because no ally survives.
				if (_mySoldierList.Count == 0 && _battleStartInfo.eMapSubType != EMapSubType.Team) {
					_isFighting = false;
					_readyForFightSoldierCurrentNum = 0;
					SoundMgr.PlayBG (null, false);

					// Resetting the ready count to 0 here keeps OneSoldierReadyForFight from
					// reaching its total again for this stage.
					EndBattle (EBattleEndType.Normal, 2.5f);
				}
			} else if (_enemySoldierList.Contains (soldierInstance)) {
				_enemySoldierList.Remove (soldierInstance);
				if (killSoldierHandler != null) {
					killSoldierHandler (soldierInstance);
				}
				if (_enemySoldierList.Count == 0 && _battleStartInfo.eMapSubType != EMapSubType.Team) {
					_isFighting = false;
					_readyForFightSoldierCurrentNum = 0;
					// Surviving allies drop their behaviour state, target, buffs, pause, freeze
					// and any strong skill, so nothing carries over into the next stage or the win
					// walk.
					for (int i = 0, _count = _mySoldierList.Count; i < _count; i++) {
						SoldierInstance _si = _mySoldierList [i];
						_si.ResetBtRoot ();
						_si.targetMTransform = null;
						_si.ClearBuff ();
						_si.IsPause=false;
						_si.IsFroze=false;
						_si.TryStopStrongSkill();
					}
					// On the last stage (for example index 2 of 3 stages) the final kill plays the
					// red-screen slow motion first; otherwise the after-fight story follows after
					// 1.5 s. Invoke looks the method up by its string name, so renaming
					// PlayAfterFightStory breaks this call silently.
					if (_currentStageIndex + 1 >= _totalStageNum) {
						RedScreen (soldierInstance);
					} else {
						Invoke ("PlayAfterFightStory", 1.5f);
					}
				}
			}
		}


		/// <summary>
		/// 临时存放的宝箱爆出效果，用于销毁
		/// </summary>
		private System.Collections.Generic.List<UnityEngine.GameObject> _boxDownEffects;

		/// <summary>
		/// 宝箱下落特效
		/// </summary>
		/// <param name="transform">Transform.</param>
		public void ShowBoxDown(UnityEngine.Transform transform) {

			// Drops a chest effect near the given transform, using the battle's seeded Random for
			// the horizontal offset: Next(-300, 300) / 100f gives x and z offsets from -3.00 up to
			// 2.99, with the effect raised 2 units.
			UnityEngine.GameObject go = BattleResMgr.instance.GetResource ("eff/treasure_down");
			go.transform.SetParent (effectRoot, false);
			UnityEngine.Vector3 v3 = transform.localPosition;
			go.transform.localPosition = new UnityEngine.Vector3(v3.x + Random.Next(-300, 300) / 100f, v3.y + 2f, v3.z + Random.Next(-300, 300) / 100f);
			// Deactivating and then reactivating restarts the effect if the pooled object came
			// back already active.
			go.SetActive (false);
			go.SetActive (true);

			if (_boxDownEffects == null) {
				_boxDownEffects = new System.Collections.Generic.List<UnityEngine.GameObject> ();
			}
			_boxDownEffects.Add (go);

			// The child named _transformFoot gets a capsule collider tagged teambattleBox only
			// once; a pooled object that already has the collider keeps its existing settings.
			UnityEngine.Transform t = Util.TransformUtil.FindChildAccurately (go.transform, "_transformFoot");
			UnityEngine.CapsuleCollider _collider = t.gameObject.GetComponent<UnityEngine.CapsuleCollider>();
			if (_collider == null) {
				_collider = t.gameObject.AddComponent<UnityEngine.CapsuleCollider> ();
				_collider.height = 2.5f;
				_collider.radius = 1f;
				_collider.transform.tag = "teambattleBox";
				_collider.transform.localPosition = UnityEngine.Vector3.zero;
			}
		}

		/// <summary>
		/// 清空箱子数量
		/// </summary>
		public void ClearOpenBoxEffects(){
			// Only forgets the tracked chest effects; the GameObjects themselves are not released
			// here.
			if (_boxDownEffects != null) {
				_boxDownEffects.Clear ();
			}
		}

		/// <summary>
		/// 删除某一个箱子的爆中效果
		/// </summary>
		/// <param name="go">Go.</param>
		public void RemoveBoxDownEffect(UnityEngine.GameObject go){
			_boxDownEffects.Remove (go);
		}

		/// <summary>
		/// 显示箱子打开后的特效
		/// </summary>
		/// <param name="transform">Transform.</param>
		public void ShowBoxOpen(UnityEngine.Transform transform) {
			// The opening effect is released by DestroyEffect after one second, and that coroutine
			// also shows the chest reward and fires the destroy handler.
			UnityEngine.GameObject go = BattleResMgr.instance.GetResource ("eff/treasure_open");
			go.transform.SetParent (effectRoot, false);
			go.transform.localPosition = transform.localPosition;
			go.SetActive (true);
			if (createTeamBattleRewardHandler != null) {
				createTeamBattleRewardHandler (transform);
			}
			StartCoroutine (DestroyEffect (go));
		}

		private System.Collections.IEnumerator DestroyEffect(UnityEngine.GameObject go) {
			yield return new UnityEngine.WaitForSeconds (1f);
			TeamBattleProxy.instance.ShowBoxReward ();
			BattleResMgr.instance.DestroyRescource (go);
			if (destroyTeamBattleRewardHandler != null) {
				destroyTeamBattleRewardHandler ();
			}
			StopCoroutine ("DestroyEffect");
		}


		#region 最后一击红屏
		/// <summary>
		/// Plays the last-death effect, stops the music and slows time to 20% of the chosen speed
		/// (speed 2 gives timeScale 0.4); RedScreenEnd restores the speed after 1.5 s and then
		/// schedules the after-fight story.
		/// </summary>
		private void RedScreen(SoldierInstance deadSoldier) {
			EffMgr.PlayEff (GameData.GetGameData().battleLastDeadEff, deadSoldier.transform.localPosition, GameData.GetGameData().battleLastDeadEffTime,false,false);
			SoundMgr.PlayBG (null, false);

			DelayDoSomething.Begin (1.5f, gameObject, RedScreenEnd);
			UnityEngine.Time.timeScale = instance.CurrentSpeed*0.2f;
			if (redScreenHandler != null) {
				redScreenHandler (deadSoldier);
			}
		}

		private void RedScreenEnd(object param) {
			UnityEngine.Time.timeScale = instance.CurrentSpeed;
			SoundMgr.PlayEff (gameObject, GameData.GetGameData().soundUIfightwin);
			Invoke ("PlayAfterFightStory", 1.5f);
		}
		#endregion

		#region singleton
		public static BattleProxy instance;
		/// <summary>
		/// Awake sets the static instance before any Start runs, and a second BattleProxy throws;
		/// OnDestroy clears the instance so the next battle scene can create its own.
		/// </summary>
		void Awake() {
			if (instance != null) {
				throw new System.Exception ("BattleProxy must be singleton");
			}
			instance = this;
		}
		#endregion

		#region pause
		private bool _pause;
		/// <summary>
		/// 暂停战斗：暂停后，部分表现无法停止
		/// </summary>
		/// <value><c>true</c> if pause; otherwise, <c>false</c>.</value>
		public bool Pause {
			set {
				_pause = value;
				if (_pause) {
					UnityEngine.Time.timeScale = 0;
				} else {
					UnityEngine.Time.timeScale = instance.CurrentSpeed;
				}
			}
			get {
				return _pause;
			}
		}
		#endregion

		#region Speed
		/// <summary>
		/// The speed multiplier is kept separately from Time.timeScale so that pause, red screen
		/// and EndBattle (which forces 1) can change the scale without losing the chosen speed.
		/// </summary>
		private float _currentSpeed = 1;
		public float CurrentSpeed {
			set {
				_currentSpeed = value;
				UnityEngine.Time.timeScale = _currentSpeed;
			}
			get {
				return _currentSpeed;
			}
		}
		#endregion


		#region Getter
		/// <summary>
		/// Anything not in the ally list, including a soldier already removed after death, is
		/// treated as an enemy, so this returns the ally list for it.
		/// </summary>
		public System.Collections.Generic.List<SoldierInstance> GetOpponentSoldierList(SoldierInstance si) {
			if (_mySoldierList.Contains (si)) {
				return _enemySoldierList;
			} else {
				return _mySoldierList;
			}
		}


		/// <summary>
		/// 取得自身阵营的所有器灵，包括自身自己
		/// </summary>
		/// <returns>The partner soldier list.</returns>
		/// <param name="si">Si.</param>
		public System.Collections.Generic.List<SoldierInstance> GetPartnerSoldierList(SoldierInstance si){
			if (_mySoldierList.Contains (si)) {
				return _mySoldierList;
			} else {
				return _enemySoldierList;
			}
		}

		System.Collections.Generic.List<SoldierInstance> _mySoldierList;
		public System.Collections.Generic.List<SoldierInstance> MySoldierList {
			get {
				return _mySoldierList;
			}
		}

		/// <summary>
		/// 上次统计的我方上阵人数
		/// </summary>
		private int _mySoldierListRawCount;

		/// <summary>
		/// 宝箱落地效果
		/// </summary>
		/// <value>The box down effects.</value>
		public System.Collections.Generic.List<UnityEngine.GameObject> BoxDownEffects{
			get{
				return _boxDownEffects;
			}
		}

		System.Collections.Generic.List<SoldierInstance> _enemySoldierList;
		public System.Collections.Generic.List<SoldierInstance> EnemySoldierList {
			get {
				return _enemySoldierList;
			}
		}

		private BattleStartInfo _battleStartInfo;
		public BattleStartInfo BattleStartInfo {
			get {
				return _battleStartInfo;
			}
		}

		/// <summary>
		/// One list of enemy instances per stage, built up front by InitEnemySoldierList;
		/// NextEnemySoldierList copies the current stage's list into _enemySoldierList.
		/// </summary>
		System.Collections.Generic.List<System.Collections.Generic.List<SoldierInstance>> _stageEnemyList;

		/// <summary>
		/// 总关卡数
		/// </summary>
		private int _totalStageNum;

		/// <summary>
		/// Starts at -1 so the first NextEnemySoldierList call in Start moves it to stage 0.
		/// </summary>
		private int _currentStageIndex = -1;
		public int CurrentStageIndex {
			get {
				return _currentStageIndex;
			}
		}

		/// <summary>
		/// 已经准备好战斗的人数，包括我方和敌人
		/// </summary>
		private int _readyForFightSoldierCurrentNum = -1;
		/// <summary>
		/// Set by NextEnemySoldierList to the ally count plus the current stage's enemy count, or
		/// to the ally count alone once no stage is left.
		/// </summary>
		private int _readyForFightSoldierTotalNum;

		public void OneSoldierReadyForFight() {
			// The equality test fires the story step once, when the last expected soldier reports;
			// further reports only push the count past the total.
			_readyForFightSoldierCurrentNum++;
			var _allReady = _readyForFightSoldierCurrentNum == _readyForFightSoldierTotalNum;
			if (_allReady) {
				if (!_killedAllEnemy) {
					PlayBeforeFightStory();
				} else {
					PlayBeforeFightStoryComplete();
				}
			}
		}

		public bool ReadyForFight {
			get {
				// Reading this property has a side effect: the first read after everyone is ready
				// switches _isFighting on, except after all enemies are dead. It still returns
				// false while a story is playing.
				var _res = _readyForFightSoldierCurrentNum >= _readyForFightSoldierTotalNum;
				if (_res && !_isFighting && !_killedAllEnemy) {
					_isFighting = true;
				}
				return _res && !_isPlayingStory;
			}
		}
		#endregion

		#region 战斗关键流程控制

		/// <summary>
		/// 正在播放故事
		/// </summary>
		private bool _isPlayingStory = false;
		private SoldierInstance _waitPlaySoundWinSI;
		public SoldierInstance WaitPlaySoundWinSI {
			get {
				return _waitPlaySoundWinSI;
			}
		}

		private void PlayBeforeFightStory() {
			_isPlayingStory = true;
		    // A story id of 0 means no story, and control goes straight to
		    // PlayBeforeFightStoryComplete.
		    uint _storyId = 0;
			// The first map always uses its stage-1 story; the listed PvE sub types only play
			// stage stories while the map still has 0 stars, and the stage number passed is
			// 1-based (index 0 gives 1).
			if (_battleStartInfo.mapData.mapID == GameData.GetGameData().firstMapId) {
				_storyId = MapData.GetMapData (GameData.GetGameData().firstMapId).GetStoryId (1, EStoryPos.BeforeFight);
			}else if (_battleStartInfo.eMapSubType == EMapSubType.Normal
				|| _battleStartInfo.eMapSubType == EMapSubType.Hard
				|| _battleStartInfo.eMapSubType == EMapSubType.Epic
				|| _battleStartInfo.eMapSubType == EMapSubType.Activity
				|| _battleStartInfo.eMapSubType == EMapSubType.GodChallenge) {
				if (MapProxy.instance.CurrentBattleMapInfo.m_uiStar == 0) {
					_storyId = _battleStartInfo.mapData.GetStoryId ((byte)(_currentStageIndex + 1), EStoryPos.BeforeFight);
				}
			}
			if (_storyId > 0) {
				StoryController.instance.PlayStory (_storyId, PlayBeforeFightStoryComplete);
			} else {
				PlayBeforeFightStoryComplete ();
			}
		}

		private void PlayBeforeFightStoryComplete() {
			_isPlayingStory = false;
			// After the last stage this call comes from the win-walk readiness, so it only picks a
			// random surviving ally for the win sound and leaves it in WaitPlaySoundWinSI for
			// others to play.
			if (_killedAllEnemy) {
				// 战斗结束，播放声音
				var _count = _mySoldierList.Count;
				if (_count > 0) {
					var _index = _random.Next (0, _count);
					_waitPlaySoundWinSI = _mySoldierList [_index];
				}
			} else {
				// 开始战斗
				if (stageStartHandler != null) {
					stageStartHandler (_currentStageIndex, _totalStageNum);
				}
				// The countdown is stopped before it is restarted so that two timers never run at
				// once; both calls use the string name, which StopCoroutine needs to find it.
				StopCoroutine ("CalStageLeftTime");
				StartCoroutine ("CalStageLeftTime");

				var _count = _mySoldierList.Count;
				if (_count > 0) {
					var _index = _random.Next (0, _count);
					var _si = _mySoldierList [_index];
					SoundMgr.PlayEff (_si.gameObject, _si.BattleSoldierInfo.soundBattleReady);
				}
				((Observers.Interfaces.INotifier)Observers.Facade.Instance).SendNotification ("NEW_HAND_CHECKING_STAGE_CONDITION");
			}

			GameBase.MDebug.Log("PlayBeforeFightStoryComplete");
		}

		/// <summary>
		/// Picks the after-fight story with the same rules as PlayBeforeFightStory, using
		/// EStoryPos.AfterFight.
		/// </summary>
		private void PlayAfterFightStory() {
			_isPlayingStory = true;

			uint _storyId = 0;
			if (_battleStartInfo.mapData.mapID == GameData.GetGameData().firstMapId) {
				_storyId = MapData.GetMapData (GameData.GetGameData().firstMapId).GetStoryId (1, EStoryPos.AfterFight);
			} else if (_battleStartInfo.mapData.mapID != GameData.GetGameData().firstMapId) {
				if (_battleStartInfo.eMapSubType == EMapSubType.Normal
                    || _battleStartInfo.eMapSubType == EMapSubType.Hard
                    || _battleStartInfo.eMapSubType == EMapSubType.Epic
                    || _battleStartInfo.eMapSubType == EMapSubType.Activity
					|| _battleStartInfo.eMapSubType == EMapSubType.GodChallenge) {
					if (MapProxy.instance.CurrentBattleMapInfo.m_uiStar == 0) {
						_storyId = _battleStartInfo.mapData.GetStoryId ((byte)(_currentStageIndex + 1), EStoryPos.AfterFight);
					}
				}
			}
			GameBase.MDebug.Log ("PlayAfterFightStory" + _storyId);
			if (_storyId > 0) {
				StoryController.instance.PlayStory (_storyId, PlayAfterFightStoryComplete);
			} else {
				PlayAfterFightStoryComplete ();
			}
		}
		private void PlayAfterFightStoryComplete() {

			// Stops the countdown so a stage that is already won cannot time out during the break
			// between stages.
			StopCoroutine ("CalStageLeftTime");

			if (stageEndHandler != null) {
				stageEndHandler (_currentStageIndex);
			}

			for (int i = 0, _count = _mySoldierList.Count; i < _count; i++) {
				SoldierInstance _si = _mySoldierList [i];
				_si.ResetBtRoot ();
				_si.targetMTransform = null;
				_si.ClearBuff ();
			}
			// NextEnemySoldierList advances the stage and also resets the ready counters, so
			// soldiers walking to the new positions report in again and restart the pre-fight
			// cycle.
			if (NextEnemySoldierList()) {
				// 后面还有小关卡
				for (int i = 0, _count = _enemySoldierList.Count; i < _count; i++) {
					SoldierInstance _si = _enemySoldierList [i];
					_si.ResetBtRoot ();
					_si.targetMTransform = null;
					_si.ClearBuff ();
				}
				Invoke ("SetSoldierTargetPos", GameData.GetGameData().battleStageIntervalTime);
			} else {
				// 全部小关卡已打完
				_killedAllEnemy = true;
				for (int i = 0, _count = _mySoldierList.Count; i < _count; i++) {
					SoldierInstance _si = _mySoldierList [i];
					_si.SoldierHeadView.ShowHpBar (false, false, false);
					_si.SoldierHeadView.ShowNameLabel (false);
				}

				Invoke ("SetSoldierTargetPos", GameData.GetGameData().battleStageIntervalTime);

				MapInfo mapInfo = MapProxy.instance.CurrentBattleMapInfo;

				if (_battleStartInfo.eMapSubType == EMapSubType.Normal
                    || _battleStartInfo.eMapSubType == EMapSubType.Hard
                    || _battleStartInfo.eMapSubType == EMapSubType.Epic) {
					// BattlePassView opens only for a first clear, meaning the map still has 0
					// stars, of Normal, Hard or Epic maps; LaterEndBattle closes it for those same
					// sub types.
					if (mapInfo != null && mapInfo.m_uiStar == 0) {
						UIMgr.instance.Open (BattlePassView.PrefabPath);
					}
				}
				mapInfo = null;
			}
		}
		#endregion

		#region 计时器
		
		/// <summary>
		/// 当前关卡剩余的时间，负数表示已超时
		/// </summary>
		private int _stateLeftTime;
		/// <summary>
		/// Counts down once per second of scaled time, so a pause freezes it and a speed-up runs it
		/// faster. With qualificationTime 3 the handler receives 3, 2, 1, 0, and at 0 the battle
		/// ends as TimeOver after 1.2 s; a time of 0 or less ends the battle at once.
		/// </summary>
		private IEnumerator CalStageLeftTime() {
			UnityEngine.WaitForSeconds wfs = new UnityEngine.WaitForSeconds (1);
			_stateLeftTime = (int)_battleStartInfo.mapData.qualificationTime;
			if (countDownHandler != null) {
				countDownHandler (_stateLeftTime);
			}
			if (_stateLeftTime <= 0) {
				EndBattle (EBattleEndType.TimeOver, 1.2f);
				yield break;
			}
			while (true) {
				yield return wfs;
				_stateLeftTime--;
				if (_stateLeftTime < 0) {
					_stateLeftTime = 0;
				}
				if (countDownHandler != null) {
					countDownHandler (_stateLeftTime);
				}
				if (_stateLeftTime == 0) {
					EndBattle (EBattleEndType.TimeOver, 1.2f);
					yield break;
				}
			}
		}
		#endregion

		/// <summary>
		/// Seeded in Start from BattleStartInfo.randomSeed, so the same seed replays the same
		/// sequence of box offsets and random soldier picks.
		/// </summary>
		private System.Random _random;

		public System.Random Random {
			get {
				return _random;
			}
		}


		/// <summary>
		/// 玩家战斗前的角色级别
		/// </summary>
		private uint _cachedLevel;
		/// <summary>
		/// 玩家战斗前的角色级别的经验
		/// </summary>
		private uint _cachedExp;

		/// <summary>
		/// 战斗前此关卡是否已评星
		/// </summary>
		private byte _cachedStarNum;

		public uint CachedLevel {
			get {
				return _cachedLevel;
			}
		}
		public uint CachedExp {
			get {
				return _cachedExp;
			}
		}
		public byte CachedStarNum {
			get {
				return _cachedStarNum;
			}
		}

		/// <summary>
		/// The order matters: enemies must be built first so that _stageEnemyList and
		/// _totalStageNum exist, allies next because NextEnemySoldierList reads their count, and
		/// only then is stage 0 activated, which SetSoldierTargetPos needs for its index.
		/// </summary>
		private System.Collections.IEnumerator Start() {
			UnityEngine.Font font = GameBase.ResMgr.ResMgr.instance.Load<UnityEngine.Font>("font/normal_fontbd");
			poolA.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolB.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolC.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolD.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolE.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolF.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolG.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolH.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolI.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolJ.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolK.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;
			poolL.prefab.GetComponentsInChildren<UILabel> (true)[0].trueTypeFont = font;

			// Throws if the static-geometry root with this path is missing, then combines it for
			// static batching.
			UnityEngine.GameObject staticBatchRoot = UnityEngine.GameObject.Find ("/1");
			if (staticBatchRoot == null) {
				throw new System.Exception ("BattleProxy staticBatchRoot must not be null!!");
			}
			UnityEngine.StaticBatchingUtility.Combine (staticBatchRoot);

			_cachedLevel = GameProxy.instance.PlayerInfo.GetBaseRes (EBaseResType.Level);
			_cachedExp = GameProxy.instance.PlayerInfo.GetBaseRes (EBaseResType.Exp);
			_battleStartInfo = GameController.instance.BattleStartInfo;
			_random = new System.Random ((int)_battleStartInfo.randomSeed);

			MapInfo mapInfo = MapProxy.instance.GetMapInfo (_battleStartInfo.mapData.mapID);
			if (mapInfo != null) {
				_cachedStarNum = (byte)mapInfo.m_uiStar;
			}

			switch (_battleStartInfo.eMapSubType) {
			case EMapSubType.Team:
				TeamBattleProxy.instance.ResetRewardData();
				UIMgr.instance.Open<BattleView> ("ui/team_battle/team_battle_view", EUILayer.MainUI);
				gameObject.AddComponent<TeamBattleInstance>();
				// Team battles count as fighting from the start and use the team battle view plus
				// a TeamBattleInstance component.
				_isFighting = true;
				break;
			default:
				UIMgr.instance.Open<BattleView> (BattleView.PrefabPath, EUILayer.MainUI);
				
				break;
			}

			InitEnemySoldierList ();
			InitMySoldierList ();
			NextEnemySoldierList ();

			UnityEngine.Vector3 cameraCenterPos;
			// Team battles centre the born camera on the enemies with a fixed offset at ground
			// height; other modes centre it on the allies at height 2.
			if (_battleStartInfo.eMapSubType == EMapSubType.Team) {
				cameraCenterPos = BattleUtil.GetSoldierCenterPos (_enemySoldierList);
				cameraCenterPos += new UnityEngine.Vector3 (0.6f, 0f, 1.6f);
				cameraCenterPos.y = 0f;
			} else {
				cameraCenterPos = BattleUtil.GetSoldierCenterPos (_mySoldierList);
				cameraCenterPos.y = 2f;
			}
			BattleCameraController.instance.PlayBornCameraEff (cameraCenterPos);

			SetSoldierTargetPos ();

			// Allies stay hidden and paused from InitMySoldierList until one frame has ended, then
			// are shown with their born effect and unpaused.
			yield return new UnityEngine.WaitForEndOfFrame ();

			SoundMgr.PlayBG (_battleStartInfo.mapData.bgmResName, true);

			for (sbyte i = 0, count = (sbyte)_mySoldierList.Count; i < count; i++) {
				SoldierInstance si = _mySoldierList [i];
				si.gameObject.SetActive (true);
				si.IsPause = false;
				si.PlayBornEff ();
			}

			if (battleStartHandler != null) {
				battleStartHandler ();
			}
		}

		/// <summary>
		/// 相机的胜利特效播放完毕
		/// </summary>
		private void WinCameraEffEndAction() {
			// Unsubscribes itself first, so a later win camera effect cannot end the battle twice.
			BattleCameraController.instance.winCameraEffEndAction -= WinCameraEffEndAction;
			EndBattle (EBattleEndType.Normal, 1.5f);
		}

		private void OnDestroy() {
			// Puts timeScale back to 1, since pause or red screen may have left it at 0 or slowed,
			// and clears the singleton for the next scene.
			UnityEngine.Time.timeScale = 1;
			instance = null;
			BattleResMgr.instance.Clear ();
		}

		/// <summary>
		/// 设置士兵的目标点，从死光场地返回
		/// </summary>
		private void SetSoldierTargetPos() {
			// After the last stage, allies walk to heroWinMTList by their formation index and the
			// win camera's end callback ends the battle; the first newbie battle skips this and
			// ends at once.
			if (_killedAllEnemy) {
				if(!NewHandProxy.instance.isFirstNewHandBattle){
					for (int i = 0, _count = _mySoldierList.Count; i < _count; i++) {
						SoldierInstance _si = _mySoldierList [i];
						_si.targetMTransform = _battleStartInfo.battleMapData.heroWinMTList [_si.formationIndex];
					}
					BattleCameraController.instance.winCameraEffEndAction += WinCameraEffEndAction;
					UnityEngine.Vector3 winCenterPos = BattleUtil.GetCenterPos (_battleStartInfo.battleMapData.heroWinMTList);
					BattleCameraController.instance.PlayWinCameraEff (winCenterPos);
				}else{
					EndBattle (EBattleEndType.Normal, 0);
				}
			} else {
				// During stages, allies take the current stage's heroMTList slot by formation
				// index, while enemies target their own current transform, so they stay where they
				// stand.
				BattleStageData bsd = _battleStartInfo.battleMapData.battleStageDataList [_currentStageIndex];
				for (int i = 0, _count = _mySoldierList.Count; i < _count; i++) {
					SoldierInstance _si = _mySoldierList [i];
					_si.targetMTransform = bsd.heroMTList [_si.formationIndex];
				}
				for (int i = 0, _count = _enemySoldierList.Count; i < _count; i++) {
					SoldierInstance _si = _enemySoldierList [i];
					_si.targetMTransform = new MTransform (_si.transform);
				}
			}
		}

		private void InitEnemySoldierList () {
			_enemySoldierList = new System.Collections.Generic.List<SoldierInstance> ();
			System.Collections.Generic.List<System.Collections.Generic.List<BattleSoldierInfo>> _list = new System.Collections.Generic.List<System.Collections.Generic.List<BattleSoldierInfo>> ();
			ushort _addAngerEnemy = _battleStartInfo.mapData.addAngerEnemy;

			// PvE sub types build one list per stage; each empty slot (null or monsterId 0) gets a
			// null so that later slot indices still line up with monsterMTList. The PvP-like sub
			// types use a single stage from enemySoldierInfoList. Sub types in neither group give
			// no stages at all.
			switch (_battleStartInfo.eMapSubType) {
			case EMapSubType.Normal:
			case EMapSubType.Hard:
			case EMapSubType.Activity:
			case EMapSubType.Guild_Territory:
			case EMapSubType.Epic:
			case EMapSubType.GodChallenge:
			case EMapSubType.SearchDragonBoss:
				for (int stageSeq = 0, _count = _battleStartInfo.battleMapData.battleStageDataList.Count; stageSeq < _count; stageSeq++) {
					BattleStageData bsd = _battleStartInfo.battleMapData.battleStageDataList [stageSeq];
					System.Collections.Generic.List<BattleSoldierInfo> _list2 = new System.Collections.Generic.List<BattleSoldierInfo> ();
					for (sbyte formationIndex = 0, count = (sbyte)bsd.battleMonsterDataList.Count; formationIndex < count; formationIndex++) {
						BattleMonsterData bmd = bsd.battleMonsterDataList [formationIndex];
						if (bmd == null || bmd.monsterId == 0) {
							_list2.Add (null);
							continue;
						}
						MonsterData md = MonsterData.GetMonsterData (bmd);
						BattleSoldierInfo bsi = new BattleSoldierInfo (md, null, null, formationIndex, true);
						_list2.Add (bsi);
					}
					_list.Add (_list2);
				}
				break;
			case EMapSubType.Team:
			case EMapSubType.Arena:
			case EMapSubType.Expedition:
			case EMapSubType.WorldBoss:
			case EMapSubType.Guild:
			case EMapSubType.Treasure:
			case EMapSubType.Guild_War:
			case EMapSubType.PK:
			case EMapSubType.ServerJiFenWar:
			case EMapSubType.ServerZhengbaWar:
			case EMapSubType.SearchDragonPlayer:
			case EMapSubType.Uncharted:
				_list.Add (_battleStartInfo.enemySoldierInfoList);
				break;
			}

			_stageEnemyList = new System.Collections.Generic.List<System.Collections.Generic.List<SoldierInstance>> ();
			for (int i = 0, _count = _list.Count; i < _count; i++) {
				System.Collections.Generic.List<SoldierInstance> _list2 = new System.Collections.Generic.List<SoldierInstance> ();
				// Stage i reads its layout from battleStageDataList[i], so single-stage modes use
				// the first entry's monsterMTList for enemy positions.
				BattleStageData bsd = _battleStartInfo.battleMapData.battleStageDataList[i];
				System.Collections.Generic.List<BattleSoldierInfo> _list3 = _list [i];
				for (sbyte formationIndex = 0, count = (sbyte)_list3.Count; formationIndex < count; formationIndex++) {
					BattleSoldierInfo bsi = _list3 [formationIndex];
					// Null slots are skipped, and in Guild battles so are enemies with 0 Hp; the
					// loop index still moves on, so the others keep their original formation slot.
					if (bsi == null || (_battleStartInfo.eMapSubType == EMapSubType.Guild && bsi.Hp == 0)) {
						continue;
					}

					bsi.isEnemy = true;
					bsi.formulaIndex = formationIndex;
					SoldierInstance si = BattleResMgr.instance.GetSoldierInstance (bsi);
					// In PvP modes DynamicHpMax is hpMax times the configured baoDiHPMaxPercent;
					// InitMySoldierList applies the same rule to allies.
					if(GameData.GetGameData().IsPvp(_battleStartInfo.eMapSubType)){
						si.BattleSoldierInfo.DynamicHpMax=
							si.BattleSoldierInfo.propertyData.hpMax*GameData.GetGameData().baoDiHPMaxPercent;
					}
					si.transform.parent = enemySoldierRoot;
					si.SoldierHeadView.ShowNameLabel (true);
					si.ShowFootShadow (true);
					Util.TransformUtil.SetLayerRecursion (si.SoldierHeadView.transform, UnityEngine.LayerMask.NameToLayer ("SoldierHeadView"));
					si.SoldierHeadView.NameLabelSize = 45;
					si.SoldierHeadView.ShowHpBar (true, bsi.isEnemy, si.BattleSoldierInfo.monsterData != null && si.BattleSoldierInfo.monsterData.isBoss);
					MTransform mt = bsd.monsterMTList[formationIndex];
					si.transform.localPosition = mt.position;
					si.transform.localRotation = mt.rotation;
					si.formationIndex = formationIndex;
					si.ChangeAnger (si.BattleSoldierInfo.propertyData.baseStartAddAnger + _addAngerEnemy, false, false);
					// Enemies start hidden; NextEnemySoldierList shows only the stage that becomes
					// current.
					si.gameObject.SetActive (false);
					si.ChangeHp (si.BattleSoldierInfo.Hp != 0f ? 0f : si.BattleSoldierInfo.propertyData.hpMax,false,false);
					_list2.Add (si);
				}
				_stageEnemyList.Add (_list2);
			}
			_totalStageNum = _stageEnemyList.Count;
		}

		/// <summary>
		/// 初始化自已的人物
		/// </summary>
		private void InitMySoldierList() {
			//是否显示HpBar
			bool isShow = !(_battleStartInfo.eMapSubType == EMapSubType.Team);
			ushort addAngerMy = _battleStartInfo.mapData.addAngerMy;

			_mySoldierList = new System.Collections.Generic.List<SoldierInstance> ();
			for (sbyte i = 0, count = (sbyte)_battleStartInfo.mySoldierInfoList.Count; i < count; i++) {
				BattleSoldierInfo bsi = _battleStartInfo.mySoldierInfoList [i];
				// Skipped null entries still advance i, so each ally keeps the formation slot and
				// heroBornMTList point of its list position.
				if (bsi == null) {
					continue;
				}

				SoldierInstance si = BattleResMgr.instance.GetSoldierInstance (bsi);
				
				if(GameData.GetGameData().IsPvp(_battleStartInfo.eMapSubType)){
					si.BattleSoldierInfo.DynamicHpMax=
						si.BattleSoldierInfo.propertyData.hpMax*GameData.GetGameData().baoDiHPMaxPercent;
				}

				si.ShowFootShadow (true);
				// 此为射线检测手指划叉时使用
				Util.TransformUtil.SetLayerRecursion (si.SoldierHeadView.transform, UnityEngine.LayerMask.NameToLayer ("SoldierHeadView"));
				si.SoldierHeadView.ShowNameLabel (true);
				si.SoldierHeadView.NameLabelSize = 45;
				si.SoldierHeadView.ShowHpBar (isShow, bsi.isEnemy, si.BattleSoldierInfo.monsterData != null && si.BattleSoldierInfo.monsterData.isBoss);

				si.formationIndex = i;
				si.gameObject.transform.parent = mySoldierRoot;
				MTransform mt = _battleStartInfo.battleMapData.heroBornMTList [i];
				si.gameObject.transform.localPosition = mt.position;
				si.gameObject.transform.localRotation = mt.rotation;

				si.ChangeAnger (si.BattleSoldierInfo.propertyData.baseStartAddAnger + addAngerMy, false, false);
				si.ChangeHp (si.BattleSoldierInfo.Hp != 0f ? 0f : si.BattleSoldierInfo.propertyData.hpMax,false,false);
				_mySoldierList.Add (si);
				si.IsPause = true;
				si.gameObject.SetActive (false);
			}

			// Snapshot of the starting ally count, which the star rating uses to count deaths.
			_mySoldierListRawCount = _mySoldierList.Count;
		}

		/// <summary>
		/// 下个关卡
		/// </summary>
		/// <returns><c>true</c>, if enemy soldier list was nexted, <c>false</c> otherwise.</returns>
		private bool NextEnemySoldierList() {
			// The ally count always goes into the ready total, even when no stage remains, so the
			// win walk also waits for every ally to report ready.
			_readyForFightSoldierCurrentNum = 0;
			_readyForFightSoldierTotalNum = _mySoldierList.Count;
			_currentStageIndex++;
			// Running past the last stage clamps the index back to the last one (3 stages: 2 goes
			// to 3, then back to 2) and returns false without touching the enemy list.
			if (_currentStageIndex >= _totalStageNum) {
				_currentStageIndex = _totalStageNum - 1;
				return false;
			}
			// From the second stage on, each ally recovers baseAngerRec anger and baseHpRec HP
			// before the new enemies appear.
			if (_currentStageIndex != 0) {
				// 更换新的非第一关关卡时，玩家的属性会部分恢复
				for (int i = 0, _count = _mySoldierList.Count; i < _count; i++) {
					SoldierInstance _si = _mySoldierList [i];
					_si.ChangeAnger (_si.BattleSoldierInfo.propertyData.baseAngerRec, true, false);
					_si.ChangeHp (_si.BattleSoldierInfo.propertyData.baseHpRec,false,false);
				}
			}
			_enemySoldierList.Clear ();
			_enemySoldierList.AddRange (_stageEnemyList [_currentStageIndex]);
			_readyForFightSoldierTotalNum += _enemySoldierList.Count;
			for (int i = 0, _count = _enemySoldierList.Count; i < _count; i++) {
				SoldierInstance _si = _enemySoldierList [i];
				_si.gameObject.SetActive (true);
			}
			// Passive skills are recalculated once the new enemy set is in place.
			BattleUtil.CalPassiveSkill ();
			return true;
		}

		private EBattleEndType _eBattleEndType;
		private byte _starNum;
		/// <summary>
		/// 结束战斗
		/// </summary>
		/// <param name="eBattleEndType">E battle end type.</param>
		/// <param name="delayTime">Delay time.</param>
		public void EndBattle(EBattleEndType eBattleEndType, float delayTime) {
			_eBattleEndType = eBattleEndType;
			// Forces normal time so the delayed end and the result UI run at real speed, without
			// changing the chosen CurrentSpeed.
			UnityEngine.Time.timeScale = 1;
			_isFighting = false;
			StopCoroutine ("CalStageLeftTime");
			BattleComboController.instance.enabled = false;

			switch (_eBattleEndType) {
			case EBattleEndType.Skip:
				_starNum = 0;
				break;
			default:
				// Stars are 0 when no ally survives, or when enemies or stages remain (as on a
				// timeout); otherwise they come from deaths. For example, 5 starting allies with 4
				// alive is 1 death, which gives 2 stars, and two or more deaths give 1 star.
				int _surplusSoldierCount = _mySoldierList.Count;
				if (_surplusSoldierCount <= 0) {
					_starNum = 0;
				} else if (_enemySoldierList.Count > 0 || _currentStageIndex + 1 < _totalStageNum) {
					_starNum = 0;
				} else {
					int _dieCount = (_mySoldierListRawCount - _surplusSoldierCount);
					if (_dieCount <= 0) {
						_starNum = 3;
					} else if (_dieCount <= 1) {
						_starNum = 2;
					} else {
						_starNum = 1;
					}
				}
				break;
			}
			// On a loss, every soldier on both sides stops its strong skill and its behaviour so
			// that nothing keeps acting behind the result screen.
			if (_starNum == 0) {
				for (int i = 0, _count = _enemySoldierList.Count; i < _count; i++) {
					SoldierInstance _si = _enemySoldierList [i];
					_si.TryStopStrongSkill();
					_si.ResetBtRoot ();
					_si.targetMTransform = null;
					_si.ClearBuff ();
				}
				for (int i = 0, _count = _mySoldierList.Count; i < _count; i++) {
					SoldierInstance _si = _mySoldierList [i];
					_si.TryStopStrongSkill();
					_si.ResetBtRoot ();
					_si.targetMTransform = null;
					_si.ClearBuff ();
				}
			}

			// A new EndBattle call replaces any pending delayed end instead of adding a second
			// one.
			StopCoroutine ("LaterEndBattle");
			StartCoroutine ("LaterEndBattle", delayTime);
		}
		public EBattleEndType EBattleEndType {
			get {
				return _eBattleEndType;
			}
		}
		private System.Collections.IEnumerator LaterEndBattle (float delayTime) {
			// The wait uses scaled time, which EndBattle has just set back to 1.
			if (delayTime > 0) {
				yield return new UnityEngine.WaitForSeconds (delayTime);
			}
			switch (_battleStartInfo.eMapSubType) {
			case EMapSubType.Team:
				UI.UIMgr.instance.Close ("ui/team_battle/team_battle_view");
				break;
			case EMapSubType.Normal:
			case EMapSubType.Hard:
			case EMapSubType.Epic:
				UI.UIMgr.instance.Close (BattleView.PrefabPath);
				UI.UIMgr.instance.Close (BattlePassView.PrefabPath);
				break;
			default:
				UI.UIMgr.instance.Close (BattleView.PrefabPath);
				break;
			}

			// 非新手首场战斗时，打开战斗结果界面
			if (!NewHandProxy.instance.isFirstNewHandBattle) {
				switch (instance.BattleStartInfo.eMapSubType) {
				case EMapSubType.Team:
					break;
				case EMapSubType.PK:
					UI.UIMgr.instance.Open<BattleResultView> (BattleResultView.PrefabPath);
					SetRewardGameResDataList (null);
					break;
				default:
					UI.UIMgr.instance.Open<BattleResultView> (BattleResultView.PrefabPath);
					break;
				}
			}

			// The end handler runs last, after views are closed or opened, and receives the star
			// count worked out in EndBattle or changed later by SetRewardGameResDataList.
			if (battleEndHandler != null) {
				battleEndHandler (_eBattleEndType, _starNum);
			}
		}

		public void SetRewardGameResDataList(System.Collections.Generic.List<GameResData> rewardGameResDataList) {
			// 255 is the "no server star count" value, so this overload keeps the current
			// _starNum.
			SetRewardGameResDataList (rewardGameResDataList, false, false, 255);
		}

		public void SetRewardGameResDataList(System.Collections.Generic.List<GameResData> rewardGameResDataList, byte serverReturnStarNum) {
			SetRewardGameResDataList (rewardGameResDataList, false, false, serverReturnStarNum);
		}

		/// <summary>
		/// 设置该次战斗的奖励物品列表，设置该字段将会使其覆盖PVE中的数据判断
		/// </summary>
		/// <param name="rewardGameResDataList">Reward game resource data list.</param>
		/// <param name="isSkip">If set to <c>true</c> is skip.</param>
		/// <param name="isWin">If set to <c>true</c> is win.</param>
		/// <param name="serverReturnStarNum">服务器返回的星数，255表示不使用</param>
		public void SetRewardGameResDataList(System.Collections.Generic.List<GameResData> rewardGameResDataList, 
			bool isSkip, bool isWin, byte serverReturnStarNum = 255) {

			
			// A skipped battle gets 3 stars on a win and 0 on a loss, and the losing side plays
			// its death effect and is hidden.
			if (isSkip) {			
				_starNum = isWin ? (byte)3 : (byte)0;

				SoldierInstance si;
				if (isWin) {
					for (int i = 0, _count = _enemySoldierList.Count; i < _count; i++) {
						si = _enemySoldierList [i];
						si.PlayDeadEff ();
						si.gameObject.SetActive (false); 
					}
				} else {
					for (int i = 0, _count = _mySoldierList.Count; i < _count; i++) {
						si = _mySoldierList [i];
						si.PlayDeadEff ();
						si.gameObject.SetActive (false);
					}
				}
			}

			// Any server star count below 255 overrides both the local rating and the skip result.
			if (serverReturnStarNum < 255) {
				_starNum = serverReturnStarNum;
			}

			// 暂时屏蔽战斗扫荡对超时或失败后（0星）的奖励显示
			if (_starNum == 0) {
				_battleStartInfo.rewardGameResDataList = new System.Collections.Generic.List<GameResData> ();
			}
			if (rewardGameResDataList != null) {
				_battleStartInfo.rewardGameResDataList = rewardGameResDataList;
			}

			// 设置回奖励数据
			BattleResultView resultView = UI.UIMgr.instance.Get<BattleResultView> (BattleResultView.PrefabPath);
			if (resultView != null) {
				resultView.SetBattleResult(_eBattleEndType,_starNum,_battleStartInfo);			
			}
		}

	}
}
