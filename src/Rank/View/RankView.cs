/*
 * Drives the leaderboard panel. Tabs are labelled from consecutive language ids. Selecting a tab
 * maps its position to a rank type, then either draws cached rows from RankProxy or asks
 * RankController for them. CreateItems clears the row containers, fills the player's own rank
 * labels from the first list entry, and puts one template copy per item under the second
 * container. GetIndex and GetType translate between tab positions and rank types, so both must
 * stay in step with the toggle order. Closing plays an animation that calls RealClose by name,
 * which releases the view through UIMgr.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Rank.Controller;
using Zenlavio.Rank.Model;
using Zenlavio.Util;
using Zenlavio.Protocol;
using Zenlavio.Hero.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Mgr;
using Zenlavio.UI.Component;
using Zenlavio.UI;

namespace Zenlavio.Rank.View
{
	public class RankView : MonoBehaviour
	{
		public static string PrefabPath = "ui/rank/rank_view";
		public GameObject m_goCore;
		public List<UILabel> m_listToggleLabel;
		public List<UIToggle> m_listToggleBtn;
		public UIGrid m_Grid;
		public List<Transform> m_listTransform;
		public List<UILabel> m_listLabelValue;
		public List<GameObject> m_listTemplate;
		public List<UISprite> m_listSpriteChip;
		public UIScrollView m_ScrollView;
		public List<UISprite> m_listSpriteValue;
		public UISprite m_spriteStar;
		/// <summary>
		/// The first toggle activation is the default tab choice and plays no sound; every later
		/// one plays the UI click.
		/// </summary>
		bool _hasChosenDefaultTab = false;
		private void Start()
		{
			var toggleGroupIndex = UIMgr.ToggleGroupIndex;
			for (var i = 0; i < m_listToggleLabel.Count; i++) {
				// Tab i gets language id 14200006 + i, so tab 2 shows text 14200008.
				const uint languageInward = 14200006;
				m_listToggleLabel [i].text = GameBase.Language.Language.GetLanguageById(languageInward + (uint)i);
				// Sharing one NGUI group id makes the tabs behave as radio buttons, with one on at
				// a time.
				m_listToggleBtn [i].group = toggleGroupIndex;
				m_listSpriteChip [i].gameObject.SetActive (false);
			}

			for (var j = 0; j < m_listTemplate.Count; j++) {
				// Templates stay hidden because only their copies are shown; CreateItems activates
				// each copy.
				m_listTemplate [j].gameObject.SetActive (false);
			}
		}

		private void OnDestroy()
		{

		}

		/// <summary>
		/// Tab positions 1 to 8 map to rank types. Unhandled types log an error and return 0, which
		/// CreateItems then uses as the tab index.
		/// </summary>
		public static int GetIndex(ERankType type)
		{
			var index = 0;
			switch (type)
			{
			case ERankType.ERankType_AllHeroEffect:
				index = 1;
				break;

			case ERankType.ERankType_FiveHeroEffect:
				index = 2;
				break;
				
			case ERankType.ERankType_Hero:
				index = 3;
				break;

			case ERankType.ERankType_CopyStars:
				index = 4;
				break;

			case ERankType.ERankType_PlayerLevel:
				index = 5;
				break;

			case ERankType.ERankType_Weapon:
				index = 6;
				break;

			case ERankType.ERankType_Guild:
				index = 7;
				break;

			case ERankType.ERankType_Crusade:
				index = 8;
				break;

			default:
				GameBase.MDebug.LogError("GetIndex type not process,type="+type);
				break;
			}

			return index;
		}

		/// <summary>
		/// Inverse of GetIndex; position 0 and any unlisted position log an error and yield
		/// ERankType_None.
		/// </summary>
		public static ERankType GetType(int index)
		{
			ERankType type = ERankType.ERankType_None;
			switch (index)
			{
			case 1:
				type = ERankType.ERankType_AllHeroEffect;
				break;
				
			case 2:
				type = ERankType.ERankType_FiveHeroEffect;
				break;

			case 3:
				type = ERankType.ERankType_Hero;
				break;
				
			case 4:
				type = ERankType.ERankType_CopyStars;
				break;

			case 5:
				type = ERankType.ERankType_PlayerLevel;
				break;

			case 6:
				type = ERankType.ERankType_Weapon;
				break;

			case 7:
				type = ERankType.ERankType_Guild;
				break;

			case 8:
				type = ERankType.ERankType_Crusade;
				break;

			default:
				GameBase.MDebug.LogError("GetType index not process,index="+index);
				break;
			}
			
			return type;
		}

		public void SelectToggle(int index)
		{
			// Same lookup as ClickToggle but without the sound; a tab that is off does nothing.
			if (!m_listToggleBtn[index].value) {
				return;
			}
			var type = GetType(index);
			// A non-empty cache is drawn at once; a missing or empty one triggers a server request
			// and nothing is drawn here.
			var listClientRank = RankProxy.instance.GetClientRankList(type);
			if(listClientRank != null && listClientRank.Count > 0)
			{
				CreateItems(listClientRank, type);
			}
			else
			{
				RankController.instance.RequestRankData(type, false);
			}
		}

		public void ClickToggle(UIToggle uiToggle)
		{
			if (!uiToggle.value) {
				return;
			}
			if (!this._hasChosenDefaultTab) {
				this._hasChosenDefaultTab = true;
			} else {
				SoundMgr.PlayUI (base.gameObject, EUISoundType.On);
			}
			// IndexOf gives -1 for a toggle not in the list, which GetType reports as an error.
			var index = m_listToggleBtn.IndexOf(uiToggle);
			ERankType type = GetType(index);
			var listClientRank = RankProxy.instance.GetClientRankList(type);
			if(listClientRank != null && listClientRank.Count > 0)
			{
				CreateItems(listClientRank, type);
			}
			else
			{
				RankController.instance.RequestRankData(type, false);
			}
		}

		public void ClickClose()
		{
			// RealClose is named by string, so renaming that method means updating this argument.
			UIUtil.PlayCloseViewAni(m_goCore, gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
		}

		void RealClose()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		void AddClientRankListDelegate(List<ClientRankList> list, ERankType type)
		{
			CreateItems(list, type);
		}

		/// <summary>
		/// Arena draws nothing and Guild uses template 2; every other type, Harm and Exploits
		/// included, uses template 1.
		/// </summary>
		public void CreateItems(List<ClientRankList> list, ERankType type)
		{
			switch(type)
			{
				case ERankType.ERankType_Arena:
				break;

				case ERankType.ERankType_Guild:
				CreateItems<RankTemplateGuild>(list, type, m_listTemplate[2]);
				break;

				case ERankType.ERankType_Harm:
				case ERankType.ERankType_Exploits:
				default:
				CreateItems<RankTemplate2>(list, type, m_listTemplate[1]);
				break;
			}
		}

		public void CreateItems<T>(List<ClientRankList> list, ERankType type, GameObject itemTemplate) where T : RankTemplateInterface
		{
			// All containers are emptied first so rows from the previous tab do not pile up.
			for (var j = 0; j < m_listTransform.Count; j++)
			{
				TransformUtil.ClearChildren(m_listTransform[j], true);
			}
			for (var k = 0; k < m_listSpriteValue.Count; k++)
			{
				// All value sprites are shown again here; the per-type branches below hide the
				// third one where it has no value.
				m_listSpriteValue[k].gameObject.SetActive(true);
			}

			var index = GetIndex(type);
			// Marks the tab matching the type as on, so the tabs agree with the rows drawn even
			// when the data came back from a request.
			m_listToggleBtn[index].mValue = true;

			// Only the first list entry is used; an empty list leaves the containers cleared and
			// the labels unchanged.
			if(list.Count > 0)
			{
				ClientRankList clientRankList = list[0];
				GameBase.MDebug.Log("type="+type+",rank="+clientRankList.myrank+",value="+clientRankList.myrank+",tmpid="+clientRankList.templateId);
				// Rank 0 is shown with the text of 13340008 in place of a number.
				if(clientRankList.myrank == 0)
				{
					m_listLabelValue[0].text = GameBase.Language.Language.GetLanguageById(14200001, 
						GameBase.Language.Language.GetLanguageById(13340008));
				}
				else
				{
					m_listLabelValue[0].text = GameBase.Language.Language.GetLanguageById(14200001, 
						clientRankList.myrank.ToString());
				}
				m_spriteStar.gameObject.SetActive(type == ERankType.ERankType_CopyStars);

				switch(type)
				{
					case ERankType.ERankType_Hero:
					HeroData heroData = HeroData.GetHeroData(clientRankList.templateId);
					if(heroData != null)
					{
						// Label ids are offset by index - 1: the Hero tab (index 3) uses 14200042
						// for the name and 14200032 for the value.
						m_listLabelValue[1].text = GameBase.Language.Language.GetLanguageById((uint)(14200040 + (index - 1)), 
							heroData.NameWithColor);
						m_listLabelValue[2].text = GameBase.Language.Language.GetLanguageById((uint)(14200030 + (index - 1)), 
							clientRankList.myvalue.ToString());
					}
					else
					{
						GameBase.MDebug.LogError("hero is not exist");
					}
					break;

					case ERankType.ERankType_Weapon:
					EquipNewData equipNewData = EquipNewData.GetEquipNewData(clientRankList.templateId);
					if(equipNewData != null)
					{
						m_listLabelValue[1].text = GameBase.Language.Language.GetLanguageById((uint)(14200040 + (index - 1)), 
							equipNewData.NameWithColor);
						m_listLabelValue[2].text = GameBase.Language.Language.GetLanguageById((uint)(14200030 + (index - 1)), 
							clientRankList.myvalue.ToString());
					}
					else
					{
						// A missing equipment template still shows the value, with the text of
						// 10161015 in the name slot.
						m_listLabelValue[1].text = GameBase.Language.Language.GetLanguageById((uint)(14200040 + (index - 1)), 
							GameBase.Language.Language.GetLanguageById(10161015));
						m_listLabelValue[2].text = GameBase.Language.Language.GetLanguageById((uint)(14200030 + (index - 1)), 
							clientRankList.myvalue.ToString());
					}
					break;

					case ERankType.ERankType_CopyStars:
					// CopyStars (index 4) puts the star count into the 14200043 text, and the star
					// sprite turned on above sits beside it.
					m_listLabelValue[1].text = GameBase.Language.Language.GetLanguageById((uint)(14200040 + (index - 1)), 
						clientRankList.myvalue.ToString());
					m_listSpriteValue[2].gameObject.SetActive(false);
					break;

					case ERankType.ERankType_Guild:
					// The guild branch also overwrites the rank label set above. Without a guild
					// of one's own, both name and rank fall back to the text of 10161015.
					string guildName = GuildProxy.instance.MyGuildInfo != null ? GuildProxy.instance.MyGuildInfo.name : 
						GameBase.Language.Language.GetLanguageById(10161015);
					m_listLabelValue[0].text = GameBase.Language.Language.GetLanguageById(14200022, guildName);
					m_listLabelValue[1].text = GameBase.Language.Language.GetLanguageById(14200054, 
						GuildProxy.instance.MyGuildInfo == null ? GameBase.Language.Language.GetLanguageById(10161015) : 
						clientRankList.myrank.ToString());
					m_listSpriteValue[2].gameObject.SetActive(false);
					break;

					default:
					// For example, PlayerLevel (index 5) shows its value in text 14200034.
					m_listLabelValue[1].text = GameBase.Language.Language.GetLanguageById((uint)(14200030 + (index - 1)), 
						clientRankList.myvalue.ToString());
					m_listSpriteValue[2].gameObject.SetActive(false);
					break;
				}

				for (int i = 0, max = list[0].items.Count; i < max; i++)
				{
					var itemClientRank = list[0].items[i];
					// Each row is a fresh copy of the template, and the template must carry a T
					// component for SetData to run.
					var newItem = (Instantiate(itemTemplate) as GameObject);
					newItem.SetActive(true);
					newItem.transform.localPosition = Vector3.zero;
					newItem.transform.localScale = Vector3.one;
					// With worldPositionStays false, the zero position and unit scale set just
					// before remain the row's local values under the container.
					newItem.transform.SetParent(m_listTransform[1], false);
					var rankTemplate = newItem.GetComponent<T>();
					rankTemplate.SetData(itemClientRank, type);
				}
			}
			// The grid and scroll view are reset even when nothing was added, so an empty tab
			// still scrolls back to the start.
			m_Grid.Reposition();
			m_ScrollView.ResetPosition();
		}
	}
}
