/*
 * One recycle slot. When empty it shows a plus sprite; when filled it shows the resource icon and
 * a close sprite. Init must run before SetInfo, because Init creates the big view on its first
 * call, and it also returns the slot to the empty state.
 */
using UnityEngine;
using Zenlavio.UI.Component;
using Zenlavio.Game.Model;
using Zenlavio.Game;

namespace Zenlavio.Recycle.View
{
	public class SoltTempletView : MonoBehaviour
	{
		public UISprite close;
		public UISprite plus;
	
		public GameResData resData;
		public uint index;
		
		public Transform iconRoot;
		
		private GameResBigView resBigView;

		public void SetIndex(int currIndex)
		{
			index = (uint)currIndex;
		}

		public void Init(){
			if (resBigView == null) {
				resBigView = GameResUtil.GetBaseResBigView (iconRoot, true);
				resBigView.isShowName = true;
				resBigView.Scale = 80;
			}

			iconRoot.gameObject.SetActive (false);
			close.gameObject.SetActive (false);
			plus.gameObject.SetActive (true);
			resData = null;
		}
		
		public void SetInfo(GameResData res)
		{
			resData = res;
			plus.gameObject.SetActive (false);
			close.gameObject.SetActive (true);
			
			// A count of one hides the number; other counts leave the flag as it was.
			if (res.count == 1) {
				resBigView.isShowCount = false;
			}
			iconRoot.gameObject.SetActive (true);
			resBigView.GameResData = res;

		}
	}
}
