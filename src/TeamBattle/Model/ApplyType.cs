/*
 * Numbering starts at 1, so default(ApplyType) is 0 and matches neither member.
 */
namespace Zenlavio.TeamBattle.Model
{
    public enum ApplyType
    {
        Null = 1,
        Waiting = 2,
    }
}
