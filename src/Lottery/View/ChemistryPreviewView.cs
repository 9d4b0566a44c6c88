/*
 * Hero chemistry panel. Assigning HeroInfo runs Refresh, which shows the hero's portrait, a
 * star-coloured name and joke text, and adds one ChemistryDetailButton per fate id of the hero.
 * Clicking a button opens the access-way window for that fate's equipment or hero.
 */
using UnityEngine;
using System.Collections.Generic;

using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.Hero.Model;
using Zenlavio.AccessWay.Model;
using Zenlavio.AccessWay.View;
using GameBase.Language;
using Zenlavio.UI.Component;
using Zenlavio.Util;

namespace Zenlavio.Lottery.View
{
	public class ChemistryPreviewView : MonoBehaviour
	{
		public const int MAX_DISPLAY_COUNT = 6;

		private HeroInfo _heroInfo;
		public HeroInfo HeroInfo{
			get{return _heroInfo;}
			set {
				_heroInfo = value;
				Refresh();
			}
		}

		public UILabel heroNameLabel;
		public UILabel heroJokeLabel;
		public UILabel chemistryTitleLabel;
		public UIScrollView chemistryDetailsScrollView;
		public UIGrid chemistryDetailsGrid;
		public ChemistryDetailButton chemistryDetailButtonPrefab;
		GameResBigView resBigView = null;
		public Transform iconRoot;

		/// <summary>
		/// The big view under iconRoot is created once and reused. Buttons are added to the grid on
		/// each call.
		/// </summary>
		public void Refresh ()
		{
			if (null == resBigView) 
			{
				resBigView = GameResUtil.GetBaseResBigView(iconRoot, true);
			}
			GameResData gameResData = new GameResData();
			gameResData.eGameResType = EGameResType.HERO;
			gameResData.subId = _heroInfo.data.id;
			gameResData.count = 1;
			resBigView.GameResData = gameResData;
			Color heroColor = GameUtil.GetColorByHeroStar (_heroInfo.StarLevel);
			heroNameLabel.text = Util.UIUtil.FormatBBCodeString (heroColor, Language.GetLanguageById (_heroInfo.data.heroNameWordsId));
			heroJokeLabel.text = Language.GetLanguageById (_heroInfo.data.jokeDescWordsId);
			// The fate ids are copied into a list before the loop.
			List<uint> fateList = new List<uint> (_heroInfo.data.fateIDArr);
			int fateCount = fateList.Count;
			chemistryTitleLabel.text = Language.GetLanguageById (139000104);
			for (int i=0; i<fateCount; i++) {
				FateData fateData = FateData.GetFateData(fateList[i]);
				GameObject fateButton = NGUITools.AddChild (chemistryDetailsGrid.gameObject, chemistryDetailButtonPrefab.gameObject);
				ChemistryDetailButton chemistryDetailButton = fateButton.GetComponent<ChemistryDetailButton> ();
				chemistryDetailButton.SetData(fateData);
			}
			// The prefab is hidden only after every clone has been made from it. The grid is
			// repositioned and the scroll view reset after all buttons exist, so the layout
			// includes them all.
			chemistryDetailButtonPrefab.gameObject.SetActive (false);
			chemistryDetailsGrid.Reposition ();
			chemistryDetailsScrollView.ResetPosition ();
		}

		/// <summary>
		/// Awake fates have no access-way window. Equipment and hero fates use the first linked id
		/// with count 0. Any other fate type reaches the lookup with an unset GameResData.
		/// </summary>
		public void ClickChemistryDetailButton (ChemistryDetailButton chemistryDetailButton)
		{
			FateData fateData = chemistryDetailButton.FateData;
			if (fateData.fateType == EFateType.EquipNewAwake) 
			{
				return;
			}
			GameResData gameResData = new GameResData ();
			if(fateData.fateType == EFateType.EquipFateType)
			{
				gameResData.eGameResType = EGameResType.EQUIP;
				gameResData.subId = chemistryDetailButton.FateData.fateHeroEquipArr[0];
				gameResData.count = 0;
			}
			else if(fateData.fateType == EFateType.HeroFate)
			{
				gameResData.eGameResType = EGameResType.HERO;
				gameResData.subId = chemistryDetailButton.FateData.fateHeroEquipArr[0];
				gameResData.count = 0;
			}
			AccessWayData accessWayData = AccessWayData.GetAccessWayData (gameResData.subId, gameResData.eGameResType);
			AccessWayView accessWayView = UIMgr.instance.Open<AccessWayView> (AccessWayView.PrefabPath);
			accessWayView.SetData (gameResData, accessWayData);
			accessWayView.title = Language.GetLanguageById (136000001);
		}
	}
}
