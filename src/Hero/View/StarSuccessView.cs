/*
 * Fills a star-upgrade result panel that shows the hero's name, star row, per-star growth values
 * and three base attributes side by side, before and after the upgrade, and then closes itself
 * through the UI manager. SetInfo needs both the new and the old HeroInfo: the "prev" labels read
 * from oldHeroInfo and the "curr" labels from info. CloseHandler plays a close animation when core
 * is set and passes the method name RealClose to it. The isClose flag turns later clicks into
 * no-ops while that animation runs.
 */
using GameBase.Language;
using Zenlavio.Battle;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Controller;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.UI.Component;
using UnityEngine;

namespace Zenlavio.Hero.View
{
/// <summary>
/// 英雄升星成功界面
/// </summary>
public class StarSuccessView : MonoBehaviour
{
	public GameObject core;
    public UILabel prevName;
	public UILabel currName;
	
	public StarView currStar;
	public StarView prevStar;
	
	public UILabel currForceGrow;
	public UILabel currCommandGrow;
	public UILabel currIntelligenceGrow;
	
	public UILabel currForce;
	public UILabel currCommand;
	public UILabel currIntelligence;
	public UILabel prevForceGrow;
	public UILabel prevCommandGrow;
	public UILabel prevIntelligenceGrow;
	public UILabel prevForce;
	public UILabel prevCommand;
	public UILabel prevIntelligence;

	bool isClose = false;		// 正在关闭

	public static string PrefabPath = "ui/hero/star_success_view";
	
	public Transform titleLabelT;

	/// <summary>
	/// The main hero shows the player's name instead of a table name. Both name labels get the same
	/// text and differ only in color. The two star-level arguments drive the name colors and star
	/// rows, while the growth and attribute numbers come from each HeroInfo's own StarLevel, so the
	/// caller must pass matching values.
	/// </summary>
	public void SetInfo(HeroInfo info, byte prevStarLevel, byte currStarLevel, HeroInfo oldHeroInfo)
	{
		if (info.data.id == GameUtil.GetMainHeroId())
		{
			string name = GameProxy.instance.PlayerInfo.playerName;
			currName.text = prevName.text = name;
		}
		else
		{
			string name = Language.GetLanguageById(info.data.heroNameWordsId);
			currName.text = prevName.text = name;	
		}
		
		titleLabelT.SetText(Language.GetLanguageById(10100577));
		
		prevName.color = GameUtil.GetColorByHeroStar(prevStarLevel);
		currName.color = GameUtil.GetColorByHeroStar(currStarLevel);
		
		

		currStar.StarNum = currStarLevel;
		prevStar.StarNum = prevStarLevel;
		// A StarLevel of 0 or less shows a growth of 0 without asking the hero data; otherwise the
		// growth for that star level is formatted into the text.
		currForceGrow.text = Language.GetLanguageById(10100519, info.StarLevel <= 0 ? 0 : info.data.GetstrengthGrowByStar(info.StarLevel));
		currCommandGrow.text = Language.GetLanguageById(10100520, info.StarLevel <= 0 ? 0 :info.data.GetCommandGrowByStar(info.StarLevel));
		currIntelligenceGrow.text = Language.GetLanguageById(10100521, info.StarLevel <= 0 ? 0 :info.data.GetIntelligenceGrowByStar(info.StarLevel));


		// Base attributes are computed for the maze sortie type, so the panel shows the numbers
		// that calculation gives for that mode.
		currForce.text = Language.GetLanguageById(10100545, UIUtil.GetPropertyNameByType(EPropertyType.Force), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Force, info, ESortieHeroType.maze));
		currCommand.text = Language.GetLanguageById(10100545, UIUtil.GetPropertyNameByType(EPropertyType.Command), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Command, info, ESortieHeroType.maze));
		currIntelligence.text = Language.GetLanguageById(10100545, UIUtil.GetPropertyNameByType(EPropertyType.Intelligence), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Intelligence, info, ESortieHeroType.maze));


		// The same zero-star guard applies to the old hero state, so a hero upgrading from star 0
		// shows 0 growth on the left.
		prevForceGrow.text = Language.GetLanguageById(10100519, (oldHeroInfo.StarLevel <= 0 ? 0 : oldHeroInfo.data.GetstrengthGrowByStar(oldHeroInfo.StarLevel)));
		prevCommandGrow.text = Language.GetLanguageById(10100520, oldHeroInfo.StarLevel <= 0 ? 0 : oldHeroInfo.data.GetCommandGrowByStar(oldHeroInfo.StarLevel));
		prevIntelligenceGrow.text = Language.GetLanguageById(10100521, oldHeroInfo.StarLevel <= 0 ? 0 : oldHeroInfo.data.GetIntelligenceGrowByStar(oldHeroInfo.StarLevel));

		prevForce.text = GameBase.Language.Language.GetLanguageById(10100545, UIUtil.GetPropertyNameByType(EPropertyType.Force), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Force, oldHeroInfo, ESortieHeroType.maze));
		prevCommand.text = GameBase.Language.Language.GetLanguageById(10100545, UIUtil.GetPropertyNameByType(EPropertyType.Command), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Command, oldHeroInfo, ESortieHeroType.maze));
		prevIntelligence.text = GameBase.Language.Language.GetLanguageById(10100545, UIUtil.GetPropertyNameByType(EPropertyType.Intelligence), BattleUtil.GetHeroBaseAttributeCal(EPropertyType.Intelligence, oldHeroInfo, ESortieHeroType.maze));
		
	}

	
	/// <summary>
	/// Without core the view closes at once. With core, the first call sets isClose and starts the
	/// animation, and every later call returns early; isClose is not reset here because the view is
	/// on its way out.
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
	
	/// <summary>
	/// Closes whatever the UI manager holds under PrefabPath, the same key other code uses with
	/// UIMgr to address this view.
	/// </summary>
	public void RealClose()
	{
		UIMgr.instance.Close(PrefabPath);
	}
}
}
