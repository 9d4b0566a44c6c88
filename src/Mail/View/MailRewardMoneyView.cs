/*
 * Shows a currency reward: the icon sprite is taken from the "item_6" atlas and the amount is
 * prefixed with "x", so 250 becomes "x250".
 */
using UnityEngine;
using Zenlavio.UI;

namespace Zenlavio.Mail.View
{
    public class MailRewardMoneyView : MonoBehaviour
    {
        public UISprite m_spMoneyIcon;
        public UILabel m_lbMoneyCount;

        public void SetTempletValue(string strIconName, uint uiCount)
        {
            m_spMoneyIcon.atlas = UIMgr.instance.GetAtlas("item_6");
            m_spMoneyIcon.spriteName = strIconName;
            m_lbMoneyCount.text = string.Concat("x",uiCount.ToString());
        }
    }
}
