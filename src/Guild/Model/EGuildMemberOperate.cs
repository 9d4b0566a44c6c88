namespace Zenlavio.Guild.Model
{
    /// <summary>
    /// Member operations sent by GuildController.SendOperateMemberRequest, in the order of the
    /// member panel's buttons; the success text is 14409922 plus the operation.
    /// </summary>
    public enum EGuildMemberOperate
    {
        Promote = 1,
        Degrade = 2,
        HandLeader = 3,
        Expel = 4,
    }
}
