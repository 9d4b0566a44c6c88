/*
 * Fills one row of the mail list from a MailInfo and keeps the mail's id in mailGUID.
 */
using UnityEngine;
using Zenlavio.Mail.Model;
using Zenlavio.Util;

namespace Zenlavio.Mail.View
{
    /// <summary>
    /// One row of the mail list: subject, sender, date, unread and attachment markers.
    /// </summary>
    public class MailBtnView : MonoBehaviour
    {
        public UILabel m_lbTitle;
        public UILabel m_lbFrom;
        public UILabel m_lbTime;
        public GameObject m_goUnRead;
        public GameObject m_goAttachment;

        public ulong mailGUID;

        public void SetTempletValue(MailInfo mi)
        {
            mailGUID = mi.mailId;
            m_lbTitle.text = mi.title;
            m_lbFrom.text = mi.from;
            // createTime is passed unchanged to TimeUtil.FormatDateToYYYYMMDD.
            m_lbTime.text = TimeUtil.FormatDateToYYYYMMDD(mi.createTime);
            // The unread marker shows while isRead is false; the attachment marker shows when at
            // least one resource is attached.
            m_goUnRead.SetActive(!mi.isRead);
            m_goAttachment.SetActive(mi.gameResDataList.Count > 0);
        }
    }
}
