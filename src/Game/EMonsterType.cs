/*
 * Monster ranks Normal, Elite and Boss, numbered 1 to 3 after Null.
 */
namespace Zenlavio.Game
{
    public enum EMonsterType
    {
        Null,
        Normal,
        Elite,
        Boss
    }
}
