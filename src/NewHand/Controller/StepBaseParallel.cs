/*
 * Base for tutorial steps that run alongside the main UI. It counts battle entries, forwards
 * main-UI open notifications to the abstract OpenedMainUIView, and supplies paired Register/Remove
 * helpers that bind Facade notification names to virtual handlers. Every handler here returns true
 * and does nothing, so a subclass overrides only the ones it registers and must remove the same
 * ones on teardown. Start and OnDestroy set up and tear down the battle subscription and the
 * main-UI observer, so overrides should call the base versions. A guide can also take one UIToggle
 * out of its group and later give it back.
 */
using UnityEngine;
using Observers;
using Observers.Interfaces;
using Zenlavio.MainUI;
using Zenlavio.UI;
using GameBase;
using GameBase.ResMgr;
using Zenlavio.NewHand.View;
using System;
using Zenlavio.Game;
using Zenlavio.Hero.View;
using Zenlavio.Equip.View;
using Zenlavio.EquipNew.View;
using Zenlavio.Task.View;
using Zenlavio.NewHand.Model;
using Zenlavio.Shop.View;

namespace Zenlavio.NewHand.Controller
{
	public abstract class StepBaseParallel: MonoBehaviour
	{
		/// <summary>
		/// Counts battle entries since Start through enterBattleHandler; it is read only through
		/// _isFighted.
		/// </summary>
		private ushort _openMainUIViewCount;
		private Action _openedMainUIViewBtnGroup;
		/// <summary>
		/// Aliases of ObServerType.Open and ObServerType.Close for subclasses to compare against
		/// notification types.
		/// </summary>
		protected const string _open = ObServerType.Open, _close = ObServerType.Close;

		/// <summary>
		/// Called with the live MainUIView, both from Start when it already exists and on each
		/// later open notification.
		/// </summary>
		protected abstract void OpenedMainUIView(MainUIView mainUIView);

		// A view's real tab that a guide takes out of its toggle group and forces on, kept until it is given back.
		private UIToggle _guideToggle;
		/// <summary>
		/// The group the taken toggle had before it was set to 0; RestoreGuideToggle puts it back.
		/// </summary>
		private int _guideToggleGroup;
		/// <summary>
		/// Kept so that the exact delegate added to onChange can be removed again.
		/// </summary>
		private EventDelegate _guideDelegate;

		/// <summary>
		/// Any toggle still held is given back first, so only one toggle is taken at a time. The
		/// old group is saved before group is set to 0 and forceOn is added to onChange.
		/// </summary>
		protected void TakeGuideToggle(UIToggle toggle, EventDelegate forceOn)
		{
			RestoreGuideToggle();
			_guideToggle = toggle;
			_guideToggleGroup = toggle.group;
			_guideDelegate = forceOn;
			toggle.onChange.Add(forceOn);
			toggle.group = 0;
		}

		/// <summary>
		/// Removes the stored delegate and puts back the saved group. A second call finds no held
		/// toggle and does nothing.
		/// </summary>
		protected void RestoreGuideToggle()
		{
			if (_guideToggle != null)
			{
				_guideToggle.onChange.Remove(_guideDelegate);
				_guideToggle.group = _guideToggleGroup;
			}
			_guideToggle = null;
		}

		protected StepBaseParallel ()
		{
		}

		/// <summary>
		/// True only when exactly one battle has been entered since Start: 0 entries gives false, 1
		/// gives true, and a second entry makes it false again. Subclasses may override it.
		/// </summary>
		protected virtual bool _isFighted {
			get{
				MDebug.Log(string.Format("openMainUIViewCount:{0}", _openMainUIViewCount));
				return _openMainUIViewCount == 1;
			}
		}
		
		protected virtual void Start ()
		{
			// The count rises on every battle entry while this component is alive; OnDestroy
			// removes the same handler.
			GameController.instance.enterBattleHandler += EnterBattleHandler;
			ResMgr.instance.Load<GameObject>(NewHandView.PrefabPath);
			MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
			// If the main UI is already open when the step starts, the open path runs at once with
			// a synthetic open notification, since the observer registered below only receives
			// later notifications.
			if (mainUIView != null) {
				OpenedMainUIView(new Observers.Notification(MainUIView.PrefabPath, null, "open"));
			}

			Facade.Instance.RegisterObserver(MainUIView.PrefabPath, OpenedMainUIView);
		}

		protected virtual void OnDestroy()
		{
			NewHandProxy.instance.CurrentFunctionOpenName = string.Empty;
			GameController.instance.enterBattleHandler -= EnterBattleHandler;
			// The battle handler is removed regardless; observer removal is skipped when the
			// Facade instance no longer exists.
			if (Facade.Instance != null) {
				Facade.Instance.RemoveObserver(MainUIView.PrefabPath, OpenedMainUIView);
			}
		}

		/// <summary>
		/// Bridges the Facade callback to the typed overload: only open notifications pass, and the
		/// view is fetched from UIMgr rather than taken from the note.
		/// </summary>
		private bool OpenedMainUIView (INotification note)
		{
			if (note.Type == "open") {
				MainUIView mainUIView = UIMgr.instance.Get<MainUIView>(MainUIView.PrefabPath);
				OpenedMainUIView(mainUIView);
			}
			
			return true;
		}

		/// <summary>
		/// Reports through NewHandController.FinishedParallelOpenStep; StepArena calls it only
		/// while no battle is counted, and StepAutoSkillAndSpeedUpInBattle calls it in Start.
		/// </summary>
		protected void PreOpenChildMainUIView() {
			NewHandController.instance.FinishedParallelOpenStep();
		} 

		private void EnterBattleHandler() {
			++_openMainUIViewCount;
		}

		/// <summary>
		/// Each Register helper binds one notification name to one virtual handler, and the
		/// matching Remove helper must use the same name and handler. Because the handler is a
		/// method group of a virtual method, the registered delegate calls the subclass override.
		/// </summary>
		protected void RegisterObserverSelectBattleTypeView()
		{
			Facade.Instance.RegisterObserver("ui/map/select_battle_type_view", OpenSelectBattleTypeView);
		}

		protected void RegisterObserverSelectChapterView()
		{			
			Facade.Instance.RegisterObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
		}

		protected void RegisterObserverSelectChallengeChapterView()
		{			
			Facade.Instance.RegisterObserver("ui/map/select_challenge_chapter_view", OpenedSelectChallengeChapterView);
		}

		protected void RegisterObserverChapterInfoView()
		{			
			Facade.Instance.RegisterObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
		}

		protected void RegisterObserverMainUISubMenuOpened()
		{
			Facade.Instance.RegisterObserver("NEW_HAND_OPEN_MAIN_UI_SUB_MENU", OpenedMainUISubMenu);
		}

		protected void RegisterObserverArenaView()
		{
			Facade.Instance.RegisterObserver("ui/arena/arena_view", OpenArenaView);
		}

		protected void RegisterObserverShopView()
		{
			Facade.Instance.RegisterObserver(ShopView.PrefabPath, OpenShopView);
		}

		protected void RegisterObserverBuyGoodChooseNumView()
		{
			Facade.Instance.RegisterObserver(BuyGoodChooseNumView.PrefabPath, OpenBuyGoodChooseNumView);
		}

		protected void RegisterObserverHeroInfoView()
		{
			Facade.Instance.RegisterObserver(HeroView.PrefabPath, OpenHeroInfoView);
		}

		protected void RegisterObserverHeroViewChangeToggle() {
			Facade.Instance.RegisterObserver("NEW_HAND_HERO_VIEW_CHANGE_TOGGLE", HeroViewChangeToggle);
		}

		protected void RegisterObserverEquipStrengthenView()
		{
			Facade.Instance.RegisterObserver(EquipStrengthenView.PrefabPath, OpenEquipStrengthenView);
		}

		protected void RegisterObserverClickEquipStrengthenHandler() {
			Facade.Instance.RegisterObserver("NEW_HAND_EQUIP_STRENGTHEN_CLICK", ClickEquipStrengthenHandler);
		}

		protected void RegisterObserverEquipNewStrengthenRefineViewChangeToggle() {
			Facade.Instance.RegisterObserver("NEW_HAND_EQUIPNEW_REFINE_VIEW_CHANGE_TOGGLE", EquipNewStrengthenRefineViewChangeToggle);
		}

		protected void RegisterObserverEquipNewStrengthRefineView()
		{
			Facade.Instance.RegisterObserver(EquipNewStrengthenRefineView.PrefabPath, OpenEquipNewStrengthRefineView);
		}
		
		protected void RegisterObserverClickEquipNewRefineHandler() {
			Facade.Instance.RegisterObserver("NEW_HAND_EQUIPNEW_REFINE_CLICK", ClickEquipNewRefineHandler);
		}

		protected void RegisterObserverCrusadeView()
		{
			Facade.Instance.RegisterObserver("ui/crusade/crusade_view", OpenCrusadeView);
		}

		protected void RegisterObserverWorldBossNotificationView()
		{
			Facade.Instance.RegisterObserver("ui/world_boss/world_boss_notification_view", OpenWorldBossNotificationView);
		}

		protected void RegisterObserverWorldBossMainView()
		{
			Facade.Instance.RegisterObserver("ui/world_boss/world_boss_main_view", OpenWorldBossMainView);
		}

		protected void RegisterObserverWorldBossDetailView()
		{
			Facade.Instance.RegisterObserver("ui/world_boss/world_boss_detail_view", OpenWorldBossDetailView);
		}

		protected void RegisterObserverTaskView()
		{
			Facade.Instance.RegisterObserver(TaskView.PrefabPath, OpenTaskView);
		}

		protected void RegisterObserverTaskViewChangeToggle() {
			Facade.Instance.RegisterObserver("NEW_HAND_TASK_VIEW_CHANGE_TOGGLE", TaskViewChangeToggle);
		}

		/// <summary>
		/// The Remove helpers mirror the Register helpers name for name. They use Facade.Instance
		/// without a null check, so callers check it first, as StepArena does.
		/// </summary>
		protected void RemoveObserverSelectBattleTypeView()
		{
			Facade.Instance.RemoveObserver("ui/map/select_battle_type_view", OpenSelectBattleTypeView);
		}

		protected void RemoveObserverSelectChapterView()
		{			
			Facade.Instance.RemoveObserver("ui/map/select_chapter_view", OpenedSelectChapterView);
		}

		protected void RemoveObserverSelectChallengeChapterView()
		{			
			Facade.Instance.RemoveObserver("ui/map/select_challenge_chapter_view", OpenedSelectChallengeChapterView);
		}

		protected void RemoveObserverChapterInfoView()
		{			
			Facade.Instance.RemoveObserver("ui/map/chapter_info_view", OpenedChapterInfoView);
		}

		protected void RemoveObserverMainUISubMenuOpened()
		{
			Facade.Instance.RemoveObserver("NEW_HAND_OPEN_MAIN_UI_SUB_MENU", OpenedMainUISubMenu);
		}

		protected void RemoveObserverArenaView()
		{
			Facade.Instance.RemoveObserver("ui/arena/arena_view", OpenArenaView);
		}

		protected void RemoveObserverShopView()
		{
			Facade.Instance.RemoveObserver(ShopView.PrefabPath, OpenShopView);
		}

		protected void RemoveObserverBuyGoodChooseNumView()
		{
			Facade.Instance.RemoveObserver(BuyGoodChooseNumView.PrefabPath, OpenBuyGoodChooseNumView);
		}

		protected void RemoveObserverHeroInfoView()
		{
			Facade.Instance.RemoveObserver(HeroView.PrefabPath, OpenHeroInfoView);
		}

		protected void RemoveObserverHeroViewChangeToggle() {
			Facade.Instance.RemoveObserver("NEW_HAND_HERO_VIEW_CHANGE_TOGGLE", HeroViewChangeToggle);
		}

		protected void RemoveObserverEquipStrengthenView()
		{
			Facade.Instance.RemoveObserver(EquipStrengthenView.PrefabPath, OpenEquipStrengthenView);
		}

		protected void RemoveObserverClickEquipStrengthenHandler() {
			Facade.Instance.RemoveObserver("NEW_HAND_EQUIP_STRENGTHEN_CLICK", ClickEquipStrengthenHandler);
		}

		protected void RemoveObserverEquipNewStrengthenRefineViewChangeToggle() {
			Facade.Instance.RemoveObserver("NEW_HAND_EQUIPNEW_REFINE_VIEW_CHANGE_TOGGLE", EquipNewStrengthenRefineViewChangeToggle);
		}

		protected void RemoveObserverEquipNewStrengthRefineView()
		{
			Facade.Instance.RemoveObserver(EquipNewStrengthenRefineView.PrefabPath, OpenEquipNewStrengthRefineView);
		}
		
		protected void RemoveObserverClickEquipNewRefineHandler() {
			Facade.Instance.RemoveObserver("NEW_HAND_EQUIPNEW_REFINE_CLICK", ClickEquipNewRefineHandler);
		}

		protected void RemoveObserverCrusadeView()
		{
			Facade.Instance.RemoveObserver("ui/crusade/crusade_view", OpenCrusadeView);
		}

		protected void RemoveObserverWorldBossNotificationView()
		{
			Facade.Instance.RemoveObserver("ui/world_boss/world_boss_notification_view", OpenWorldBossNotificationView);
		}

		protected void RemoveObserverWorldBossMainView()
		{
			Facade.Instance.RemoveObserver("ui/world_boss/world_boss_main_view", OpenWorldBossMainView);
		}

		protected void RemoveObserverWorldBossDetailView()
		{
			Facade.Instance.RemoveObserver("ui/world_boss/world_boss_detail_view", OpenWorldBossDetailView);
		}

		protected void RemoveObserverTaskView()
		{
			Facade.Instance.RemoveObserver(TaskView.PrefabPath, OpenTaskView);
		}

		protected void RemoveObserverTaskViewChangeToggle() {
			Facade.Instance.RemoveObserver("NEW_HAND_TASK_VIEW_CHANGE_TOGGLE", TaskViewChangeToggle);
		}

		/// <summary>
		/// The default handlers return true and do nothing; subclasses override those whose
		/// notifications they register.
		/// </summary>
		protected virtual bool OpenSelectBattleTypeView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenArenaView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenShopView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenBuyGoodChooseNumView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenedSelectChapterView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenedSelectChallengeChapterView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenedChapterInfoView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenedMainUISubMenu(INotification note)
		{
			return true;
		}

		protected virtual bool OpenedMapInfoView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenHeroInfoView(INotification note)
		{
			return true;
		}

		protected virtual bool HeroViewChangeToggle(INotification note)
		{
			return true;
		}

		protected virtual bool OpenEquipStrengthenView(INotification note)
		{
			return true;
		}

		protected virtual bool ClickEquipStrengthenHandler(INotification note)
		{
			return true;
		}

		protected virtual bool EquipNewStrengthenRefineViewChangeToggle(INotification note)
		{
			return true;
		}

		protected virtual bool OpenEquipNewStrengthRefineView(INotification note)
		{
			return true;
		}
		
		protected virtual bool ClickEquipNewRefineHandler(INotification note)
		{
			return true;
		}

		protected virtual bool OpenCrusadeView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenWorldBossNotificationView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenWorldBossMainView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenWorldBossDetailView(INotification note)
		{
			return true;
		}

		protected virtual bool OpenTaskView(INotification note)
		{
			return true;
		}

		protected virtual bool TaskViewChangeToggle(INotification note)
		{
			return true;
		}
	}
}
