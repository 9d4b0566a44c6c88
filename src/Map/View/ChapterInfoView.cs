/*
 * Shows one chapter or activity as a scrolling list of map buttons, together with the selected
 * map's boss model, rewards, star progress, chests and fight, clear and reset buttons. The opener
 * sets the content with SetChapterInfoAndType or SetActivityInfoAndType. OnStartProc then builds
 * the list through InitChapterInfoWin or InitChapterInfoWinEx, and ResetNewMapIndicator picks a
 * map, which flows through the MapInfo setter into InitMapInfoWin. Button clicks send requests
 * through MapController or open other views. Proxy events for challenge results, level ups, resets
 * and chest rewards rebuild or refresh parts of the window. Most methods read the shared state in
 * m_MapInfo, m_eCurMapSubType, listMapInfo and m_dictMapBtn.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Map.Model;
using Zenlavio.Util;
using Zenlavio.Hero.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Helper;
using Zenlavio.Hero.View;
using Zenlavio.Mgr;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using System;
using Zenlavio.UI.Component;
using Zenlavio.NewHand.Controller;
using Zenlavio.NewHand.Model;
using Zenlavio.Map.Controller;
using Zenlavio.ResSystemTips;
using Zenlavio.Refresh.Model;
using Zenlavio.Tips.View;
using GameBase.ResMgr;
using Zenlavio.Vip.Model;
using Zenlavio.Hero.Controller;
using Observers;
using Observers.Interfaces;


namespace Zenlavio.Map.View
{
	public class ChapterInfoView : BaseView
	{
		/// <summary>
		/// Prefab path used both to open this view and, in RealClose and Proc_ActivityNotify, to
		/// close it through UIMgr.
		/// </summary>
		public const string m_strPrefabPath = "ui/map/chapter_info_view";
		private const string BACKGROUND = "guanka_chuzhan_guangquan";
		private const string HERO_BACKGROUND = "wujiang_xinxibg";
		private const string LIST_BACKGROUND = "wujiang_huawen_bg";
		/// <summary>
		/// Boss data loaded by the MapInfo setter and read later by RefreshBossModel, so a map must
		/// be assigned before the model is built.
		/// </summary>
		private MonsterData _enemyData;
		private SoldierInstance _soldierInstance;

		public Transform m_tranChapterModelRoot;
		public UIScrollView m_svMapList;
		public UIGrid m_gdMapList;
		public MapBtnView m_T_MapBtn;
		public GameObject m_goChestsPanel;
		public UIProgressBar m_pbStarsProgress;
		public UILabel m_lbStarsCount;
		public UILabel m_lbActivityDescription;
		/// <summary>
		/// Expected to hold at least three chests in copper, silver, gold order, because RestChests
		/// and the required-star labels address indexes 0 to 2 directly.
		/// </summary>
		public List<ChestView> chests;
		public UILabel copperChestRequiredStarCountLabel;
		public UILabel silverChestRequiredStarCountLabel;
		public UILabel goldChestReuqiredStarCountLabel;
		public UILabel m_lbClearMap;
		public UILabel m_lbResetMap;
		public UILabel m_lbFight;
		public UILabel m_lbSetHero;
		public UIButton m_ClearMapBtn;
		public GameObject m_FightBtn;
		public UILabel m_RewardTypeLabel;
		public GameObject m_containerPassReward;
		public GameObject m_sprRewardGold;
		public UILabel m_lbRewardGold;
		public UILabel m_lbRewardExp;
		public UILabel myPowerLabel;
		public UILabel recommendPowerLabel;
		public UILabel m_lbNextBossMapDescription;
		public UILabel nextBossNameLabel;
		public UIPanel uiPanel;
		public UITexture m_textureBg;
		public UIScrollView svRewards;
		public UIGrid gdRewards;
		public UILabel lbActivityRemainTimes;
		public UITexture textureListBg;
		public UITexture textureHeroBg;

		// a dictionary used for quickly finding MapBtnView by mapID
		private Dictionary<uint, MapBtnView> m_dictMapBtn;
		/// <summary>
		/// Filled by SetChapterInfoAndType for Normal, Hard and Epic views; the chest,
		/// star-requirement and level-up code read it in those modes.
		/// </summary>
		private ChapterInfo m_ChapterInfo;
		/// <summary>
		/// Filled by SetActivityInfoAndType for Activity and GodChallenge views;
		/// InitChapterInfoWinEx reads its enterCount and challenge count for the remaining-times
		/// label.
		/// </summary>
		private ActivityInfo m_ActivityInfo;
		/// <summary>
		/// Blocks a second challenge request after ClickFight has sent one; in this class only
		/// DailyRefresh sets it back to false.
		/// </summary>
		private bool hasClickedFight = false;
		/// <summary>
		/// Mode of the whole window, chosen by the Set...AndType methods; it decides which builder
		/// runs and which branch the MapInfo setter and RefreshBossModel take.
		/// </summary>
		private EMapSubType m_eCurMapSubType = EMapSubType.Normal;
		/// <summary>
		/// Maps of the current chapter or activity in display order, as returned by
		/// MapProxy.GetMapInfoList for the chosen subtype.
		/// </summary>
		private List<MapInfo> listMapInfo = new List<MapInfo>();
		/// <summary>
		/// Currently selected map; nearly every button, reward and challenge-count check
		/// dereferences it, so it must be set before those run.
		/// </summary>
		private MapInfo m_MapInfo;

		/// <summary>
		/// Button currently drawn as chosen; only the MapBtnView setter changes it, which keeps the
		/// chosen marker on one button at a time.
		/// </summary>
		private MapBtnView _mapBtnView;

		public ChapterInfoView ()
		{
		}

		/// <summary>
		/// Write-only property that selects a map. Besides storing it, it reloads both background
		/// textures and, depending on the window mode rather than the map's own subtype, loads the
		/// boss data and fills the boss name. Only Normal, Hard and Epic also set the map
		/// description, because InitChapterInfoWinEx hides that label for activities.
		/// </summary>
		public MapInfo MapInfo {
			set {
				m_MapInfo = value;

				textureListBg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + LIST_BACKGROUND);
				textureHeroBg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + HERO_BACKGROUND);
				switch (m_eCurMapSubType) {
				case EMapSubType.Normal:
				case EMapSubType.Hard:
				case EMapSubType.Epic:
					uint bossDataID = m_MapInfo.data.bossID;
					_enemyData = MonsterData.GetMonsterData (bossDataID);
					nextBossNameLabel.text = Language.GetLanguageById (m_MapInfo.data.bossNameUIWord);
					m_lbNextBossMapDescription.text = Language.GetLanguageById (m_MapInfo.data.desWordsID);
					break;
				case EMapSubType.Activity:
				case EMapSubType.GodChallenge:
					_enemyData = MonsterData.GetMonsterData (m_MapInfo.data.bossID);
					nextBossNameLabel.text = Language.GetLanguageById (m_MapInfo.data.bossNameUIWord);
					break;
				}
			}
		}

		/// <summary>
		/// Moves the chosen marker and background highlight from the previous button to the new
		/// one. Passing null only clears the old highlight.
		/// </summary>
		public MapBtnView MapBtnView {
			set {
				if (_mapBtnView != null) {
					_mapBtnView.currentChosenStageMark.gameObject.SetActive (false);
					_mapBtnView.SetBgColorAsChosen (false);
				}
				_mapBtnView = value;
				if (_mapBtnView != null) {
					_mapBtnView.currentChosenStageMark.gameObject.SetActive (true);
					_mapBtnView.SetBgColorAsChosen (true);
				}
			}
		}

		/// <summary>
		/// OnStartProc reads the mode and map list stored here, so this must run before the view
		/// starts.
		/// </summary>
		public void SetChapterInfoAndType (ChapterInfo ci, EMapSubType type)
		{
			m_eCurMapSubType = type;
			m_ChapterInfo = ci;
			listMapInfo = MapProxy.instance.GetMapInfoList (m_ChapterInfo.data.chapterID, m_eCurMapSubType);

		}

		/// <summary>
		/// Activity counterpart of SetChapterInfoAndType: the mode becomes GodChallenge when the
		/// activity is a challenge and Activity otherwise, and the map list is fetched by
		/// festivityID instead of chapterID.
		/// </summary>
		public void SetActivityInfoAndType (ActivityInfo ai)
		{
			m_ActivityInfo = ai;
			if (!m_ActivityInfo.IsChallengeInfo) {
				m_eCurMapSubType = EMapSubType.Activity;
			} else {
				m_eCurMapSubType = EMapSubType.GodChallenge;
			}
			listMapInfo = MapProxy.instance.GetMapInfoList (m_ActivityInfo.data.festivityID, m_eCurMapSubType);
		}

		/// <summary>
		/// Init the background objects in this view.
		/// </summary>
		private void InitBgObject ()
		{
			m_textureBg.mainTexture = ResMgr.instance.Load<Texture> ("texture/" + BACKGROUND);
		}

		/// <summary>
		/// Target of the string-based Invoke in OnStartProc; renaming it breaks that call without a
		/// compile error.
		/// </summary>
		private void DelayCreateModel ()
		{
			RefreshBossModel ();
		}


		/// <summary>
		/// Nulls the info references and drops the button dictionary; Proc_ChallengeRes recreates
		/// the dictionary if an event arrives after this.
		/// </summary>
		protected override void OnDestroy ()
		{
			base.OnDestroy ();
			m_ChapterInfo = null;
			m_ActivityInfo = null;
			m_MapInfo = null;
	
			ClearDictMapBtn (true);
		}

		/// <summary>
		/// Raises ShouldBlockMainUIGuideChecking while this view exists; RealClose lowers it again,
		/// so both must stay paired.
		/// </summary>
		protected override void InitFixedObjects ()
		{
			GameController.instance.ShouldBlockMainUIGuideChecking = true;
			m_lbFight.text = Language.GetLanguageById (10170014);
			m_lbSetHero.text = Language.GetLanguageById (10170011);
			m_lbResetMap.text = Language.GetLanguageById (13360010);


		}

		protected override void OnStartProc ()
		{
			base.OnStartProc ();
			// A fresh dictionary is needed on every start because CloneMapBtn adds to it and
			// ResetNewMapIndicator reads it.
			m_dictMapBtn = new Dictionary<uint, MapBtnView> ();
			InitBgObject ();
			ShowMyPower ();
			// Chapter modes show the chest panel and star requirements, while activity modes hide
			// the chests and show the remaining-times label instead.
			if (m_eCurMapSubType == EMapSubType.Normal || m_eCurMapSubType == EMapSubType.Hard || m_eCurMapSubType == EMapSubType.Epic) {
				if (!m_goChestsPanel.gameObject.activeSelf) {
					m_goChestsPanel.gameObject.SetActive (true);
				}
				lbActivityRemainTimes.gameObject.SetActive (false);
				for (int i = 0, imax = chests.Count; i < imax; ++i) {
					chests [i].Init ();
				}
				// RestChests runs after each chest's Init so that the received and can-receive
				// states are applied last.
				RestChests ();
				InitChapterInfoWin ();
			} else {
				if (m_goChestsPanel.gameObject.activeSelf) {
					m_goChestsPanel.gameObject.SetActive (false);
				}
				lbActivityRemainTimes.gameObject.SetActive (true);
				InitChapterInfoWinEx ();
			}

			UIUtil.PlayOpenViewAni (core, UIUtil.EViewAniType.FullScreenView);
			// The boss model is built 0.4 seconds later, after the open animation has started; by
			// then the MapInfo setter has already loaded _enemyData through ResetNewMapIndicator.
			Invoke ("DelayCreateModel", 0.4f);
		}

		/// <summary>
		/// Every handler added here has a matching removal in UnregisterDelegates; without it the
		/// proxy singletons would keep calling into a destroyed view. The buy-times event carries
		/// two handlers.
		/// </summary>
		protected override void RegisterDelegates ()
		{
			MapProxy.instance.Event_ChallengeResHandler += Proc_ChallengeRes;
			MapProxy.instance.DailyRefreshHandler += DailyRefresh;
			MapProxy.instance.Event_BuyActivityMapTimesSuccessHandler += BuyTotalTimesSuccessHandler;

			GameProxy.instance.setBaseResHandler += Proc_PlayerLvUp;
			MapProxy.instance.Event_ActivityNotifyHandler += Proc_ActivityNotify;
			MapProxy.instance.Event_GetChapterRewardSuccessHandler += Proc_GetChapterRewardSuccess;
			MapProxy.instance.Event_ResetMapEvaluationHandler += Proc_RestMapEvaluationTimes;
			MapProxy.instance.Event_BuyActivityMapTimesSuccessHandler += ResetChallengeTime;
			GameProxy.instance.setFormationListHandler += OnSetFormationListHandler;
			GameProxy.instance.setSupportFormationListHandler += OnSetFormationListHandler;

			GameProxy.instance.UpdatePlayerEffectAction += ShowMyPower;


			// The ClearMapView notification refreshes the clear and reset buttons once the player
			// leaves the sweep dialog.
			Facade.Instance.RegisterObserver (ClearMapView.m_strPrefabPath, OnCloseClearMapView);
		}

		protected override void UnregisterDelegates ()
		{
			MapProxy.instance.Event_ChallengeResHandler -= Proc_ChallengeRes;
			MapProxy.instance.DailyRefreshHandler -= DailyRefresh;
			MapProxy.instance.Event_BuyActivityMapTimesSuccessHandler -= BuyTotalTimesSuccessHandler;
			GameProxy.instance.setBaseResHandler -= Proc_PlayerLvUp;
			MapProxy.instance.Event_ActivityNotifyHandler -= Proc_ActivityNotify;
			MapProxy.instance.Event_GetChapterRewardSuccessHandler -= Proc_GetChapterRewardSuccess;
			MapProxy.instance.Event_ResetMapEvaluationHandler -= Proc_RestMapEvaluationTimes;
			MapProxy.instance.Event_BuyActivityMapTimesSuccessHandler -= ResetChallengeTime;
			GameProxy.instance.setFormationListHandler -= OnSetFormationListHandler;
			GameProxy.instance.setSupportFormationListHandler -= OnSetFormationListHandler;
			GameProxy.instance.UpdatePlayerEffectAction -= ShowMyPower;

			// The Facade may already be gone during shutdown, so its observer is removed only when
			// an instance still exists.
			if (Facade.Instance != null) {
				Facade.Instance.RemoveObserver (ClearMapView.m_strPrefabPath, OnCloseClearMapView);
			}
		}



		/// <summary>
		/// Builds the chapter-mode list. Buttons are created in order up to and including the first
		/// map with zero stars, so maps beyond the next unplayed one stay hidden. For example,
		/// stars 3, 3, 0, 0 create three buttons.
		/// </summary>
		private void InitChapterInfoWin ()
		{
			RefreshStarInfo ();
			int mapCount = listMapInfo.Count;
			MapBtnView mbv = null;
			int realCount = 0;
			TransformUtil.ClearChildren (m_gdMapList.transform);
			for (int i = 0; i < mapCount; i++) {
				CloneMapBtn (m_T_MapBtn.gameObject, listMapInfo [i]);
				realCount++;
				// If learn this map is not pass yet, stop creating map buttons.
				if (listMapInfo [i].m_uiStar <= 0) {
					break;
				}
			}
			// The template is hidden only after cloning, because CloneMapBtn activates it so that
			// each clone starts active.
			m_T_MapBtn.gameObject.SetActive (false);
			m_gdMapList.Reposition ();
			if (m_dictMapBtn != null) {
				// Takes the last entry of the button dictionary's values as the scroll target; the
				// list is scrolled to it only when more than four buttons exist, and otherwise it
				// is reset to the top.
				mbv = new List<MapBtnView> (m_dictMapBtn.Values) [m_dictMapBtn.Count - 1];
			}
			if (mbv != null && realCount > 4) {
				NavigateTo (mbv);
			} else {
				m_svMapList.ResetPosition ();
			}
			// The three required-star labels follow the chest order in chests and take the counts
			// for the current difficulty; activity modes never reach this method.
			if (m_eCurMapSubType == EMapSubType.Normal) {
				copperChestRequiredStarCountLabel.text = m_ChapterInfo.data.normalCopperChestRequiredStarCount.ToString ();
				silverChestRequiredStarCountLabel.text = m_ChapterInfo.data.normalSilverChestRequiredStarCount.ToString ();
				goldChestReuqiredStarCountLabel.text = m_ChapterInfo.data.normalGoldChestRequiredStarCount.ToString ();
			} else if (m_eCurMapSubType == EMapSubType.Hard) {
				copperChestRequiredStarCountLabel.text = m_ChapterInfo.data.hardCopperChestRequiredStarCount.ToString ();
				silverChestRequiredStarCountLabel.text = m_ChapterInfo.data.hardSilverChestRequiredStarCount.ToString ();
				goldChestReuqiredStarCountLabel.text = m_ChapterInfo.data.hardGoldChestRequiredStarCount.ToString ();
			} else if (m_eCurMapSubType == EMapSubType.Epic) {
				copperChestRequiredStarCountLabel.text = m_ChapterInfo.data.epicCopperChestRequiredStarCount.ToString ();
				silverChestRequiredStarCountLabel.text = m_ChapterInfo.data.epicSilverChestRequiredStarCount.ToString ();
				goldChestReuqiredStarCountLabel.text = m_ChapterInfo.data.epicGoldChestRequiredStarCount.ToString ();
			}

			// Must run before the guide block below, because it selects the map and sets
			// m_MapInfo, which the guide reads.
			ResetNewMapIndicator ();
			m_lbActivityDescription.gameObject.SetActive (false);

			// ------- Start of Set new battle guide -------
			if (GameController.instance.IsGuidingToBattle) {
				// While guiding to battle, the finger points at the clear-map button when the map
				// has three stars and clearing is unlocked, or when its challenge count is used
				// up; otherwise it points at the fight button.
				if ((m_MapInfo.m_uiStar == 3 && GameProxy.instance.FunctionIsOpen (FunctionType.Clear_Map, false)) || IsMapChallengeTimesOver ()) {
					SetFigureObject (m_ClearMapBtn.gameObject);
				} else {
					SetFigureObject (m_FightBtn.gameObject);
				}
				ShowFinger ();
			}
			// ------- End of Set new battle guide -------
		}

		/// <summary>
		/// Activity-mode builder: every map gets a button regardless of stars. The remaining-times
		/// text is enterCount minus the activity's used challenges out of enterCount, for example 5
		/// and 2 give 3 of 5.
		/// </summary>
		private void InitChapterInfoWinEx ()
		{
			int mapCount = listMapInfo.Count;
			TransformUtil.ClearChildren (m_gdMapList.transform);
			for (int i = 0; i < mapCount; i++) {
				CloneMapBtn (m_T_MapBtn.gameObject, listMapInfo [i]);
			}
			lbActivityRemainTimes.text = Language.GetLanguageById (10170209, m_ActivityInfo.data.enterCount - m_ActivityInfo.m_uiChallengeTimes, m_ActivityInfo.data.enterCount);
			m_T_MapBtn.gameObject.SetActive (false);
			m_gdMapList.Reposition ();

			m_svMapList.ResetPosition ();
			m_lbActivityDescription.text = Language.GetLanguageById (m_ActivityInfo.data.fesDes);
			m_lbActivityDescription.gameObject.SetActive (true);

			ResetNewMapIndicator ();

			m_lbNextBossMapDescription.gameObject.SetActive (false);
		}


		/// <summary>
		/// Replaces the boss model under m_tranChapterModelRoot. The sorting order one above
		/// uiPanel draws it over the panel, the root scale is 60 times the monster's modelSize,
		/// particles are scaled by 0.3, and the NGUI layer together with the collider lets
		/// HeroPlayAniAndRotate rotate it by dragging. The two branches differ only in where the
		/// root scale is set relative to the particle scaling.
		/// </summary>
		private void RefreshBossModel ()
		{
			if (m_eCurMapSubType == EMapSubType.Normal || m_eCurMapSubType == EMapSubType.Hard || m_eCurMapSubType == EMapSubType.Epic) {				
				TransformUtil.ClearChildren (m_tranChapterModelRoot);
				_soldierInstance = SoldierInstance.CreateSoldierInstance (_enemyData, "show");
				_soldierInstance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(uiPanel.sortingOrder + 1);
				_soldierInstance.SoldierHeadView.ShowNameLabel (false);
				_soldierInstance.transform.SetParent (m_tranChapterModelRoot, false);
				m_tranChapterModelRoot.localScale = new Vector3 (60.0f, 60.0f, 60.0f) * _enemyData.modelSize;
				ParticleSystemScaler.SetParticleSystemScale (m_tranChapterModelRoot.gameObject, 0.3f);
				
				HeroPlayAniAndRotate _heroPlayAniAndRotate = _soldierInstance.gameObject.AddComponent<HeroPlayAniAndRotate> ();
				_heroPlayAniAndRotate.isDrag = true;
				_heroPlayAniAndRotate.isUI = true;
				_soldierInstance.ShowCapsuleCollider (true);
				TransformUtil.SetLayerRecursion (_soldierInstance.transform, LayerMask.NameToLayer ("NGUI"));
				
				// The idle animation is played on the root's first child, looked up through the
				// hierarchy rather than through _soldierInstance.
				SoldierInstance defaultSoldierInstance = m_tranChapterModelRoot.GetChild (0).GetComponent<SoldierInstance>();
				defaultSoldierInstance.PlayAni ("idle_attack");
				
				SoundMgr.PlayEff (_soldierInstance.gameObject, _enemyData.soundEx);
			} else {
				TransformUtil.ClearChildren (m_tranChapterModelRoot);
				_soldierInstance = SoldierInstance.CreateSoldierInstance (_enemyData, "show");
				_soldierInstance.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(uiPanel.sortingOrder + 1);
				_soldierInstance.SoldierHeadView.ShowNameLabel (false);
				_soldierInstance.transform.SetParent (m_tranChapterModelRoot, false);
				ParticleSystemScaler.SetParticleSystemScale (m_tranChapterModelRoot.gameObject, 0.3f);
				
				HeroPlayAniAndRotate _heroPlayAniAndRotate = _soldierInstance.gameObject.AddComponent<HeroPlayAniAndRotate> ();
				_heroPlayAniAndRotate.isDrag = true;
				_heroPlayAniAndRotate.isUI = true;
				_soldierInstance.ShowCapsuleCollider (true);
				TransformUtil.SetLayerRecursion (_soldierInstance.transform, LayerMask.NameToLayer ("NGUI"));
				
				m_tranChapterModelRoot.localScale = new Vector3 (60.0f, 60.0f, 60.0f) * _enemyData.modelSize;
				
				SoldierInstance _defaultSoldierInstance = m_tranChapterModelRoot.GetChild (0).GetComponent<SoldierInstance>();
				_defaultSoldierInstance.PlayAni ("idle_attack");
				
				SoundMgr.PlayEff (_soldierInstance.gameObject, _enemyData.soundEx);
			}
		}

		/// <summary>
		/// Clone a instance of MapBtnView from a template.
		/// </summary>
		/// <returns>The MapBtnView.</returns>
		/// <param name="goTemplet">Go templet.</param>
		/// <param name="mi">Mi which is the MapInfo and is necessary.</param>
		private MapBtnView CloneMapBtn (GameObject goTemplet, MapInfo mi)
		{
			// Throws rather than returning null, so a null MapInfo in listMapInfo aborts the whole
			// list build.
			if (null == goTemplet || mi == null) {
				throw new Exception ("Clone map btn failed: null map info.");
			}
			if (!goTemplet.activeSelf) {
				goTemplet.SetActive (true);
			}

			GameObject goClone = UnityEngine.Object.Instantiate (goTemplet) as GameObject;
			goClone.transform.SetParent (m_gdMapList.transform, false);

			MapBtnView mbv = goClone.GetComponent<MapBtnView> ();
			mbv.SetTempletValue (mi, m_eCurMapSubType);

			if (!m_dictMapBtn.ContainsKey (mi.data.mapID)) {
				m_dictMapBtn.Add (mi.data.mapID, mbv);
			}
			return mbv;
		}

		/// <summary>
		/// Process when Hero formation is set.
		/// </summary>
		/// <param name="formationList">Formation list.</param>
		/// <param name="type">Type.</param>
		private void OnSetFormationListHandler (List<uint> formationList, ESortieHeroType type)
		{
			if (type == ESortieHeroType.maze) {

			}
		}

		/// <summary>
		/// Navigate to MapBtnView.
		/// </summary>
		/// <param name="mapBtnView">Map button view.</param>
		private void NavigateTo (MapBtnView mapBtnView)
		{
			Vector3 vecMove = new Vector3 (0, -mapBtnView.transform.position.y, 0);
			m_svMapList.MoveAbsolute (vecMove);
			m_svMapList.RestrictWithinBounds (true);
		}

		/// <summary>
		/// Only swaps the selected map data and boss labels; it does not move the highlight,
		/// rebuild rewards or recreate the boss model, which ClickMapBtn does.
		/// </summary>
		public void NavigateToMap (MapInfo info)
		{
			MapInfo = info;
		}

		/// <summary>
		/// Clears the dict map btn.
		/// </summary>
		/// <param name="bOnDestroy">If set to <c>true</c> b on destroy.</param>
		private void ClearDictMapBtn (bool bOnDestroy)
		{
			m_dictMapBtn.Clear ();
			if (bOnDestroy) {
				m_dictMapBtn = null;
			}
		}

		/// <summary>
		/// Refreshs the star info.
		/// </summary>
		private void RefreshStarInfo ()
		{
			uint acquiredStarsCount = 0;
			uint totalStarsCount = 0;

			foreach (MapInfo mapInfo in listMapInfo) {
				acquiredStarsCount += mapInfo.m_uiStar;
				totalStarsCount += 3;
			}

			if (totalStarsCount > 0) {
				// Refresh the stars bar.
				float progress = acquiredStarsCount * 1.0f / totalStarsCount;
				string starsLabel = string.Format ("{0}/{1}", acquiredStarsCount, totalStarsCount);
				m_pbStarsProgress.value = progress;
				m_lbStarsCount.text = starsLabel;
			}

		}

		/// <summary>
		/// Resets the new map indicator.
		/// </summary>
		private void ResetNewMapIndicator ()
		{
			List<MapBtnView> list = new List<MapBtnView> (m_dictMapBtn.Values);
			int _count = list.Count;
			for (int i = 0; i < _count; ++i) {
				if (list [i].m_MapInfo.data.mapSubType == EMapSubType.Activity || list [i].m_MapInfo.data.mapSubType == EMapSubType.GodChallenge) {
					if (m_MapInfo != null && list [i].m_MapInfo.data.mapID == m_MapInfo.data.mapID) {
						MapBtnView = list [i];
						break;
					}
					if (!list [i].m_MapInfo.m_bLock) {
						MapBtnView = list [i];
					}
				} else {
					if (m_MapInfo != null && list [i].m_MapInfo.data.mapID == m_MapInfo.data.mapID) {
						MapBtnView = list [i];
						break;
					}
					if (!list [i] .m_MapInfo.m_bLock && list [i].m_MapInfo.m_uiStar == 0) {
						MapBtnView = list [i];
						break;
					}
				}
			}
			// If no new map btn indicator, do default: navigate to the last map.
			if (_mapBtnView == null) {
				if (m_eCurMapSubType == EMapSubType.Activity || m_eCurMapSubType == EMapSubType.GodChallenge) {
					MapBtnView = list [0];
				}
				else {
					MapBtnView = list [list.Count - 1];
				}

			}
			// The list only scrolls when the chosen button sits past the fifth position, matching
			// the more-than-four rule in InitChapterInfoWin.
			if (_mapBtnView != null && list.IndexOf(_mapBtnView) > 4)
				NavigateTo (_mapBtnView);

			MapInfo = _mapBtnView.m_MapInfo;
			InitMapInfoWin ();
		}

		/// <summary>
		/// Resets the map btn.
		/// </summary>
		private void ResetMapBtn ()
		{
			MapInfo mi = null;
			foreach (MapBtnView mbv in m_dictMapBtn.Values) {
				mi = MapProxy.instance.GetMapInfo (mbv.m_MapInfo.data.mapID);
				mbv.SetTempletValue (mi, m_eCurMapSubType);
			}
		}

		/// <summary>
		/// Sets each chest's visual state. All three are first closed without effect; then each
		/// chest opens if it was received, or shows the can-receive effect if the chapter's stars
		/// reach its requirement. For example, 20 stars against requirements 10, 20 and 30 light
		/// copper and silver and leave gold plainly closed. Outside the three chapter modes,
		/// requirements stay 0.
		/// </summary>
		private void RestChests ()
		{
			uint realAcquiredStarCount = MapUtil.GetUserAcquiredChapterStarCount (m_ChapterInfo, m_eCurMapSubType);
			chests [0].CloseWithoutCanReceiveFX ();
			chests [1].CloseWithoutCanReceiveFX ();
			chests [2].CloseWithoutCanReceiveFX ();
			bool copperChestGot = false;
			bool silverChestGot = false;
			bool goldChestGot = false;
			int requireCopperChestRequiredStarCount = 0;
			int requireSilverChestRequiredStarCount = 0;
			int requireGoldChestRequiredStarCount = 0;
			if (m_eCurMapSubType == EMapSubType.Normal) {
				copperChestGot = m_ChapterInfo.normalCopperChestGot;
				silverChestGot = m_ChapterInfo.normalSilverChestGot;
				goldChestGot = m_ChapterInfo.normalGoldChestGot;
				requireCopperChestRequiredStarCount = m_ChapterInfo.data.normalCopperChestRequiredStarCount;
				requireSilverChestRequiredStarCount = m_ChapterInfo.data.normalSilverChestRequiredStarCount;
				requireGoldChestRequiredStarCount = m_ChapterInfo.data.normalGoldChestRequiredStarCount;
			} else if (m_eCurMapSubType == EMapSubType.Hard) {
				copperChestGot = m_ChapterInfo.hardCopperChestGot;
				silverChestGot = m_ChapterInfo.hardSilverChestGot;
				goldChestGot = m_ChapterInfo.hardGoldChestGot;
				requireCopperChestRequiredStarCount = m_ChapterInfo.data.hardCopperChestRequiredStarCount;
				requireSilverChestRequiredStarCount = m_ChapterInfo.data.hardSilverChestRequiredStarCount;
				requireGoldChestRequiredStarCount = m_ChapterInfo.data.hardGoldChestRequiredStarCount;
			} else if (m_eCurMapSubType == EMapSubType.Epic) {
				copperChestGot = m_ChapterInfo.epicCopperChestGot;
				silverChestGot = m_ChapterInfo.epicSilverChestGot;
				goldChestGot = m_ChapterInfo.epicGoldChestGot;
				requireCopperChestRequiredStarCount = m_ChapterInfo.data.epicCopperChestRequiredStarCount;
				requireSilverChestRequiredStarCount = m_ChapterInfo.data.epicSilverChestRequiredStarCount;
				requireGoldChestRequiredStarCount = m_ChapterInfo.data.epicGoldChestRequiredStarCount;
			}
			if (copperChestGot) {
				chests [0].Open ();
			} else if (realAcquiredStarCount >= requireCopperChestRequiredStarCount) {
				chests [0].CloseWithCanReceiveFX ();
			}

			if (silverChestGot) {
				chests [1].Open ();
			} else if (realAcquiredStarCount >= requireSilverChestRequiredStarCount) {
				chests [1].CloseWithCanReceiveFX ();
			}

			if (goldChestGot) {
				chests [2].Open ();
			} else if (realAcquiredStarCount >= requireGoldChestRequiredStarCount) {
				chests [2].CloseWithCanReceiveFX ();
			}
		}

		/// <summary>
		/// Undoes the guide flags set while this view was open and clears the global reference in
		/// UIUtil before closing the prefab.
		/// </summary>
		public override void RealClose ()
		{
			GameController.instance.ShouldBlockMainUIGuideChecking = false;

			GameController.instance.IsGuidingToBattle = false;
			UIUtil.m_ChapterInfoView = null;
			UIMgr.instance.Close (m_strPrefabPath);
		}

		/// <summary>
		/// Clicks the back to home.
		/// </summary>
		public void ClickBackToHome ()
		{
			UIMgr.instance.Close (EUILayer.PanelMin);
		}

		/// <summary>
		/// Clicks the map button.
		/// </summary>
		/// <param name="mbv">Mbv.</param>
		public void ClickMapBtn (MapBtnView mbv)
		{
			GameController.instance.IsGuidingToBattle = false;
			// The newbie guide view is closed only when no function-open guide is running and the
			// player is not in the newbie flow; the click handlers below repeat this check.
			if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHandProxy.instance.InNewHand) {
				NewHandController.instance.CloseNewHandView ();
			}

			MapInfo mi = mbv.m_MapInfo;
			switch (mi.data.mapSubType) {
            case EMapSubType.Normal:
            case EMapSubType.Hard:
            case EMapSubType.Epic:
                if (mi.m_bLock)
                {
                    Alert.FlyWordErr(Language.GetLanguageById(10170035, mi.data.enterPlayerLv));
                    return;
                }
                break;
			case EMapSubType.Activity:
			case EMapSubType.GodChallenge:
				if (mi.m_bLock)
				{
					Alert.FlyWordErr(mi.LockReason);
					return;
				}
				break;
			default:
				break;
			}
		
			MapInfo = mi;
			MapBtnView = mbv;
			InitMapInfoWin ();
			RefreshBossModel ();
		}

		/// <summary>
		/// Clicks the set hero.
		/// </summary>
		public void ClickSetHero ()
		{
			GameController.instance.IsGuidingToBattle = false;

			if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHandProxy.instance.InNewHand) {
				NewHandController.instance.CloseNewHandView ();
			}
			ArrangeHeroMainView ahmv = UIMgr.instance.Open<ArrangeHeroMainView> ("ui/map/arrange_hero_main_view");
			ahmv.SetInfo (EChallengeType.maze, null);
		}

		/// <summary>
		/// Clicks the chest.
		/// </summary>
		/// <param name="clickChestView">Click chest view.</param>
		public void ClickChest (ChestView clickChestView)
		{
			GameController.instance.IsGuidingToBattle = false;
			if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHandProxy.instance.InNewHand) {
				NewHandController.instance.CloseNewHandView ();
			}

			// The chest index is its position in chests and is sent as the chest slot. Status 1
			// requests the reward, whose success event re-runs RestChests; status 2 shows a
			// message; any other status opens the preview of that chest.
			int index = chests.IndexOf (clickChestView);
			byte stat = MapProxy.instance.ChapterChestStat (m_ChapterInfo, m_eCurMapSubType, (uint)index);
			switch (stat) {
			case 1:// CAN RECEIVE
				MapController.instance.SendMsg_C2S_GetChapterRewardReq (m_ChapterInfo.data.chapterID, (uint)index, m_eCurMapSubType);                
				break;
			case 2:// DONE
				Alert.FlyWordErr (Language.GetLanguageById (131));
				break;
			default:// CANNOT RECEIVE
				ChapterChestPreviewView cpv = UIMgr.instance.Open<ChapterChestPreviewView> ("ui/map/chapter_chest_preview_view");
				cpv.SetInfo (m_ChapterInfo, (uint)index, m_eCurMapSubType);
				break;
			}
		}

		/// <summary>
		/// Resets the Map
		/// </summary>
		public void ClickResetMap ()
		{
			GameController.instance.IsGuidingToBattle = false;
			if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHandProxy.instance.InNewHand) {
				NewHandController.instance.CloseNewHandView ();
			}
			// Without reset times left, shows the lack tip for VIP level instead of asking for
			// confirmation.
			if (!hasResetTimes ()) {
				GameResData gameResData = new GameResData ();
				gameResData.eGameResType = EGameResType.RES;
				gameResData.subId = (uint)EBaseResType.VipLevel;
				ResSystemTips.ResSystemTips.ShowResTips (gameResData, ResTipsType.Lack);
				return;
			}


				
			string desc = Language.GetLanguageById (13360029);	
			string ok = Language.GetLanguageById (10140006);
			GameResData diamond = new GameResData ();
			diamond.eGameResType = EGameResType.RES;
			diamond.subId = (uint)EBaseResType.Diamond;
			// The diamond price comes from refresh table 9, indexed by how many times this map has
			// already been reset, so each reset can cost more.
			diamond.count = Zenlavio.Refresh.Model.RefreshData.GetRefreshData (9).GetrefreshValueArrByIndex (m_MapInfo.m_uiResetTimes);
			Alert.Confirm (desc, ok, diamond, ClickConfimResetMap);

		}

		/// <summary>
		/// Clicks the confim reset map.
		/// </summary>
		public void ClickConfimResetMap ()
		{
			// The price is recomputed and checked against current diamonds at confirm time,
			// because the player's balance can change while the dialog is open.
			uint resetDiamond = Zenlavio.Refresh.Model.RefreshData.GetRefreshData (9).GetrefreshValueArrByIndex (m_MapInfo.m_uiResetTimes);
			if (resetDiamond > GameProxy.instance.PlayerInfo.GetBaseRes (EBaseResType.Diamond)) {

				ResSystemTips.ResSystemTips.ShowResTips (EGameResType.RES, 104, ResTipsType.Lack);
				return;
			}

			// Only the request is sent here; the reply arrives as Proc_RestMapEvaluationTimes,
			// which reloads the map and the buttons.
			MapController.instance.SendMsg_C2S_ResetEvaluationTimes (m_MapInfo.data.mapID);
		}

		/// <summary>
		/// Clicks the fight.
		/// </summary>
		public void ClickFight ()
		{
			GameController.instance.IsGuidingToBattle = false;
			if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHandProxy.instance.InNewHand) {
				NewHandController.instance.CloseNewHandView ();
			}
			// The checks run in a fixed order: the pending-request guard, the activity-wide limit,
			// the per-map limit, an empty maze formation, then stamina. Only when all pass is the
			// challenge request sent and the guard set.
			if (hasClickedFight) {
				return;
			}
			if (IsCurrentActivityMapChallengeTimesOver ()) {
				Alert.FlyWordErr (Language.GetLanguageById (40));
				return;
			}
			if (IsMapChallengeTimesOver ()) {
				// When a map runs out of attempts, activity maps only show a message, while
				// chapter maps offer to buy more attempts.
				if (m_eCurMapSubType == EMapSubType.Activity || m_eCurMapSubType == EMapSubType.GodChallenge) {
					Alert.FlyWordErr (Language.GetLanguageById (10180006));
				} else {
					MapController.instance.ShowBuyMapCount (m_MapInfo.data.mapSubType, m_MapInfo);
				}
				
				return;
			}
			if (GameProxy.instance.GetFormation (ESortieHeroType.maze).Count < 1) {
				Alert.FlyWordErr (Language.GetLanguageById (10170031));
				return;
			}
			if (NotEnoughStamina ()) {
				ShowBuyStaminaTips ();
				return;
			}
			MapController.instance.SendMsg_C2S_ChallengeReq (m_MapInfo.data.mapID, 0, EBattleReqType.BATTLE);
			SoundMgr.PlayEff (UIMgr.instance.gameObject, (GameData.GetGameData ()).soundUIbtfight);
			hasClickedFight = true;
		}

		private bool RequiredGodHeroNotFit ()
		{
			if (m_eCurMapSubType == EMapSubType.GodChallenge) {
				ActivityData aciData = ActivityData.GetActivityData (m_MapInfo.data.chapterID);
				if (aciData == null) {
					return false;
				}
				HeroInfo requiredGod = HeroProxy.instance.GetHeroByDataID (aciData.GetRequiredHeroIdByMapId (m_MapInfo.data.mapID));
				if (requiredGod == null) {
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Clicks the clear map.
		/// </summary>
		public void ClickClearMap ()
		{
			GameController.instance.IsGuidingToBattle = false;
			if (NewHandProxy.instance.CurrentFunctionOpenName == string.Empty && !NewHandProxy.instance.InNewHand) {
				NewHandController.instance.CloseNewHandView ();
			}
			// When the clear-map function is locked, the click does nothing. Otherwise clearing
			// needs three stars, enough stamina for one run and at least one possible run, and the
			// dialog receives that count as its maximum.
			if (GameProxy.instance.FunctionIsOpen (FunctionType.Clear_Map)) {

				if (m_MapInfo.m_uiStar < 3) {
					Alert.FlyWordErr (Language.GetLanguageById (10170051));
					return;
				}
				if (NotEnoughStamina ()) {
					ShowBuyStaminaTips ();
					return;
				}
				uint maxChallengeTimes = CalcCanChallengeTimes ();
				if (maxChallengeTimes == 0) {
					
					Alert.FlyWordErr (Language.GetLanguageById (10171003));
					return;
				}

				
				ClearMapView cmv = UIMgr.instance.Open<ClearMapView> (ClearMapView.m_strPrefabPath);
				cmv.SetBaseData (m_MapInfo, maxChallengeTimes);
			}
		}

		/// <summary>
		/// Proc_s the player lv up.
		/// </summary>
		/// <param name="eBaseResType">E base res type.</param>
		/// <param name="oldValue">Old value.</param>
		/// <param name="newValue">New value.</param>
		private void Proc_PlayerLvUp (EBaseResType eBaseResType, uint oldValue, uint newValue)
		{
			if (eBaseResType != EBaseResType.Level) {
				return;
			}
			if (m_eCurMapSubType == EMapSubType.Activity || m_eCurMapSubType == EMapSubType.GodChallenge) {
				m_ActivityInfo = MapProxy.instance.GetActivityInfo (m_ActivityInfo.data.festivityID);
				listMapInfo = MapProxy.instance.GetMapInfoList (m_ActivityInfo.data.festivityID, m_eCurMapSubType);
			} else {
				m_ChapterInfo = MapProxy.instance.GetChapterInfo (m_ChapterInfo.data.chapterID);
				listMapInfo = MapProxy.instance.GetMapInfoList (m_ChapterInfo.data.chapterID, m_eCurMapSubType);
			}
			ResetMapBtn ();
		}

		/// <summary>
		/// Proc_s the activity notify.
		/// </summary>
		/// <param name="uiActivityID">UI activity ID.</param>
		/// <param name="uiOpen">UI open.</param>
		private void Proc_ActivityNotify (uint uiActivityID, uint uiOpen)
		{
			// Ignored in chapter modes. The activity info is refreshed first; a close notice with
			// uiOpen 0 for this activity closes the view, and any other value refreshes the star
			// bar.
			if (m_eCurMapSubType != EMapSubType.Activity && m_eCurMapSubType != EMapSubType.GodChallenge) {
				return;
			}
			m_ActivityInfo = MapProxy.instance.GetActivityInfo (m_ActivityInfo.data.festivityID);
			if (m_ActivityInfo.data.festivityID == uiActivityID) {
				if (uiOpen == 0) {
					UIMgr.instance.Close (m_strPrefabPath);
				} else {
					RefreshStarInfo ();
				}
			}
		}

		/// <summary>
		/// Proc_s the get chapter reward success.
		/// </summary>
		/// <param name="chapterID">Chapter I.</param>
		/// <param name="chestIndex">Chest index.</param>
		private void Proc_GetChapterRewardSuccess (uint chapterID, uint chestIndex)
		{
			RestChests ();
		}

		/// <summary>
		/// Clears the fight guard for every mode, but only Normal maps refresh their buttons, since
		/// daily counts apply to them.
		/// </summary>
		private void DailyRefresh ()
		{
			hasClickedFight = false;
			
			switch (m_MapInfo.data.mapSubType) {
			case EMapSubType.Normal:
				ResetChallengeTime ();
				ResetClearMapButtonAndResetMapButton ();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// Proc_s the challenge res.
		/// </summary>
		/// <param name="uiMapID">UI map I.</param>
		private void Proc_ChallengeRes (uint uiMapID)
		{
			if (!UIMgr.instance.IsOpening (ClearMapView.m_strPrefabPath)) {
				if (m_dictMapBtn != null) {
					m_dictMapBtn.Clear ();
				} else {
					m_dictMapBtn = new Dictionary<uint, MapBtnView> ();
				}
				if (m_eCurMapSubType == EMapSubType.Normal || m_eCurMapSubType == EMapSubType.Hard || m_eCurMapSubType == EMapSubType.Epic) {
					InitChapterInfoWin ();
				} else {
					InitChapterInfoWinEx ();
				}
				
			}
		}

		/// <summary>
		/// Initializes the map info window.
		/// </summary>
		private void InitMapInfoWin ()
		{
			GameResData rewardExp = GetCorrespondingRewardExp ();
			GameResData rewardGold = GetCorrespondingRewardGold ();
			if (rewardExp == null && rewardGold == null) {
				// Special cases(BOSS room)
				m_containerPassReward.SetActive (false);
			} else {
				m_containerPassReward.SetActive (true);
                uint exp = rewardExp == null ? 0 : rewardExp.count;
                uint gold = rewardGold == null ? 0 : rewardGold.count;
				m_lbRewardExp.text = exp.ToString ();
				if (gold > 0) {
					
					m_sprRewardGold.SetActive (true);
					m_lbRewardGold.gameObject.SetActive (true);
					m_lbRewardGold.text = gold.ToString ();
				} else {
					m_sprRewardGold.SetActive (false);
					m_lbRewardGold.gameObject.SetActive (false);
				}
			} 

			// Reset button states please.
			ResetClearMapButtonAndResetMapButton ();

			if (m_MapInfo.data.recommendFightCapacity > 0) {
				recommendPowerLabel.text = Language.GetLanguageById (10170207, UIUtil.ParseResCount (m_MapInfo.data.recommendFightCapacity));
			} else {
				recommendPowerLabel.text = "";
			}

			// Creation work.
			TransformUtil.ClearChildren (gdRewards.transform);
			gdRewards.Reposition ();
			svRewards.ResetPosition ();
			List<GameResData> correspondingRewardGoodsList = GetCorrespondingRewardGoodsList ();
			for (int i = 0, imax = correspondingRewardGoodsList.Count; i < imax; ++i) {
				CloneDropItem (correspondingRewardGoodsList [i]);
			}
			gdRewards.Reposition ();
			svRewards.ResetPosition ();
		}

		/// <summary>
		/// Clones the drop item.
		/// </summary>
		/// <param name="gameResData">Game res data.</param>
		private void CloneDropItem (GameResData gameResData)
		{
			// Skips subId 101 and 103, the same ids the exp and gold getters read, so those
			// amounts appear only in their own labels and not again in the grid.
			if (gameResData.subId == 101 || gameResData.subId == 103) {
				return;
			}

			GameResBigView gameResBigView = GameResUtil.GetBaseResBigView (gdRewards.transform);
			gameResBigView.Scale = 85f;
			gameResBigView.isShowCount = true;
			gameResBigView.isShowTip = true;
			gameResBigView.isEnabledCollider = true;
			gameResBigView.GameResData = gameResData;
		}

		/// <summary>
		/// Resets the clear map button.
		/// </summary>
		private void ResetClearMapButtonAndResetMapButton ()
		{
			m_ClearMapBtn.gameObject.SetActive (false);
			m_lbResetMap.transform.parent.gameObject.SetActive (false);
			// Apparently if it was in the state of mapSubType unequals to mapSubTypeNormal, we never show this button, no need to test.
			bool mchok = (m_MapInfo.data.mapSubType == EMapSubType.Normal && IsMapChallengeTimesOver ());
			// We may enter this ChapterInfo from either MapPanel, ActivityPanel or Challenge(if we have one)
			if (m_MapInfo.data.mapSubType == EMapSubType.Normal || m_MapInfo.data.mapSubType == EMapSubType.Hard || m_MapInfo.data.mapSubType == EMapSubType.Epic) {
				
				// Clear map button.
				if (m_MapInfo.m_uiStar == 3 && !mchok) {
					
					m_lbClearMap.text = Language.GetLanguageById (10170013, GetDisplayCanChallengeTimes ());
					m_ClearMapBtn.gameObject.SetActive (true);
					if (!GameProxy.instance.FunctionIsOpen (FunctionType.Clear_Map, false)) {
						UIUtil.ChangeButtonColor (false, m_ClearMapBtn);
					} else {
						UIUtil.ChangeButtonColor (true, m_ClearMapBtn);
					}
					
				}
			}
         
			// It doesn't matter if we open a player board map, apparently it will not be able to show this button because
			// we have no enterCount in the ChapterInfo of player board.
			m_lbResetMap.transform.parent.gameObject.SetActive (mchok);
		}

		/// <summary>
		/// Gets the display can challenge times.
		/// </summary>
		/// <returns>The display can challenge times.</returns>
		private uint GetDisplayCanChallengeTimes ()
		{
			// Definitely should not be zero.
			uint maxChallengeTimes;
			int canChallengeTime = 10;
			int enoughStamina = (int)(GameProxy.instance.GetBaseRes (EBaseResType.TiLi) / m_MapInfo.data.tokenCost);
			int enterCount = (int)((m_MapInfo.data.enterCount <= 0) ? (uint)int.MaxValue : (m_MapInfo.data.enterCount - m_MapInfo.m_uiChallengeTimes));
			if (enoughStamina == 0) {
				maxChallengeTimes = Convert.ToUInt32 (Mathf.Min (enterCount, canChallengeTime));
			} else {
				maxChallengeTimes = Convert.ToUInt32 (Mathf.Min (new int[] { enoughStamina, enterCount, canChallengeTime }));
			}

			return maxChallengeTimes;
		}

		/// <summary>
		/// To see whether the stamina is enough or not.
		/// </summary>
		private bool NotEnoughStamina ()
		{
			bool notEnough = false;
			if (GameProxy.instance.GetBaseRes (EBaseResType.TiLi) < m_MapInfo.data.tokenCost) {
				notEnough = true;
			}
			return notEnough;
		}

		/// <summary>
		/// To see we've got nothing to challenge.
		/// </summary>
		private bool TimesUp ()
		{
			if (m_MapInfo != null) {
				if (m_MapInfo.data.mapSubType == EMapSubType.Activity || m_MapInfo.data.mapSubType == EMapSubType.GodChallenge) {
					if (m_MapInfo.m_uiChallengeTimes >= m_MapInfo.data.enterCount)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Shows the buy stamina tips.
		/// </summary>
		private void ShowBuyStaminaTips ()
		{
			GameResData stamina = new GameResData ();
			stamina.eGameResType = EGameResType.ITEM;
			stamina.subId = 121000060;
			BuyGameResTipsView bbrv = UIMgr.instance.Open<BuyGameResTipsView> ("ui/alert/buy_game_res_tips_view");				
			string words = Language.GetLanguageById (10170049);
			bbrv.SetInfo (words, stamina);
		}

		/// <summary>
		/// Get whether the activity has reached its maximum allowed challenge times
		/// </summary>
		/// <returns>True if the activity challenge times are over. Otherwise False</returns>
		private bool IsCurrentActivityMapChallengeTimesOver ()
		{
			if (m_MapInfo.data.mapSubType == EMapSubType.Activity || m_MapInfo.data.mapSubType == EMapSubType.GodChallenge) {
				bool mapChallengeTimesOver = (m_MapInfo.m_uiChallengeTimes >= m_MapInfo.data.enterCount);
				bool activityChallengeTimesOver = (m_ActivityInfo.m_uiChallengeTimes > m_ActivityInfo.data.enterCount);
				
				return mapChallengeTimesOver && activityChallengeTimesOver;
			}
			return false;
		}

		/// <summary>
		/// Gets whether the map has reached its maximum allowed challenge times
		/// </summary>
		/// <returns></returns>
		private bool IsMapChallengeTimesOver ()
		{        
			uint bonusTime;//每日额外赠送的次数
	
			switch (m_MapInfo.data.mapSubType) {
               case EMapSubType.Hard:
               case EMapSubType.Epic:
                   return false;              
			case EMapSubType.Activity:
				
				VipData vipData1 = VipData.GetVipData (GameProxy.instance.PlayerInfo.GetBaseRes (EBaseResType.VipLevel));
				bonusTime = vipData1.heroMapTimes + GameProxy.instance.GetBuyTimes (ERefershType.BuyMapTimes) - GameProxy.instance.PlayerInfo.heroMapShareCount;
				return bonusTime == 0;
			case EMapSubType.GodChallenge:
				VipData vipData2 = VipData.GetVipData (GameProxy.instance.PlayerInfo.GetBaseRes (EBaseResType.VipLevel));
				bonusTime = vipData2.godChallengeMapTimes + GameProxy.instance.GetBuyTimes (ERefershType.GodChallengeMapTimes) - GameProxy.instance.GetRefreshCount (Game.ERefershType.GodChallengeMapTimes);
				return bonusTime == 0;
			case EMapSubType.Normal:
			default:
					// We are not sure whether the ChapterInfo belongs to the one exists in the MapProxy, may be temporary MapInfo
					// objects we created, so do not directly draw FB's ChapterInfo.
				uint availableTimes = m_MapInfo.data.enterCount - m_MapInfo.m_uiChallengeTimes;
				return m_MapInfo.data.enterCount > 0 && availableTimes == 0;
			}
		}

		private uint CalcCanChallengeTimes ()
		{
			return GetDisplayCanChallengeTimes (); 
		}

		/// <summary>
		/// Hard maps always report no reset times. For other maps, the reset count must be below
		/// the VIP table's resetHardMapMax for the player's VIP level.
		/// </summary>
		private bool hasResetTimes ()
		{
			PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
			uint vip = playerInfo.GetBaseRes (EBaseResType.VipLevel);
			VipData vipData = VipData.GetVipData (vip);
			return m_MapInfo.data.mapSubType != EMapSubType.Hard && m_MapInfo.m_uiResetTimes < vipData.resetHardMapMax;
		}


		/// <summary>
		/// Gets the corresponding reward exp.
		/// </summary>
		/// <returns>The corresponding reward exp.</returns>
		private GameResData GetCorrespondingRewardExp ()
		{
			// Create a new one to avoid screwing up the original data.
			GameResData grdTemp = new GameResData ();
			grdTemp.eGameResType = EGameResType.RES;
			grdTemp.subId = (uint)EBaseResType.Exp;
			grdTemp.count = 0;
			MapRewardData mrdCorresponding = MapRewardData.GetMapRewardData (m_MapInfo.data.mapRewardID);
			// To see whether the map is got or not. mapInfo->star = 0 means we have NOT.
			if (m_MapInfo.m_uiStar <= 0) {
				if (mrdCorresponding.FdRewardResData != null && mrdCorresponding.FdRewardResData.Length > 0) {
					for (int i = 0; i < mrdCorresponding.FdRewardResData.Length; ++i) {
						if (mrdCorresponding.FdRewardResData [i].subId == 101) {
							// Drop exp.
							grdTemp.count = mrdCorresponding.FdRewardResData [i].count;
							break;
						}
					}
				}
			} else {
				if (mrdCorresponding.NormalRewardBaseResData != null && mrdCorresponding.NormalRewardBaseResData.Length > 0) {
					for (int j = 0; j < mrdCorresponding.NormalRewardBaseResData.Length; ++j) {
						if (mrdCorresponding.NormalRewardBaseResData [j].subId == 101) {
							// Normal exp.
							grdTemp.count = mrdCorresponding.NormalRewardBaseResData [j].count;
							break;
						}
					}
				}
			}
			return grdTemp;
		}

		/// <summary>
		/// Gets the corresponding reward gold.
		/// </summary>
		/// <returns>The corresponding reward gold.</returns>
		private GameResData GetCorrespondingRewardGold ()
		{
			MapRewardData mrdCorresponding = MapRewardData.GetMapRewardData (m_MapInfo.data.mapRewardID);
			// Create a new one to avoid screwing up the original data.
			GameResData grdTemp = new GameResData ();
			grdTemp.eGameResType = EGameResType.RES;
			grdTemp.subId = (uint)EBaseResType.Gold;
			grdTemp.count = 0;
			if (m_MapInfo.m_uiStar <= 0) {
				if (mrdCorresponding.FdRewardResData != null && mrdCorresponding.FdRewardResData.Length > 0) {
					for (int i = 0; i < mrdCorresponding.FdRewardResData.Length; ++i) {
						if (mrdCorresponding.FdRewardResData [i].subId == 103) {
							// Drop Gold.
							grdTemp.count = mrdCorresponding.FdRewardResData [i].count;
							break;
						}
					}
				}
			} else {
				if (mrdCorresponding.NormalRewardBaseResData != null && mrdCorresponding.NormalRewardBaseResData.Length > 0) {
					for (int j = 0; j < mrdCorresponding.NormalRewardBaseResData.Length; ++j) {
						if (mrdCorresponding.NormalRewardBaseResData [j].subId == 103) {
							// Normal Gold.
							grdTemp.count = mrdCorresponding.NormalRewardBaseResData [j].count;
							break;
						}
					}
				}
			}
			return grdTemp;
		}

		/// <summary>
		/// Gets the corresponding reward goods list.
		/// </summary>
		/// <returns>The corresponding reward goods list.</returns>
		private List<GameResData> GetCorrespondingRewardGoodsList ()
		{
			List<GameResData> listCorresponding = new List<GameResData> ();
			MapRewardData mrd = MapRewardData.GetMapRewardData (m_MapInfo.data.mapRewardID);
			if (m_MapInfo.m_uiStar <= 0 && mrd.FdRewardResData != null) {
				m_RewardTypeLabel.text = Language.GetLanguageById (10170214);
				listCorresponding.AddRange (mrd.FdRewardResData);
			} else {
				m_RewardTypeLabel.text = Language.GetLanguageById (10170213);
				List<GameResData> listNormalDropResList = mrd.GetNormalDropResList; 
				if (listNormalDropResList != null) {
					listCorresponding.AddRange (listNormalDropResList);
				}
			}
			return listCorresponding;

		}

		/// <summary>
		/// Runs at start and on every UpdatePlayerEffectAction, so the power label follows the
		/// player's current value.
		/// </summary>
		private void ShowMyPower ()
		{
			long playerEffect = GameProxy.instance.PlayerInfo.PlayerEffect;
			myPowerLabel.text = Language.GetLanguageById (10170212, UIUtil.ParseResCount (playerEffect));
		}

		/// <summary>
		/// Process the Event OnResetEvaluationTimes 
		/// </summary>
		/// <param name="uiMapID">Ui map I.</param>
		private void Proc_RestMapEvaluationTimes (uint uiMapID)
		{
			// Events for other maps are ignored. The selected map is reloaded from MapProxy so the
			// new reset count and attempts reach the button refresh.
			if (m_MapInfo.data.mapID == uiMapID) {
				m_MapInfo = MapProxy.instance.GetMapInfo (uiMapID);
				ResetChallengeTime ();
				ResetClearMapButtonAndResetMapButton ();
			}
		}

		private bool OnCloseClearMapView (INotification note)
		{
			ResetClearMapButtonAndResetMapButton ();
			// Returning true reports the notification as handled to the observer system.
			return true;	
		}

		private void ResetChallengeTime ()
		{ 


		}

		public void ShowEft (bool bShow)
		{

		}

		private void BuyTotalTimesSuccessHandler ()
		{
		}

		public void TutorialHideIndicator ()
		{
	
		}
	}

}
