/*
 * Item page kinds; values 1 and 2 are unnamed, Consume is 3, Equip 4.
 */
namespace Zenlavio.Game
{
    public enum EItemPageType
    {
        Null,
        Consume = 3,//消耗品
        Equip = 4//装备品
    }
}
