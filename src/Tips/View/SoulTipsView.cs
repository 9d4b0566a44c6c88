/*
 * Fills the tip that TipsView uses for chip and hero-soul items. It wraps the item id in a
 * GameResData of type ITEM so the shared large icon view can show it. It then fills the name, the
 * owned-versus-needed count with a colour choice, the sell price, the description and the joke
 * text, all from the item's data.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Item.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;
namespace Zenlavio.Tips.View
{
    public class SoulTipsView : MonoBehaviour
    {
        private ItemInfo m_ItemInfo;

        public Transform m_spIconRoot;
        public UILabel m_lbName;
        public UILabel m_lbCount;
        public UILabel m_lbPrice;
        public UILabel m_lbDescribe;
        public UILabel m_lbJoke;

        private GameResBigView bigView;

        public void SetTempletValue(ItemInfo ii)
        {
            m_ItemInfo = ii;
            if (m_ItemInfo == null) { return; }
            // A new GameResData is built on every call; only subId and eGameResType are set before
            // it is handed to the icon view.
            GameResData data = new GameResData();
            data.subId = ii.data.itemId;
            data.eGameResType = EGameResType.ITEM;
            // The icon view is created once at scale 80 and reused, so calling this again only
            // swaps its data.
            if (bigView == null)
            {
                bigView = GameResUtil.GetBaseResBigView(m_spIconRoot, true);
                bigView.Scale = 80;
            }
            bigView.GameResData = data;
            m_lbName.text = m_ItemInfo.data.NameWithColor;
            uint needNum = m_ItemInfo.data.pointComItemVal;
            // The format gets the owned count first and the needed count second; the colour helper
            // below receives them in the opposite order, needed then owned, to choose between the
            // two colours.
            m_lbCount.text = Language.GetLanguageById(10180004u, m_ItemInfo.m_uiCount, needNum);
            UIUtil.ChangeResUILabelColor(m_lbCount, needNum, m_ItemInfo.m_uiCount,
                new Color(0.17254902f, 0.1764706f, 0.18039216f, 1f),
                new Color(0.7058824f, 0.043137256f, 0.13725491f, 1f));
            m_lbPrice.text = m_ItemInfo.data.sellGolds.ToString();
            m_lbDescribe.text = Language.GetLanguageById(m_ItemInfo.data.desUiWordsId);
            m_lbJoke.text = Language.GetLanguageById(m_ItemInfo.data.jokeUiWordsId);
        }
    }
}
