/*
 * Hero row positions: ROW_1 to ROW_3 take values 1 to 3.
 */
namespace Zenlavio.Game
{
    public enum EHeroPos
    {
        NULL,
        ROW_1,
        ROW_2,
        ROW_3
    }
}
