namespace Zenlavio.Game
{
    public enum EItemUseRestrict
    {
        Null,
        Level,//人物等级
        FightingCapacity,//战斗力
        VIP,//VIP等级
        Genders,//性别
        GuildLevel,//公会等级
        ArenaRanking,//竞技排名
        CrusadeMax,//最大远征
		UnchartedHole,//秘境层
		/// <summary>
		/// Max is 9, one past UnchartedHole 8, so a loop from 1 to Max covers each restriction
		/// once.
		/// </summary>
		Max
    }
}
