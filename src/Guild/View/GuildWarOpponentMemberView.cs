/*
 * Shows the members of an opposing guild in a scrollable grid. SetInfo only sends a retrieve
 * request. The list arrives later through the controller's refreshOpponentMembersList event, which
 * RegisterDelegates connects to RefreshMemberList, so the handler must be registered before the
 * response comes back.
 */
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Guild.View
{
    public class GuildWarOpponentMemberView : BaseView
    {
        public const string PrefabPath = "ui/guild/guild_war_opponent_member_view";

        public UILabel lbTitle;
        public UILabel lbConfirmBtn;
        public UIScrollView svMembers;
        public UIGrid gdMembers;
        public GameObject templateMember;

        protected override void InitFixedObjects()
        {
            lbTitle.text = GameBase.Language.Language.GetLanguageById(14449300);
            lbConfirmBtn.text = GameBase.Language.Language.GetLanguageById(14449301);
        }

        protected override void RegisterDelegates()
        {
            GuildController.instance.leftGuildHandler += LeftGuildProcess;
            GuildController.instance.refreshOpponentMembersList += RefreshMemberList;
        }

        protected override void UnregisterDelegates()
        {
            GuildController.instance.leftGuildHandler -= LeftGuildProcess;
            GuildController.instance.refreshOpponentMembersList -= RefreshMemberList;
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        public void SetInfo(uint targetGuildId)
        {
            GuildController.instance.SendRetrieveOpponentMembersRequest(targetGuildId);
        }

        void LeftGuildProcess()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// Rebuilds the grid from scratch on each call: old rows are removed and the layout and
        /// scroll reset first, so an empty list leaves an empty grid at its start position.
        /// </summary>
        void RefreshMemberList(List<ClientGuildMember> members)
        {
            TransformUtil.ClearChildren(gdMembers.transform, true);
            gdMembers.Reposition();
            svMembers.ResetPosition();

            for (int i = 0, cnt = members.Count; i < cnt; i++)
            {
                GameObject go = GameObject.Instantiate(templateMember) as GameObject;
                // Passing false keeps the template's local position, rotation and scale under the
                // grid.
                go.transform.SetParent(gdMembers.transform, false);
                go.GetComponent<GuildMemberTemplate>().SetData(members[i]);
                // Activated only after SetData has filled the row.
                go.SetActive(true);
            }

            // Lays out the new rows, then resets the scroll view to the top of the rebuilt list.
            gdMembers.Reposition();
            svMembers.ResetPosition();
        }
    }
}
