/*
 * Hosts the wing tabs: each toggle in toggleList selects the AbstractHeroWings panel at the same
 * index in contentList, and the current hero info is pushed into whichever panel is active. Start
 * labels the two toggles, puts them in one group and marks the default tab. Level and rate change
 * events from HeroProxy are attached in Awake and removed in OnDestroy; they show floating text,
 * and a level-up also restarts the upgrade panel's effect.
 */
using System;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Battle;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Mgr;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;


namespace Zenlavio.Hero.View
{
	public class HeroWingsView : MonoBehaviour
	{
		public static string PrefabPath = "ui/hero/wings_view";

		public GameObject core;

		public List<UIToggle> toggleList;

		public List<AbstractHeroWings> contentList;

		public List<UILabel> toggleLableList;

		private int _defaultSelectedIndex;

		private int _currentSelectedIndex;

		private bool _hasChosenDefaultTab;

		private HeroInfo _currentHeroInfo;

		public int DefaultSelectedIndex
		{
			get
			{
				return this._defaultSelectedIndex;
			}
			set
			{
				this._defaultSelectedIndex = value;
			}
		}

		/// <summary>
		/// Setting the hero also passes it to the panel at the current index, whose own HeroInfo
		/// setter refreshes it.
		/// </summary>
		public HeroInfo CurrentHeroInfo
		{
			get
			{
				return this._currentHeroInfo;
			}
			set
			{
				this._currentHeroInfo = value;
				this.contentList[this._currentSelectedIndex].HeroInfo = value;
			}
		}

		private void Awake()
		{
			this.RegisterChange();
		}

		private void Start()
		{
			// Setup runs only when there are exactly two toggles; the default tab is chosen
			// through startsActive on the toggle at _defaultSelectedIndex.
			if (this.toggleList.Count == 2)
			{
				UIToggle uitoggle = this.toggleList[0];
				int toggleGroupIndex = UIMgr.ToggleGroupIndex;
				this.toggleLableList[0].text = Language.GetLanguageById(10100703u);
				uitoggle.group = toggleGroupIndex;
				uitoggle = this.toggleList[1];
				this.toggleLableList[1].text = Language.GetLanguageById(10100704u);
				uitoggle.group = toggleGroupIndex;
				this.toggleList[this._defaultSelectedIndex].startsActive = true;
			}
		}

		private void OnDestroy()
		{
			this.UnRegisterChange();
		}

		public void CloseHandler()
		{
			// The close method is passed to the animation as the string "RealClose", so the name
			// must match the method below.
			UIUtil.PlayCloseViewAni(this.core, base.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
		}

		public void RealClose()
		{
			UIMgr.instance.Close(HeroWingsView.PrefabPath);
		}

		/// <summary>
		/// Ignores a toggle being turned off. The first selection plays no sound because it is the
		/// default tab, and later ones do. The previous panel is hidden, and the panel at the
		/// toggle's index is shown and given the current hero.
		/// </summary>
		public void ClickToggleHandler(UIToggle uiToggle)
		{
			if (!uiToggle.value)
			{
				return;
			}
			if (!this._hasChosenDefaultTab)
			{
				this._hasChosenDefaultTab = true;
			}
			else
			{
				SoundMgr.PlayUI(base.gameObject, EUISoundType.On);
			}
			int index = this.toggleList.IndexOf(uiToggle);
			this.contentList[this._currentSelectedIndex].gameObject.SetActive(false);
			this._currentSelectedIndex = index;
			this.contentList[this._currentSelectedIndex].gameObject.SetActive(true);
			this.contentList[this._currentSelectedIndex].HeroInfo = this.CurrentHeroInfo;
		}

		private void RegisterChange()
		{
			HeroProxy.instance.setWingsLevelHandler += this.SetWingsLevelHandler;
			HeroProxy.instance.setWingsRateHandler += this.SetWingsRateHandler;
		}

		private void UnRegisterChange()
		{
			HeroProxy.instance.setWingsLevelHandler -= this.SetWingsLevelHandler;
			HeroProxy.instance.setWingsRateHandler -= this.SetWingsRateHandler;
		}

		private void SetWingsLevelHandler(ulong guid, uint oldLevel, uint newLevel, HeroInfo oldHeroInfo)
		{
			// The self-assignment re-runs the setter, so the active panel refreshes from the
			// updated hero.
			this.CurrentHeroInfo = this.CurrentHeroInfo;
			// The active panel is taken as a HeroWingUpView; its effect is turned off and then on
			// again so that it plays from the start.
			HeroWingUpView heroWingUpView = this.contentList[this._currentSelectedIndex] as HeroWingUpView;
			string text = string.Empty;
			PropertyData property = new PropertyData();
			PropertyData additionProperty = new PropertyData();
			text = text + Language.GetLanguageById(10110715u) + "\n";
			// PromptWings fills the two property sets from the new and the old hero info, and
			// these become the lines under the title.
			UIUtil.PromptWings(this.CurrentHeroInfo, oldHeroInfo, out property, out additionProperty);
			text += UIUtil.GetPropertyDataDescribe(property, additionProperty, false, false);
			Alert.FlyWordsProperty(text, new Vector3(-220f, 0f), 24, new Color32(192, 237, 11, byte.MaxValue), new Color32(0, 0, 0, byte.MaxValue));
			heroWingUpView.effect.SetActive(false);
			heroWingUpView.effect.SetActive(true);
		}

		private void SetWingsRateHandler(ulong guid, uint oldLevel, uint newLevel)
		{
			// Only rate increases produce floating text, and the text gets the gain; e.g. 40 to 55
			// shows 15. This check also keeps the uint subtraction from wrapping.
			if (newLevel <= oldLevel)
			{
				return;
			}
			string text = string.Empty;
			text = Language.GetLanguageById(10110716u, new object[]
			{
				newLevel - oldLevel
			});
			Alert.FlyWordsProperty(text, new Vector3(-220f, 0f), 24, new Color32(192, 237, 11, byte.MaxValue), new Color32(0, 0, 0, byte.MaxValue));
		}
	}
}
