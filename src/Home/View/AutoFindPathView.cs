/*
 * Sets the auto-pathfinding view's label text from language entry 10020100 on start.
 */
using GameBase.Language;
using UnityEngine;
using Zenlavio.Util;

namespace Zenlavio.Home.View
{
	public class AutoFindPathView : MonoBehaviour
	{
		public const string PrefabPath = "ui/home/auto_findpath_view";

		public UILabel descLabel;

		private void Start()
		{
			this.descLabel.text = Language.GetLanguageById(10020100u, new object[0]);
		}
	}
}
