/*
 * Shows a before-and-after summary of a hero's transformation level. It covers the previous and
 * current stage names, the fighting capacity and four stats from the old and new HeroInfo. An
 * unlock line appears when the new stage's star value exceeds the old star level. SetInfo fills
 * everything in one call; CloseHandler ignores repeat close calls while the animation plays, and
 * RealClose closes the view by its prefab path.
 */
using GameBase.Language;
using Zenlavio;
using Zenlavio.Battle;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;


namespace Zenlavio.Hero.View
{
	public class HuaShenSuccessView : MonoBehaviour
	{
		public static string PrefabPath = "ui/hero/huashen_success_view";

		public UILabel prevName;

		public UILabel currName;

		public UILabel currFightingValue;

		public UILabel currPhyAttack;

		public UILabel currHp;

		public UILabel currPhyDef;

		public UILabel currMagicDef;

		public UILabel prevFightingValue;

		public UILabel prevPhyAttack;

		public UILabel prevHp;

		public UILabel prevPhyDef;

		public UILabel prevMagicDef;

		public UILabel unlockQualityTitle;

		public UILabel unlockQuality;

		private HeroInfo _heroInfo;

		public GameObject core;

		private bool isClose;

		public Transform titleLabelT;

		/// <summary>
		/// Stage data looked up in SetInfo; the current stage is not looked up when currLevel is
		/// above 15, and the unlock line depends on it.
		/// </summary>
		private HuaShenData huaShenPrevData;

		private HuaShenData husShenCurrData;

		public void SetInfo(uint prevLevel, uint currLevel, HeroInfo heroInfo, HeroInfo oldHeroInfo)
		{
			UIUtil.SetText(this.titleLabelT, Language.GetLanguageById(10100579u));
			this._heroInfo = heroInfo;
			// Level 0 has no stage data, so the name is formatted with zeros. Other levels are
			// looked up by the old hero's id.
			if (prevLevel == 0u)
			{
				this.prevName.text = Language.GetLanguageById(10100594u, new object[]
				{
					0,
					0
				});
			}
			else
			{
				this.huaShenPrevData = HuaShenData.GetHuaShenData(oldHeroInfo.data.id, prevLevel);
				this.prevName.text = Language.GetLanguageById(10100594u, new object[]
				{
					this.huaShenPrevData.huaShenJieShu,
					this.huaShenPrevData.huaShenLevel2
				});
			}
			// Stage data is looked up only up to level 15; above that the current name is left
			// blank.
			if (currLevel <= 15u)
			{
				this.husShenCurrData = HuaShenData.GetHuaShenData(this._heroInfo.data.id, currLevel);
				this.currName.text = Language.GetLanguageById(10100594u, new object[]
				{
					this.husShenCurrData.huaShenJieShu,
					this.husShenCurrData.huaShenLevel2
				});
			}
			else
			{
				this.currName.text = string.Empty;
			}
			// Stats come from HeroPD and are cast to int before formatting. Fighting capacity is
			// computed for the maze sortie type and passed through ParseResCount.
			PropertyData heroPD = this._heroInfo.HeroPD;
			this.currFightingValue.text = Language.GetLanguageById(10100020u, new object[]
			{
				UIUtil.ParseResCount((long)BattleUtil.BCalFightingCapacity(heroInfo, ESortieHeroType.maze, false))
			});
			this.currPhyAttack.text = Language.GetLanguageById(10100545u, new object[]
			{
				UIUtil.GetPropertyNameByType(EPropertyType.PhyAtk),
				(int)heroPD.GetProperty(EPropertyType.PhyAtk)
			});
			this.currHp.text = Language.GetLanguageById(10100545u, new object[]
			{
				UIUtil.GetPropertyNameByType(EPropertyType.HpMax),
				(int)heroPD.GetProperty(EPropertyType.HpMax)
			});
			this.currPhyDef.text = Language.GetLanguageById(10100545u, new object[]
			{
				UIUtil.GetPropertyNameByType(EPropertyType.PhyDef),
				(int)heroPD.GetProperty(EPropertyType.PhyDef)
			});
			this.currMagicDef.text = Language.GetLanguageById(10100545u, new object[]
			{
				UIUtil.GetPropertyNameByType(EPropertyType.MagDef),
				(int)heroPD.GetProperty(EPropertyType.MagDef)
			});
			// The same five values are computed from the old hero info for the "before" column.
			PropertyData heroPD2 = oldHeroInfo.HeroPD;
			this.prevFightingValue.text = Language.GetLanguageById(10100020u, new object[]
			{
				UIUtil.ParseResCount((long)BattleUtil.BCalFightingCapacity(oldHeroInfo, ESortieHeroType.maze, false))
			});
			this.prevPhyAttack.text = Language.GetLanguageById(10100545u, new object[]
			{
				UIUtil.GetPropertyNameByType(EPropertyType.PhyAtk),
				(int)heroPD2.GetProperty(EPropertyType.PhyAtk)
			});
			this.prevHp.text = Language.GetLanguageById(10100545u, new object[]
			{
				UIUtil.GetPropertyNameByType(EPropertyType.HpMax),
				(int)heroPD2.GetProperty(EPropertyType.HpMax)
			});
			this.prevPhyDef.text = Language.GetLanguageById(10100545u, new object[]
			{
				UIUtil.GetPropertyNameByType(EPropertyType.PhyDef),
				(int)heroPD2.GetProperty(EPropertyType.PhyDef)
			});
			this.prevMagicDef.text = Language.GetLanguageById(10100545u, new object[]
			{
				UIUtil.GetPropertyNameByType(EPropertyType.MagDef),
				(int)heroPD2.GetProperty(EPropertyType.MagDef)
			});
			// The unlock line appears only when the new stage's heroStar is above the old star
			// level, with heroStar shown as a quality color name.
			if (this.husShenCurrData == null)
			{
				this.unlockQuality.text = string.Empty;
			}
			else if (this.husShenCurrData.heroStar > oldHeroInfo.StarLevel)
			{
				this.unlockQuality.text = Language.GetLanguageById(10100578u, new object[]
				{
					GameUtil.GetColorNameByQuality((EQuality)this.husShenCurrData.heroStar)
				});
			}
			else
			{
				this.unlockQuality.text = string.Empty;
			}
			this.unlockQualityTitle.text = string.Empty;
		}

		/// <summary>
		/// Once the close animation has started, isClose makes further calls do nothing; without
		/// core the view closes at once.
		/// </summary>
		public void CloseHandler()
		{
			if (this.core != null)
			{
				if (this.isClose)
				{
					return;
				}
				this.isClose = true;
				UIUtil.PlayCloseViewAni(this.core, base.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
			}
			else
			{
				this.RealClose();
			}
		}

		public void RealClose()
		{
			UIMgr.instance.Close(HuaShenSuccessView.PrefabPath);
		}
	}
}
