// Xft weapon-trail stand-in: keeps the sorting order the game gives it; draws nothing.
using UnityEngine;

namespace Xft
{
	public class XWeaponTrail : MonoBehaviour
	{
		public int SortingOrder { get; set; }
	}
}
