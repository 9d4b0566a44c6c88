/*
 * Shows a single reward resource through a big resource view. The view is created under this
 * object on the first non-null SetInfo and reused after that, and a null argument leaves the
 * current display unchanged.
 */
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Util;
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.UI.Component;

namespace Zenlavio.OnLinePrize.View
{
	public class PrizeResView : MonoBehaviour
	{
		public GameResData resData;
		ItemData m_ItemData;

		HeroInfo hero;

		GameResBigView resBigView;

		public void SetInfo (GameResData res)
		{
			if (res == null) {
				return;
			}
			this.resData = res;
			if (resBigView == null) {
				resBigView = GameResUtil.GetBaseResBigView (transform, true);
				resBigView.isShowCount = true;
				resBigView.isEnabledCollider = true;
				resBigView.isShowTip = true;
				resBigView.Scale = 76;
			}
			resBigView.GameResData = res;
		}
	}
}
