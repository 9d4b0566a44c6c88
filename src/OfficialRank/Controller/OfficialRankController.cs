/*
 * Connects the rank screen to the lobby server for promotion. SendUpdateRankRequest sends the
 * promote request only after the proxy's local check passes. The reply handler is registered in
 * Start and removed in OnDestroy. A successful reply stores the new rank in OfficialRankProxy,
 * refreshes hero properties, then fires delegateUpdatedOfficialRank for any listeners.
 */
using UnityEngine;
using Observers;
using Observers.Interfaces;
using Zenlavio.Protocol;
using Zenlavio.OfficialRank.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using GameBase.Language;
using Zenlavio.ResSystemTips;
using Zenlavio.Util;
using Zenlavio.Hero.Model;

namespace Zenlavio.OfficialRank.Controller
{
    public class OfficialRankController : MonoBehaviour
    {
        /// <summary>
        /// Set by Awake and never cleared here, so any later Awake while it is set throws.
        /// </summary>
        public static OfficialRankController instance;
        /// <summary>
        /// Fired after a rank change has reached the proxy and the heroes; null when nobody
        /// listens.
        /// </summary>
        public Game.DelegatesDefine.VOID_VOID_delegate delegateUpdatedOfficialRank;

        #region UnityMethods
        void Awake()
        {
            if (instance != null)
            {
                throw new System.Exception("OfficialRankController must be singleton");
            }
            instance = this;
        }

        void Start()
        {
            RegisterProtocol();
        }

        void OnDestroy()
        {
            UnregisterProtocol();
        }
        #endregion

        #region RegisterProtocol
        void RegisterProtocol()
        {
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_UPPOSITION_RET).ToString(), LOBBY2CLIENT_UPPOSITION_RET_Handler);            
        }

        void UnregisterProtocol()
        {
            // Facade may already be gone during shutdown, so removal is skipped then.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_UPPOSITION_RET).ToString(), LOBBY2CLIENT_UPPOSITION_RET_Handler);
            }
        }
        #endregion

        #region UpdateEntrance
        /// <summary>
        /// 刷新功能报警
        /// </summary>
        public static void RefreshOfficialRankReminder(GameObject officialRankReminder)
        {
            // The reminder shows only when the feature is open and the proxy returns 0, which
            // means a next rank exists and every cost of it is affordable.
            officialRankReminder.SetActive(GameProxy.instance.FunctionIsOpen(FunctionType.Official_Rank, false) 
                && OfficialRankProxy.instance.IsPromoteRequirementReached() == 0 
                );
        }
        #endregion

        public void SetOfficialRank(uint rank)
        {
            // The proxy is updated first, so code run by the hero refresh and by the listeners
            // sees the new rank and bonus totals.
            OfficialRankProxy.instance.SetCurrentOfficialRank(rank);
            HeroProxy.instance.SetAllHeroPropertyData();
            if (delegateUpdatedOfficialRank != null)
            {
                delegateUpdatedOfficialRank();
            }
        }

        public bool SendUpdateRankRequest()
        {
            // Codes from the proxy are 0 when all costs are met, 1 when there is no next rank and
            // 2 when a cost is short; anything else gets the generic message. The method returns
            // true only when the request went out.
            byte b = OfficialRankProxy.instance.IsPromoteRequirementReached();
            switch (b)
            {
                case 0:
                    CLIENT2LOBBY_UpPosition_Req req = new CLIENT2LOBBY_UpPosition_Req();
                    GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
                    return true;
                case 1:
                    Alert.FlyWordErr(Language.GetLanguageById(14690002));
                    return false;
                case 2:
                    // LackResData was set by the IsPromoteRequirementReached call just above, so
                    // it names the first short resource.
                    ResSystemTips.ResSystemTips.ShowResTips(OfficialRankProxy.instance.LackResData.eGameResType, OfficialRankProxy.instance.LackResData.subId, ResTipsType.Lack);
                    return false;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(1023));
                    return false;
            }
        }

        #region Protocol Handler
        bool LOBBY2CLIENT_UPPOSITION_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_UpPosition_Ret ret = note.Body as LOBBY2CLIENT_UpPosition_Ret;
            emLobby2ClientErr error = (emLobby2ClientErr)ret.ret;
            switch (error)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    // position carries the new rank id.
                    SetOfficialRank(ret.position);
                    break;
                default:
                    // On failure the server's error code is also used as the language id of the
                    // message shown.
                    Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                    break;
            }
            return true;
        }
        #endregion
    }
}
