/*
 * Connects the lobby mail packets to MailProxy. Start subscribes five handlers on Facade, and
 * OnDestroy removes the same handlers again. The two SendMsg methods push read and delete requests
 * through ProtocolProxy. Replies come back as notifications whose Body is the packet object. List
 * and new-mail packets are wrapped into MailInfo objects. Read and delete results are checked for
 * a nonzero ret, which is shown as a localized error, before MailProxy is updated.
 * MailProxy.instance must already exist when any packet arrives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameBase.Language;
using GameBase.Protocol;
using Observers;
using Observers.Interfaces;
using Zenlavio.Game.Model;
using Zenlavio.Mail.Model;
using Zenlavio.Protocol;
using Zenlavio.Util;

namespace Zenlavio.Mail.Controller
{
    /// <summary>
    /// Sends the read and delete requests and feeds MailProxy from the mail messages.
    /// </summary>
    public class MailController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; a second instance throws in Awake, so at most one
        /// MailController lives at a time.
        /// </summary>
        public static MailController instance;

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("MailController must be singleton");
            }
            instance = this;
        }

        void Start()
        {
            // Observer names are the packet enum's integer value as decimal text, so an enum value
            // of 5 registers under "5"; whoever sends the notification must use the same form for
            // Facade to find the handler.
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_MAIL_LIST).ToString(), LOBBY2CLIENT_MAIL_LIST_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_NEW_MAIL_NTF).ToString(), LOBBY2CLIENT_NEW_MAIL_NTF_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_READMAIL_RET).ToString(), LOBBY2CLIENT_READMAIL_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_DELMAIL_NTF).ToString(), LOBBY2CLIENT_DELMAIL_NTF_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_DELMAIL_RET).ToString(), LOBBY2CLIENT_DELMAIL_RET_Handler);
        }

        void OnDestroy()
        {
            if (Facade.Instance != null)
            {
                // Removal passes the same name and method group as Start; delegates built from the
                // same method on the same instance compare equal, so List.Remove in Facade finds
                // the registered one.
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_MAIL_LIST).ToString(), LOBBY2CLIENT_MAIL_LIST_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_NEW_MAIL_NTF).ToString(), LOBBY2CLIENT_NEW_MAIL_NTF_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_READMAIL_RET).ToString(), LOBBY2CLIENT_READMAIL_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_DELMAIL_NTF).ToString(), LOBBY2CLIENT_DELMAIL_NTF_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_DELMAIL_RET).ToString(), LOBBY2CLIENT_DELMAIL_RET_Handler);
            }
            instance = null;
        }

        /// <summary>
        /// Reading a mail with attachments also claims them.
        /// </summary>
        public void SendMsg_C2S_ReadMail(ulong mailId)
        {
            // The mail is not marked read here; MailProxy changes only when the READMAIL_RET reply
            // arrives and passes its check.
            CLIENT2LOBBY_ReadMail_Req req = new CLIENT2LOBBY_ReadMail_Req();
            req.instanceId = mailId;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        public void SendMsg_C2S_DelMail(ulong mailId)
        {
            CLIENT2LOBBY_DelMail_Req req = new CLIENT2LOBBY_DelMail_Req();
            // instanceId is a list on the request, so one request could carry several ids; this
            // method always sends exactly one.
            req.instanceId.Add(mailId);
            ProtocolProxy.Instance.SendProtocol(req);
        }

        private bool LOBBY2CLIENT_MAIL_LIST_Handler(INotification note)
        {
            // The body must be a LOBBY2CLIENT_MailList: the as cast gives null for any other type,
            // and ntf is used without a check.
            LOBBY2CLIENT_MailList ntf = note.Body as LOBBY2CLIENT_MailList;
            List<MailInfo> list = new List<MailInfo>();
            for (int i = 0, count = ntf.mailList.Count; i < count; i++)
            {
                list.Add(new MailInfo(ntf.mailList[i]));
            }
            // The mailbox is replaced, not merged, so this packet must hold the complete list.
            MailProxy.instance.SetMailInfoList(list);
            return true;
        }

        private bool LOBBY2CLIENT_NEW_MAIL_NTF_Handler(INotification note)
        {
            LOBBY2CLIENT_NewMail_Ntf ntf = note.Body as LOBBY2CLIENT_NewMail_Ntf;
            // AddMail first drops any mail with the same id, so a repeated notice replaces the
            // entry instead of duplicating it.
            MailProxy.instance.AddMail(new MailInfo(ntf.newMail));
            return true;
        }

        private bool LOBBY2CLIENT_READMAIL_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_ReadMail_Ret ret = note.Body as LOBBY2CLIENT_ReadMail_Ret;
            // Any nonzero ret is an error code and is used directly as the language id of the
            // message; the mail stays unread and MailProxy is not touched.
            if (ret.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                return false;
            }
            List<GameResData> rewardList = new List<GameResData>();
            for (int i = 0, count = ret.items.Count; i < count; i++)
            {
                rewardList.Add(new GameResData(ret.items[i]));
            }
            // ReadMail still raises its event for an id it no longer holds, so listeners get the
            // rewards even then.
            MailProxy.instance.ReadMail(ret.instanceId, rewardList);
            return true;
        }

        private bool LOBBY2CLIENT_DELMAIL_NTF_Handler(INotification note)
        {
            LOBBY2CLIENT_DelMail_Ntf ntf = note.Body as LOBBY2CLIENT_DelMail_Ntf;
            // A server-pushed deletion of one mail; RemoveMail does nothing for an id it does not
            // hold.
            MailProxy.instance.RemoveMail(ntf.instanceId);
            return true;
        }

        private bool LOBBY2CLIENT_DELMAIL_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_DelMail_Ret ret = note.Body as LOBBY2CLIENT_DelMail_Ret;
            if (ret.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                return false;
            }
            // A successful reply may list several ids; each removal raises its own remove event
            // and unread-count update.
            for (int i = 0, count = ret.instanceId.Count; i < count; i++)
            {
                MailProxy.instance.RemoveMail(ret.instanceId[i]);
            }
            return true;
        }
    }
}
