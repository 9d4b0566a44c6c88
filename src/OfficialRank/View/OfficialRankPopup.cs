/*
 * Toggles the popup's own game object: Hide deactivates it and ShowWithData activates it.
 */
using UnityEngine;
using Zenlavio.OfficialRank.Model;

namespace Zenlavio.OfficialRank.View
{
    public class OfficialRankPopup : MonoBehaviour
    {
        internal void Hide()
        {
            gameObject.SetActive(false);
        }

        internal void ShowWithData(OfficialRankData data)
        {
            gameObject.SetActive(true);
        }
    }
}
