/*
 * Shows one page of guild list entries and lets the player page through them, open the
 * create-guild panel, or see an application marked on its row. Opening the view asks the guild
 * controller for page 0. The controller's list-refresh event then rebuilds the grid from its
 * GuildsList, so the grid changes only when that event fires. The paging buttons only send next or
 * previous requests and wait for the same refresh event. The view closes itself when the
 * joined-guild event fires, and an apply-success event updates the status of the matching row in
 * place.
 */
using UnityEngine;
using Zenlavio.UI;
using System.Collections.Generic;
using Zenlavio.Guild.Controller;
using Zenlavio.Util;
using Zenlavio.Protocol;
using GameBase.Language;
using Zenlavio.Game;
using Observers;

namespace Zenlavio.Guild.View
{
    public class GuildListView : BaseView
    {
        //***********************************************************
        //	public consts
        //***********************************************************
        public const string PrefabPath = "ui/guild/guild_list_view";

        //***********************************************************
        //	inspector vars
        //***********************************************************
        public UILabel titleLabel;
        public UILabel openCreateViewLabel;
        public UIScrollView scrollViewGuilds;
        public UIGrid gridGuilds;
        public GuildListTemplate guildTemplate;
        public GuildCreateView guildCreateView;
        public UIButton prevButton;
        public UIButton nextButton;

        //**********************************************************************************
        //	lifecycle functions
        //**********************************************************************************
        protected sealed override void Awake()
        {
            base.Awake();

            // Page 0 is the first page requested; the rows appear only later, when
            // refreshGuildListHandler calls RefreshGuildList.
            GuildController.instance.SendRetrieveGuildListRequest(0);
        }

        //**********************************************************************************
        //	protected functions
        //**********************************************************************************
        protected sealed override void InitFixedObjects()
        {
            titleLabel.text = Language.GetLanguageById(14400001);
            openCreateViewLabel.text = Language.GetLanguageById(14400002);
        }

        protected sealed override void RegisterDelegates()
        {
            GuildController.instance.refreshGuildListHandler += RefreshGuildList;
            GuildController.instance.joinedGuildHandler += CloseWhenCreatedGuild;
            GuildController.instance.applyGuildHandler += ApplyGuildSuccess;
        }

        protected sealed override void UnregisterDelegates()
        {
            GuildController.instance.refreshGuildListHandler -= RefreshGuildList;
            GuildController.instance.joinedGuildHandler -= CloseWhenCreatedGuild;
            GuildController.instance.applyGuildHandler -= ApplyGuildSuccess;
        }

        public sealed override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        //**********************************************************************************
        //	private functions
        //**********************************************************************************
        private void RefreshGuildList()
        {
            // Old rows are destroyed first so each refresh shows only the current page; without
            // this, rows from earlier pages would pile up in the grid.
            TransformUtil.ClearChildren(gridGuilds.transform, true);

            List<Protocol.ClientGuildInfo> guilds = GuildController.instance.GuildsList;
            if (guilds != null)
            {
                // Sorts the controller's own list in place with its comparer, so the shared
                // GuildsList keeps this order after the call.
                guilds.Sort(GuildController.CustomSortGuildList);
                for (int i = 0, length = guilds.Count; i < length; ++i)
                {
                    CloneGuildTemplate(guilds[i]);
                }
            }

            // Reposition lays out the newly cloned children and ResetPosition scrolls back to the
            // start, so both have to come after the cloning loop.
            gridGuilds.Reposition();
            scrollViewGuilds.ResetPosition();

            guilds = null;

            ShowPrevNextButton();

            // Broadcasts through the observer facade that the list has been rebuilt, for any
            // listener registered on this notification name.
            Facade.Instance.SendNotification("NEW_HAND_REFRESHED_GUILD_LIST");
        }

        private void ShowPrevNextButton()
        {
            // Both buttons are enabled or disabled together from TotalPage alone, without the
            // current page number; with 3 pages both stay enabled even on the first page.
            if (GuildController.instance.TotalPage > 1)
            {
                prevButton.isEnabled = true;
                nextButton.isEnabled = true;
            }
            else
            {
                prevButton.isEnabled = false;
                nextButton.isEnabled = false;
            }
        }

        private void CloseWhenCreatedGuild()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        private void CloneGuildTemplate(Protocol.ClientGuildInfo clientGuildInfo)
        {
            // The template object is copied and parented with worldPositionStays false, so it
            // takes the grid's local space; it is activated only after SetData has filled it.
            GameObject clone = Instantiate(guildTemplate.gameObject) as GameObject;
            clone.transform.SetParent(gridGuilds.transform, false);
            clone.GetComponent<GuildListTemplate>().SetData(clientGuildInfo);
            clone.SetActive(true);
        }

        //**********************************************************************************
        //	event handler
        //**********************************************************************************
        public void ClickOpenCreateView()
        {
            guildCreateView.Show();
        }

        public void ClickNextPage()
        {
            GuildController.instance.SendRetrieveGuildListNextPageRequest();
        }

        public void ClickPrevPage()
        {
            GuildController.instance.SendRetrieveGuildListPrevPageRequest();
        }

        private void ApplyGuildSuccess(uint guildID)
        {
            // Scans the grid's current rows for the one whose GuildID equals the applied guild,
            // updates only the first match and stops; if no row has that id, nothing changes.
            for (int i = 0, length = gridGuilds.transform.childCount; i < length; ++i)
            {
                GuildListTemplate template = gridGuilds.GetChild(i).GetComponent<GuildListTemplate>();
                if (template.GuildID == guildID)
                {
                    template.UpdateStatus(true);
                    break;
                }
            }
        }

    }
}
