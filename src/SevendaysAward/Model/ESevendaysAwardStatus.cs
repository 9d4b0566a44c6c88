namespace Zenlavio.SevendaysAward.Model
{
    // Status of a seven-day task as the server sends it.
    public enum ESevendaysAwardStatus
    {
        NONE = 0,
        CAN_GET = 1,
        ALREADY_GET = 2,
    }
}
