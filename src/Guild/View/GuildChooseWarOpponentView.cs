/*
 * Shows a scrollable list of guilds that the player can pick as a guild war opponent. Opening the
 * view sets the title and asks GuildController for the opponent list. Rows are built only when the
 * controller raises refreshWarOpponentListHandler: RefreshWarOpponentList then rebuilds the grid
 * from GuildController.instance.OpponentGuildList, one clone of templateGuild per entry. The view
 * closes itself when the controller reports that the player left the guild. ClickShowMembers
 * passes a chosen guild id on to the controller.
 */
using MDebug;
using Zenlavio.Game;
using Zenlavio.Util;
using System;
using System.Collections.Generic;
using UnityEngine;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Guild.Controller;
using Zenlavio.Protocol;

namespace Zenlavio.Guild.View
{
    public class GuildChooseWarOpponentView : BaseView
    {
        /// <summary>
        /// Key passed to UIMgr.Close by both RealClose and LeftGuildProcess.
        /// </summary>
        public const string PrefabPath = "ui/guild/guild_choose_war_opponent_view";

        //Labels
        public UILabel lbTitle;

        //Scroll View
        public UIScrollView svList;
        public UIGrid gdList;

        /// <summary>
        /// Source object cloned for each row; it must carry a GuildWarOpponentListTemplate, since
        /// CloneGuildItem calls SetData on that component.
        /// </summary>
        public GameObject templateGuild;

        //Implementation

        protected override void InitFixedObjects()
        {
            lbTitle.text = Language.GetLanguageById(14440006);
            // No rows are built here; they appear once refreshWarOpponentListHandler fires and
            // RefreshWarOpponentList runs.
            GuildController.instance.SendRetrieveOpponentListRequest();
        }

        protected override void RegisterDelegates()
        {
            GuildController.instance.leftGuildHandler += LeftGuildProcess;
            GuildController.instance.refreshWarOpponentListHandler += RefreshWarOpponentList;
        }

        protected override void UnregisterDelegates()
        {
            // Each handler added in RegisterDelegates is removed here, so the controller stops
            // calling into this view once it is unregistered.
            GuildController.instance.leftGuildHandler -= LeftGuildProcess;
            GuildController.instance.refreshWarOpponentListHandler -= RefreshWarOpponentList;
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }
        #region custom logic

        private void CloneGuildItem(ClientGuildInfo oppInfo)
        {
            UnityEngine.Object obj = UnityEngine.Object.Instantiate(templateGuild);
            GameObject go = obj as GameObject;
            // Passing false keeps the template's local layout under the grid rather than its world
            // position.
            go.transform.SetParent(gdList.transform, false);
            go.GetComponent<GuildWarOpponentListTemplate>().SetData(oppInfo);
            // Activated only after SetData, so a row is never shown without its data.
            go.SetActive(true);
        }

        private void ClearList()
        {
            // Reposition and ResetPosition re-lay the emptied grid and return the scroll view to
            // its start.
            TransformUtil.ClearChildren(gdList.transform, true);
            gdList.Reposition();
            svList.ResetPosition();
        }

        public void ClickShowMembers(uint targetGuildId)
        {
            GuildController.instance.OpenGuildWarOpponentMembersView(targetGuildId);
        }

        private void LeftGuildProcess()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        private void RefreshWarOpponentList()
        {
            // Clearing first means repeated refresh events replace the rows rather than append to
            // them; an empty list leaves an empty grid.
            ClearList();
            List<ClientGuildInfo> list = GuildController.instance.OpponentGuildList;
            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                CloneGuildItem(list[i]);
            }
            // Laid out once after all clones are added, then the scroll view is moved back to its
            // start.
            gdList.Reposition();
            svList.ResetPosition();
            list = null;
        }
        #endregion
    }
}
