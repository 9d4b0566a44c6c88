/*
 * Base for the components that apply a hero seat swap or seat removal reported by a dragged hero
 * item.
 */
using UnityEngine;

namespace Zenlavio.Map.View.ArrangeHelper
{
    public abstract class AbstractHeroDragDropOwner : MonoBehaviour
    {
        public abstract void ChangeHeroSeat(int seatFrom, int seatTo);
        public abstract void RemoveHeroSeat(int seatTarget);
    }
}
