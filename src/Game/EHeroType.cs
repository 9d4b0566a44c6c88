/*
 * Hero roles: physical, magic, defense or assist, after Null at 0.
 */
namespace Zenlavio.Game
{
    public enum EHeroType
    {
        Null,
        PhysicalAttack,
        MagicAttack,
        Defense,
        Assist
    }
}
