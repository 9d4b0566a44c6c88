/*
 * Applies one sorting order to every Renderer and XWeaponTrail under this object, inactive ones
 * included. It runs from OnEnable in edit mode as well as play mode, so the serialized
 * sortingOrder is reapplied whenever the object is enabled; the parameterless overload reapplies
 * it on demand.
 */
using UnityEngine;
using Xft;

namespace Zenlavio.Helper
{
    [ExecuteInEditMode]
    public class RenderChanger : MonoBehaviour
    {
        public int sortingOrder;

        public void ChangeSortingOrder(int sortingOrder)
        {
            this.sortingOrder = sortingOrder;
            Renderer[] roomCardArr = GetComponentsInChildren<Renderer>(true);
            for (int i = 0, icnt = roomCardArr.Length; i < icnt; i++)
            {
                roomCardArr[i].sortingOrder = sortingOrder;
            }
            XWeaponTrail[] trailArr = GetComponentsInChildren<XWeaponTrail>(true);
            for (int i = 0, icnt = trailArr.Length; i < icnt; i++)
            {
                trailArr[i].SortingOrder = sortingOrder;
            }
        }

        public void ChangeSortingOrder()
        {
            ChangeSortingOrder(sortingOrder);
        }

        void OnEnable()
        {
            ChangeSortingOrder(sortingOrder);
        }
    }
}
