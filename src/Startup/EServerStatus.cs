/*
 * Names four server status values, with Normal as the default zero.
 */
namespace Zenlavio.Startup
{
    public enum EServerStatus
    {
        Normal,
        Latest,
        Hot,
        Maintain,
    }
}
