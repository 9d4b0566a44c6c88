/*
 * Drop slot for hero drag and drop, tagged with the seat it stands for.
 */
namespace Zenlavio.Map.View.ArrangeHelper
{
    public class HeroDragDropContainer : UIDragDropContainer
    {
        public int seatIndex;
    }
}
