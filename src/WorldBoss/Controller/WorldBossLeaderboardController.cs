/*
 * Sends rank requests and listens to the shared rank reply. Only the merit and damage board types
 * are kept: each is stored in WorldBossLeaderboardProxy, and then refreshRankHandler runs. Replies
 * of other types are passed over, and error replies return false without an alert.
 */
using System;
using UnityEngine;
using GameBase.Protocol;
using Observers;
using Observers.Interfaces;
using Zenlavio.Protocol;
using Zenlavio.WorldBoss.Model;

namespace Zenlavio.WorldBoss.Controller
{
    /// <summary>
    /// Requests the merit and damage boards. RankController leaves those two types to this
    /// controller, which listens to the same reply.
    /// </summary>
    public class WorldBossLeaderboardController : MonoBehaviour
    {
        public static WorldBossLeaderboardController instance;

        /// <summary>
        /// Runs after the proxy holds the new board, so a listener reading the proxy sees fresh
        /// values.
        /// </summary>
        public Action refreshRankHandler;

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("WorldBossLeaderboardController must be singleton");
            }
            instance = this;
        }

        void Start()
        {
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GETRANKDATA_RET).ToString(), LOBBY2CLIENT_GETRANKDATA_RET_Handler);
        }

        void OnDestroy()
        {
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GETRANKDATA_RET).ToString(), LOBBY2CLIENT_GETRANKDATA_RET_Handler);
            }
            instance = null;
        }

        /// <summary>
        /// Any rank type can be asked for, but only the two world boss types are handled on reply.
        /// </summary>
        public void RequestRankData(ERankType type)
        {
            CLIENT2LOBBY_GetRankData_Req req = new CLIENT2LOBBY_GetRankData_Req();
            req.type = type;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        private bool LOBBY2CLIENT_GETRANKDATA_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_GetRankData_Ret ret = note.Body as LOBBY2CLIENT_GetRankData_Ret;
            // Errors are already shown by RankController, which gets the same reply.
            if (ret.ret != 0 || ret.info == null) return false;
            // Other board types return true so they are left to RankController.
            if (ret.info.type != ERankType.ERankType_Exploits && ret.info.type != ERankType.ERankType_Harm) return true;
            WorldBossLeaderboardProxy.instance.SetRankInfo(ret.info);
            if (refreshRankHandler != null)
            {
                refreshRankHandler();
            }
            return true;
        }
    }
}
