/*
 * Fills the sibling popup list with the localization system's known languages and preselects the
 * current one. Each later choice in the popup is written back as the active language.
 */
using UnityEngine;

/// <summary>
/// Helper class that makes it easy to select some language.
/// </summary>

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// When there is no language list, the popup keeps its existing items and value, but the
		// change handler is still registered.
		if (Localization.knownLanguages != null)
		{
			mList.items.Clear();
			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);
			mList.value = Localization.language;
		}

		EventDelegate.Add(mList.onChange, OnChange);
	}

	/// <summary>
	/// Reads the choice from UIPopupList.current, the list that raised the change event, rather
	/// than from mList.
	/// </summary>
	void OnChange () { Localization.language = UIPopupList.current.value; }
}
