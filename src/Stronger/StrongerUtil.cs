/*
 * Comparison for List.Sort that orders item views by ascending progress.
 */
using Zenlavio.Stronger.View;

namespace Zenlavio.Stronger
{
    public static class StrongerUtil
    {
        /// <summary>
        /// Returns 1, −1 or 0 from the two progress values, so equal progress keeps no defined
        /// order.
        /// </summary>
        public static int SortStrongerItems(StrongerItemView x, StrongerItemView y)
        {
            if (x.progress > y.progress)
            {
                return 1;
            }
            else if (x.progress < y.progress)
            {
                return -1;
            }
            return 0;
        }
    }
}
