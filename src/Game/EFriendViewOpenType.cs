/*
 * Open modes for the friend view: Friend or WorldBoss, after Null.
 */
namespace Zenlavio.Game
{
    public enum EFriendViewOpenType
    {
        Null,
        Friend,
        WorldBoss
    }
}
