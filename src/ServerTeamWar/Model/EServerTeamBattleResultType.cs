namespace Zenlavio.ServerTeamWar.Model
{
    /// <summary>
    /// The mark on a team member who left the fight: 0 fell, 1 won, 2 left after a winning run.
    /// </summary>
    public enum EServerTeamBattleResultType
    {
        Lose = 0,
        Win = 1,
        MVP = 2,
    }
}
