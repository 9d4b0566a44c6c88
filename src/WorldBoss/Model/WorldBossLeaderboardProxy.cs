/*
 * Keeps the player's places on the merit and damage boards and today's merit value. These are
 * filled either from the battle end reply's rebel army info or from a full board reply.
 * SetRankInfo also passes the board on to receiveRankInfoHandler.
 */
using System;
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;

namespace Zenlavio.WorldBoss.Model
{
    /// <summary>
    /// The player's places and today's merit on the two world boss boards.
    /// </summary>
    public class WorldBossLeaderboardProxy : MonoBehaviour
    {
        public static WorldBossLeaderboardProxy instance;

        public delegate void ReceiveRankInfoDelegate(ClientRankList clientRankList, ERankType rankType);
        public ReceiveRankInfoDelegate receiveRankInfoHandler;

        public uint myExploitRanking;
        public uint myHarmRanking;
        public uint myExploitValue;

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("WorldBossLeaderboardProxy must be singleton");
            }
            instance = this;
        }

        void OnDestroy()
        {
            instance = null;
        }

        /// <summary>
        /// A null info leaves all three values as they were.
        /// </summary>
        public void Refresh(RebelArmyInfo info)
        {
            if (info == null) return;
            myExploitValue = info.dayExploits;
            myExploitRanking = info.dayExploitsrank;
            myHarmRanking = info.dayHarmRank;
        }

        public void SetRankInfo(ClientRankList info)
        {
            // The player's own row is found by char id. It is null when the player is not on the
            // returned page.
            ClientRank mine = info.items.Find(r => r.charid == GameProxy.instance.PlayerInfo.charId);
            if (info.type == ERankType.ERankType_Exploits)
            {
                myExploitRanking = info.myrank;
                // The merit value changes only when the player's row is present.
                if (mine != null) myExploitValue = (uint)mine.value;
            }
            else
            {
                // Every non-merit type is treated as the damage board. The controller only sends
                // these two types here.
                myHarmRanking = info.myrank;
            }
            if (receiveRankInfoHandler != null)
            {
                receiveRankInfoHandler(info, info.type);
            }
        }
    }
}
