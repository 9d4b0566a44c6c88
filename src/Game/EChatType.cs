/*
 * Chat channels numbered from 1; value 0 has no named member.
 */
namespace Zenlavio.Game
{
    public enum EChatType
    {
        World = 1,
        Private = 2,
        Guild = 3,
        Team = 4,
        Marquee = 5,//跑马灯
    }
}
