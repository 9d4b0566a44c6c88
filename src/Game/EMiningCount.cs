/*
 * Mining count choice: Once is 1, Ten is 2.
 */
namespace Zenlavio.Game
{
    public enum EMiningCount
    {
        Null,
        Once,  //单次
        Ten  //十次
    }
}
