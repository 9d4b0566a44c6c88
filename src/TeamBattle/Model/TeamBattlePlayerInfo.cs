/*
 * Pairs a raid team player entry with that player's first hero, read once in the constructor.
 */
using Zenlavio.Protocol;


namespace Zenlavio.TeamBattle.Model
{
    public class TeamBattlePlayerInfo
    {
        public ClientRaidTeamInfo crti;
        public ClientRaidTeamHeroInfo crthi;
        public TeamBattlePlayerInfo(ClientRaidTeamInfo crit)
        {
            crti = crit;
            crthi = crti.hero[0];

        }
    }
}
