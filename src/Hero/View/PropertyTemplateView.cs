/*
 * Builds a text list of the hero's properties in the order given by the game's propertyArr, then
 * sizes the background from a collider fitted to the filled content. Force, Intelligence and
 * Command come from BattleUtil's base-attribute calculation for the maze sortie type, and all
 * other properties come from HeroPD. Four rating-type properties use a separate text format.
 */
using System;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Battle;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Util;
using UnityEngine;


namespace Zenlavio.Hero.View
{
	public class PropertyTemplateView : TemplateView
	{
		public void SetInfo(HeroInfo heroInfo)
		{
			this.title.text = Language.GetLanguageById(10100553u);
			// An existing collider is removed at once before AddWidgetCollider adds one for the
			// new content below.
			if (base.GetComponent<Collider>() != null)
			{
				UnityEngine.Object.DestroyImmediate(base.GetComponent<Collider>());
			}
			this.content.text = string.Empty;
			// Works on a copy of propertyArr.
			List<uint> list = new List<uint>(Zenlavio.Game.Model.GameData.GetGameData().propertyArr);
			PropertyData heroPD = heroInfo.HeroPD;
			int i = 0;
			int count = list.Count;
			while (i < count)
			{
				EPropertyType eproperty = (EPropertyType)list[i];
				string propertyNameByType = UIUtil.GetPropertyNameByType(eproperty);
				float num = 0f;
				if (eproperty == EPropertyType.Force || eproperty == EPropertyType.Intelligence || eproperty == EPropertyType.Command)
				{
					num = BattleUtil.GetHeroBaseAttributeCal(eproperty, heroInfo, ESortieHeroType.maze);
				}
				else
				{
					num = (float)heroPD.GetProperty(eproperty);
				}
				if (eproperty == EPropertyType.DodgeLv || eproperty == EPropertyType.HitLv || eproperty == EPropertyType.BaseCrit || eproperty == EPropertyType.BaseCritDef)
				{
					this.content.text += Language.GetLanguageById(10100549u, new object[]
					{
						propertyNameByType,
						num
					});
				}
				else
				{
					this.content.text += Language.GetLanguageById(10100522u, new object[]
					{
						propertyNameByType,
						num
					});
				}
				this.content.text += "\n";
				i++;
			}
			NGUITools.AddWidgetCollider(base.gameObject);
			BoxCollider component = base.gameObject.GetComponent<BoxCollider>();
			// The background height is the collider height rounded up, minus 36; e.g. 200.2 gives
			// 165.
			this.bg.height = Mathf.CeilToInt(component.size.y) - 24 - 12;
			this.bg.transform.localPosition = new Vector3(0f, -30f, 0f);
		}

		public UILabel content;

		public UILabel title;

		public UISprite bg;
	}
}
