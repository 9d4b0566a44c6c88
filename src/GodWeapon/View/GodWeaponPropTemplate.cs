/*
 * Fills one total-property row, showing the name as given and the value inside a localized text
 * template.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.Util;

namespace Zenlavio.GodWeapon.View{
	public class GodWeaponPropTemplate : MonoBehaviour {
		public UILabel lbPropWord;
		public UILabel lbPropValue;

		internal void SetData(string propName, string propValue)
		{
			lbPropWord.text = propName;
			lbPropValue.text = GameBase.Language.Language.GetLanguageById(14820018,propValue);
		}
	}
}
