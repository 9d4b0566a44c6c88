/*
 * One share button holding its platform, name label and icon; on start the icon's atlas is set to
 * "share".
 */
using UnityEngine;

namespace Zenlavio.Platform.view
{
	public class ShareItemView : MonoBehaviour
	{
		public Platform ePlatform;
		public UILabel namelabel;
		public UISprite shareViewIcon;
		void Start () {
			shareViewIcon.atlas = UI.UIMgr.instance.GetAtlas("share");
		}
	}
}
