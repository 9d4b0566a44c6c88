/*
 * Friend list categories numbered 0 to 4, with Null as 0.
 */
namespace Zenlavio.Game
{
    public enum EFriendType     
    {
        Null,
        Friend,
        BlackFriend,
        ApplyFriend,
        RecommandFriend,
    }
}
