/*
 * Main panel for the player's own guild. A header shows level, experience bar, name, emblem,
 * member count, leader, announcement and manifesto. One list area shows members, join applications
 * or news. _showType selects the list: 0 for members, 1 for applications, 2 for news. Each Click
 * handler sets it, toggles the three scroll views and calls UpdateButtonList to show the matching
 * pair of buttons. Lists are read from GuildProxy. When the proxy has none yet, the view asks
 * GuildController to fetch them and rebuilds when the matching refresh event arrives. Controller
 * events redraw single header parts: text, level and exp, leader, and position.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using GuildInfo = Zenlavio.Guild.Model.GuildInfo;
using Zenlavio.Helper;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;

using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Guild.View
{
    public sealed class GuildInfoView : BaseView
    {
        #region Fields

        /// <summary>
        /// Copy of GuildProxy.instance.MyGuildInfo that is reloaded by LoadGuildInfo and the header
        /// handlers; RefreshGuildMemberCount reads whatever copy was loaded last.
        /// </summary>
        private GuildInfo _myGuildInfo;
        /// <summary>
        /// 0 for members, 1 for applications, 2 for news; any other value leaves the buttons as
        /// they were in UpdateButtonList.
        /// </summary>
        private uint _showType = 0;

        public const string PrefabPath = "ui/guild/guild_info_view";

        public UILabel titleLabel;
        public UISlider expSlider;
        public UILabel expLabel;
        public UISprite guildIcon;
        public UILabel guildLevelLabel;
        public UILabel guildNameLabel;
        public UILabel guildMemberCountLabel;
        public UILabel guildLeaderLabel;
        public UILabel guildAnnouncementLabel;
        public UILabel guildManifestoLabel;
        public UIDragScrollView dragScrollView;

        public UIScrollView scrollViewMembers;
        public UIGrid gridMembers;
        public GameObject memberTemplate;

        public UIScrollView scrollViewApproval;
        public UIGrid gridApproval;
        public GameObject approvalTemplate;
        public UILabel noApplicationLabel;

        public UIScrollView scrollViewNews;
        public UIGrid gridNews;
        public GameObject newsTemplate;

        /// <summary>
        /// Needs at least three entries. UpdateButtonList hides one per mode (index 1 for members,
        /// 0 for applications, 2 for news) and places the other two.
        /// </summary>
        public List<GameObject> btnsList;
        /// <summary>
        /// SetType is called with 1 for the announcement and 2 for the manifesto, together with the
        /// label's current text.
        /// </summary>
        public GuildModifyText modifyTextScript;

        /// <summary>
        /// Its visibility mirrors GuildProxy.ShowApprovalReminder and is set on Awake, on position
        /// changes and after the application list is rebuilt.
        /// </summary>
        public GameObject approvalReminder;

        public UILabel announceTitleLabel;
        public UILabel ManifestoTitleLabel;
        public UILabel lbApproveBtn;
        public UILabel lbMemberListBtn;
        public UILabel lbNewsBtn;
        public UILabel lbAnnounceViewBtn;

        #endregion Fields

        #region Implementation

        protected override void Awake()
        {
            base.Awake();
            // Opening always starts on the member list; LoadGuildInfo shows that scroll view and
            // sets the buttons for mode 0.
            _showType = 0;
            LoadGuildInfo();
            RefreshApprovalReminder();
        }

        protected override sealed void InitFixedObjects()
        {
            titleLabel.text = Language.GetLanguageById(14401000);
            announceTitleLabel.text = Language.GetLanguageById(14401110);
            ManifestoTitleLabel.text = Language.GetLanguageById(14401111);
            lbApproveBtn.text = Language.GetLanguageById(14401117);
            lbMemberListBtn.text = Language.GetLanguageById(14401118);
            lbNewsBtn.text = Language.GetLanguageById(14401119);
            noApplicationLabel.text = Language.GetLanguageById(14401116);
            // Stays hidden until RefreshApprovalList finds an empty application list.
            noApplicationLabel.gameObject.SetActive(false);
            lbAnnounceViewBtn.text = Language.GetLanguageById(14409929);
        }

        protected override sealed void RegisterDelegates()
        {
            GuildController.instance.leftGuildHandler += LeftGuildProcess;
            GuildController.instance.refreshGuildMemberHandler += RefreshMemberList;
            GuildController.instance.refreshGuildApprovalHandler += RefreshApprovalList;
            GuildController.instance.refreshGuildNewsHandler += RefreshNewsList;
            // Both refreshGuildApprovalHandler and approvalSuccessHandler rebuild the whole
            // application list.
            GuildController.instance.approvalSuccessHandler += RefreshApprovalList;
            GuildController.instance.refreshGuildTextHandler += RefreshGuildText;
            GuildController.instance.refreshGuildLvExpHandler += RefreshGuildLvExp;
            GuildController.instance.refreshGuildLeaderHandler += RefreshGuildLeader;
            GuildController.instance.refreshMyPositionHandler += RefreshApprovalReminder;
            // A failed application fetch sends the view back to the member list through
            // OnRetrieveApprovalListFailed.
            GuildController.instance.retrieveApprovalListFailedHandler += OnRetrieveApprovalListFailed;
        }

        protected override sealed void UnregisterDelegates()
        {
            GuildController.instance.leftGuildHandler -= LeftGuildProcess;
            GuildController.instance.refreshGuildMemberHandler -= RefreshMemberList;
            GuildController.instance.refreshGuildApprovalHandler -= RefreshApprovalList;
            GuildController.instance.refreshGuildNewsHandler -= RefreshNewsList;
            GuildController.instance.approvalSuccessHandler -= RefreshApprovalList;
            GuildController.instance.refreshGuildTextHandler -= RefreshGuildText;
            GuildController.instance.refreshGuildLvExpHandler -= RefreshGuildLvExp;
            GuildController.instance.refreshGuildLeaderHandler -= RefreshGuildLeader;
            GuildController.instance.refreshMyPositionHandler -= RefreshApprovalReminder;
            GuildController.instance.retrieveApprovalListFailedHandler -= OnRetrieveApprovalListFailed;
        }

        public override sealed void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        #endregion Implementation

        #region Custom Logic

        private void LoadGuildInfo()
        {
            _myGuildInfo = GuildProxy.instance.MyGuildInfo;
            guildLevelLabel.text = Language.GetLanguageById(14401101, _myGuildInfo.level);
            guildNameLabel.text = Language.GetLanguageById(14401112, _myGuildInfo.name);
            guildIcon.atlas = UIMgr.instance.GetAtlas("guild_icon");
            // The guild photo number is used as the sprite name in the guild_icon atlas, just as
            // the emblem ids are in GuildCreateView.
            guildIcon.spriteName = _myGuildInfo.photo.ToString();
            // Float division gives the bar fill; for example, exp 250 with maxExp 1000 gives 0.25
            // and the label "250/1000".
            expSlider.value = (float)_myGuildInfo.exp / (float)_myGuildInfo.maxExp;
            expLabel.text = string.Format("{0}/{1}", _myGuildInfo.exp, _myGuildInfo.maxExp);
            guildMemberCountLabel.text = Language.GetLanguageById(14401102, _myGuildInfo.memberCount, _myGuildInfo.maxMemberCount);
            guildLeaderLabel.text = Language.GetLanguageById(14401103, _myGuildInfo.leaderName);
            guildAnnouncementLabel.text = _myGuildInfo.notice;
            guildManifestoLabel.text = _myGuildInfo.manifesto;
            scrollViewMembers.gameObject.SetActive(true);
            scrollViewApproval.gameObject.SetActive(false);
            scrollViewNews.gameObject.SetActive(false);
            // A null list means nothing has been fetched yet, so the controller is asked for it
            // and refreshGuildMemberHandler rebuilds the rows later; a non-null list, even an
            // empty one, is drawn at once.
            if (GuildProxy.instance.GuildMembersList == null)
            {
                GuildController.instance.SendRetrieveMemberListRequest();
            }
            else
            {
                RefreshMemberList();
            }
            // Runs after the caller has set _showType, so the buttons match the list just shown.
            UpdateButtonList();
        }

        public void ClickGuildAnnouncement()
        {
            modifyTextScript.SetType(1, guildAnnouncementLabel.text);
        }

        public void ClickGuildManifesto()
        {
            modifyTextScript.SetType(2, guildManifestoLabel.text);
        }

        public void ClickOpenApproval()
		{
			// Only myPosition values of 2 or lower may open applications; others get an error
			// message and stay on the current list.
			if(GuildProxy.instance.MyGuildInfo.myPosition > 2)
			{
				Alert.FlyWordErr(Language.GetLanguageById(171));
				return;
			}
			_showType = 1;
            UpdateButtonList();
            scrollViewMembers.gameObject.SetActive(false);
            scrollViewApproval.gameObject.SetActive(true);
            scrollViewNews.gameObject.SetActive(false);
            // Applications are always fetched again here, while members and news reuse the proxy's
            // list when it is already set.
            GuildController.instance.SendRetrieveApplicationListRequest();
        }

        public void ClickOpenNews()
        {
            _showType = 2;
            UpdateButtonList();
            scrollViewMembers.gameObject.SetActive(false);
            scrollViewApproval.gameObject.SetActive(false);
            scrollViewNews.gameObject.SetActive(true);
            // Same rule as the member list: fetch when null, otherwise draw the cached list at
            // once.
            if (GuildProxy.instance.GuildNewsList == null)
            {
                GuildController.instance.SendRetrieveGuildNewsRequest();
            }
            else
            {
                RefreshNewsList();
            }
        }

        public void ClickOpenMemberList()
        {
            _showType = 0;
            // Going back to members reloads the whole header too, because LoadGuildInfo redraws
            // everything.
            LoadGuildInfo();
        }

        public void ClickOpenRule()
        {
            Alert.Help(14401114);
        }

        private void UpdateButtonList()
        {
            switch (_showType)
            {
                case 0:
                    btnsList[0].SetActive(true);
                    btnsList[1].SetActive(false);
                    btnsList[2].SetActive(true);
                    // The two visible buttons take fixed spots at x = -200 and x = 200 with y =
                    // -260, whichever pair is shown.
                    btnsList[0].transform.localPosition = new Vector3(-200, -260, 0);
                    btnsList[2].transform.localPosition = new Vector3(200, -260, 0);
                    // dragScrollView is pointed at the visible scroll view, so drags on it scroll
                    // the current list.
                    dragScrollView.scrollView = scrollViewMembers;
                    break;

                case 1:
                    btnsList[0].SetActive(false);
                    btnsList[1].SetActive(true);
                    btnsList[2].SetActive(true);
                    btnsList[1].transform.localPosition = new Vector3(-200, -260, 0);
                    btnsList[2].transform.localPosition = new Vector3(200, -260, 0);
                    dragScrollView.scrollView = scrollViewApproval;
                    break;

                case 2:
                    btnsList[0].SetActive(true);
                    btnsList[1].SetActive(true);
                    btnsList[2].SetActive(false);
                    btnsList[0].transform.localPosition = new Vector3(-200, -260, 0);
                    btnsList[1].transform.localPosition = new Vector3(200, -260, 0);
                    dragScrollView.scrollView = scrollViewNews;
                    break;
            }
        }

        private void LeftGuildProcess()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        private void OnRetrieveApprovalListFailed()
        {
            // Returning to the member list keeps the view from staying on an empty application
            // panel.
            ClickOpenMemberList();
        }

        private void RefreshMemberList()
        {
            // list.Count is read without a null check, so GuildMembersList must be set here;
            // LoadGuildInfo checks this before calling.
            TransformUtil.ClearChildren(gridMembers.transform, true);
            List<ClientGuildMember> list = GuildProxy.instance.GuildMembersList;
            GameObject go;
            int i, il;
            for (i = 0, il = list.Count; i < il; i++)
            {
                go = Instantiate(memberTemplate) as GameObject;
                go.transform.SetParent(gridMembers.transform, false);
                go.GetComponent<GuildMemberTemplate>().SetData(list[i]);
                go.SetActive(true);
            }
            gridMembers.Reposition();
            scrollViewMembers.ResetPosition();
            list = null;
        }

        private void RefreshApprovalList()
        {
            TransformUtil.ClearChildren(gridApproval.transform, true);
            List<ClientGuildMember> list = GuildProxy.instance.GuildApprovalList;
            // The grid is already cleared at this point; a null list triggers a fetch, and the
            // rows are drawn when the refresh event fires again.
            if (list == null)
            {
                GuildController.instance.SendRetrieveApplicationListRequest();
                return;
            }
            // Sorted with GuildController.CustomSortApprovalList before rows are made, so row
            // order follows that comparison.
            list.Sort(GuildController.CustomSortApprovalList);
            GameObject go;
            int i, il;
            for (i = 0, il = list.Count; i < il; i++)
            {
                go = Instantiate(approvalTemplate) as GameObject;
                go.transform.SetParent(gridApproval.transform, false);
                go.GetComponent<GuildApplicationTemplate>().SetData(list[i]);
                go.SetActive(true);
            }
            gridApproval.Reposition();
            scrollViewApproval.ResetPosition();
            // The empty-state label shows only when the list has zero entries.
            noApplicationLabel.gameObject.SetActive(list.Count == 0);
            list = null;
            approvalReminder.SetActive(GuildProxy.instance.ShowApprovalReminder);
        }

        private void RefreshNewsList()
        {
            TransformUtil.ClearChildren(gridNews.transform, true);
            List<string> list = GuildProxy.instance.GuildNewsList;
            // The member count uses _myGuildInfo as last loaded; it is not reread from the proxy
            // here.
            RefreshGuildMemberCount();
            GameObject go;
            int i, il;
            for (i = 0, il = list.Count; i < il; i++)
            {
                go = Instantiate(newsTemplate) as GameObject;
                go.transform.SetParent(gridNews.transform, false);
                // Each news entry is a plain string set straight onto the cloned template's
                // UILabel.
                go.GetComponent<UILabel>().text = list[i];
                go.SetActive(true);
            }
            gridNews.Reposition();
            scrollViewNews.ResetPosition();
            list = null;
        }

        /// <summary>
        /// Finds the first row whose object name equals ApprovingCharID as a string and removes it,
        /// then refreshes the reminder whether or not a row matched.
        /// </summary>
        private void RemoveApprovalData()
        {
            Transform gridTrans = gridApproval.transform;
            Transform child;
            int i, il;
            for (i = 0, il = gridTrans.childCount; i < il; i++)
            {
                child = gridTrans.GetChild(i);
                if (child.name == GuildController.instance.ApprovingCharID.ToString())
                {
                    // DestroyImmediate removes the row before Reposition lays out the grid; a
                    // deferred Destroy would still leave it among the children during this frame.
                    DestroyImmediate(child.gameObject);
                    gridApproval.Reposition();
                    scrollViewApproval.ResetPosition();
                    break;
                }
            }
            approvalReminder.SetActive(GuildProxy.instance.ShowApprovalReminder);
        }

        private void RefreshGuildText()
        {
            _myGuildInfo = GuildProxy.instance.MyGuildInfo;
            // The copy is reloaded so later member-count refreshes see current data, and both
            // texts are read from the proxy.
            guildAnnouncementLabel.text = GuildProxy.instance.MyGuildInfo.notice;
            guildManifestoLabel.text = GuildProxy.instance.MyGuildInfo.manifesto;
        }

        private void RefreshGuildLvExp()
        {
            _myGuildInfo = GuildProxy.instance.MyGuildInfo;
            guildLevelLabel.text = Language.GetLanguageById(14401101, _myGuildInfo.level);
            expSlider.value = (float)_myGuildInfo.exp / (float)_myGuildInfo.maxExp;
            expLabel.text = string.Format("{0}/{1}", _myGuildInfo.exp, _myGuildInfo.maxExp);
            // The member count is redrawn with the freshly loaded copy.
            RefreshGuildMemberCount();
        }

        private void RefreshGuildLeader()
        {
            _myGuildInfo = GuildProxy.instance.MyGuildInfo;
            guildLeaderLabel.text = Language.GetLanguageById(14401103, _myGuildInfo.leaderName);
        }

        private void RefreshGuildMemberCount()
        {
            guildMemberCountLabel.text = Language.GetLanguageById(14401102, _myGuildInfo.memberCount, _myGuildInfo.maxMemberCount);
        }

        private void RefreshApprovalReminder()
        {
            // Called on Awake and through refreshMyPositionHandler, since whether the reminder
            // shows is decided by the proxy.
            approvalReminder.SetActive(GuildProxy.instance.ShowApprovalReminder);
        }

        #endregion Custom Logic
    }
}
