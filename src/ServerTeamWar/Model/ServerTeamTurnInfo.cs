/*
 * Turns one server fight turn, recorded as side 1 and side 2, into the local player's view of "my
 * team" and "opponent". A team id of 1 means the player is on side 1, so pos1, hp1 and dead1
 * describe the player's fighter. Any other id reads those fields as the opponent's. The member
 * lists passed in must already be in my-team and opponent order, because they are indexed by the
 * turn's positions.
 */
using Zenlavio.Protocol;
using System.Collections.Generic;

namespace Zenlavio.ServerTeamWar.Model {
    public class ServerTeamTurnInfo {
        /// <summary>
        /// pos1 and pos2 must be valid indexes into the matching member list, or indexing throws.
        /// </summary>
        public ServerTeamTurnInfo(ClientServerTeamFightTurn turn, uint myTeamId, List<ClientServerTeamPlayer> myTeamMembers, List<ClientServerTeamPlayer> oppTeamMembers) {
            // Example: with myTeamId 2, pos1 0 and pos2 3, my fighter is myTeamMembers[3] with hp2
            // and dead2, and the opponent is oppTeamMembers[0] with hp1 and dead1.
            if (myTeamId == 1) {
                // The hero id shown for a fighter is the player's photo field.
                myTeamFighterHeroId = myTeamMembers[(int)turn.pos1].battle_player.photo;
                myTeamFighterPos = (int)turn.pos1;
                // The turn's hp value is stored as this fighter's damage.
                myTeamFighterDamage = turn.hp1;
                myTeamFighterDead = turn.dead1;

                oppTeamFighterHeroId = oppTeamMembers[(int)turn.pos2].battle_player.photo;
                oppTeamFighterPos = (int)turn.pos2;
                oppTeamFighterDamage = turn.hp2;
                oppTeamFighterDead = turn.dead2;
            } else {
                myTeamFighterHeroId = myTeamMembers[(int)turn.pos2].battle_player.photo;
                myTeamFighterPos = (int)turn.pos2;
                myTeamFighterDamage = turn.hp2;
                myTeamFighterDead = turn.dead2;

                oppTeamFighterHeroId = oppTeamMembers[(int)turn.pos1].battle_player.photo;
                oppTeamFighterPos = (int)turn.pos1;
                oppTeamFighterDamage = turn.hp1;
                oppTeamFighterDead = turn.dead1;
            }
        }

        private uint myTeamFighterHeroId;
        private uint oppTeamFighterHeroId;
        private int myTeamFighterPos;
        private int oppTeamFighterPos;

        private bool myTeamFighterDead;
        private bool oppTeamFighterDead;

        private uint myTeamFighterDamage;
        private uint oppTeamFighterDamage;
        private uint myTeamId;
        public uint MyTeamFighterHeroId {
            get {
                return myTeamFighterHeroId;
            }
        }
        public uint OppTeamFighterHeroId {
            get {
                return oppTeamFighterHeroId;
            }
        }
        public int MyTeamFighterPos {
            get {
                return myTeamFighterPos;
            }
        }
        public int OppTeamFighterPos {
            get {
                return oppTeamFighterPos;
            }
        }
        public uint MyTeamFighterDamage {
            get {
                return myTeamFighterDamage;
            }
        }
        public uint OppTeamFighterDamage {
            get {
                return oppTeamFighterDamage;
            }
        }
        public bool MyTeamFighterDead {
            get {
                return myTeamFighterDead;
            }
        }
        public bool OppTeamFighterDead {
            get {
                return oppTeamFighterDead;
            }
        }
    }
}
