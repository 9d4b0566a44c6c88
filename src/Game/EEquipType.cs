/*
 * Six equipment kinds, numbered 1 to 6 after Null at 0.
 */
namespace Zenlavio.Game
{
    public enum EEquipType
    {
        Null,
        Weapon,
        Helmet,
        Clothing,
        Book,
        Horse,
        jewel
    }
}
