/*
 * Handles notice traffic with the lobby server. Start subscribes two handlers to protocol ids
 * through the observer facade, and OnDestroy unsubscribes them. Incoming notices go to
 * NoticeProxy's queue and to ChatProxy. DoGetNoticeItem sends a claim request whose reply arrives
 * in the second handler, which passes the rewards to GetAwardController or shows an error.
 */
using Zenlavio.Guild.Model;
using Zenlavio.Notice.Model;
using Zenlavio.Protocol;
using System;
using UnityEngine;

namespace Zenlavio.Notice.Controller
{
    /// <summary>
    /// 公告控制类
    /// </summary>
    public class NoticeController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; a second instance's Awake throws.
        /// </summary>
        public static NoticeController instance = null;

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("NoticeController must be singleton");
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

        private void RegisterProtocol()
        {
            Observers.Facade.Instance.RegisterObserver(210120.ToString(), LOBBY2CLIENT_NOTICE_NTF_Handler);
            Observers.Facade.Instance.RegisterObserver(210122.ToString(), LOBBY2CLIENT_GETNOTICEITEM_RET_Handler);
        }

        private void UnregisterProtocol()
        {
            // The facade may already be gone at teardown, in which case removal is skipped.
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(210120.ToString(), LOBBY2CLIENT_NOTICE_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver(210122.ToString(), LOBBY2CLIENT_GETNOTICEITEM_RET_Handler);
            }
        }

        private bool LOBBY2CLIENT_NOTICE_NTF_Handler(Observers.Interfaces.INotification note) 
        {
            LOBBY2CLIENT_Notice_Ntf ntf = note.Body as LOBBY2CLIENT_Notice_Ntf;

            // NoticeProxy queues and sorts the items and may open NoticeView; ChatProxy receives
            // the same list.
            NoticeProxy.instance.UpdateNoticeList(ntf.item);
            Chat.Model.ChatProxy.instance.SetRedPacket(ntf.item);
            return true;
        }

        private bool LOBBY2CLIENT_GETNOTICEITEM_RET_Handler(Observers.Interfaces.INotification note)
        {
            Protocol.LOBBY2CLIENT_GetNoticeItem_Ret st = note.Body as Protocol.LOBBY2CLIENT_GetNoticeItem_Ret;
            emLobby2ClientErr err = (emLobby2ClientErr)st.ret;
            switch (err)
            {
                // On success the reward sources go to GetAwardController; any other code is shown
                // as text by using ret as a language id.
                case emLobby2ClientErr.L2C_SUCCESS:
                    GetAward.Controller.GetAwardController.instance.SetAwardList(st.sources);
                    break;
                default:
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(st.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// Sends a claim request for the notice id; the result comes back later through
        /// LOBBY2CLIENT_GETNOTICEITEM_RET_Handler.
        /// </summary>
        public void DoGetNoticeItem(uint id)
        {
            Protocol.CLIENT2LOBBY_GetNoticeItem_Req req = new Protocol.CLIENT2LOBBY_GetNoticeItem_Req();
            req.id = id;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(req);
        }
    }
}
