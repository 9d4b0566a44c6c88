/*
 * Named positions on a model with explicit values; 9 is unnamed, so Mouth 8 is followed by
 * WeaponTrailer 10.
 */
namespace Zenlavio.Game
{
    public enum EModelPos
    {
        Null = 0,
        Body = 1,
        Foot = 2,
        HandL = 3,
        HandR = 4,
        WeaponL = 5,
        WeaponR = 6,
        Head = 7,
        Mouth = 8,
        WeaponTrailer = 10,
        WeaponEff = 11,
        Wing = 12,
    }
}
