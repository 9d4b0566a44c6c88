/*
 * One flying award icon, created by ActivityTurnTableView for each award it reveals. Play sets the
 * icon and restarts three tweens: position over duration, and alpha and scale over six times that
 * (1 s gives 6 s). FinshedHandler destroys the instance.
 */
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;
using Zenlavio.Game;

namespace Zenlavio.Activity.View
{
	public class TrunTableMoveTemplate : MonoBehaviour
	{
		public TweenPosition tp;
		public TweenAlpha ta;
		public TweenScale ts;
		
		
		public Transform iconRoot;
		
		
		public void Play(Vector3 from, Vector3 to, float duration, GameResData res)
		{
			GameResBigView resView = GameResUtil.GetBaseResBigView(iconRoot,true);
			resView.Scale = 60;
			resView.GameResData = res;

			tp.from = from;
			tp.to = to;
			tp.duration = duration;
			
			ta.duration = duration * 6f;
			ts.duration = duration * 6f;
			
			tp.ResetToBeginning();
			ta.ResetToBeginning();
			ts.ResetToBeginning();
		}
		
		public void FinshedHandler()
		{
			Destroy(this.gameObject);
		}
	}
}
