/*
 * Drop source kinds Map, Shop and Words, after Null at 0.
 */
namespace Zenlavio.Game
{
    public enum EDropType
    {
        Null,
        Map,
        Shop,
        Words
    }
}
