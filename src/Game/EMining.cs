/*
 * Mining kinds Gold, Copper and Silver, numbered 1 to 3 after Null.
 */
namespace Zenlavio.Game
{
    public enum EMining
    {
        Null,
        Gold,
        Copper,
        Silver
    }
}
