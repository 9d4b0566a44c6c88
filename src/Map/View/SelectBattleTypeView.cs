/*
 * Shows a full-screen menu of battle-mode buttons, each a BattleTypeTemplate in battleTypes found
 * by its FunctionType. On init, and whenever map, world boss, treasure or server team war events
 * fire, it recomputes each button's red-dot reminder from proxy state. RegisterDelegates and
 * UnregisterDelegates must stay paired. ClickFunction opens the screen or sends the request for a
 * chosen mode, but only when that function is open. While the view is open it sets a
 * GameController flag that blocks main UI guide checks; RealClose clears it along with the battle
 * guide flag, and destroying the view can return to the home scene.
 */
namespace Zenlavio.Map.View {
	using System.Collections.Generic;

	using UnityEngine;

	using GameBase.Language;

	using Zenlavio;
	using Zenlavio.Activity.Controller;
	using Zenlavio.Activity.Model;
	using Zenlavio.Arena.Controller;
	using Zenlavio.Crusade.View;
	using Zenlavio.Game;
	using Zenlavio.Game.Model;
	using Zenlavio.MainUI;
	using Zenlavio.Map.Controller;
	using Zenlavio.Map.Model;
	using Zenlavio.Protocol;
	using Zenlavio.ServerTeamWar.Controller;
	using Zenlavio.Treasure.Model;
	using Zenlavio.Treasure.View;
	using Zenlavio.UI;
	using Zenlavio.Uncharted.View;
	using Zenlavio.Util;
	using Zenlavio.WorldBoss.Controller;
	using Zenlavio.WorldBoss.Model;
	using Zenlavio.WorldBoss.View;

	public class SelectBattleTypeView : BaseView {

		public new const string PREFAB_PATH = "ui/map/select_battle_type_view";

		/// <summary>
		/// GetButtonByFunc searches these buttons, and the first entry with a given FunctionType
		/// wins.
		/// </summary>
		public List<BattleTypeTemplate> battleTypes;
		/// <summary>
		/// When true, OnDestroy loads home unless a battle is about to start.
		/// </summary>
		[HideInInspectorAttribute]
		public bool whenExitLoadHome;

		protected override void InitFixedObjects() {
			// Stays true until RealClose clears it, or ClickFunction clears it for any choice
			// other than NormalCopymap.
			GameController.instance.ShouldBlockMainUIGuideChecking = true;

			// These calls dereference GetButtonByFunc's result, so battleTypes needs a button for
			// NormalCopymap, Treasure, RebelArmy, ServerWar and ServerTeamWar.
			ResetNoramlChapterChestReminder();
			ResetTreasureChapterChestReminder();
			ResetHasExploitRewardToReceiveReminder();

			// 跨服PVP的红点，已删除
			ResetCrossServerFightReminder();

			// 跨服组队战的红点
			this.ResetServerTeamWarReminder();
		}

		protected override void OnStartProc() {
			base.OnStartProc();

			UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.FullScreenView);

			// The finger points at the normal chapter button only while the guide is steering the
			// player to battle and the main UI is open; a null lookup skips it.
			if (GameController.instance.IsGuidingToBattle && UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath) != null) {
				// 教学到主界面，出现战斗按钮
				BattleTypeTemplate duplicationButton = this.GetButtonByFunc(FunctionType.NormalCopymap);
				if (duplicationButton != null) {
					this.SetFigureObject(duplicationButton.texHero.gameObject);
					this.ShowFinger();
				}
			}
		}

		protected override void RegisterDelegates() {
			// Each subscription below has a matching removal in UnregisterDelegates; without it
			// the singleton proxies would keep calling this view after it is destroyed.
			MapProxy.instance.Event_GetChapterRewardSuccessHandler += new MapProxy.GetChapterRewardSuccessHandler(this.GetChapterRewardSuccessHandler);

			WorldBossProxy.instance.updateMainUIReminderHandler += new WorldBossProxy.RefreshDelegate(this.RefreshHasExploitRewardToReceiveReminderHandler);
			WorldBossProxy.instance.DailyRefreshHandler += new System.Action(this.DailyRefreshWorldBossReminder);

			TreasureProxy.instance.updataDebrisHandler += new TreasureProxy.UpdataDebrisHandler(this.ResetTreasureChapterChestReminder);
			TreasureProxy.instance.addTreasureToList += new TreasureProxy.AddTreasureToList(this.ResetTreasureChapterChestReminder);

			ServerTeamWarController.instance.battleStartDelegate += this.ResetServerTeamWarReminder;
		}

		protected override void UnregisterDelegates() {
			// Removing a freshly created delegate works because delegate equality compares the
			// target and the method.
			MapProxy.instance.Event_GetChapterRewardSuccessHandler -= new MapProxy.GetChapterRewardSuccessHandler(this.GetChapterRewardSuccessHandler);

			WorldBossProxy.instance.updateMainUIReminderHandler -= new WorldBossProxy.RefreshDelegate(this.RefreshHasExploitRewardToReceiveReminderHandler);
			WorldBossProxy.instance.DailyRefreshHandler -= new System.Action(this.DailyRefreshWorldBossReminder);

			TreasureProxy.instance.updataDebrisHandler -= new TreasureProxy.UpdataDebrisHandler(this.ResetTreasureChapterChestReminder);
			TreasureProxy.instance.addTreasureToList -= new TreasureProxy.AddTreasureToList(this.ResetTreasureChapterChestReminder);

			ServerTeamWarController.instance.battleStartDelegate -= this.ResetServerTeamWarReminder;
		}

		/// <summary>
		/// Both guide flags are reset before closing so that later main UI guide checks run again.
		/// </summary>
		public override void RealClose() {
			GameController.instance.ShouldBlockMainUIGuideChecking = false;
			GameController.instance.IsGuidingToBattle = false;
			UIMgr.instance.Close(PREFAB_PATH);
		}

		protected override void OnDestroy() {
			base.OnDestroy();
			// WaitingEnterBattle suppresses the home load, so leaving for a battle does not also
			// load home.
			if (whenExitLoadHome && !GameController.instance.WaitingEnterBattle) {
				GameController.instance.LoadHome();
			}
		}

		public BattleTypeTemplate GetButtonByFunc(FunctionType func) {
			// Linear scan that returns null when no button matches.
			for (int i = 0, icount = battleTypes.Count; i < icount; i++) {
				if (battleTypes[i].enmType == func) {
					return battleTypes[i];
				}
			}
			return null;
		}

		#region 红点逻辑

		// 普通关卡的红点，对应的功能按钮是 普通关卡
		private void ResetNoramlChapterChestReminder() {
			List<ChapterInfo> chapterInfoList = MapProxy.instance.GetChapterInfoList();
			int iListCount = chapterInfoList.Count;
			// Stays false for an empty chapter list; the loop stops at the first chapter with a
			// Normal, Hard or Epic reminder.
			bool bShow = false;
			for (int i = 0; i < iListCount; i++) {
				// 奇怪，这里需要检查该章节是否激活，反正必定激活了的，不需要检查
				if (chapterInfoList[i].HasReminderTips(EMapSubType.Normal)
					|| chapterInfoList[i].HasReminderTips(EMapSubType.Hard)
					|| chapterInfoList[i].HasReminderTips(EMapSubType.Epic)) {
					bShow = true;
					break;
				}
			}
			GetButtonByFunc(FunctionType.NormalCopymap).ShowReminder(bShow);
		}

		// 跨服PVP的红点，已删除
		private void ResetCrossServerFightReminder() {
			// This reminder is fixed off.
			GetButtonByFunc(FunctionType.ServerWar).ShowReminder(false);
		}
		
		// 跨服组队战
		private void ResetServerTeamWarReminder() {
			// Mirrors the controller's ShowReminder flag and is also rerun when a server team war
			// battle starts.
			GetButtonByFunc(FunctionType.ServerTeamWar).ShowReminder(ServerTeamWarController.instance.ShowReminder);
		}

		private void ResetTreasureChapterChestReminder()
		{
			Dictionary<uint, TreasureData> allTreasureDic = TreasureProxy.instance.GetAllTreasureDic();
			bool bShow = false;
			
			// Keys are copied into a list and each is looked up again with TryGetValue; the first
			// combinable treasure ends the loop.
			List<uint> allTreasureIds = new List<uint>(allTreasureDic.Keys);
			TreasureData treasureData;
			int i = 0;
			for (int iEnd = allTreasureIds.Count; i < iEnd; i++)
			{
				treasureData = null;
				if (allTreasureDic.TryGetValue(allTreasureIds[i], out treasureData) && TreasureProxy.instance.CanCombineByTreasureData(treasureData))
				{
					bShow = true;
					break;
				}
			}
			// 增加，判断宝物的功能是否已开，如果未开，强制为未显示
			bool bIsOpen = GameProxy.instance.FunctionIsOpen(FunctionType.Treasure, false);
			// Example: a combinable treasure while the Treasure function is closed gives true &&
			// false, so no dot is shown.
			GetButtonByFunc(FunctionType.Treasure).ShowReminder(bShow && bIsOpen);
		}

		/// <summary>
		/// 叛军宝箱红点
		/// </summary>
		private void ResetHasExploitRewardToReceiveReminder() {
			// Mirrors WorldBossProxy.MainUIReminder and is rerun on its reminder update and on
			// daily refresh.
			GetButtonByFunc(FunctionType.RebelArmy).ShowReminder(WorldBossProxy.instance.MainUIReminder);
		}

		#endregion

		public void ClickFunction(FunctionType func) {
			// Choosing a closed function does nothing.
			if (GameProxy.instance.FunctionIsOpen(func)) {
				// The normal chapter choice keeps main UI guide checks blocked; every other choice
				// releases them.
				if (func != FunctionType.NormalCopymap) {
					GameController.instance.ShouldBlockMainUIGuideChecking = false;
				}

				switch (func) {
					case FunctionType.Treasure:
						// Opens the treasure screen, then selects the last treasure data if there
						// is one.
						TreasureMainUiView view = UIMgr.instance.Open<TreasureMainUiView>("ui/treasure/treasure_view");
						TreasureData data = TreasureProxy.instance.GetLastTreasureData();
						if (data != null) {
							view.ClickTreasureBtnView(data);
						}
						break;
					case FunctionType.TeamBattle: //组队战
						int friendCount = Zenlavio.TeamBattle.Model.TeamBattleProxy.instance.GetFriendCount();
						// With zero friends the main team battle view opens; otherwise the room
						// view opens.
						if (friendCount != 0) {
							UIMgr.instance.Open(Zenlavio.TeamBattle.View.TeamBattleRoomView.PrefabPath);
						} else {
							UIMgr.instance.Open("ui/team_battle/team_battle_main_view");
						}
						break;
					case FunctionType.Crusade: // 远征
						UIMgr.instance.Open<CrusadeView>("ui/crusade/crusade_view");
						break;
					case FunctionType.NormalCopymap: // 普通关卡
				        SelectChapterView scv = UIMgr.instance.Open<SelectChapterView>("ui/map/select_chapter_view");
                        scv.OpenAs(EMapSubType.Normal);
						break;
					case FunctionType.RebelArmy: // 诸神战场（原先的对应叛军功能）
						// No view is opened here; two leaderboard requests are sent ahead of the
						// boss list request.
						WorldBossLeaderboardController.instance.RequestRankData(ERankType.ERankType_Exploits); // 预拉排行榜数据
						WorldBossLeaderboardController.instance.RequestRankData(ERankType.ERankType_Harm); // 预拉排行榜数据
						WorldBossController.instance.SendMsg_GetArmyBossList();
						break;
					case FunctionType.Arena: // 竞技场
						// Only requests arena info; no view is opened here.
						ArenaController.instance.C2SGetArenaInfo();
						break;
					case FunctionType.DailyCopymap: // 活动副本
						// Opens the challenge chapter view in Activity mode, which builds its
						// chapter list.
						SelectChallengeChapterView mapView = UIMgr.instance.Open<SelectChallengeChapterView>(SelectChallengeChapterView.m_strPrefabPath);
						mapView.SwitchMapType(EMapSubType.Activity);
						break;
					case FunctionType.ServerTeamWar: // 宏扬天下，原先的跨服组队战
						UIMgr.instance.Open("ui/server_team_war/server_team_main_view");
						break;
					case FunctionType.ServerWar: // 有巢氏（原先的跨服PVP）
						UIMgr.instance.Open("ui/server_war/server_war_view");
						break;
					case FunctionType.Uncharted: // 万圣节活动
						UIMgr.instance.Open<UnchartedMainView>("ui/uncharted/uncharted_main_view");
						break;
                    case FunctionType.XunLong:
                        UIMgr.instance.Open<Zenlavio.SearchDragonGetGold.View.SearchDragonGetGoldView>("ui/search_dragon_get_gold/search_dragon_get_gold_view");
                        break;
				}
			}
		}
		
		#region Events

		/// <summary>
		/// The chapter and chest arguments are ignored, and the whole normal chapter scan reruns.
		/// </summary>
		private void GetChapterRewardSuccessHandler(uint chapterID, uint chestIndex) {
			ResetNoramlChapterChestReminder();
		}

		private void RefreshHasExploitRewardToReceiveReminderHandler() {
			ResetHasExploitRewardToReceiveReminder();
		}

		private void DailyRefreshWorldBossReminder() {
			ResetHasExploitRewardToReceiveReminder();
		}

		/// <summary>
		/// 此处宝物碎片红点影响碎红点显示
		/// </summary>
		/// <param name="treasureData"></param>
		private void ResetTreasureChapterChestReminder(TreasureData treasureData) {
			// Adapts the treasure events' signature; the argument is ignored and all treasures are
			// rescanned.
			ResetTreasureChapterChestReminder();
		}

		#endregion Events
		
	}
}
