/*
 * Hosts the recycle screen, where each tab in toggleList pairs by index with a content panel in
 * contentsList. Open initialises the panel whose recycleType matches and takes the default tab
 * from the enum value minus one, so tabs must be ordered like ERecycleType starting at 1.
 * ClickToggleHandler then hides the leaving panel, resets its selected resources in RecycleProxy,
 * shows the new panel and records its type in the proxy. Textures loaded in Init are unloaded in
 * OnDestroy, which also clears RecycleProxy and drops the item event subscriptions that keep the
 * card reminder badge current.
 */
using GameBase.ResMgr;
using Zenlavio.Equip.Model;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Game.Model;
using UnityEngine;
using System;
using Zenlavio.Mgr;
using Zenlavio.Protocol;
using Zenlavio.Refresh.Model;
using System.Collections.Generic;
using Zenlavio.Recycle.Model;
using Zenlavio.Activity;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Protocol.ItemInfo;
using Zenlavio.Hero;
using Zenlavio.Game;

namespace Zenlavio.Recycle.View
{
	public class RecycleView :MonoBehaviour
	{
		public static string PrefabPath = "ui/recycle/recycle_view";
		public const string EQUIP_SOUL_BG = "shengxing_bg";
		public const string DING_BG = "fenjie_ding";

		public GameObject core;

		#region ui
		private int _defaultSelectedIndex;

		/// <summary>
		/// Index of the panel currently shown. It starts at 0, so the first tab switch hides and
		/// resets panel 0.
		/// </summary>
		private int _currentSelectedIndex;
		public List<RecycleResBase> contentsList;
		public List<UIToggle> toggleList;
		public UITexture bgTexture1;
		public UITexture bgTexture2;
		public UITexture dingTexture;
		public UITexture dingBottm;
		public GameObject fireEffect;
		public GameObject effect2;
		
		public GameObject tutorialChooseItemBtn;

		public GameObject tutorialOperBtn;
		public GameObject tutorialCloseBtn;

		private Texture t1;
		private Texture t2;
		private Texture t3;
		public GameObject heroCardReminder;
		#endregion

		private bool _hasChosenDefaultTab;

		public int DefaultSelectedIndex
		{
			get
			{
				return _defaultSelectedIndex;
			}
			set
			{
				_defaultSelectedIndex = value;
			}
		}

		#region open
		public void Open(ERecycleType type, List<RecycleResData> itemList = null)
		{
			Init();
			for (int i = 0, iMax = contentsList.Count; i < iMax; i++)
			{
				if (contentsList[i].recycleType== type)
				{
					contentsList[i].Init();
					contentsList[i].SelectRes(itemList);
					// Example: a type value of 1 gives tab index 0. If no panel matches, the
					// previous default index is kept.
					_defaultSelectedIndex = (int)type - 1;
					break;
				}
			}
			// Init has just hidden every panel; the panel for this tab becomes visible only when
			// ClickToggleHandler runs for the toggle.
			toggleList[_defaultSelectedIndex].value = true;
		}
		#endregion

		#region init
		private void Init()
		{
			for (int i = 0, iMax = contentsList.Count; i < iMax; i++)
			{
				contentsList[i].gameObject.SetActive(false);
			}
			// Labels and groups are set only when exactly four toggles exist. All four share one
			// group index from UIMgr, so only one tab can be on at a time.
			if(toggleList.Count == 4)
			{
				UIToggle toggle;
				int toggleGroupIndex = UIMgr.ToggleGroupIndex;
				
				toggle = toggleList [0];
				toggle.GetComponentsInChildren<UILabel> (true) [0].text = Language.GetLanguageById(10710001);
				toggle.group = toggleGroupIndex;
				
				toggle = toggleList [1];
				toggle.GetComponentsInChildren<UILabel> (true) [0].text = Language.GetLanguageById(10710002);
				toggle.group = toggleGroupIndex;
				
				toggle = toggleList [2];
				toggle.GetComponentsInChildren<UILabel> (true) [0].text = Language.GetLanguageById(10710003);
				toggle.group = toggleGroupIndex;
				
				toggle = toggleList [3];
				toggle.GetComponentsInChildren<UILabel> (true) [0].text = Language.GetLanguageById (10710062);
				toggle.group = toggleGroupIndex;
			}
			
			// Init runs from both Awake and Open, so these loads repeat. t1 serves both
			// backgrounds, and these references are what OnDestroy unloads.
			t1 = ResMgr.instance.Load<Texture>("texture/shengxing_bg");
			t2 = ResMgr.instance.Load<Texture>("texture/wujiang_light");
			t3 = ResMgr.instance.Load<Texture>("texture/fenjie_ding");
			this.bgTexture1.mainTexture = t1;
			this.bgTexture2.mainTexture = t1; 
			this.dingTexture.mainTexture = t3;
			this.dingBottm.mainTexture = t2;
			this.heroCardReminder.gameObject.SetActive(RecycleUtil.CheckRecycleReminder());
		}
		#endregion

		#region Event Handling
		public void ClickToggleHandler(UIToggle uiToggle)
		{
			// The handler also fires for toggles turning off; those are ignored so only the newly
			// active tab is processed.
			if (!uiToggle.value)
         	{
				return;
			}
			
			// The first activation, the default tab, is silent; later switches play the UI sound.
			if (!_hasChosenDefaultTab)
			{
				_hasChosenDefaultTab = true;
			}
			else
			{
				SoundMgr.PlayUI(this.gameObject, UI.Component.EUISoundType.On); 
			}
			
			int index = toggleList.IndexOf(uiToggle);
			SetBGTexture(index);
			
			// The reset uses the leaving panel's type and slot count, so it must run before
			// _currentSelectedIndex is overwritten. Tapping the already active tab skips it.
			if (index != _currentSelectedIndex)
			{
				RecycleProxy.instance.ResetRecycleResByType(contentsList[_currentSelectedIndex].recycleType, contentsList[_currentSelectedIndex].soltList.Count);
			}
			contentsList[_currentSelectedIndex].gameObject.SetActive(false);
			_currentSelectedIndex = index;
			contentsList[_currentSelectedIndex].gameObject.SetActive(true);
			
			// Later recycle requests in the proxy go to the type of the panel now shown.
			RecycleProxy.instance.RecycleType = contentsList[_currentSelectedIndex].recycleType;

			/******************新手接口*******************/
			Observers.Facade.Instance.SendNotification("NEW_HAND_RECYCLE_VIEW_CHANGE_TOGGLE",index);
		}
		#endregion

		private void Start()
		{
			UIUtil.PlayOpenViewAni(core);
		}

		private void SetBGTexture(int index)
		{
			// Tabs 0 and 1 show the fire effect and the cauldron texture. Other tabs hide both,
			// along with effect2, and use the second background.
			if(index == 0 || index == 1)
			{
				fireEffect.gameObject.SetActive(true);
				this.bgTexture1.gameObject.SetActive(true);
				this.bgTexture2.gameObject.SetActive(false);
				this.dingTexture.gameObject.SetActive(true);
			}
			else
			{
				this.dingTexture.gameObject.SetActive(false);
				this.bgTexture1.gameObject.SetActive(false);
				this.bgTexture2.gameObject.SetActive(true);
				fireEffect.gameObject.SetActive(false);
				effect2.gameObject.SetActive(false);
			}
		}


		#region unity callback
		private void Awake()
		{
			effect2.gameObject.SetActive(false);
			// Adding or removing items re-evaluates the reminder badge; these handlers are removed
			// in OnDestroy.
			ItemProxy.instance.Event_AddItemHandler += Proc_AddItem;
			ItemProxy.instance.Event_RemoveItemHandler += Proc_RemoveItem;
			Init();
		}
		
		private void OnDestroy()
		{
			// Recycle state is cleared when the view is destroyed, and the textures loaded by Init
			// are then unloaded.
			RecycleProxy.instance.Clear();
			
			if (t1 != null)
			{
				Resources.UnloadAsset(t1);
			}
			if (t2 != null)
			{
				Resources.UnloadAsset(t2);
			}
			if (t3 != null)
			{
				Resources.UnloadAsset(t3);
			}
			ItemProxy.instance.Event_AddItemHandler -= Proc_AddItem;
			ItemProxy.instance.Event_RemoveItemHandler -= Proc_RemoveItem;
		}
		
		private void Proc_AddItem(List<ItemInfo> listItemInfo)
		{
			heroCardReminder.gameObject.SetActive(RecycleUtil.CheckRecycleReminder());
		}
		private void Proc_RemoveItem(List<ItemInfo> listItemInfo)
		{
			heroCardReminder.gameObject.SetActive(RecycleUtil.CheckRecycleReminder());
		}

		private void OnDisable()
		{
			fireEffect.gameObject.SetActive(false);
			effect2.gameObject.SetActive(false);
		}
		#endregion

		public void CloseHandler()
		{
			// With a core object, the close animation plays and then invokes RealClose by name;
			// otherwise the view closes at once.
			if (this.core != null) {
								UIUtil.PlayCloseViewAni (core, gameObject, "RealClose");
						} else {
								RealClose ();
						}

		}

		public void RealClose ()
		{
				UIMgr.instance.Close (RecycleView.PrefabPath);
		}
	}
}
