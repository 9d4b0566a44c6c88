/*
 * Shows the god-weapon screen, which has four site tabs, a weapon list for the selected site and a
 * grid of summed base and percent properties, all read from GodWeaponProxy. InitFixedObjects
 * labels the tabs, greys out tabs whose function is closed and hides their red dots, then fills
 * the reminders, the weapon list for site 1 and the totals. ClickTab moves _selectedIndex to the
 * clicked tab's site and rebuilds the list, or reverts the toggle if that tab is closed.
 * Controller delegates rebuild the totals, the reminders or the list when weapon data changes.
 */
using System.Collections.Generic;
using Zenlavio.Mgr;
using Zenlavio.UI.Component;
using Zenlavio.Game;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.GodWeapon.Controller;
using Zenlavio.GodWeapon.Model;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Game.Model;

namespace Zenlavio.GodWeapon.View{
	public class GodWeaponListView : BaseView {
		public const string PREFAB_PATH = "ui/god_weapon/god_weapon_list_view";

		public List<UIToggle> toggleTabs;
		public List<UILabel> lbTabs;
		public List <GameObject> reminders;
		public GameObject goItemTemplate;
		public GameObject goTotalPropTemplate;
		public UIScrollView svItems;
		public UIGrid gdItems;
		public UIScrollView svTotalProps;
		public UIGrid gdTotalProps;
		public UILabel lbTotalPropWord;
		public GodWeaponItemDetailSubView itemDetailSubView;

		/// <summary>
		/// The first toggle event marks the default selection and plays no sound; later tab changes
		/// play the UI sound.
		/// </summary>
		private bool _hasChosenDefaultTab;
		/// <summary>
		/// The site index is 1-based and matches the tab's position plus one. Its start value of 1
		/// makes the first tab's weapons load at open, and a refused tab click reverts to
		/// toggleTabs[_selectedIndex-1].
		/// </summary>
		private byte _selectedIndex = 1;

		protected override void InitFixedObjects () {
			lbTabs[0].text = GameBase.Language.Language.GetLanguageById(14820001);
			lbTabs[1].text = GameBase.Language.Language.GetLanguageById(14820002);
			lbTabs[2].text = GameBase.Language.Language.GetLanguageById(14820003);
			lbTabs[3].text = GameBase.Language.Language.GetLanguageById(14820004);

			//功能未开启，需要置灰
			if(!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab1,false))
			{
				// Both backgrounds are tinted, so the tab looks disabled whether it is selected or
				// not.
				TransformUtil.FindChildAccurately(toggleTabs[0].transform, "selectedBg").GetComponent<UISprite>().color = UIUtil.BTN_DISABLE_COLOR;
				TransformUtil.FindChildAccurately(toggleTabs[0].transform, "unselectedBg").GetComponent<UISprite>().color = UIUtil.BTN_DISABLE_COLOR;
				reminders[0].SetActive(false);//功能未开启时隐藏红点，防止已无物品可升级却仍有红点显示
			}
			if(!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab2,false))
			{
				TransformUtil.FindChildAccurately(toggleTabs[1].transform, "selectedBg").GetComponent<UISprite>().color = UIUtil.BTN_DISABLE_COLOR;
				TransformUtil.FindChildAccurately(toggleTabs[1].transform, "unselectedBg").GetComponent<UISprite>().color = UIUtil.BTN_DISABLE_COLOR;
				reminders[1].SetActive(false);//功能未开启时隐藏红点，防止已无物品可升级却仍有红点显示
			}
			if(!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab3,false))
			{
				TransformUtil.FindChildAccurately(toggleTabs[2].transform, "selectedBg").GetComponent<UISprite>().color = UIUtil.BTN_DISABLE_COLOR;
				TransformUtil.FindChildAccurately(toggleTabs[2].transform, "unselectedBg").GetComponent<UISprite>().color = UIUtil.BTN_DISABLE_COLOR;
				reminders[2].SetActive(false);//功能未开启时隐藏红点，防止已无物品可升级却仍有红点显示
			}
			if(!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab4,false))
			{
				TransformUtil.FindChildAccurately(toggleTabs[3].transform, "selectedBg").GetComponent<UISprite>().color = UIUtil.BTN_DISABLE_COLOR;
				TransformUtil.FindChildAccurately(toggleTabs[3].transform, "unselectedBg").GetComponent<UISprite>().color = UIUtil.BTN_DISABLE_COLOR;
				reminders[3].SetActive(false);//功能未开启时隐藏红点，防止已无物品可升级却仍有红点显示
			}


			RefreshReminders();
			lbTotalPropWord.text = GameBase.Language.Language.GetLanguageById(14820011);

			// _selectedIndex is still 1 here, so the list starts with site 1's weapons.
			RefreshWeapons();
			RefreshTotalProp();
		}

		private void RefreshReminders(){
			// Sites are 1-based, so i runs from 1 to count and reminders[i-1] holds site i; with 4
			// reminders, sites 1 to 4 are checked.
			for(int i=1,count=reminders.Count;i<=count;i++){
				reminders[i-1].SetActive(GodWeaponProxy.instance.ShouldShowReminderBySite((byte)i));
			}
		}

		protected override void RegisterDelegates() {
			// RefreshTotalProps matches the delegate's uint weapon-id signature and forwards to
			// RefreshTotalProp.
			GodWeaponController.instance.refreshWeaponInfoDelegate += RefreshTotalProps;
			GodWeaponController.instance.refreshReminderStatDelegate += RefreshReminders;
			GodWeaponController.instance.refreshWeaponAllInfoDelegate += RefreshAllWeaponInfo;
		}

		/// <summary>
		/// Removes exactly the handlers added in RegisterDelegates, so the controller stops calling
		/// into this view.
		/// </summary>
		protected override void UnregisterDelegates() {
			GodWeaponController.instance.refreshWeaponInfoDelegate -= RefreshTotalProps;
			GodWeaponController.instance.refreshReminderStatDelegate -= RefreshReminders;
			GodWeaponController.instance.refreshWeaponAllInfoDelegate -= RefreshAllWeaponInfo;
		}

		public override void RealClose(){
			UIMgr.instance.Close(PREFAB_PATH);
		}

		public void ClickTab(UIToggle toggle){
			// UIToggle reports both on and off changes; only the toggle that turns on is handled.
			if(!toggle.value) return;

			if(!_hasChosenDefaultTab){
				_hasChosenDefaultTab = true;
			}else{
				SoundMgr.PlayUI(this.gameObject, EUISoundType.On);
			}
			
			// Position in toggleTabs plus one gives the site, so toggleTabs[2] maps to site 3.
			byte index = (byte)(toggleTabs.IndexOf(toggle)+1);
			switch(index){
				case 1:
					if(!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab1))
					{
						// Re-checks the previously selected tab so the closed tab does not stay
						// checked, and _selectedIndex is left unchanged.
						toggleTabs[_selectedIndex-1].value = true;
						return;
					}
					break;
				case 2:
					if(!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab2))
					{
						toggleTabs[_selectedIndex-1].value = true;
						return;
					}
					break;
				case 3:
					if(!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab3))
					{
						toggleTabs[_selectedIndex-1].value = true;
						return;
					}
					break;
				case 4:
					if(!GameProxy.instance.FunctionIsOpen(FunctionType.GodWeaponTab4))
					{
						toggleTabs[_selectedIndex-1].value = true;
						return;
					}
					break;
			}

			// This is reached only after the open check passes, so a refused click keeps the old
			// site.
			_selectedIndex = index;

			RefreshWeapons();
		}

		/// <summary>
		/// Sends the promote request straight to the controller, with the clicked weapon's info.
		/// </summary>
		public void ClickShowPromotePanel(GodWeaponInfo info){
			GodWeaponController.instance.SendPromoteWeaponRequest(info);
		}

		public void PressIcon(GodWeaponInfo info){
			// The info is set before the sub-view is activated, and it stays visible until
			// ReleaseIcon hides it.
			itemDetailSubView.SetInfo(info);
			itemDetailSubView.gameObject.SetActive(true);
		}

		public void ReleaseIcon(){
			itemDetailSubView.gameObject.SetActive(false);
		}

		private void RefreshWeapons(){
			// Old rows are removed and the scroll view is reset before rebuilding, so a switch to
			// a site with fewer weapons leaves no stale rows.
			TransformUtil.ClearChildren(gdItems.transform,true);
			gdItems.Reposition();
			svItems.ResetPosition();
			List<GodWeaponInfo> infos = GodWeaponProxy.instance.GetWeaponInfoBySite(_selectedIndex);
			for(int i=0,count=infos.Count;i<count;i++){
				GameObject go = GameObject.Instantiate(goItemTemplate) as GameObject;
				// With false, the copy keeps the template's local transform under the grid.
				go.transform.SetParent(gdItems.transform,false);
				go.GetComponent<GodWeaponItemTemplate>().SetInfo(infos[i]);
				go.SetActive(true);
			}
			// The grid is repositioned again after the rows are added, so they are laid out and
			// the scroll returns to its start.
			gdItems.Reposition();
			svItems.ResetPosition();
		}
		
		private void RefreshTotalProp(){
			TransformUtil.ClearChildren(gdTotalProps.transform,true);
			gdTotalProps.Reposition();
			svTotalProps.ResetPosition();
			// Only non-zero base and percent values are passed in. GetPropertyValue fills parallel
			// lists, so propNames[i] and propValues[i] form one row.
			Dictionary<Zenlavio.Game.EPropertyType, float> patchBasePropDic = GodWeaponProxy.instance.TotalPropBaseValue.GetPropertiesNotZero();
            Dictionary<Zenlavio.Game.EPropertyType, float> patchPercentPropDic = GodWeaponProxy.instance.TotalPropBasePercent.GetPropertiesNotZero();
            List<string> propNames, propValues;
            UIUtil.GetPropertyValue(patchBasePropDic,
                                    patchPercentPropDic,
                                    null, null,
                                    out propNames,
                                    out propValues);
			for(int i=0,count=propNames.Count;i<count;i++){
				GameObject go = GameObject.Instantiate(goTotalPropTemplate) as GameObject;
				go.transform.SetParent(gdTotalProps.transform,false);
				go.GetComponent<GodWeaponPropTemplate>().SetData(propNames[i],propValues[i]);
				go.SetActive(true);
			}
			gdTotalProps.Reposition();
			svTotalProps.ResetPosition();
		}

		private void RefreshTotalProps(uint weaponId){
			// The weapon id is ignored, and any weapon change rebuilds the whole totals grid.
			RefreshTotalProp();
		}

		private void RefreshAllWeaponInfo(){
			RefreshWeapons();
		}
	}
}
