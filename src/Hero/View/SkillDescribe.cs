/*
 * Writes each skill's localized name and description into one label, one line per skill, then fits
 * the background height to the text.
 */
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio;
using Zenlavio.Game;
using Zenlavio.Hero.Model;
using UnityEngine;


namespace Zenlavio.Hero.View
{
	public class SkillDescribe : MonoBehaviour
	{
		public UILabel skillDesc;

		public UISprite bg;

		public void SetInfo(List<SkillData> skillList)
		{
			this.skillDesc.text = string.Empty;
			// A null or empty list leaves the label empty and the background unchanged.
			if (skillList == null || skillList.Count == 0)
			{
				return;
			}
			int i = 0;
			int count = skillList.Count;
			while (i < count)
			{
				this.skillDesc.text += Language.GetLanguageById(10100545u, new object[]
				{
					Language.GetLanguageById(skillList[i].nameWordsId),
					Language.GetLanguageById(skillList[i].descWordsId)
				});
				// No newline is added after the last skill, so the measured height has no empty
				// trailing line.
				if (i < count - 1)
				{
					this.skillDesc.text += "\n";
				}
				i++;
			}
			NGUITools.AddWidgetCollider(this.skillDesc.gameObject);
			BoxCollider component = this.skillDesc.gameObject.GetComponent<BoxCollider>();
			// Height is the collider height rounded up, plus 18. The collider is then disabled, so
			// it serves only for measuring.
			this.bg.height = Mathf.CeilToInt(component.size.y) + 18;
			component.enabled = false;
		}
	}
}
