namespace Zenlavio.Game
{
    /// <summary>
    /// Null is 0, so maze is 1, Arena is 2 and Expedition is 3.
    /// </summary>
    public enum EChallengeType
    {
        Null,
        maze,//爬塔
        Arena,//竞技
        Expedition,//远征
        Guard,
    }
}
