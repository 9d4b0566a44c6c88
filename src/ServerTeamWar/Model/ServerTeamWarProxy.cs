/*
 * Scene-wide singleton that holds the client's team war state. It keeps the current team members
 * keyed by seat, the player's own ranking and the last ranking list received. Server updates add,
 * remove, re-seat and mark members ready, and the UI asks it whether the local player leads or is
 * ready and whether the fight can start. Rank, VIP and reward-count text is built here from
 * ServerTeamData, GameProxy and the Language table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using GameBase.Language;

namespace Zenlavio.ServerTeamWar.Model {
    public class ServerTeamWarProxy : MonoBehaviour {
        /// <summary>
        /// Set in Awake; a second instance throws rather than replacing it.
        /// </summary>
        public static ServerTeamWarProxy instance;

        private uint _myRanking;
        private List<ClientServerTeamPlayer> _rankings;

        /// <summary>
        /// Key is the member's seat taken from its pos field; UpdatePos treats seats as 1 to 5.
        /// </summary>
        private Dictionary<byte, ClientServerTeamPlayer> m_TeamMembers = new Dictionary<byte, ClientServerTeamPlayer>();

        public ServerTeamWarProxy() {

        }

        void Awake() {
            if (instance != null) {
                throw new Exception("ServerTeamWarProxy must be singleton");
            }
            instance = this;
        }

        public ClientServerTeamPlayer GetPlayerAtPos(byte pos) {
            if (m_TeamMembers.ContainsKey(pos))
                return m_TeamMembers[pos];
            return null;
        }
        public ClientServerTeamPlayer GetPlayerById(UInt64 id) {
            foreach (var player in m_TeamMembers.Values) {
                if (player.battle_player.charId == id)
                    return player;
            }
            return null;
        }

        /// <summary>
        /// A member whose pos is already used overwrites the earlier entry.
        /// </summary>
        public void AddMembers(List<ClientServerTeamPlayer> members) {
            for (int i = 0, n = members.Count; i < n; i++)
                m_TeamMembers[(byte)members[i].pos] = members[i];
        }

        public void RemoveMemberAtPos(byte pos) {
            m_TeamMembers.Remove(pos);
        }

        /// <summary>
        /// Iterates a copy of the keys so entries can be removed inside the loop. newLeaderPos is
        /// 1-based and 0 means no leader change. It is compared with i, the index in that key copy,
        /// not with the seat key: with newLeaderPos 2 the entry at i == 1 becomes leader and any
        /// other leader is cleared. The removed member is skipped by nulling it.
        /// </summary>
        internal void RemoveMemberById(UInt64 charId, UInt32 newLeaderPos) {
            List<byte> keys = new List<byte>(m_TeamMembers.Keys);
            for (int i = 0, n = keys.Count; i < n; i++) {
                ClientServerTeamPlayer member = m_TeamMembers[keys[i]];
                if (member.battle_player.charId == charId) {
                    m_TeamMembers.Remove(keys[i]);
                    member = null;
                }

                if (member != null && newLeaderPos > 0) {
                    if (member.isleader && i != (newLeaderPos - 1)) {
                        member.isleader = false;
                    } else if (i == (newLeaderPos - 1)) {
                        member.isleader = true;
                    }
                }
            }
        }

        public void ClearMembers() {
            m_TeamMembers.Clear();
        }

        /// <summary>
        /// The first member marked leader decides the answer; with no leader the result is false.
        /// </summary>
        public bool IsLeader() {
            foreach (var player in m_TeamMembers.Values) {
                if (player.isleader) {
                    if (player.battle_player.charId == GameProxy.instance.PlayerInfo.charId) {
                        return true;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Starting needs at least five members, every one of them ready, including the leader.
        /// </summary>
        public bool CanStartFight() {
            int playerCount = m_TeamMembers.Count;
            if (playerCount < 5) {
                return false;
            }

            foreach (var player in m_TeamMembers.Values) {
                if (!player.isready) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns false when the local player is not in the team.
        /// </summary>
        public bool ImReady() {
            foreach (var player in m_TeamMembers.Values) {
                if (player.battle_player.charId == GameProxy.instance.PlayerInfo.charId) {
                    if (player.isready) {
                        return true;
                    } else {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// After a battle, robots are removed, other non-leaders become not ready and leaders keep
        /// their ready flag. The key copy lets removal happen inside the loop.
        /// </summary>
        public void ResetTeamStatAfterBattle() {
            List<byte> keys = new List<byte>(m_TeamMembers.Keys);
            for (int i = 0, n = keys.Count; i < n; i++) {
                ClientServerTeamPlayer member = m_TeamMembers[keys[i]];
                if ((!member.isrobot && !member.isleader)) {
                    member.isready = false;
                } else if (member.isrobot) {
                    m_TeamMembers.Remove(keys[i]);
                }
            }
        }

        /// <summary>
        /// Only the first member with a matching id is updated.
        /// </summary>
        internal void UpdateReadyStatByMemberId(ulong charId, bool ready) {
            List<byte> keys = new List<byte>(m_TeamMembers.Keys);
            for (int i = 0, n = keys.Count; i < n; i++) {
                ClientServerTeamPlayer member = m_TeamMembers[keys[i]];
                if (member.battle_player.charId == charId) {
                    member.isready = ready;
                    break;
                }
            }
        }

        public string GetWinRank(uint winTimes) {
            return Language.GetLanguageById(ServerTeamData.GetCurrentRankId(winTimes));
        }

        public void UpdateMyRanking(uint ranking) {
            _myRanking = ranking;
        }

        /// <summary>
        /// A ranking of 0 means unranked and uses its own text; otherwise the number is put into a
        /// format text.
        /// </summary>
        internal string GetMyRanking() {
            if (_myRanking == 0)
                return Language.GetLanguageById(14831016);//暂无排名
            return Language.GetLanguageById(14831017, _myRanking);
        }

        public void SetRankingList(List<ClientServerTeamPlayer> players) {
            _rankings = players;
        }

        internal List<ClientServerTeamPlayer> GetRankingList() {
            return _rankings;
        }

        /// <summary>
        /// Remaining = source times + bought times - refresh count, returned as 0 when the count is
        /// larger so the unsigned subtraction cannot wrap: source 3, bought 1, count 5 gives 0, and
        /// count 2 gives 2.
        /// </summary>
        public uint GetRemainRewardTimes() {
            uint total = GameData.GetGameData().serverTeamWarSourceTimes + GameProxy.instance.GetBuyTimes(ERefershType.ServerTeamWarCanGetRewardTimes);
            if (total >= GameProxy.instance.GetRefreshCount(ERefershType.ServerTeamWarCanGetRewardTimes)) {
                return GameData.GetGameData().serverTeamWarSourceTimes + GameProxy.instance.GetBuyTimes(ERefershType.ServerTeamWarCanGetRewardTimes) - GameProxy.instance.GetRefreshCount(ERefershType.ServerTeamWarCanGetRewardTimes);
            } else {
                return 0;
            }
        }
        /// <summary>
        /// The VIP level is shown with the rank title only when GameProxy allows showing VIP.
        /// </summary>
        public string GetVipAndRank(uint vipLevel, uint winTimes) {
            if (GameProxy.instance.ShowVip()) {
                return Language.GetLanguageById(14830003, vipLevel, instance.GetWinRank(winTimes));
            } else {
                return instance.GetWinRank(winTimes);
            }
        }

        /// <summary>
        /// First pass takes every listed member whose seat differs from its new pos out of the
        /// dictionary, so re-seating cannot overwrite someone not yet moved. The second pass pairs
        /// cachedPlayers[i] with list[i], so each listed entry must have been taken out in the
        /// first pass, in list order. Example: seats 1:A and 2:B with list [A to 2, B to 1] removes
        /// both, then puts A at 2 and B at 1.
        /// </summary>
        internal void UpdatePos(List<ServerTeamPos> list) {
            List<ClientServerTeamPlayer> cachedPlayers = new List<ClientServerTeamPlayer>();
            for (int i = 0, n = list.Count; i < n; i++) {
                ServerTeamPos serverTeamPos = list[i];
                for (int j = 1; j <= 5; j++) {
                    if (m_TeamMembers.ContainsKey((byte)j) && serverTeamPos.charid == m_TeamMembers[(byte)j].battle_player.charId) {
                        if (serverTeamPos.pos != j) {//换位置
                            cachedPlayers.Add(m_TeamMembers[(byte)j]);
                            m_TeamMembers.Remove((byte)j);
                            break;
                        }
                    }
                }
            }

            for (int i = 0, n = list.Count; i < n; i++) {
                cachedPlayers[i].pos = list[i].pos;
                m_TeamMembers[(byte)list[i].pos] = cachedPlayers[i];
            }
            cachedPlayers = null;
        }
    }
}
