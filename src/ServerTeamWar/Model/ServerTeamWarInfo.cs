/*
 * Converts a server battle result into a client-side view: member snapshots for both teams, names
 * of MVP members, one turn record per round and a win flag. The result's item1 and item2 lists are
 * swapped as needed so "my team" is always the local player's side. Each ServerTeamTurnInfo gets
 * the raw lists in that same my-team-first order, so turn positions index the right team.
 */
using Zenlavio.Protocol;
using System.Collections.Generic;

namespace Zenlavio.ServerTeamWar.Model {
    public class ServerTeamWarInfo {
        public ServerTeamWarInfo(ClientServerTeamBattleResult result) {
            myTeamMembers = new List<ServerTeamMemberBattleInfo>();
            oppTeamMembers = new List<ServerTeamMemberBattleInfo>();
            mvpMemberNames = new List<string>();
            myTeamId = result.myteam;
            // A myteam value of 1 means item1 is the player's side; any other value makes item2
            // the player's side.
            if (result.myteam == 1) {
                LoadTeamMembers(ref myTeamMembers, result.item1, result.mvp);
                LoadTeamMembers(ref oppTeamMembers, result.item2, result.mvp);
            } else {
                LoadTeamMembers(ref myTeamMembers, result.item2, result.mvp);
                LoadTeamMembers(ref oppTeamMembers, result.item1, result.mvp);
            }

            battleTurns = new List<ServerTeamTurnInfo>();
            // Turns are kept in server order, so a list index is the round number used by
            // GetRound.
            for (int i = 0, n = result.turn.Count; i < n; i++) {
                if (result.myteam == 1) {
                    battleTurns.Add(new ServerTeamTurnInfo(result.turn[i], myTeamId, result.item1, result.item2));
                } else {
                    battleTurns.Add(new ServerTeamTurnInfo(result.turn[i], myTeamId, result.item2, result.item1));
                }
            }
            // True only when the winning team id equals the player's team id.
            isWin = result.winteam == result.myteam;
        }

        private bool isWin;
        private uint myTeamId;
        private List<string> mvpMemberNames;
        private List<ServerTeamMemberBattleInfo> myTeamMembers;
        private List<ServerTeamMemberBattleInfo> oppTeamMembers;

        private List<ServerTeamTurnInfo> battleTurns;
        public bool IsWin {
            get {
                return isWin;
            }
        }
        public List<string> MvpNames {
            get {
                return mvpMemberNames;
            }
        }

        /// <summary>
        /// Snapshots are appended in server order, so a list index matches the positions used in
        /// turn records. A member's name is added at most once even if the MVP list repeats the id,
        /// because of the break. Since the player's team is loaded first, its MVP names come before
        /// the opponent's.
        /// </summary>
        private void LoadTeamMembers(ref List<ServerTeamMemberBattleInfo> clientTeamMembers, List<ClientServerTeamPlayer> serverTeamMembers, List<ulong> serverMvps) {
            for (int i = 0, n = serverTeamMembers.Count; i < n; i++) {
                clientTeamMembers.Add(new ServerTeamMemberBattleInfo(serverTeamMembers[i].battle_player, serverTeamMembers[i].battle_attr));
                for (int j = 0, k = serverMvps.Count; j < k; j++) {
                    if (serverTeamMembers[i].battle_player.charId == serverMvps[j]) { //是此玩家mvp
                        mvpMemberNames.Add(serverTeamMembers[i].battle_player.charName);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// i is the fighter position from a turn record; an out-of-range value throws.
        /// </summary>
        internal ServerTeamMemberBattleInfo GetMyTeamMemberAtPos(int i) {
            return myTeamMembers[i];
        }

        internal ServerTeamMemberBattleInfo GetOppTeamMemberAtPos(int i) {
            return oppTeamMembers[i];
        }

        internal int GetTotalRound() {
            return battleTurns.Count;
        }

        /// <summary>
        /// A round at or past the end returns null, which callers can treat as the end of playback;
        /// a negative round still reaches the indexer and throws.
        /// </summary>
        internal ServerTeamTurnInfo GetRound(int round) {
            if (battleTurns.Count > round) {
                return battleTurns[round];
            } else {
                return null;
            }
        }
    }
}
