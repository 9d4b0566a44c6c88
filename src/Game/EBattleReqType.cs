/*
 * Battle request kinds with implicit values 0 to 2, NONE first.
 */
namespace Zenlavio.Game
{
    public enum EBattleReqType
    {
        NONE,
        BATTLE,
        CLEAR_UP,
    }
}
