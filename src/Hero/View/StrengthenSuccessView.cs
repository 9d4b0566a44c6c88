/*
 * Fills a strengthen result panel with fighting capacity and four attributes for the hero before
 * and after strengthening, plus the skill that unlocks, and closes with an animation guarded by
 * isClose. Current numbers come from heroInfo.HeroPD and earlier ones from oldHeroInfo.HeroPD.
 * Both calculations use the maze sortie type.
 */
using GameBase.Language;
using Zenlavio.Battle;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.Hero.View
{
/// <summary>
/// 英雄强化成功界面
/// </summary>
public class StrengthenSuccessView : MonoBehaviour
{
	public UILabel prevName;
	public UILabel currName;
	
	public UILabel currFightingValue;
	public UILabel currPhyAttack;
	public UILabel currMagAtk;
	public UILabel currHp;
	public UILabel currPhyDef;
	public UILabel currMagicDef;
	
	public UILabel prevFightingValue;
	public UILabel prevPhyAttack;
	public UILabel prevMagAtk;
	public UILabel prevHp;
	public UILabel prevPhyDef;
	public UILabel prevMagicDef;

	public UILabel unlockSkillTitle;
	public UILabel unlockSkill;

	HeroInfo _heroInfo;

	bool isClose = false;		// 正在关闭

	public static string PrefabPath = "ui/hero/strengthen_success_view";
	
	public Transform titleLabelT;
	
	/// <summary>
	/// Both names come from heroInfo: the left label gets FullNamePrevStrengthenLv and the right
	/// label gets FullName.
	/// </summary>
	public void SetInfo(ushort prevLevel, ushort currLevel, HeroInfo heroInfo, HeroInfo oldHeroInfo)
	{
		titleLabelT.SetText(Language.GetLanguageById(10100576));
		_heroInfo = heroInfo;
		prevName.text = heroInfo.FullNamePrevStrengthenLv;
		currName.text = heroInfo.FullName;

		PropertyData propertyData = _heroInfo.HeroPD;                //英雄当前的属性

		// Fighting capacity is cast to uint and passed through ParseResCount before being placed
		// into the localized text.
		currFightingValue.text = Language.GetLanguageById(10100020, UIUtil.ParseResCount((uint)BattleUtil.BCalFightingCapacity(heroInfo, ESortieHeroType.maze)));
		// Property values are cast to int, so any fractional part is dropped (123.9 would show as
		// 123).
		currPhyAttack.text =
			Language.GetLanguageById(10100545, UIUtil.GetPropertyNameByType(EPropertyType.PhyAtk), (int)propertyData.GetProperty(EPropertyType.PhyAtk));
		currHp.text =
			Language.GetLanguageById(10100545, UIUtil.GetPropertyNameByType(EPropertyType.HpMax), (int)propertyData.GetProperty(EPropertyType.HpMax));
		currPhyDef.text =
			Language.GetLanguageById(10100545, UIUtil.GetPropertyNameByType(EPropertyType.PhyDef), (int)propertyData.GetProperty(EPropertyType.PhyDef));
		currMagicDef.text =
			Language.GetLanguageById(10100545, UIUtil.GetPropertyNameByType(EPropertyType.MagDef), (int)propertyData.GetProperty(EPropertyType.MagDef));

		PropertyData prevPropertyData = oldHeroInfo.HeroPD;               //强化之前的属性
		prevFightingValue.text = Language.GetLanguageById(10100020, UIUtil.ParseResCount((uint)BattleUtil.BCalFightingCapacity(oldHeroInfo, ESortieHeroType.maze)));
		
		prevPhyAttack.text = Language.GetLanguageById(10100545,UIUtil.GetPropertyNameByType(EPropertyType.PhyAtk), (int)prevPropertyData.GetProperty(EPropertyType.PhyAtk));
		prevHp.text = Language.GetLanguageById(10100545,UIUtil.GetPropertyNameByType(EPropertyType.HpMax), (int)prevPropertyData.GetProperty(EPropertyType.HpMax));
		prevPhyDef.text = Language.GetLanguageById(10100545,UIUtil.GetPropertyNameByType(EPropertyType.PhyDef), (int)prevPropertyData.GetProperty(EPropertyType.PhyDef));
		prevMagicDef.text = Language.GetLanguageById(10100545,UIUtil.GetPropertyNameByType(EPropertyType.MagDef), (int)prevPropertyData.GetProperty(EPropertyType.MagDef));

		// The unlock skill is looked up from the pre-strengthen state. When there is none, the
		// skill text is emptied but the title line still shows.
		SkillData skill = HeroUtil.GetUnLockSkill(oldHeroInfo);

		unlockSkillTitle.text = Language.GetLanguageById(10100514) + ":";

        if (skill != null)
        {
			// The text is built from the skill's localized name and the strengthen level it needs,
			// followed by the text from BreakSkillDesc.
			unlockSkill.text = Language.GetLanguageById(10100555, Language.GetLanguageById(skill.nameWordsId), skill.needHeroStrengthenLv) + UIUtil.BreakSkillDesc(skill);
        }
        else
        {
            unlockSkill.text = string.Empty;
        }
	}
	
	public GameObject core;
	/// <summary>
	/// Same close flow as the star view: without core it closes at once, and with core repeat calls
	/// are ignored once the animation has started.
	/// </summary>
	public void CloseHandler()
	{
		if (core != null)
		{
			if (isClose) return;
			isClose = true;
			UIUtil.PlayCloseViewAni(core, gameObject, "RealClose");
			return;
		}
		RealClose();
	}
	
	public void RealClose()
	{
		UIMgr.instance.Close(PrefabPath);
	}
}
}
