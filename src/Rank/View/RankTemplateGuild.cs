/*
 * Binds one guild leaderboard entry to a row: guild name, leader name, guild emblem, rank medal or
 * label, and the ranked value. ClientRank is reused for guilds, with playerGuild as the row title,
 * playerName as the leader and photo as the emblem sprite name in the guild_icon atlas.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using Zenlavio.EquipNew.Model;
using Zenlavio.EquipNew;
using Zenlavio.Tips.View;
using Zenlavio.Rank.Model;
using Zenlavio.Rank.Controller;
using Zenlavio.Friend.Controller;
using Zenlavio.Game;

namespace Zenlavio.Rank.View
{
    public class RankTemplateGuild : RankTemplateInterface
    { 
        public UISprite m_photoSprite;
        public UILabel m_nameLabel;
        public UILabel m_guildLeaderLabel;
        public UILabel m_rankLabel;
        public UISprite m_rankSprite;
        public UILabel m_contentLabel;

        /// <summary>
        /// Top-three effects indexed by rank minus one, so at least three entries are needed.
        /// </summary>
        public List<Transform> effectList;

        public override void SetData(ClientRank cr, ERankType type)
        {
            m_nameLabel.text = cr.playerGuild;
            m_guildLeaderLabel.text = Language.GetLanguageById(10161020, cr.playerName);
            m_rankSprite.gameObject.SetActive(cr.rank > 0 && cr.rank <= 3);
            m_rankLabel.gameObject.SetActive(!(cr.rank > 0 && cr.rank <= 3));

            m_photoSprite.atlas = UIMgr.instance.GetAtlas("guild_icon");
            // The numeric photo value is used directly as the sprite name, so photo 7 selects
            // sprite "7".
            m_photoSprite.spriteName = cr.photo.ToString();

            // 显示排名特效
            for (int i = 0, cnt = effectList.Count; i < cnt; i++)
            {
                effectList[i].gameObject.SetActive(false);
            }
            if (cr.rank > 0 && cr.rank <= 3)
            {
                m_rankSprite.spriteName = "paihangbang_no" + cr.rank + "_icon";
                effectList[(int)cr.rank - 1].gameObject.SetActive(true);
            } else
            {
                m_rankLabel.text = Language.GetLanguageById(14200050, cr.rank);
            }
            int index = RankView.GetIndex(type);
            // Uses the same text id offset as the player rows, but the value is shown with plain
            // ToString rather than ParseResCount.
            m_contentLabel.text = Language.GetLanguageById((uint)(14200030 + index - 1), cr.value.ToString());
            m_contentLabel.fontSize = 32;
        }

    }
}
