/*
 * Local save entries numbered 0 to 3, with Null first.
 */
namespace Zenlavio.Game
{
    public enum ELocalSave
    {
        Null,
        UserId,
        ServerId,
        SortieHeroArena    //配置竞技场英雄编队时判断是否使用上次编队
    }
}
