using UnityEngine;

namespace Zenlavio.UI.Component
{
	/// <summary>
	/// Blocks the screen while a request is pending, with an optional line of text.
	/// </summary>
	public class WaitingView : MonoBehaviour
	{
		public const string PrefabPath = "ui/loading/waiting_view";

		public UILabel descLabel;

		public void SetDesc(string desc)
		{
			descLabel.text = desc ?? string.Empty;
		}
	}
}
