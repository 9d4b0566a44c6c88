/*
 * Keeps the client's mailbox as one list and reports each change through public delegate fields
 * that views set. SetMailInfoList installs the list sorted newest first, AddMail puts a mail at
 * the front, ReadMail flags a mail as read, and RemoveMail drops one. Every change ends with
 * unReadMailChangeHandler receiving the freshly counted unread number. Assigning a handler field
 * with = replaces an earlier listener, while += adds one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game.Model;

namespace Zenlavio.Mail.Model
{
    /// <summary>
    /// Holds the mailbox, newest first, and tells the views of new, read and removed mails and of
    /// the unread count.
    /// </summary>
    public class MailProxy : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy; a second instance throws, so only one proxy
        /// exists at a time.
        /// </summary>
        public static MailProxy instance;

        public delegate void NewMailDelegate(MailInfo mi);
        public delegate void ReadMailDelegate(List<GameResData> rewardList, ulong ulMailGUID);
        public delegate void RemoveMailDelegate(ulong ulMailGUID);

        public NewMailDelegate Event_NewMailHandler;
        public ReadMailDelegate Event_ReadMailHandler;
        public RemoveMailDelegate Event_RemoveMailHandler;
        public Action<int> unReadMailChangeHandler;

        private List<MailInfo> _mailInfoList = new List<MailInfo>();

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("MailProxy must be singleton");
            }
            instance = this;
        }

        void OnDestroy()
        {
            instance = null;
        }

        public int UnReadMailNum
        {
            // Recounted by scanning the whole list on every read; no cached count exists that
            // could drift.
            get { return _mailInfoList.FindAll(m => !m.isRead).Count; }
        }

        public List<MailInfo> GetMailInfoList()
        {
            // Returns the live list, not a copy; changes made through it raise no events.
            return _mailInfoList;
        }

        public MailInfo GetMailInfo(ulong mailId)
        {
            return _mailInfoList.Find(m => m.mailId == mailId);
        }

        public void SetMailInfoList(List<MailInfo> list)
        {
            // The passed list is taken over and sorted in place, so the caller shares it from now
            // on.
            _mailInfoList = list;
            // Comparing b to a gives descending order, so a mail created at 200 comes before one
            // created at 100; List.Sort is not stable, so mails with equal times may land in any
            // order.
            _mailInfoList.Sort((a, b) => b.createTime.CompareTo(a.createTime));
            UnReadMailChanged();
        }

        public void AddMail(MailInfo mi)
        {
            // Removing any entry with the same id keeps ids unique, and inserting at index 0 keeps
            // the list newest first without re-sorting.
            _mailInfoList.RemoveAll(m => m.mailId == mi.mailId);
            _mailInfoList.Insert(0, mi);
            if (Event_NewMailHandler != null) Event_NewMailHandler(mi);
            UnReadMailChanged();
        }

        public void ReadMail(ulong mailId, List<GameResData> rewardList)
        {
            MailInfo mi = GetMailInfo(mailId);
            // An unknown id still raises the read event and the count update, so the reward
            // display does not depend on the mail being held.
            if (mi != null) mi.isRead = true;
            if (Event_ReadMailHandler != null) Event_ReadMailHandler(rewardList, mailId);
            UnReadMailChanged();
        }

        public void RemoveMail(ulong mailId)
        {
            // When the id was not present nothing is raised, so a second delete notice for the
            // same mail produces no second event.
            if (_mailInfoList.RemoveAll(m => m.mailId == mailId) == 0) return;
            if (Event_RemoveMailHandler != null) Event_RemoveMailHandler(mailId);
            UnReadMailChanged();
        }

        private void UnReadMailChanged()
        {
            if (unReadMailChangeHandler != null) unReadMailChangeHandler(UnReadMailNum);
        }
    }
}
