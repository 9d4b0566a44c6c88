/*
 * Shows the hero-rebirth recycle panel. A chosen hero appears as a tappable 3D model with a
 * localized line giving level, strengthen level and total talent; with no hero, an add button
 * shows instead. Selection updates arrive through UpdateSelectRes, which looks up the hero stored
 * under slot key 0 and assigns the Hero property, and that setter rebuilds the model container
 * each time. Before the base resolve handler runs, the player's diamonds are checked against the
 * configured rebirth cost. Awake runs Init, which fills the labels and resets Hero to null, then
 * registers listeners, which OnDestroy removes.
 */
using GameBase.ResMgr;
using Zenlavio.UI.Component;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.Crusade.View;
using Zenlavio.Hero;
using GameBase.Language;
using Zenlavio.Item.Model;
using System.Collections.Generic;
using Zenlavio.Recycle.Model;
using Zenlavio.Mgr;
using Zenlavio.Battle.Soldier;
using Zenlavio.Helper;
using Zenlavio.Item;
using UnityEngine;

namespace Zenlavio.Recycle.View
{
	public class RecycleResViewRebirthView : RecycleResBase
	{
		public UILabel resolveLabel;
		public UILabel needResCount;
		public UILabel heroBaseInfo;
		public UILabel helpDesc;
		public EventDelegate heroEvent;
		public GameObject addButton;
		public Transform  modelContianer;

		private HeroInfo _hero;

		public UIPanel uiPanel;
		
		public GameObject effect1;
		public GameObject effect2;

		public GameObject infoBg;

		/// <summary>
		/// Every assignment clears the model container first, so the previous model is destroyed
		/// even when the new value is null. Null shows the add button and hides the info
		/// background.
		/// </summary>
		public HeroInfo Hero {
			set{
				_hero = value;
				modelContianer.transform.ClearChildren (true);
				if (_hero == null) {
					infoBg.SetActive (false);
					heroBaseInfo.text = string.Empty;
					addButton.SetActive (true);
					return;
				}
				infoBg.SetActive (true);
				addButton.SetActive (false);

				uint heroTotalTalent;
				// The helper sums the hero's talent into an out value, which is then formatted
				// with level and strengthen level into one localized string.
				HeroUtil.GetHeroTalentTotal (out heroTotalTalent,_hero);
				heroBaseInfo.text = Language.GetLanguageById(10710023,_hero.level,_hero.StrengthenLevel,heroTotalTalent);
				
				SoldierInstance soldier = CreateCrusadeSoldierInstance (_hero);
				// The model renders one step below the panel's sorting order.
				soldier.gameObject.AddComponent<RenderChanger>().ChangeSortingOrder(uiPanel.sortingOrder -1);
				if (soldier == null) {
					return;
					
				}
				// A click component and capsule collider make the model tappable; heroEvent, when
				// set, is appended to that component's onClick list.
				soldier.gameObject.AddComponent<ClickModelEvent> ();
				soldier.ShowCapsuleCollider (true);

				if (heroEvent != null) {
					soldier.gameObject.GetComponent<ClickModelEvent> ().onClick.Add (heroEvent);
				}
			}
		}

		#region init
		private void Awake()
		{
			Init();
			RegisterListener();
		}
		private void OnDestroy() 
		{
			UnRegisterListener();
		}
		private void OnEnable()
		{
			effect1.gameObject.SetActive(true);

		}
		private void OnDisable()
		{
			effect1.gameObject.SetActive(false);
			effect2.gameObject.SetActive(false);
		}
		public override void InitUIWords ()
		{
			base.InitUIWords ();
			heroBaseInfo.text = string.Empty;
			resolveLabel.text = Language.GetLanguageById(10710014);

			needResCount.text = GameData.GetGameData().rebirthConsumption.ToString();
			helpDesc.text = Language.GetLanguageById(10710015);
		}

		protected override void RegisterListener()
		{
			base.RegisterListener();
		}

		protected override void UnRegisterListener()
		{
			base.UnRegisterListener();
		}

		public override void Init()
		{
			base.Init();

			InitUIWords();
			Hero = null;
		}
		#endregion

		#region Process
		/// <summary>
		/// Only results for this view's own recycle type react: effect2 turns on and the coroutine
		/// named "SetState" starts with the gained resource list.
		/// </summary>
		protected override void RecycleGetItem (ERecycleType recycleType, List<GameResData> resGetList)
		{
			if (recycleType == this.recycleType) {
				effect2.gameObject.SetActive(true);
				StartCoroutine("SetState",resGetList);
			}
		}
		protected override void UpdateSelectRes (ERecycleType type, Dictionary<uint, RecycleResData> recycleResDic)
		{
			if (recycleResDic == null || recycleResDic.Count == 0) {
				return;
			}
			if (type == ERecycleType.HeroRebirth) {
				// Rebirth uses a single slot keyed 0. A null entry there clears the hero, while an
				// id HeroProxy can't find leaves the current hero shown.
				if (recycleResDic[0] == null) {
					Hero = null;
					return;
				}
				HeroInfo hero = null;
				hero = HeroProxy.instance.GetHero(recycleResDic[0].subId);
				if (hero != null) {
					Hero = hero;
				}
			}
		}

		public override void ClickResolveHandler ()
		{
			// The request is blocked with an error fly-word only when the configured cost exceeds
			// the player's diamonds; an equal amount passes.
			if (GameData.GetGameData ().rebirthConsumption > GameProxy.instance.PlayerInfo.GetBaseRes (EBaseResType.Diamond)) {
				Alert.FlyWordErr(Language.GetLanguageById(10181014));
				return;
			}
			base.ClickResolveHandler ();
		}
		#endregion

		public void ClickOpenHeroResBagHandler()
		{
			// Index 0 is the single hero slot.
			ClickOpenResBagHandler (0);
		}

		private SoldierInstance CreateCrusadeSoldierInstance(HeroInfo hi)
		{
			SoldierInstance instance = SoldierInstance.CreateSoldierInstance(hi, "idle");
			instance.SoldierHeadView.ShowNameLabel(true);
			instance.transform.SetParent(modelContianer.transform, false);
			// Particles under the container are scaled to 0.4. The "Hero" tag and the recursive
			// NGUI layer make the model render and pick with the UI.
			ParticleSystemScaler.SetParticleSystemScale(modelContianer.gameObject, 0.4f);
			instance.transform.tag = "Hero";
			instance.transform.SetLayerRecursion(LayerMask.NameToLayer("NGUI"));
			
			return instance;
		} 
	}
}
