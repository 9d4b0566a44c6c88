namespace Zenlavio.Game
{
    public enum EMapSubType
    {
        /// <summary>
        /// Normal 1 to ServerZhengbaWar 16 are implicit. SearchDragonPlayer is 17 and
        /// SearchDragonBoss is 18.
        /// </summary>
        Null,
        Normal, //普通
        Hard,   //精英
        Activity,//活动
        Team,
        Arena,
        Expedition,
        WorldBoss,
        Guild,
        Treasure,
        Guild_Territory,//公会领地
        Guild_War,//公会战
        PK,
        Epic,
        GodChallenge, //战神挑战
        ServerJiFenWar,//本服积分战
        ServerZhengbaWar,//本服争霸战
        /// <summary>
        /// Uncharted is 98 and ServerTeamWar is 99, so 19 to 97 are unused.
        /// </summary>
        Uncharted = 98, //秘境
		ServerTeamWar = 99, //多服
        SearchDragonPlayer = 17,//龙吟集龙.闯关地图
        SearchDragonBoss = 18,//分配战功npc图
        // Map types named by BattleComboController; no map of this client has them.
        Novice, Tower, Explore, Tutorial, TowerTeamP1, TowerDoubleP1, TowerDoubleP2,
        Pvp3, ArenaTeamP1, ArenaDoubleP1, ArenaDoubleP2, Match,
    }
}
