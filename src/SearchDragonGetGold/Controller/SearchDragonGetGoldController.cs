/*
 * Sends the search-tomb requests to the lobby and handles the lobby's info notification. On
 * success the notification's fields go to SearchDragonGetGoldProxy.Init; otherwise the error text
 * is shown. Awake stores the single instance in a static field, which view code such as the gear
 * view uses to call the Do methods. Start registers the handler under the string form of 210502
 * and OnDestroy removes it, so notifications reach this object only while it exists.
 */
using System;
using GameBase.Protocol;
using Zenlavio.Protocol;
using Zenlavio.SearchDragonGetGold.View;
using Observers;
using Observers.Interfaces;
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.Game;
namespace Zenlavio.SearchDragonGetGold.Controller
{
    public class SearchDragonGetGoldController : MonoBehaviour
    {
        #region Static Property Method
        public static SearchDragonGetGoldController instance;
        #endregion

        #region Private Method
        /// <summary>
        /// A second controller throws here instead of replacing the stored instance, so instance
        /// always refers to the first one created.
        /// </summary>
        private void Awake()
        {
            if (instance != null)
            {
                throw new Exception("SearchDragonGetGoldController must be singleton");
            }
            instance = this;
        }
        private void Start()
        {
            RegisterProtocol();
        }
        private void OnDestroy()
        {
            UnregisterProtocol();
        }
        #endregion
        private void RegisterProtocol()
        {
            Facade.Instance.RegisterObserver(210502.ToString(), LOBBY2CLIENT_GETSEARCHTOMBINFO_NTF_Handler);
         
        }
        private void UnregisterProtocol()
        {
            // The check skips removal when the facade is already gone during teardown, so no call
            // is made on a missing facade.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(210502.ToString(), LOBBY2CLIENT_GETSEARCHTOMBINFO_NTF_Handler);
            }
        }
      

        /// <summary>
        /// Callback for the info notification: it reads the result code from ret to pick between
        /// updating the proxy and showing an error.
        /// </summary>
        private bool LOBBY2CLIENT_GETSEARCHTOMBINFO_NTF_Handler(INotification note)
        {
            LOBBY2CLIENT_GetSearchTombInfo_Ntf request = note.Body as LOBBY2CLIENT_GetSearchTombInfo_Ntf;
            emLobby2ClientErr err = (emLobby2ClientErr)request.ret;
            switch (err)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        // Passes every field of a successful reply unchanged, so the proxy's state
                        // and its progress callback follow the server's latest values.
                        Zenlavio.SearchDragonGetGold.View.SearchDragonGetGoldProxy.instance.Init(request.id, request.step, request.rate, request.@event, request.done_event,request.self,request.opponent,request.sources,request.iswin,request.isgo);
                    }
                    break;
                default:
                    {
                        // Uses ret itself as the language text id, so each error code shows its
                        // own message.
                        Zenlavio.Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(request.ret));
                    }
                    break;
            }
            return true;
        }
        public void DoGetSearchInfo()
        {
            CLIENT2LOBBY_GetSearchTombInfo_Req request = new CLIENT2LOBBY_GetSearchTombInfo_Req();
            ProtocolProxy.Instance.SendProtocol(request);
        }
        public void DoGetSearchNextInfo()
        {
            CLIENT2LOBBY_SearchTombGo_Req request = new CLIENT2LOBBY_SearchTombGo_Req();
            ProtocolProxy.Instance.SendProtocol(request);
        }
        /// <summary>
        /// The gear view's handlers pass choose 1 for fight and 2 for run away, each with isWin
        /// true.
        /// </summary>
        public void DoGetSearchEventDone(uint choose,bool isWin)
        {
            CLIENT2LOBBY_SearchTombEventDone_Req request = new CLIENT2LOBBY_SearchTombEventDone_Req();
            request.choose = choose;
            request.iswin = isWin;
            ProtocolProxy.Instance.SendProtocol(request);
        }
    }
}
