/*
 * Fills one row of the rank reward list: a rank text and a grid of award icons. When rankIndexPrev
 * is negative, the row is for a single rank, rankIndexCurr. Otherwise it covers rankIndexPrev+1
 * through rankIndexCurr; for example, 3 and 10 give ranks 4 to 10. Existing icons are cleared
 * before every award is added at scale 60 with tips and counts.
 */
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
using GameBase.Language;
using System.Collections.Generic;

namespace Zenlavio.Activity.View
{
	public class RankPrizeTemplateView : MonoBehaviour
	{
		public UILabel rankPrizeDesc;
		
		public UIGrid grid;
		
		public void SetInfo(int rankIndexPrev, int rankIndexCurr, List<GameResData> awardList)
		{
			if(rankIndexPrev<0)
			{
				rankPrizeDesc.text = Language.GetLanguageById(137000230, rankIndexCurr);
			}
			else
			{
				rankPrizeDesc.text = Language.GetLanguageById(137000231, rankIndexPrev+1, rankIndexCurr);
			}
			
			TransformUtil.ClearChildren(grid.transform,true);
			for(int i=0,imax=awardList.Count;i<imax;i++)
			{
				GameResBigView awardView = GameResUtil.GetBaseResBigView(grid.transform,false);
				awardView.isShowTip = true;
				awardView.isEnabledCollider = true;
				awardView.Scale = 60;
				awardView.isShowCount = true;
				awardView.GameResData = awardList[i];
			}
			
			grid.Reposition();
		}
	}
}
