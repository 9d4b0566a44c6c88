/*
 * Two player sex choices for creating a player; Male is 0.
 */
namespace Zenlavio.CreatePlayer.View
{
    public enum ePlayerSex
    {
        Male, //男性玩家使用
        Female,
    }
}
