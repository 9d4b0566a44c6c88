/*
 * Ways to look at a friend: LookInfo or LookDetail, after Null.
 */
namespace Zenlavio.Game
{
    public enum EFriendLookType
    {
        Null,
        LookInfo,
        LookDetail
    }
}
