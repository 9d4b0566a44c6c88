/*
 * Country factions, with Null as 0 and five others numbered 1 to 5.
 */
namespace Zenlavio.Game
{
    public enum ECountry
    {
        Null,
        Wei,
        Shu,
        Wu,
        QunXiong,
        WeiLai
    }
}
