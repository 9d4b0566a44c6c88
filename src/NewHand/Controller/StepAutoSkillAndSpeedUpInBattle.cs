/*
 * Pauses the running battle and walks the player through turning on auto skill and then speeding
 * up, finishing once the speed-up is clicked or is already active. Start loads the NewHandView
 * prefab, registers two click notifications and begins the guide at once. It does not call
 * base.Start, so the base class's battle counter and main-UI observer are not set up here. Each
 * handler falls through to the next when its setting is already on, so a battle with both enabled
 * finishes at once.
 */
using UnityEngine;
using Zenlavio.Battle.Model;
using Zenlavio.UI;
using Zenlavio.Battle.View;
using Observers;
using Zenlavio.Game.Model;
using Observers.Interfaces;
using Zenlavio.NewHand.View;
using GameBase;
using Zenlavio.NewHand.Model;
using GameBase.ResMgr;

namespace Zenlavio.NewHand.Controller
{
	public class StepAutoSkillAndSpeedUpInBattle : StepBaseParallel 
	{
		private const uint SPEC_MAP_ID = 510020010;
		private UIToggle _originToggle;
		
		public StepAutoSkillAndSpeedUpInBattle ()
		{
		}
		
		protected override void Start ()
		{
			PreOpenChildMainUIView();   //由于没有下一级步骤, 需要提前打开，不影响下一个步骤
			ResMgr.instance.Load<GameObject>(NewHandView.PrefabPath); //此处用于加载NewHandView，防止battle内调用GuiderTalk时由于对话框未加载进内存，导致的卡死
			RegisterStep();
			OnStartNewHand();
		}
		
		protected override void OnDestroy ()
		{
			UnRegisterStep();
			// Clearing the stored toggle turns the onChange delegate added in OnStartNewHand into
			// a no-op after teardown.
			_originToggle = null;
			base.OnDestroy ();
		}
		
		protected override void OpenedMainUIView (Zenlavio.MainUI.MainUIView mainUIView)
		{
		}
		
		private void RegisterStep()
		{
			Facade.Instance.RegisterObserver("NEW_HAND_CLICKED_AUTO_SKILL", ClickedAutoSkillHandler);
			Facade.Instance.RegisterObserver("NEW_HAND_CLICKED_SPEED_UP", ClickedSpeedUpHandler);
		}
		
		private void UnRegisterStep()
		{
			if (Facade.Instance != null) {
				Facade.Instance.RemoveObserver("NEW_HAND_CLICKED_AUTO_SKILL", ClickedAutoSkillHandler);
				Facade.Instance.RemoveObserver("NEW_HAND_CLICKED_SPEED_UP", ClickedSpeedUpHandler);
			}
		}
		
		private void OnStartNewHand()
		{
			BattleProxy.instance.Pause= true;
			BattleView battleView = Zenlavio.UI.UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
			
			if (!battleView.autoSkillUIToggle.mValue) {
				NewHandController.instance.OpenNewHandView ();
				NewHandController.instance.GuiderTalk (900001130, new Vector3 (-350, 20, 0));
				
				GameObject exceptGameObject =  battleView.autoSkillUIToggle.gameObject;
				_originToggle = battleView.autoSkillUIToggle;
				// EventDelegate binds ChangeAutoSkillToggle by its name string, so renaming that
				// method breaks the binding.
				exceptGameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(this, "ChangeAutoSkillToggle"));
				//解决UIButton复制后 group 为负值 UAC会报错的问题
				exceptGameObject.GetComponent<UIToggle>().group = 0;

				NewHandController.instance.ExceptGameObject (exceptGameObject);
			} else {
				ClickedAutoSkillHandler(null);
			}
		}
		
		private void ChangeAutoSkillToggle() {
			if (_originToggle != null) {
				// Forces the real toggle back on whenever it changes, so auto skill stays enabled
				// while this step holds the toggle.
				_originToggle.value = true;
			}
		}
		
		private bool ClickedAutoSkillHandler(INotification note)
		{
			BattleView battleView = UIMgr.instance.Get<BattleView>(BattleView.PrefabPath);
			if (battleView.autoSkillUIToggle.mValue) {
				// The speed button is guided only at x1 speed; any other speed counts as already
				// sped up and goes straight to finishing.
				if (BattleProxy.instance.CurrentSpeed == GameData.GetGameData().battleSpeedx1speed)
				{
					NewHandController.instance.OpenNewHandView();
					NewHandController.instance.GuiderTalk(900001131, new Vector3(-350, 20, 0));
					NewHandController.instance.ExceptGameObject(battleView.speedBtn.gameObject);
				} 
				else 
				{
					ClickedSpeedUpHandler(null);
				}
			}
			return true;
		}
		
		private bool ClickedSpeedUpHandler(INotification note)
		{
			BattleProxy.instance.Pause= false;
			NewHandController.instance.CloseNewHandView ();
			NewHandController.instance.FinishStep (this);
			return true;
		}
	}
}
