/*
 * Fills one guild-war ranking row from a ClientRank: guild name, leader, icon and score. Ranks 1
 * to 3 get a medal sprite and their glow effect; all other ranks, including 0, get a numbered
 * label.
 */
using Zenlavio.Protocol;
using Zenlavio.UI;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Guild.View
{
    public class GuildWarRankingTemplate : MonoBehaviour
    {
        public UISprite m_photoSprite;
        public UILabel m_nameLabel;
        public UILabel m_guildLeaderLabel;
        public UILabel m_rankLabel;
        public UISprite m_rankSprite;
        public UILabel m_contentLabel;
        public List<Transform> effectList;

        public void SetData(ClientRank cr)
        {
            m_nameLabel.text = cr.playerGuild;
            m_guildLeaderLabel.text = GameBase.Language.Language.GetLanguageById(10161020, cr.playerName);
            // Only one of the sprite and the label is active: the sprite for ranks 1 to 3, the
            // label for every other rank.
            m_rankSprite.gameObject.SetActive(cr.rank > 0 && cr.rank <= 3);
            m_rankLabel.gameObject.SetActive(!(cr.rank > 0 && cr.rank <= 3));
            this.m_photoSprite.atlas = UIMgr.instance.GetAtlas("guild_icon");
            this.m_photoSprite.spriteName = cr.photo.ToString();

            // 隐藏光效
            for (int i = 0, count = effectList.Count; i < count; i++)
            {
                // Every effect is hidden first, so an effect turned on by an earlier SetData call
                // does not stay on.
                effectList[i].gameObject.SetActive(false);
            }
            if (cr.rank > 0 && cr.rank <= 3)
            {
                // Example: rank 2 uses sprite "paihangbang_no2_icon" and enables effectList[1];
                // effectList needs at least three entries for top-three ranks.
                m_rankSprite.spriteName = "paihangbang_no" + cr.rank + "_icon";
                // 显示光效
                effectList[(int)cr.rank - 1].gameObject.SetActive(true);
            }
            else
            {
                m_rankLabel.text = GameBase.Language.Language.GetLanguageById(14200050, cr.rank);
            }

            // The value is passed as a string, and the font size is set to 32 on every call.
            m_contentLabel.text = GameBase.Language.Language.GetLanguageById(14440022,cr.value.ToString());
            m_contentLabel.fontSize = 32;
        }
    }
}
