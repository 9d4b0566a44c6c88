using UnityEngine;
using Zenlavio.UI.Component;

namespace Zenlavio.Sound.View
{
	/// <summary>
	/// Set on a button to choose the sound SoundMgr.PlayUI plays when it is clicked.
	/// </summary>
	public class UISoundHelper : MonoBehaviour
	{
		public EUISoundType eUISoundType = EUISoundType.On;
	}
}
