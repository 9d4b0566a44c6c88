/*
 * Fills a resource tip from a GameResData. It creates the large icon view under m_spIconRoot once,
 * at scale 80, and reuses it on later calls. It then sets the name and the sub-type description.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
namespace Zenlavio.Tips.View
{
    public class ResTipsView : MonoBehaviour
    {
        private GameResData m_ItemInfo;

        public Transform m_spIconRoot;
        public UILabel m_lbName;
        public UILabel m_lbPrice;
        public UILabel m_lbDescribe;

        private GameResBigView bigView;

        public void SetTempletValue(GameResData ii)
        {
            // A null argument is still stored, but the method returns before touching any label,
            // so the previous texts stay visible.
            m_ItemInfo = ii;
            if (m_ItemInfo == null) { return; }
            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(m_spIconRoot, true);
                bigView.Scale = 80;
            }
            bigView.GameResData = ii;
            m_lbName.text = GameResUtil.GetGameResName(ii);
            string subTypeTip= GameResUtil.GetBaseResDesc(ii.subId);

            m_lbDescribe.text = subTypeTip.ToString();
        }
    }
}
