/*
 * Drag item that moves a player portrait between seat containers. While dragged it sits at z -120,
 * and on release it is put back at z 0. On release it compares the seat index of the container it
 * left with the one it landed in. If the target already held a portrait, that portrait is moved to
 * the original seat. The owner is then told of the seat change.
 */
using Zenlavio.Game;
using Zenlavio.Hero.Model;
using UnityEngine;
using Zenlavio.Map.View.ArrangeHelper;

namespace Zenlavio.ServerTeamWar.View {
    public class PlayerDragDropItem : UIDragDropItem {
        public BaseDraggableView abstractHeroDragDropOwner;

        public GameObject heroDragDropContainerRemove;

        protected override void OnDragDropStart() {
            base.OnDragDropStart();

            // Sets the item's local z to -120 while dragging; the release handler resets it.
            Vector3 pos = mTrans.localPosition;
            pos.z = -120;
            mTrans.localPosition = pos;
        }

        protected override void OnDragDropRelease(GameObject surface) {
            Vector3 pos = this.transform.localPosition;
            pos.z = 0;
            this.transform.localPosition = pos;

            // Read before the base release, which can reparent the item; afterwards mParent gives
            // the new container.
            HeroDragDropContainer originalParent = this.mParent.GetComponent<HeroDragDropContainer>();
            base.OnDragDropRelease(surface);
            mTrans.localPosition = Vector3.zero;
            HeroDragDropContainer currentParent = this.mParent.GetComponent<HeroDragDropContainer>();
            int originalIndex = originalParent.seatIndex;
            int currentIndex = currentParent.seatIndex;
            if (originalIndex == currentIndex) {
                currentIndex = originalIndex;
            } else if (currentIndex == -1) {
                currentIndex = originalIndex;
            } else if (currentParent.transform.childCount > 1) {
                Transform t = currentParent.transform.GetChild(0);
                t.SetParent(originalParent.transform, false);
            }

            // Also called when nothing moved, with both indexes equal.
            abstractHeroDragDropOwner.ChangeHeroSeat(originalIndex, currentIndex);
        }
    }
}
