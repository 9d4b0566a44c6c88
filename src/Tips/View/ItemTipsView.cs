/*
 * Fills the tip panel for an inventory item with an icon, coloured name, owned count, sell price,
 * description and flavour text. SetTempletValue takes one ItemInfo and returns early on null. The
 * icon view is created once and reused on later calls.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.Item.Model;
using Zenlavio;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI.Component;

namespace Zenlavio.Tips.View
{
    public class ItemTipsView : MonoBehaviour
    {
        /// <summary>
        /// Item shown by the last call; a null argument is stored before the early return.
        /// </summary>
        ItemInfo m_ItemInfo;
        //图标
        public Transform m_spIconRoot;
        //名字
        public UILabel m_lbName;
        //数量
        public UILabel m_lbCount;
        //出售价格
        public UILabel m_lbPrice;
        //描述
        public UILabel m_lbDescribe;
        //获取方式
        public UILabel m_lbJoke;


        GameResBigView bigView;



        //icon
        public void SetTempletValue(ItemInfo ii)
        {
            

            m_ItemInfo = ii;
            if (m_ItemInfo == null)
            {
                return;
            }
            GameResData gameResData = new GameResData();
     
            // The icon is keyed by the item's id as an ITEM resource.
            gameResData.subId = ii.data.itemId;
            gameResData.eGameResType = EGameResType.ITEM;

            // The icon view is created on the first call only and then reused, so repeated calls
            // never add more icons.
            if (bigView == null)
            {
                bigView = m_spIconRoot.GetBaseResBigView(true);
                bigView.Scale = 80;
            }

            bigView.GameResData = gameResData;
            m_lbName.text = m_ItemInfo.data.NameWithColor;
            // The owned count comes from the player's ItemInfo, while the name, price and texts
            // come from its static data.
            m_lbCount.text = Language.GetLanguageById(10180003,m_ItemInfo.m_uiCount);
            // The sell price is shown as a plain number with no language formatting.
            m_lbPrice.text = m_ItemInfo.data.sellGolds.ToString();
            m_lbDescribe.text = Language.GetLanguageById(m_ItemInfo.data.desUiWordsId);
            m_lbJoke.text = Language.GetLanguageById(m_ItemInfo.data.jokeUiWordsId);
        }
    }
}
