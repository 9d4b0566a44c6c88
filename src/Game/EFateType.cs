/*
 * Fate kinds numbered 1 to 3, after Null at 0.
 */
namespace Zenlavio.Game
{
    public enum EFateType
    {
        Null,
        HeroFate,
        EquipFateType,
        EquipNewAwake,
    }
}
