using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Protocol;
using GameBase.Language;
using Zenlavio.Util;

namespace Zenlavio.Uncharted.View
{
    public class UnchartedRankingTemplate : MonoBehaviour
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
            m_guildLeaderLabel.text = Language.GetLanguageById(15007104, cr.playerGuild);
            m_nameLabel.text = cr.playerName;

            // Ranks 1 to 3 show a sprite and a matching effect. Other ranks, 0 included, show a text label.
            m_rankSprite.gameObject.SetActive(cr.rank > 0 && cr.rank <= 3);
            m_rankLabel.gameObject.SetActive(!(cr.rank > 0 && cr.rank <= 3));
            UIUtil.SetHeroPhoto(m_photoSprite, cr.photo);

            for (int i = 0, max = effectList.Count; i < max; i++)
            {
                effectList[i].gameObject.SetActive(false);
            }

            // Rank 0 falls into the text branch here, so this check also keeps effectList from being
            // read at index -1.
            if (cr.rank > 0 && cr.rank <= 3)
            {
                m_rankSprite.spriteName = "paihangbang_no" + cr.rank + "_icon";
                // effectList must hold at least three entries, ordered by rank.
                effectList[(int)cr.rank - 1].gameObject.SetActive(true);
            }
            else
            {
                m_rankLabel.text = Language.GetLanguageById(15007103, cr.rank);
            }

            m_contentLabel.text = Language.GetLanguageById(15007102, cr.value);
            m_contentLabel.fontSize = 32;
        }
    }
}
