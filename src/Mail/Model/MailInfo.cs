/*
 * Turns one server ClientMailInfo into the client form of a mail. Ids, type, creation time and the
 * read flag are copied as they are. The three texts go through GetText, and each accessory becomes
 * a GameResData. gameResDataList is always created, so a mail without attachments has an empty
 * list rather than null, which MailBtnView relies on.
 */
using System.Collections.Generic;
using System.Text;
using GameBase.Language;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;

namespace Zenlavio.Mail.Model
{
    /// <summary>
    /// One mail with its texts decoded and its attachments as game resources.
    /// </summary>
    public class MailInfo
    {
        public ulong mailId;
        public uint mailType;
        public string title;
        public string content;
        public string from;
        public uint createTime;
        public bool isRead;
        public List<GameResData> gameResDataList = new List<GameResData>();

        public MailInfo(ClientMailInfo cmi)
        {
            mailId = cmi.instanceId;
            mailType = cmi.mailType;
            // Each text comes as a language-keyed form and as raw bytes; GetText picks one.
            title = GetText(cmi.subjectStr_l, cmi.subjectStr);
            content = GetText(cmi.contextStr_l, cmi.contextStr);
            from = GetText(cmi.senderStr_l, cmi.senderStr);
            createTime = cmi.createtime;
            isRead = cmi.bRead;
            for (int i = 0, count = cmi.accessory.Count; i < count; i++)
            {
                gameResDataList.Add(new GameResData(cmi.accessory[i]));
            }
        }

        // The language-keyed form wins when the server sends it.
        private static string GetText(LString lString, byte[] bytes)
        {
            if (lString != null) return Language.GetLanguageFromI18N(lString);
            // Raw bytes are decoded as UTF-8; when neither form is present the text is the empty
            // string, never null.
            return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes);
        }
    }
}
