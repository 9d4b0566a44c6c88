using UnityEngine;

namespace Zenlavio.UI.Component
{
	/// <summary>
	/// A label drawn over a sprite; the text goes to the label.
	/// </summary>
	public class UILabelWithUISprite : MonoBehaviour
	{
		public UILabel label;

		public string text
		{
			get { return label.text; }
			set { label.text = value; }
		}
	}
}
