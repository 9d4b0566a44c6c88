/*
 * Rebuilds a list of skill rows under root from plain skill ids and combo skill ids, cloning the
 * sit template once per row. The table then lays the rows out, and the background is sized from a
 * collider around the view. Rows from the previous call are kept in temList and destroyed at the
 * start of each call.
 */
using System;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Hero.Model;
using UnityEngine;


namespace Zenlavio.Hero.View
{
	public class SkillTemplateView : TemplateView
	{
		public SkillInfoTemplate sit;

		public UILabel title;

		public Transform root;

		public UITable table;

		public UISprite bg;

		private List<GameObject> temList = new List<GameObject>();

		public void SetInfo(List<uint> skillIDList, List<uint> combinedSkillIDList)
		{
			int i = 0;
			int count = this.temList.Count;
			while (i < count)
			{
				// Each old row is detached from root before Destroy, which only takes effect at
				// the end of the frame, so Reposition below sees only the new rows.
				this.temList[i].transform.SetParent(null);
				UnityEngine.Object.Destroy(this.temList[i].gameObject);
				i++;
			}
			this.temList.Clear();
			this.title.text = Language.GetLanguageById(10013020u);
			int j = 0;
			int count2 = skillIDList.Count;
			while (j < count2)
			{
				// Ids of 0, ids with no skill data, and skills of type Break or Null get no row.
				if (skillIDList[j] != 0u)
				{
					SkillData skillData = SkillData.GetSkillData(skillIDList[j]);
					if (!(skillData == null))
					{
						if (skillData.uiSkillType != UiSkillType.Break && skillData.uiSkillType != UiSkillType.Null)
						{
							GameObject gameObject = this.CreateTemplate(this.sit.gameObject, this.root);
							SkillInfoTemplate component = gameObject.GetComponent<SkillInfoTemplate>();
							component.SetInfo(skillData);
							this.temList.Add(gameObject);
						}
					}
				}
				j++;
			}
			int k = 0;
			int count3 = combinedSkillIDList.Count;
			while (k < count3)
			{
				// Combo ids are not filtered: each one adds a row for its combo's skillID.
				ComboSkillData comboSkillData = ComboSkillData.GetComboSkillData(combinedSkillIDList[k]);
				SkillData skillData2 = SkillData.GetSkillData(comboSkillData.skillID);
				GameObject gameObject = this.CreateTemplate(this.sit.gameObject, this.root);
				SkillInfoTemplate component = gameObject.GetComponent<SkillInfoTemplate>();
				component.SetInfo(skillData2);
				this.temList.Add(gameObject);
				k++;
			}
			this.table.Reposition();
			NGUITools.AddWidgetCollider(base.gameObject);
			BoxCollider component2 = base.gameObject.GetComponent<BoxCollider>();
			// Height is the collider height rounded up, plus 12.
			this.bg.height = Mathf.CeilToInt(component2.size.y) + 12;
			this.bg.transform.localPosition = new Vector3(0f, 0f, 0f);
		}

		/// <summary>
		/// The clone is activated and reset to an identity local transform under parent, so the
		/// table, not the template's own transform, decides where the row sits.
		/// </summary>
		private GameObject CreateTemplate(GameObject template, Transform parent)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(template) as GameObject;
			gameObject.SetActive(true);
			gameObject.transform.SetParent(parent);
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			return gameObject;
		}
	}
}
