/*
 * One row of a hero's fate list. It shows an icon for the fate's first linked equipment or hero,
 * or a star sprite for equipment-awake fates, plus the fate description and a fixed link text. The
 * one-argument SetData serves the chemistry preview; the two-argument one always shows a hero.
 */
using UnityEngine;

using Zenlavio.Hero.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.EquipNew.Model;

namespace Zenlavio.Lottery.View
{
	public class ChemistryDetailButton : MonoBehaviour
	{
		private FateData _fateData;
		public FateData FateData {
			get { return _fateData; }
			set { _fateData = value; }
		}

		public UILabel chemistryDescriptionLabel;
		public UILabel goLabel;
		public UISprite iconSprite;
		public UISprite iconBg;

		private HeroData _heroData;
		public HeroData HeroData {
			get {
				return _heroData;
			}
		}

		GameResBigView resBigView = null;
		public Transform iconRoot;

		/// <summary>
		/// Equipment and hero fates build a GameResData from the first element of fateHeroEquipArr,
		/// so that array must be non-empty for them. The big view is created under iconRoot and
		/// configured only on the first call that needs it.
		/// </summary>
		public void SetData (FateData fateData)
		{
			_fateData = fateData;
			// Both sprites are hidden first and shown again below only for awake fates, which use
			// them in place of the big view.
			iconSprite.gameObject.SetActive(false);
			iconBg.gameObject.SetActive(false);
			GameResData gameResData = new GameResData();
			if(_fateData.fateType == EFateType.EquipFateType)
			{
				uint equipID = _fateData.fateHeroEquipArr[0];
				EquipNewData equipNewData = EquipNewData.GetEquipNewData(equipID);
				gameResData.eGameResType = EGameResType.EQUIP;
				gameResData.subId = equipNewData.newEquipID;
				gameResData.count = 1;
			}
			else if(_fateData.fateType == EFateType.HeroFate)
			{
				uint heroId = _fateData.fateHeroEquipArr[0];
				HeroData heroData = HeroData.GetHeroData(heroId);
				gameResData.eGameResType = EGameResType.HERO;
				gameResData.subId = heroData.id;
				gameResData.count = 1;
			}
			else if(_fateData.fateType == EFateType.EquipNewAwake)
			{
				// With an empty array the sprite keeps its previous atlas and name but is still
				// made visible below.
				if (_fateData.fateHeroEquipArr != null && _fateData.fateHeroEquipArr.Length > 0)
				{
					uint equipID = _fateData.fateHeroEquipArr[0];
					EquipNewStarData equipNewStarData = EquipNewStarData.GetEquipNewStarData(equipID);
					iconSprite.atlas = UIMgr.instance.GetAtlas(equipNewStarData.atlasName);
					iconSprite.spriteName = equipNewStarData.equipIcon;
				}
				
			}

			iconBg.gameObject.SetActive(_fateData.fateType == EFateType.EquipNewAwake);
			iconSprite.gameObject.SetActive(_fateData.fateType == EFateType.EquipNewAwake);
			if (null == resBigView && _fateData.fateType != EFateType.EquipNewAwake)
			{
				resBigView = GameResUtil.GetBaseResBigView(iconRoot, true);
				resBigView.Scale = 60f;
				resBigView.GameResData = gameResData;
			}
			chemistryDescriptionLabel.text = UIUtil.GetFateDescribe (_fateData);
			goLabel.text = Language.GetLanguageById (139000301);
		}

		/// <summary>
		/// A null fate leaves the button unchanged. For hero fates the shown hero is the fate's
		/// first linked hero; otherwise the passed heroData is shown and must be non-null.
		/// _heroData keeps the passed value in both cases. Unlike the other overload, the big view
		/// is reconfigured on every call.
		/// </summary>
		public void SetData (FateData fateData, HeroData heroData)
		{
			if(fateData == null)
				return;

			_fateData = fateData;
			_heroData = heroData;
			if(_fateData.fateType == EFateType.HeroFate)
			{
				uint heroId = _fateData.fateHeroEquipArr[0];
				heroData = HeroData.GetHeroData(heroId);
			}
			if (null == resBigView) {
				resBigView = GameResUtil.GetBaseResBigView(iconRoot, true);
			}
			GameResData gameResData = new GameResData();
			gameResData.eGameResType = EGameResType.HERO;
			gameResData.subId = heroData.id;
			gameResData.count = 1;
			
			resBigView.Scale = 60f;
			resBigView.GameResData = gameResData;
			chemistryDescriptionLabel.text = UIUtil.GetFateDescribe (_fateData);
			goLabel.text = Language.GetLanguageById (139000301);
		}
	}
}
