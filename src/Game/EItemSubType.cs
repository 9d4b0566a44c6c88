/*
 * Item subtypes; only HeroOrders is named, pinned at value 3.
 */
namespace Zenlavio.Game
{
    public enum EItemSubType
    {
        Null,

        /// <summary>
        /// 可上阵
        /// </summary>
        HeroOrders = 3,
    }
}
