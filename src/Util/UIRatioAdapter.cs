/*
 * Scales this object uniformly by the screen's width-to-height ratio relative to referenceWidth by
 * manualHeight, capped at 1, then removes itself.
 */
using UnityEngine;

namespace Zenlavio.Util
{
	[ExecuteInEditMode]
	public class UIRatioAdapter : MonoBehaviour
	{
		UIRoot _uiRoot;
		Vector3 _ratio;	
		public int referenceWidth = 960;

		
		void Awake ()
		{
			_uiRoot = GameObject.Find ("MainRoot/UIRoot").GetComponent<UIRoot> ();
			var ratioHeight = (float)Screen.height / _uiRoot.manualHeight;
			var ratioWidth = (float)Screen.width / referenceWidth;
			// Screen 960x720 with manualHeight 640 gives 1/1.125, about 0.889.
			var basicRatio = ratioWidth / ratioHeight;
			if(basicRatio>1f){
				basicRatio=1f;
			}
			_ratio = new Vector3 (basicRatio, basicRatio, basicRatio);
			transform.localScale = _ratio;
			Destroy (this);
		}
	}
}
