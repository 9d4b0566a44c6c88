/*
 * Fills one row of the guild-war opponent list from a ClientGuildInfo, and on confirm asks
 * GuildController to choose that guild as the opponent.
 */
using Zenlavio.Guild.Controller;
using Zenlavio.Protocol;
using Zenlavio.UI;
using UnityEngine;

namespace Zenlavio.Guild.View
{
    public class GuildWarOpponentListTemplate : MonoBehaviour
    {
        public UISprite spIcon;
        public UILabel lbLevel;
        public UILabel lbName;
        public UILabel lbLeaderName;
        public UILabel lbTotalPower;
        public UILabel lbMemberCount;
        public UILabel lbConfirmButton;
        /// <summary>
        /// Null until SetData runs; GuildID reports 0 in that case.
        /// </summary>
        ClientGuildInfo _info;

        private void Awake()
        {
            lbConfirmButton.text = GameBase.Language.Language.GetLanguageById(14449000);
        }

        public uint GuildID
        {
            get { return _info == null ? 0 : _info.info.id; }
        }

        /// <summary>
        /// info must be non-null because info.info is read straight away; the stored reference is
        /// what ClickConfirm later sends.
        /// </summary>
        public void SetData(ClientGuildInfo info)
        {
            _info = info;
            spIcon.atlas = UIMgr.instance.GetAtlas("guild_icon");
            spIcon.spriteName = info.info.photo.ToString();
            lbLevel.text = GameBase.Language.Language.GetLanguageById(14440001, info.info.level);
            lbName.text = info.info.name;
            lbLeaderName.text = GameBase.Language.Language.GetLanguageById(14401103, info.leadername);
            // The power label shows the guildwar_enemy field of the guild info.
            lbTotalPower.text = GameBase.Language.Language.GetLanguageById(14440015, info.info.guildwar_enemy);
            // Shows the current member count together with the maximum.
            lbMemberCount.text = GameBase.Language.Language.GetLanguageById(14449202, info.membernum,info.membermax);
        }

        public void ClickConfirm()
        {
            GuildController.instance.SendChooseWarOpponentRequest(_info);
        }
    }
}
