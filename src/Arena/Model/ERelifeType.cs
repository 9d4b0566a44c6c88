namespace Zenlavio.Arena.Model
{
    /// <summary>
    /// The arena reset request types that ArenaController.C2SResetArena checks: 1 clears the
    /// challenge cooldown (ArenaCD prices), 2 buys challenge attempts (ResetArena prices).
    /// </summary>
    public enum ERelifeType
    {
        ERelifeType_RestBattleTime = 1,
        ERelifeType_BuyChallengeArena = 2,
    }
}
