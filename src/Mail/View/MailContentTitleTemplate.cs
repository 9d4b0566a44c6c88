using UnityEngine;

namespace Zenlavio.Mail.View
{
    /// <summary>
    /// The text row of the mail detail pane.
    /// </summary>
    public class MailContentTitleTemplate : MonoBehaviour
    {
        public UILabel m_lbContent;

        public void SetInfo(string content)
        {
            m_lbContent.text = content;
        }
    }
}
