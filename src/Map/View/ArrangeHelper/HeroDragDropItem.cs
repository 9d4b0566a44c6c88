/*
 * Drag item for a seated hero model. While it is dragged, the item shows the removal area. On
 * release, it either puts the hero back, tells its owner to clear the seat, or moves it to another
 * seat and has the owner swap the seats.
 */
using UnityEngine;

namespace Zenlavio.Map.View.ArrangeHelper
{
    public class HeroDragDropItem : UIDragDropItem
    {
        public AbstractHeroDragDropOwner  abstractHeroDragDropOwner;
        public GameObject heroDragDropContainerRemove;

        protected override void OnDragDropStart()
        {
            base.OnDragDropStart();
            heroDragDropContainerRemove.SetActive(true);
            // Pulls the item toward the camera while it is dragged. Release sets z back to 0.
            Vector3 tempVector3 = mTrans.localPosition;
            tempVector3.z = -120;
            mTrans.localPosition = tempVector3;
        }

        protected override void OnDragDropRelease(GameObject surface)
        {
            Vector3 tempVector3 = transform.localPosition;
            tempVector3.z = 0;
            transform.localPosition = tempVector3;
            heroDragDropContainerRemove.SetActive(false);
            // Reads the origin seat and its first child before calling the base method, which
            // reparents the item. After that call, mParent is read again to find the destination
            // seat.
            HeroDragDropContainer dragFrom = mParent.GetComponent<HeroDragDropContainer>();
            Transform tempTransform = dragFrom.transform.GetChild(0);
            base.OnDragDropRelease(surface);
            mTrans.localPosition = Vector3.zero;
            // Receives the seat the item was reparented to by the base release.
            HeroDragDropContainer dragTo = mParent.GetComponent<HeroDragDropContainer>();
            // Dropping back onto the same seat leaves the lineup as it was; dropping on the
            // remove area (seat -1) clears the seat. Either way the model returns to its slot.
            if (dragTo.seatIndex == dragFrom.seatIndex)
            {
                tempTransform.SetParent(dragFrom.transform, false);
                tempTransform.transform.localScale = Vector3.one;
            }
            else if (dragTo.seatIndex == -1)
            {
                abstractHeroDragDropOwner.RemoveHeroSeat(dragFrom.seatIndex);
                tempTransform.SetParent(dragFrom.transform, false);
                tempTransform.transform.localScale = Vector3.one;
            }
            // 目标格子上有hero
            else
            {
                // More than one child means the target seat already held a hero besides the
                // dropped item. That hero, at index 0, is moved to the origin seat so the two
                // heroes trade places.
                if (dragTo.transform.childCount > 1)
                {
                    Transform item = dragTo.transform.GetChild(0);
                    item.SetParent(dragFrom.transform, false);
                }
                abstractHeroDragDropOwner.ChangeHeroSeat(dragFrom.seatIndex, dragTo.seatIndex);
            }
        }
    }
}
