/*
 * Opens and closes a shared sprite view on the Loading layer through UIMgr by a fixed prefab path,
 * and lets a caller recolor it. SetColor does nothing when no sprite is assigned.
 */
using UnityEngine;
using Zenlavio.UI;

namespace Zenlavio.UI.Component
{
    public class BlackView : MonoBehaviour
    {
        private const string PrefabPath = "ui/loading/black_view";
        public UISprite blackSprite;

        public static BlackView ShowBlackView()
        {
            return UIMgr.instance.Open<BlackView>(PrefabPath, EUILayer.Loading);
        }

        public static void HideBlackView()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void SetColor( Color color)
        {
            if( blackSprite != null )
            {
                blackSprite.color = color;
            }
        }
    }
}
