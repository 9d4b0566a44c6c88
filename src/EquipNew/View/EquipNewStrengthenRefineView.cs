/*
 * Hosts a tabbed panel for working on one equipment item of a hero: five toggles pick which view
 * in contentsList is shown, and each picked view is opened with the equipment and hero. OpenUI
 * snapshots the hero before anything changes, and RealClose compares that snapshot with the live
 * hero to fly a summary of the property changes. While the object lives, it listens to item, gold
 * and refine-level events to refresh the open tab's needed resources and the reminder marker.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.EquipNew.Model;
using Zenlavio.Game;
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Protocol.ItemInfo;
using Zenlavio.Protocol;
using Zenlavio.UI.Component;
using Observers;
namespace Zenlavio.EquipNew.View
{
	public class EquipNewStrengthenRefineView : MonoBehaviour
	{
		public static string PrefabPath = "ui/equipnew/equip_new_streng_refine_view";
		[SerializeField]
		public GameObject closeBtn;
		[SerializeField]
		public GameObject core;
		private EquipNewInfo m_equip;
		private bool isInit;
		
		public List<UIToggle> toggleList;
		
		public List<AbstractEquipNewView> contentsList;

		private int m_defaultSelectedIndex;
		private int m_currentSelectedIndex;

		private HeroInfo hero;

		[SerializeField]
		public GameObject remineder;

		/// <summary>
		/// Setter only: the first non-null value runs Init once, and later values just replace the
		/// equipment, so tab labels and visibility stay as they were set for the first item.
		/// </summary>
		public EquipNewInfo Equip
		{
			set
			{
				m_equip = value;
				if (value != null && !isInit)
				{
					Init();
					isInit = true;
				}
			}
		}

		public int DefaultSelectedIndex
		{
			set
			{
				m_defaultSelectedIndex = value;
			}
			get
			{
				return m_defaultSelectedIndex;
			}
		}

		public int CurrentSelectedIndex
		{
			get
			{
				return m_currentSelectedIndex;
			}
		}

		/// <summary>
		/// Copy of the hero taken in OpenUI, so the later diff in RealClose measures only changes
		/// made while this panel was open.
		/// </summary>
		private HeroInfo m_oldHeroInfo;

		/// <summary>
		/// Order matters here: the default index must be set before Equip, because Equip's first
		/// assignment runs Init, which turns on toggleList[m_defaultSelectedIndex].
		/// </summary>
		public void OpenUI(EquipNewInfo equip, HeroInfo _hero, int defaultIndex)
		{
			hero = _hero;
			m_oldHeroInfo = _hero.Copy();
			DefaultSelectedIndex = defaultIndex;
			Equip = equip;
			remineder.gameObject.SetActive(HeroUtil.CheckEquipNewRefine(m_equip));
		}

		/// <summary>
		/// Handlers are added in Awake and removed in OnDestroy, so they stay attached for the
		/// object's whole life, whichever tab is shown.
		/// </summary>
		private void Awake()
		{
			ItemProxy.instance.Event_AddItemHandler += Proc_AddItem;
			ItemProxy.instance.Event_RemoveItemHandler += Proc_RemoveItem;
			GameProxy.instance.setBaseResHandler += SetBaseResHandler;
			EquipNewProxy.instance.setRefineLevelHandler += SetRefineLevelHandler;
		}

		private void OnDestroy()
		{
			ItemProxy.instance.Event_AddItemHandler -= Proc_AddItem;
			ItemProxy.instance.Event_RemoveItemHandler -= Proc_RemoveItem;
			GameProxy.instance.setBaseResHandler -= SetBaseResHandler;
			EquipNewProxy.instance.setRefineLevelHandler -= SetRefineLevelHandler;
		}

		/// <summary>
		/// Only refine-level changes for the equipment shown here refresh the marker; events for
		/// other equipment ids are ignored.
		/// </summary>
		private void SetRefineLevelHandler(ulong equipID, uint oldLevel, uint newLevel)
		{
			if (m_equip.Guid == equipID)
			{
				remineder.gameObject.SetActive(HeroUtil.CheckEquipNewRefine(m_equip));
			}
		}

		/// <summary>
		/// Any item gain or loss can change whether costs are met, so the open tab recomputes its
		/// needed resources and the marker is rechecked.
		/// </summary>
		private void Proc_AddItem(List<ItemInfo> listItemInfo)
		{
			contentsList[m_currentSelectedIndex].SetNeedRes();
			remineder.gameObject.SetActive(HeroUtil.CheckEquipNewRefine(m_equip));
		}

		private void Proc_RemoveItem(List<ItemInfo> listItemInfo)
		{
			contentsList[m_currentSelectedIndex].SetNeedRes();
			remineder.gameObject.SetActive(HeroUtil.CheckEquipNewRefine(m_equip));
		}

		/// <summary>
		/// Only gold changes matter; other base resource types fall through the switch with no
		/// effect.
		/// </summary>
		private void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
		{
			switch (eBaseResType)
			{
				case EBaseResType.Gold:
					contentsList[m_currentSelectedIndex].SetNeedRes();
					remineder.gameObject.SetActive(HeroUtil.CheckEquipNewRefine(m_equip));
					break;
			}
		}

		/// <summary>
		/// Every content view starts hidden, so only the tab picked later becomes visible.
		/// </summary>
		private void Init()
		{
			for (int i = 0, count = contentsList.Count; i < count; i++)
			{
				contentsList[i].gameObject.SetActive(false);
			}
			
			// Labels and grouping are applied only when exactly five toggles exist; sharing one
			// group index makes them act as one exclusive set.
			if (toggleList.Count == 5)
			{
				UIToggle toggle;
				int toggleIndex = UIMgr.ToggleGroupIndex;
				toggle = toggleList[0];
				toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10140003);
				toggle.group = toggleIndex;

				toggle = toggleList[1];
				toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10250006);
				toggle.group = toggleIndex;

				toggle = toggleList[2];
				toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10250022);
				toggle.group = toggleIndex;

				toggle = toggleList[3];
				toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10250023);
				toggle.group = toggleIndex;

				toggle = toggleList[4];
				toggle.GetComponentInChildren<UILabel>().text = Language.GetLanguageById(10410073);
				toggle.group = toggleIndex;
				// Equipment with equipUp of 0 keeps the fifth tab but scales it to zero, so it
				// cannot be seen.
				if(m_equip.Data.equipUp == 0)
					toggle.transform.localScale = Vector3.zero;
			}
			// Equipment whose data is marked IsNew hides tab 1; other equipment hides tabs 2 and
			// 3.
			if(m_equip.Data.IsNew)
			{
				toggleList[1].gameObject.SetActive(false);
				
			}else{
				toggleList[2].gameObject.SetActive(false);
				toggleList[3].gameObject.SetActive(false);
			}

			toggleList[m_defaultSelectedIndex].value = true;
		}

		public void ClickToggleHandler(UIToggle uiToggle)
		{
			// A toggle turning off also calls in here; only the toggle turning on is processed.
			if (!uiToggle.value)
			{
				return;
			}
			int index = toggleList.IndexOf(uiToggle);

			// Tabs 1 to 3 are gated by function unlocks: a locked tab turns the current toggle
			// back on and returns, leaving the shown view unchanged. Tab 1 checks EquipRefine for
			// most parts and TreasureRefine for Horse and Jewel; tabs 0 and 4 are not gated.
			switch (index)
			{
				case 0:
					break;

				case 1:
					if (m_equip.Data.partType != EEquipNewType.Horse && m_equip.Data.partType != EEquipNewType.Jewel)
					{
						if (!GameProxy.instance.FunctionIsOpen(FunctionType.EquipRefine))
						{
							toggleList[m_currentSelectedIndex].value = true;
							return;
						}
					}
					else if (!GameProxy.instance.FunctionIsOpen(FunctionType.TreasureRefine))
					{
						toggleList[m_currentSelectedIndex].value = true;
						return;
					}
					break;
				case 2:
					if (!GameProxy.instance.FunctionIsOpen(FunctionType.EquipNewEvolved))
					{
						toggleList[m_currentSelectedIndex].value = true;
						return;
					}
					break;
				case 3:
					if (!GameProxy.instance.FunctionIsOpen(FunctionType.EquipNewAwake))
					{
						toggleList[m_currentSelectedIndex].value = true;
						return;
					}
					break;
			}
			
			// m_currentSelectedIndex starts at 0, so the first switch hides contentsList[0], which
			// Init has already hidden.
			contentsList[m_currentSelectedIndex].gameObject.SetActive(false);
			m_currentSelectedIndex = index;
			contentsList[m_currentSelectedIndex].gameObject.SetActive(true);
			contentsList[m_currentSelectedIndex].OpenUI(m_equip, hero);

            Facade.Instance.SendNotification("NEW_HAND_EQUIPNEW_REFINE_VIEW_CHANGE_TOGGLE", index);
        }

		public void CloseAllHandler()
		{
			UIMgr.instance.Close(EquipNewView.PrefabPath);
			RealClose();
		}

		public void CloseHandler()
		{
			// With a core object the close animation runs first and calls RealClose by name when
			// it ends; without one the panel closes at once.
			if (core != null)
			{
				UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
			}
			else
			{
				RealClose();
			}
		}

		/// <summary>
		/// The message starts with whatever PromptMasterByCloseUI writes, then adds one line per
		/// non-zero property change between snapshot and live hero; two changed properties, for
		/// example, give two lines joined by one newline, with none after the last.
		/// </summary>
		public void RealClose()
		{
			string message = string.Empty;
			UIUtil.PromptMasterByCloseUI(m_oldHeroInfo, hero, out message);

			PropertyData changedPD = hero.HeroPD - m_oldHeroInfo.HeroPD;
			Dictionary<EPropertyType, float> oPropertyList = changedPD.GetPropertiesNotZero();
			Dictionary<EPropertyType, float> oFinalPropertyList = new Dictionary<EPropertyType, float>();

			List<string> nameList;
			List<string> valueList;
            UIUtil.GetPropertyValue(oPropertyList, oFinalPropertyList, null, null, out nameList, out valueList, false);

			message += "\n";
			for (int i = 0, count = nameList.Count; i < count; i++)
			{
				message += Language.GetLanguageById(10410035, nameList[i], valueList[i]);

				if (i < count - 1)
				{
					message += "\n";
				}
			}
			Alert.FlyWordsProperty(message, new Vector3(-220, 0f, 0), 24, new Color32(192, 237, 11, 255), new Color32(0, 0, 0, 255));
			UIMgr.instance.Close(PrefabPath);
		}
	}
}
