/*
 * Shows a hero's HuaShen tier: the current tier and four stats, plus the next tier's stats, level
 * requirements, star-unlock hint and costs. The next stats come from the object returned by
 * _heroInfo.Copy() with HuaShenLevel raised by one and its skills and properties recomputed; the
 * displayed hero's HuaShenLevel is not changed. In the next row's useResList, entry 0 is the base
 * currency and the later entries fill the itemRes slots. The click handler checks the currency,
 * then every active item slot, then shows a mask and sends DoHuaShen.
 */
using Zenlavio.Equip.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using UnityEngine;
using MDebug;

namespace Zenlavio.Hero.View
{
	public class HeroViewHuaShen : AbstractHeroView
	{
		private HeroInfo _heroInfo;
		public override HeroInfo HeroInfo {
			set {
				_heroInfo = value;
				if (_heroInfo != null) {
					SetInfo ();
				}
			}
			get {
				return _heroInfo;
			}
		}

		public UILabel currHuaShenLevel;
		public UILabel futureHuaShenLevel;
		public NeedResView[] itemRes;
		public UILabel needLevel;
		public UILabel needStrengLevel;
		public UILabel huaShenDesc;
		public UILabel huaShenStrengDesc;
		public UILabel btnLabel;
		public UIGrid grid;
		public UILabel currPhyAttack;
		public UILabel currHp;
		public UILabel currPhyDef;
		public UILabel currMagicDef;
		public UILabel nextPhyAttack;
		public UILabel nextHp;
		public UILabel nextPhyDef;
		public UILabel nextMagicDef;
		public UILabel unlockQuality;
		public UILabel huashenTitle;
		public UILabel currencyCount;
		/// <summary>
		/// Cost entry 0 of the next tier; ClickHuaShenHandler checks it against the player's base
		/// resources.
		/// </summary>
		private GameResData needCurrencyHuaShen;
		private HuaShenData huaShenNextData;
		private HuaShenData husShenCurrData;
		/// <summary>
		/// The label's designed colour, captured once so SetNeedRes can restore it when enough
		/// currency is held.
		/// </summary>
		private Color32 resLabelColor;
		private uint needHeroLevel;
		private uint needHeroStrengLevel;

		public GameObject bottom;
		public GameObject topArrow;
		public GameObject rightArrows;
		public GameObject next;
		
		void Awake ()
		{
			resLabelColor = currencyCount.color;
		}
		
		void SetInfo ()
		{
			huaShenDesc.text = GameBase.Language.Language.GetLanguageById (10100542);
			huaShenStrengDesc.text = GameBase.Language.Language.GetLanguageById (10100593);
			//current info
			if (_heroInfo.HuaShenLevel == 0) {
				currHuaShenLevel.text = GameBase.Language.Language.GetLanguageById (10100594, 0, 0);
			} else {
				husShenCurrData = HuaShenData.GetHuaShenData (_heroInfo.data.id, _heroInfo.HuaShenLevel);
				// If no row exists for the current level, the label keeps its previous text.
				if (husShenCurrData != null) {
					currHuaShenLevel.text = GameBase.Language.Language.GetLanguageById (10100594, husShenCurrData.huaShenJieShu, husShenCurrData.huaShenLevel2);
				}
			}
			
			PropertyData property = _heroInfo.HeroPD;
			
			
			currPhyAttack.text = GameBase.Language.Language.GetLanguageById (10100545,
			                                                                 UIUtil.GetPropertyNameByType (EPropertyType.PhyAtk),
			                                                                 (int)property.GetProperty (EPropertyType.PhyAtk));
			currHp.text = GameBase.Language.Language.GetLanguageById (10100545,
			                                                          UIUtil.GetPropertyNameByType (EPropertyType.HpMax),
			                                                          (int)property.GetProperty (EPropertyType.HpMax));
			currPhyDef.text = GameBase.Language.Language.GetLanguageById (10100545,
			                                                              UIUtil.GetPropertyNameByType (EPropertyType.PhyDef),
			                                                              (int)property.GetProperty (EPropertyType.PhyDef));
			currMagicDef.text = GameBase.Language.Language.GetLanguageById (10100545,
			                                                                UIUtil.GetPropertyNameByType (EPropertyType.MagDef),
			                                                                (int)property.GetProperty (EPropertyType.MagDef));
			
			// At level 15 or above there is no next tier. The next panel, arrows, requirements and
			// descriptions are hidden, and the method returns before any cost is read. The empty
			// assignment above is overwritten by text 10100595.
			if (_heroInfo.HuaShenLevel >= 15) {
				futureHuaShenLevel.text = string.Empty;
				bottom.SetActive (false);
				rightArrows.SetActive (false);	
				next.SetActive (false);
				
				futureHuaShenLevel.text = GameBase.Language.Language.GetLanguageById (10100595);
				unlockQuality.text = string.Empty;
				needLevel.gameObject.SetActive (false);
				needStrengLevel.gameObject.SetActive (false);

				huaShenDesc.text = string.Empty;
				huaShenStrengDesc.text = string.Empty;
				return;
			}
			
			bottom.SetActive (true);
			rightArrows.SetActive (true);
			next.SetActive (true);
			
			needLevel.gameObject.SetActive (true);
			needStrengLevel.gameObject.SetActive (true);
			
			// Both requirement labels use the same colour in both cases; only the text id differs:
			// 10100547 when met, 10100548 when not. For example, level 30 against a requirement of
			// 40 uses 10100548.
			needHeroLevel = GameData.GetGameData ().huaShenLevel;
			needLevel.color = new Color32 (255, 255, 255, 255);
			needLevel.text = GameBase.Language.Language.GetLanguageById (10100547, _heroInfo.level, needHeroLevel);
			if (_heroInfo.level < needHeroLevel) {
				needLevel.text = GameBase.Language.Language.GetLanguageById (10100548, _heroInfo.level, needHeroLevel);
			}
			
			
			needHeroStrengLevel = GameData.GetGameData ().huaShenStrengthenLevel;
			needStrengLevel.color = new Color32 (255, 255, 255, 255);
			needStrengLevel.text = GameBase.Language.Language.GetLanguageById (10100547, _heroInfo.StrengthenLevel, needHeroStrengLevel);
			if (_heroInfo.StrengthenLevel < needHeroStrengLevel) {
				needStrengLevel.text = GameBase.Language.Language.GetLanguageById (10100548, _heroInfo.StrengthenLevel, needHeroStrengLevel);
			}

			// Skills are set before properties on the copy, matching the order its property data
			// is built in.
			HeroInfo heroCopy = _heroInfo.Copy ();
			heroCopy.HuaShenLevel += 1;
			heroCopy.SetHeroSkillInfo ();
			heroCopy.SetProperData ();
			PropertyData property2 = heroCopy.HeroPD;
			
				nextPhyAttack.text = GameBase.Language.Language.GetLanguageById (10100545,
				                                                                 UIUtil.GetPropertyNameByType (EPropertyType.PhyAtk),
				                                                                 (int)property2.GetProperty (EPropertyType.PhyAtk));
				nextHp.text = GameBase.Language.Language.GetLanguageById (10100545,
				                                                          UIUtil.GetPropertyNameByType (EPropertyType.HpMax),
				                                                          (int)property2.GetProperty (EPropertyType.HpMax));
				nextPhyDef.text = GameBase.Language.Language.GetLanguageById (10100545,
				                                                              UIUtil.GetPropertyNameByType (EPropertyType.PhyDef),
				                                                              (int)property2.GetProperty (EPropertyType.PhyDef));
				nextMagicDef.text = GameBase.Language.Language.GetLanguageById (10100545,
				                                                                UIUtil.GetPropertyNameByType (EPropertyType.MagDef),
				                                                                (int)property2.GetProperty (EPropertyType.MagDef));

			// Looks up the next row by the copy's data.id, as the current row is looked up.
			huaShenNextData = HuaShenData.GetHuaShenData (heroCopy.data.id, heroCopy.HuaShenLevel);
			// If the next tier has no row, the costs section is hidden and the method returns;
			// needCurrencyHuaShen and the item slots keep the values from the last call that
			// reached the end.
			if (huaShenNextData != null) {
				futureHuaShenLevel.text = GameBase.Language.Language.GetLanguageById (10100594, huaShenNextData.huaShenJieShu, huaShenNextData.huaShenLevel2);
			}
			else {
				futureHuaShenLevel.text = string.Empty;
				unlockQuality.text = string.Empty;
				bottom.SetActive (false);
				return;
			}
			//评即化神，只有星级增加的时候才提示
			if ( huaShenNextData.heroStar > _heroInfo.StarLevel )
			{
				unlockQuality.text = GameBase.Language.Language.GetLanguageById (
					10100578,
					GameUtil.GetColorNameByQuality ((EQuality)huaShenNextData.heroStar));
			}
			else {
				unlockQuality.text = string.Empty;
			}
			
			// Entry 0 is the currency cost; its subId is later cast to EBaseResType.
			needCurrencyHuaShen = huaShenNextData.useResList [0];
			
			SetNeedRes ();
			// The count excludes the currency entry: with three entries, two item slots are shown
			// and the grid uses a cell width of 160.
			SetNeedResPosition ((uint)(huaShenNextData.useResList.Count - 1));
		}

		void Start ()
		{
			btnLabel.text = GameBase.Language.Language.GetLanguageById (10100025);
		}

		private void SetNeedResPosition (uint count)
		{
			// A width of 0 with a centre pivot puts a single item in the middle. Counts outside 1
			// to 3 leave the grid's width and pivot as they were before Reposition.
			if (count == 1) {
				grid.cellWidth = 0f;
				grid.pivot = UIWidget.Pivot.Center;
			} else if (count == 2) {
				grid.cellWidth = 160;
				grid.pivot = UIWidget.Pivot.Center;
			} else if (count == 3) {
				grid.cellWidth = 130;
				grid.pivot = UIWidget.Pivot.Center;
			}
			
			grid.Reposition ();
		}
		
		private void SetNeedRes ()
		{
			
			uint have = GameProxy.instance.GetBaseRes ((EBaseResType)needCurrencyHuaShen.subId);
			// Short currency switches the label to white text 10410070 showing the needed amount.
			// Enough currency restores the captured colour and shows the plain number.
			if (needCurrencyHuaShen.count > have) {
				currencyCount.color = new Color32 (255, 255, 255, 255);
				currencyCount.text = GameBase.Language.Language.GetLanguageById (10410070, needCurrencyHuaShen.count);
			} else {
				currencyCount.color = resLabelColor;
				currencyCount.text = needCurrencyHuaShen.count.ToString ();
			}
			
			//other needRes
			for (int i = 0, length = itemRes.Length; i < length; i++) {
				itemRes [i].gameObject.SetActive (false);
			}
			
			// Cost entry i goes to slot i-1: four entries fill slots 0 to 2. itemRes must have at
			// least useResList.Count - 1 slots.
			for (int i = 1, length = huaShenNextData.useResList.Count; i < length; i++) {
				itemRes [i - 1].gameObject.SetActive (true);
				itemRes [i - 1].SetInfo (huaShenNextData.useResList [i], 75);
			}
		}
		
		public void ClickHuaShenHandler ()
		{
			// The currency is checked before the item costs, and either failure returns before the
			// mask is shown.
			if (!UIUtil.CheckNeedBaseRes (needCurrencyHuaShen, (EBaseResType)needCurrencyHuaShen.subId)) {
				return;
			}
			
			if (!CheckResource ()) {
				return;
			}
			
			// The mask goes up before the request; nothing in this class hides it.
			Alert.ShowMaskView ();
			HeroController.instance.DoHuaShen ((uint)HeroInfo.guid);
		}
		
		/// <summary>
		/// Only slots SetNeedRes activated are checked, passing true to CheckNeedRes, and the first
		/// failing slot ends the check with false.
		/// </summary>
		private bool CheckResource ()
		{
			bool callBack = true;
			for (int i = 0, length = itemRes.Length; i < length; i++) {
				if (!itemRes [i].gameObject.activeSelf) {
					continue;
				}
				
				if (!itemRes [i].CheckNeedRes (true)) {
					callBack = false;
					return callBack;
				}
			}
			return callBack;
		}
	}
}
