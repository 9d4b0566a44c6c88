/*
 * Shows one hero slot of a defense lineup through a lazily created GameResBigView under heroIcon.
 * Init creates the view if needed, hides the slot and stores the name used for the main hero.
 * SetInfo shows the slot and fills it from a HeroInfo. For a non-local hero, SetInfo also copies
 * star quality, star count and level from the info. The main hero's label uses the name stored by
 * Init, so Init must run first for that name to appear.
 */
using UnityEngine;
using Zenlavio.Crusade.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.View;
using Zenlavio.Battle.Model;
using Zenlavio.Item.Controller;
using Zenlavio.Hero.View;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.Item.View;
using GameBase.Language;
using Zenlavio.Hero.Controller;
using Zenlavio.Game;
using Zenlavio.UI.Component;
using Zenlavio.UI;

namespace Zenlavio.Crusade.View
{
	/**
     * descirbe:防守阵容选择
     **/
	public class DefenseView : MonoBehaviour
	{
		public Transform heroIcon;

		private string realName;

		private GameResBigView bigView;

		

		/// <summary>
		/// Non-main heroes get a name coloured by star level and prefixed by strengthen level; the
		/// main hero uses the stored realName with the same colouring.
		/// </summary>
		public void SetInfo (HeroInfo hero, bool isLocal = true)
		{
			heroIcon.gameObject.SetActive (true);
			if (bigView == null)
			{
				bigView = GameResUtil.GetBaseResBigView (heroIcon);
				bigView.Scale = 90;
				bigView.IsShowDetail = true;//显示武将数值副属性背包之类的
				bigView.isShowName = true;
			}
			
			GameResData data = new GameResData ();
			data.eGameResType = EGameResType.HERO;
			data.subId = hero.data.id;
			data.count = 1;
			bigView.nameLabel.fontSize = 19;
			bigView.GameResData = data;
			bigView.nameLabel.color = Color.white;
			if (!isLocal)
			{
				bigView.SetEQuality ((EQuality)hero.StarLevel);
				bigView.heroRes.starView.StarNum = hero.StarLevel;
				bigView.heroRes.lvLabel.text = hero.level.ToString ();
			}
			if (!GameUtil.IsMainHeroId (hero.data.id))
			{
				bigView.nameLabel.text = UIUtil.FormatBBCodeString (GameUtil.GetColorByHeroStar (hero.StarLevel), UIUtil.GetHeroPrefixByStrengthenLevel(hero.StrengthenLevel) + hero.RealName);
			} else
			{
				bigView.nameLabel.text = UIUtil.FormatBBCodeString (GameUtil.GetColorByHeroStar (hero.StarLevel), realName);
			}
		}

		/// <summary>
		/// Builds the view the same way SetInfo does, so either method can run first without
		/// creating it twice.
		/// </summary>
		public void Init (string realName)
		{
			if (bigView == null)
			{
				bigView = GameResUtil.GetBaseResBigView (heroIcon);
				bigView.Scale = 90;
				bigView.IsShowDetail = true;//显示武将数值副属性背包之类的
				bigView.isShowName = true;
			}
			heroIcon.gameObject.SetActive (false);
			this.realName = realName;
		}
	}
}
