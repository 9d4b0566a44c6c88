namespace Zenlavio.Guild.Model
{
    /// <summary>
    /// Item ids with a fixed meaning; ENERGY is the stamina item offered when stamina runs out.
    /// </summary>
    public enum EItemSpecialId : uint
    {
        ENERGY = 121000060,
    }
}
