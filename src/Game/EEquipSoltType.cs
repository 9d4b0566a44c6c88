/*
 * Equipment slot states numbered 0 to 3, with Null as 0.
 */
namespace Zenlavio.Game
{
    public enum EEquipSoltType
    {
        Null,
        HaveBag,
        HaveBagPerfect,
        Have
    }
}
