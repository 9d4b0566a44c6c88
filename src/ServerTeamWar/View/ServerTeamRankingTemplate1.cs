/*
 * Fills one row of the player honor ranking from a ClientServerTeamPlayer: name, win rank and
 * server text, photo, honor and power, with a numbered medal sprite and matching effect for ranks
 * 1 to 3 and a text rank otherwise.
 */
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.Util;
using MDebug;
using UnityEngine;

namespace Zenlavio.ServerTeamWar.View
{
    public class ServerTeamRankingTemplate1 : MonoBehaviour
    {
        #region monobehaviours

        public UISprite m_photoSprite;
        public UILabel m_nameLabel;
        public UILabel m_rankDescLabel;
        public UILabel m_rankingLabel;
        public UISprite m_rankingSprite;
        public UILabel m_honourLabel;
        public UILabel m_powerLabel;
        public List<Transform> effectList;

        #endregion

        public void SetData(Protocol.ClientServerTeamPlayer cr)
        {
            m_nameLabel.text = cr.battle_player.charName;
            // The rank description joins the win rank for steamwin with the player's server name.
            m_rankDescLabel.text = Language.GetLanguageById(14835010,
                ServerTeamWarProxy.instance.GetWinRank(cr.battle_player.steamwin),
                cr.battle_player.server_name);
            // Ranks from 1 to 3 use the medal sprite, and other ranks, 0 included, use the text label.
            m_rankingSprite.gameObject.SetActive(cr.honor_rank > 0 && cr.honor_rank <= 3);
            m_rankingLabel.gameObject.SetActive(!(cr.honor_rank > 0 && cr.honor_rank <= 3));
            UIUtil.SetHeroPhoto(m_photoSprite, cr.battle_player.photo);

            // Every effect is hidden first so only the one for the current rank stays visible.
            for (int i = 0, max = effectList.Count; i < max; i++)
            {
                effectList[i].gameObject.SetActive(false);
            }

            if (cr.honor_rank > 0 && cr.honor_rank <= 3)
            {
                m_rankingSprite.spriteName = "paihangbang_no" + cr.honor_rank + "_icon";
                // Ranks 1 to 3 select effect indexes 0 to 2, so the list needs at least three
                // entries; rank 2, for example, shows "paihangbang_no2_icon" and effect 1.
                effectList[(int)cr.honor_rank - 1].gameObject.SetActive(true);
            }
            else
            {
                m_rankingLabel.text = Language.GetLanguageById(14835013, cr.honor_rank);
            }
            m_honourLabel.text = Language.GetLanguageById(14835011, cr.honor);
            m_powerLabel.text = Language.GetLanguageById(14830002, cr.battle_player.effect);
        }
    }
}
