/*
 * Chat subtypes with explicit values 0 to 5, Null being 0.
 */
namespace Zenlavio.Game
{
    public enum EChatSubType
    {
        Null = 0,
        Team = 1,
        Reward = 2,
        Sound = 3,        
        GuildTerritoryHelp = 4,
        GuildWar = 5,

    }
}
