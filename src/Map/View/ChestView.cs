/*
 * Switches a chest sprite between closed and opened artwork and turns a claimable effect on or
 * off. Init must run after chestIndex is set and before any Open or Close call, because it picks
 * which of the three sprite-name pairs those methods apply.
 */
using UnityEngine;
using Zenlavio;

namespace Zenlavio.Map.View
{
    public class ChestView : MonoBehaviour
    {
        public UISprite sprite;
        public GameObject canReceiveFX;

        public int chestIndex;

        const string chestOpen1 = "icon_baoxiang_kai1";
        const string chestOpen2 = "icon_baoxiang_kai2";
        const string chestOpen3 = "icon_baoxiang_kai3";

        const string chestClose1 = "icon_baoxiang_guan1";
        const string chestClose2 = "icon_baoxiang_guan2";
        const string chestClose3 = "icon_baoxiang_guan3";

        private string unOpenedSpriteName;
        private string openedSpriteName;

        /// <summary>
        /// Only indexes 0, 1 and 2 select a pair. Any other index leaves both names as they were,
        /// which is null if Init never matched.
        /// </summary>
        public void Init()
        {
            if (chestIndex == 0)
            {
                unOpenedSpriteName = chestClose1;
                openedSpriteName = chestOpen1;
            }
            if (chestIndex == 1)
            {
                unOpenedSpriteName = chestClose2;
                openedSpriteName = chestOpen2;
            }
            if (chestIndex == 2)
            {
                unOpenedSpriteName = chestClose3;
                openedSpriteName = chestOpen3;
            }
        }

        /// <summary>
        /// Opening always hides the effect; only CloseWithCanReceiveFX turns it on.
        /// </summary>
        public void Open()
        {
            sprite.spriteName = openedSpriteName;
            canReceiveFX.SetActive(false);
        }

        public void CloseWithoutCanReceiveFX()
        {
            sprite.spriteName = unOpenedSpriteName;
            canReceiveFX.SetActive(false);
        }

        public void CloseWithCanReceiveFX()
        {
            sprite.spriteName = unOpenedSpriteName;
            canReceiveFX.SetActive(true);
        }
    }
}
