/*
 * One row of the joinable-guild list. SetData stores the ClientGuildInfo and draws the emblem,
 * level, name, leader, manifesto and member count, then picks one of three states. The row shows
 * an Apply button when the player has not applied and the guild has room, an applied label when
 * the player has applied and the guild is not full, or a full label otherwise. UpdateStatus can
 * later switch a row to the applied state. ClickApply sends the stored guild id to
 * GuildController, so SetData must run before it.
 */
using GameBase.Language;
using Zenlavio.Guild.Controller;
using Zenlavio.Protocol;
using Zenlavio.UI;

using UnityEngine;

namespace Zenlavio.Guild.View
{
    public class GuildListTemplate : MonoBehaviour
    {
        public UISprite guildIcon;
        public UILabel guildLevelLabel;
        public UILabel guildNameLabel;
        public UILabel guildLeaderNameLabel;
        public UILabel guildManifestoLabel;
        public UILabel guildMemberCountLabel;

        public GameObject guildApplyButton;
        public UILabel guildApplyButtonLabel;
        public UILabel guildApplyStateLabel;
        
        public uint GuildID
        {
            // Returns 0 before SetData has run, so 0 stands for a row with no data.
            get { return _info == null ? 0 : _info.info.id; }
        }

        private ClientGuildInfo _info;
        public void SetData(ClientGuildInfo info)
        {
            _info = info;
            guildIcon.atlas = UIMgr.instance.GetAtlas("guild_icon");
            guildIcon.spriteName = info.info.photo.ToString();
            guildLevelLabel.text = string.Format("Lv.{0}", info.info.level);
            guildNameLabel.text = info.info.name;            
            guildLeaderNameLabel.text = Language.GetLanguageById(14401103, info.leadername);
            guildManifestoLabel.text = info.info.manifesto;
            // For example, membernum 18 with membermax 20 shows "18/20".
            guildMemberCountLabel.text = string.Format("{0}/{1}", info.membernum, info.membermax);
            // isapply 0 means not yet applied; both conditions are needed for the button, so a
            // 20/20 guild goes to the else branch even when isapply is 0.
            if (info.isapply == 0 && info.membernum < info.membermax)
            {
                guildApplyButton.SetActive(true);
                guildApplyButtonLabel.text = Language.GetLanguageById(14400003);
                guildApplyStateLabel.gameObject.SetActive(false);
                guildMemberCountLabel.color = COLOR_NOT_FULL;
                guildApplyStateLabel.color = COLOR_APPLIED;
            }
            else
            {
                guildApplyButton.SetActive(false);
                guildApplyStateLabel.gameObject.SetActive(true);
                // A full guild shows the full text in red even if the player has applied; below
                // the limit, this branch is reached only with isapply nonzero.
                if (info.membernum < info.membermax)
                {
                    guildMemberCountLabel.color = COLOR_NOT_FULL;
                    guildApplyStateLabel.color = COLOR_APPLIED;
                    guildApplyStateLabel.text = Language.GetLanguageById(14400004);
                }
                else
                {
                    guildMemberCountLabel.color = COLOR_FULL;
                    guildApplyStateLabel.color = COLOR_FULL;
                    guildApplyStateLabel.text = Language.GetLanguageById(14400005);
                }

            }
        }

        /// <summary>
        /// Static and shared by all rows: black for counts with room, green for the applied state,
        /// red for full guilds.
        /// </summary>
        private static Color COLOR_NOT_FULL = Color.black;
        private static Color COLOR_APPLIED = Color.green;
        private static Color COLOR_FULL = Color.red;

        public void UpdateStatus(bool isApplied)
        {
            // Passing false does nothing, so a row cannot be turned back into an Apply button
            // here; the member count colour is left unchanged.
            if (isApplied)
            {
                guildApplyButton.SetActive(false);
                guildApplyStateLabel.gameObject.SetActive(true);
                guildApplyStateLabel.color = COLOR_APPLIED;
                guildApplyStateLabel.text = Language.GetLanguageById(14400004);
            }
        }

        public void ClickApply()
        {
            GuildController.instance.SendApplyGuildRequest(_info.info.id);
        }
    }
}
