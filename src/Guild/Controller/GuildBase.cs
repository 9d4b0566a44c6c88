/*
 * Turns numbered lobby replies and pushed notices about guilds into updates of the cached guild
 * data in GuildProxy, followed by callbacks on GuildController. RegisterProtocol subscribes one
 * private handler per message id on the observer facade, and RemoveProtocol removes the same
 * pairs. Each handler casts the note body, then either stores the data or checks the result code,
 * and shows the error text when the result is not success. Reply handlers read request context
 * that callers put in the public fields before sending, such as the guild being applied to or the
 * pending approval type. UpdateMyGuildInfo is the shared step that compares old and new guild info
 * and fires only the matching refresh callbacks.
 */
using System;
using System.Collections.Generic;
using Zenlavio.Game;
using Zenlavio.Guild.Model;
using GuildInfo = Zenlavio.Guild.Model.GuildInfo;
using Zenlavio.Protocol;
using Zenlavio.Util;
namespace Zenlavio.Guild.Controller
{
    /// <summary>
    /// Holds request context and the latest guild list page between a request and its reply, and
    /// routes every outcome to GuildController delegates.
    /// </summary>
    public class GuildBase
    {
        /// <summary>
        /// Items of the most recently received guild list page; replaced as a whole by each list
        /// reply, and null until the first one.
        /// </summary>
        public List<ClientGuildInfo> _lstGuilds;
        /// <summary>
        /// Page number and page count copied from the last list reply, not computed on this side.
        /// </summary>
        public uint _currentGuildPage;
        public uint _totalPage;
        /// <summary>
        /// While true, a guild-info notice that marks a new membership does not run the join setup,
        /// because the create reply does it instead; it is cleared after every create reply,
        /// whether it succeeded or failed.
        /// </summary>
        public bool _isCreatingGuild;
        /// <summary>
        /// Recomputed on every UpdateMyGuildInfo call and true only when that call went from no
        /// cached guild to a guild, so it describes just the latest update.
        /// </summary>
        public bool _joinedNewGuild;
        /// <summary>
        /// Guild id for the pending apply request; it is passed to the apply callback on success
        /// and reset to 0 after any apply reply.
        /// </summary>
        public uint _applyingGuildID;
        /// <summary>
        /// Must be non-zero before a respond reply arrives, or a successful reply changes nothing;
        /// it is cleared together with _approvalType only on success.
        /// </summary>
        public UInt64 _approvingCharID;
        /// <summary>
        /// Added to the base text id of the approval message, so it also selects which message is
        /// shown.
        /// </summary>
        public uint _approvalType;
        /// <summary>
        /// Read when a member-operation reply succeeds and never reset here, so it must be set
        /// before each such request.
        /// </summary>
        public uint _operateType;
        /// <summary>
        /// True only while the quit reply clears the cached guild, so that UpdateMyGuildInfo leaves
        /// the leave message to the quit handler.
        /// </summary>
        private bool _handlingQuitReply;

        public GuildBase()
        {

        }

        /// <summary>
        /// Subscribes every handler under its numeric message id turned into a string; nothing is
        /// subscribed when the facade instance does not exist yet.
        /// </summary>
        public void RegisterProtocol()
        {
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RegisterObserver(210059.ToString(), LOBBY2CLIENT_GUILDINFO_NTF_Handler);
                Observers.Facade.Instance.RegisterObserver(210061.ToString(), LOBBY2CLIENT_GUILDAPPLY_NTF_Handler);
                Observers.Facade.Instance.RegisterObserver(210060.ToString(), LOBBY2CLIENT_GUILDMEMBER_NTF_Handler);
                Observers.Facade.Instance.RegisterObserver(210071.ToString(), LOBBY2CLIENT_GUILDSTATE_NTF_Handler);
                Observers.Facade.Instance.RegisterObserver(210041.ToString(), LOBBY2CLIENT_GETGUILDLIST_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210043.ToString(), LOBBY2CLIENT_CREATEGUILD_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210051.ToString(), LOBBY2CLIENT_QUITGUILD_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210045.ToString(), LOBBY2CLIENT_APPLYGUILD_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210047.ToString(), LOBBY2CLIENT_APPLYGUILDRESPOND_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210049.ToString(), LOBBY2CLIENT_GETGUILDAPPLYLIST_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210053.ToString(), LOBBY2CLIENT_OPERATEGUILDMEMBER_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210055.ToString(), LOBBY2CLIENT_MODIFYGUILDTEXT_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210057.ToString(), LOBBY2CLIENT_GETGUILDMEMBERLIST_RET_Handler);
                Observers.Facade.Instance.RegisterObserver(210070.ToString(), LOBBY2CLIENT_GETGUILDSTATE_RET_Handler);
            }
        }

        /// <summary>
        /// Removes the same id and handler pairs as RegisterProtocol; method group delegates built
        /// from the same instance and method compare equal, so the removal finds the subscribed
        /// entries.
        /// </summary>
        public void RemoveProtocol()
        {
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(210059.ToString(), LOBBY2CLIENT_GUILDINFO_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver(210061.ToString(), LOBBY2CLIENT_GUILDAPPLY_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver(210060.ToString(), LOBBY2CLIENT_GUILDMEMBER_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver(210071.ToString(), LOBBY2CLIENT_GUILDSTATE_NTF_Handler);
                Observers.Facade.Instance.RemoveObserver(210041.ToString(), LOBBY2CLIENT_GETGUILDLIST_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210043.ToString(), LOBBY2CLIENT_CREATEGUILD_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210051.ToString(), LOBBY2CLIENT_QUITGUILD_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210045.ToString(), LOBBY2CLIENT_APPLYGUILD_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210047.ToString(), LOBBY2CLIENT_APPLYGUILDRESPOND_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210049.ToString(), LOBBY2CLIENT_GETGUILDAPPLYLIST_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210053.ToString(), LOBBY2CLIENT_OPERATEGUILDMEMBER_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210055.ToString(), LOBBY2CLIENT_MODIFYGUILDTEXT_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210057.ToString(), LOBBY2CLIENT_GETGUILDMEMBERLIST_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210070.ToString(), LOBBY2CLIENT_GETGUILDSTATE_RET_Handler);
            }
        }

        /// <summary>
        /// Pushed guild info replaces the cached info; a push that begins a membership also sets up
        /// the territories unless a create request is in flight.
        /// </summary>
        bool LOBBY2CLIENT_GUILDINFO_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GuildInfo_Ntf guildInfo = note.Body as LOBBY2CLIENT_GuildInfo_Ntf;
            // This call recomputes _joinedNewGuild, so the check below has to come after it.
            UpdateMyGuildInfo(new GuildInfo(guildInfo.info));

            // 第一次加入，或者重新加入公会，都需要初始化领地地图
            if (_joinedNewGuild == true)
            {
                // 创建公会成功也会走这个分支，这不是我们想要的结果
                // 所以必须排除在外
                if (_isCreatingGuild == false)
                {
                    OnJoinedGuildSuccess();
                }
            }
            return true;
        }

        /// <summary>
        /// One new application is appended to the cached approvals, then the list view and the main
        /// reminder state are refreshed.
        /// </summary>
        bool LOBBY2CLIENT_GUILDAPPLY_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GuildApply_Ntf guildApply = note.Body as LOBBY2CLIENT_GuildApply_Ntf;
            GuildProxy.instance.AddApproval(guildApply.apply);
            RefreshApprovalList();
            GuildController.instance.RefreshMainReminderStat();
            return true;
        }

        /// <summary>
        /// Only the member carried in the notice is updated in the cache before the member list is
        /// redrawn.
        /// </summary>
        bool LOBBY2CLIENT_GUILDMEMBER_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GuildMember_Ntf guildMember = note.Body as LOBBY2CLIENT_GuildMember_Ntf;
            GuildProxy.instance.RefreshSpecificMemberInfo(guildMember.member);
            RefreshMemberList();
            return true;
        }

        bool LOBBY2CLIENT_GUILDSTATE_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GuildState_Ntf guildState = note.Body as LOBBY2CLIENT_GuildState_Ntf;
            GuildProxy.instance.SetGuildNews(guildState.item);
            RefreshGuildNews();
            return true;
        }

        /// <summary>
        /// The new page is stored before the list callback fires and before the list view opens, so
        /// both see the same page.
        /// </summary>
        bool LOBBY2CLIENT_GETGUILDLIST_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GetGuildList_Ret guildList = note.Body as LOBBY2CLIENT_GetGuildList_Ret;
            // The old list is emptied and dropped before the reply's list is adopted.
            if (_lstGuilds != null)
            {
                _lstGuilds.Clear();
                _lstGuilds = null;
            }

            _totalPage = guildList.totalpage;
            _currentGuildPage = guildList.page;
            _lstGuilds = guildList.items;

            RefreshGuildList();
            // The list view is opened on every list reply, including replies for later pages.
            UI.UIMgr.instance.Open<View.GuildListView>("ui/guild/guild_list_view");
            return true;
        }

        /// <summary>
        /// On success the joined setup runs here, since the info notice skips it while
        /// _isCreatingGuild is true; on failure the result code itself is used as the text id.
        /// </summary>
        bool LOBBY2CLIENT_CREATEGUILD_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_CreateGuild_Ret createRet = note.Body as LOBBY2CLIENT_CreateGuild_Ret;
            emLobby2ClientErr err = (emLobby2ClientErr)createRet.ret;

            switch (err)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    Util.Alert.FlyWordsProperty(GameBase.Language.Language.GetLanguageById(14409920));
                    // Sets up the territories and fires joinedGuildHandler before the guild view
                    // opens.
                    OnJoinedGuildSuccess();
                    // 这是一个特殊的界面关闭，需要从公会列表界面转到公会界面
                    UI.UIMgr.instance.Open<Zenlavio.Guild.View.GuildView>("ui/guild/guild_view");
                    break;

                default:
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(createRet.ret));
                    break;
            }

            // Cleared on both outcomes so that a later info notice can again trigger the join
            // setup.
            _isCreatingGuild = false;
            return true;
        }

        /// <summary>
        /// On success the cached guild is cleared first and the leave message is shown once, using
        /// the type from the reply.
        /// </summary>
        bool LOBBY2CLIENT_QUITGUILD_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_QuitGuild_Ret quitRet = note.Body as LOBBY2CLIENT_QuitGuild_Ret;
            emLobby2ClientErr err = (emLobby2ClientErr)quitRet.ret;

            switch (err)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    // Clears the cached clan, then shows the quit-specific message and notifies
                    // the screens once.
                    _handlingQuitReply = true;
                    // With _handlingQuitReply true, the leftGuild branch in UpdateMyGuildInfo
                    // still clears the proxy and refreshes the shop, but skips
                    // OnLeftGuildSuccess(1).
                    UpdateMyGuildInfo(null);
                    _handlingQuitReply = false;
                    // The reply type picks the text; for example type 2 gives text id 14409909 + 2
                    // = 14409911.
                    OnLeftGuildSuccess(quitRet.type);
                    break;

                default:
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(quitRet.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// Success reports the guild id that the caller stored before sending, because the reply
        /// data is not read for it.
        /// </summary>
        bool LOBBY2CLIENT_APPLYGUILD_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_ApplyGuild_Ret applyRet = note.Body as LOBBY2CLIENT_ApplyGuild_Ret;
            emLobby2ClientErr err = (emLobby2ClientErr)applyRet.ret;

            switch (err)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    OnApplySuccess(_applyingGuildID);
                    break;

                default:
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(applyRet.ret));
                    break;
            }

            // Reset after success and after failure, so a later reply cannot reuse a stale id.
            _applyingGuildID = 0;
            return true;
        }

        /// <summary>
        /// The approval result is applied only when a character id was stored; a success with
        /// _approvingCharID at 0 does nothing.
        /// </summary>
        bool LOBBY2CLIENT_APPLYGUILDRESPOND_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_ApplyGuildRespond_Ret arpRet = note.Body as LOBBY2CLIENT_ApplyGuildRespond_Ret;
            emLobby2ClientErr err = (emLobby2ClientErr)arpRet.ret;

            switch (err)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    // The proxy is updated before the message and callbacks, so listeners read the
                    // changed approval list.
                    if (_approvingCharID > 0)
                    {
                        GuildProxy.instance.OnMemberApproved(_approvalType);
                        OnMemberApproved(_approvalType);
                        GuildController.instance.RefreshMainReminderStat();
                        // Cleared only on success; after an error the stored approval context
                        // stays as it was.
                        _approvingCharID = 0;
                        _approvalType = 0;
                    }
                    break;

                default:
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(arpRet.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// On failure the approvals are not replaced and retrieveApprovalListFailedHandler fires
        /// after the error text.
        /// </summary>
        bool LOBBY2CLIENT_GETGUILDAPPLYLIST_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GetGuildApplyList_Ret arlRet = note.Body as LOBBY2CLIENT_GetGuildApplyList_Ret;
            emLobby2ClientErr err = (emLobby2ClientErr)arlRet.ret;

            switch (err)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    GuildProxy.instance.SetApprovalList(arlRet.member);
                    RefreshApprovalList();
                    GuildController.instance.RefreshMainReminderStat();
                    break;

                default:
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(arlRet.ret));
                    OnGetApprovalListFailed();
                    break;
            }

            return true;
        }

        /// <summary>
        /// Success text and callback depend on _operateType, which was stored before the request.
        /// </summary>
        bool LOBBY2CLIENT_OPERATEGUILDMEMBER_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_OperateGuildMember_Ret ogmRet = note.Body as LOBBY2CLIENT_OperateGuildMember_Ret;
            emLobby2ClientErr err = (emLobby2ClientErr)ogmRet.ret;

            switch (err)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    OnOperateMemberSuccess(_operateType);
                    break;

                default:
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(ogmRet.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// Only the success callback fires here; the new text reaches the cache through a later
        /// guild-info notice.
        /// </summary>
        bool LOBBY2CLIENT_MODIFYGUILDTEXT_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_ModifyGuildText_Ret mgtRet = note.Body as LOBBY2CLIENT_ModifyGuildText_Ret;
            emLobby2ClientErr err = (emLobby2ClientErr)mgtRet.ret;

            switch (err)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    OnModifiedGuildTextSuccess();
                    break;

                default:
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(mgtRet.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// The whole cached member list is replaced, unlike the member notice, which updates a
        /// single entry.
        /// </summary>
        bool LOBBY2CLIENT_GETGUILDMEMBERLIST_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GetGuildMemberList_Ret gmlRet = note.Body as LOBBY2CLIENT_GetGuildMemberList_Ret;
            emLobby2ClientErr err = (emLobby2ClientErr)gmlRet.ret;

            switch (err)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    GuildProxy.instance.SetGuildMemberList(gmlRet.member);
                    RefreshMemberList();
                    break;

                default:
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(gmlRet.ret));
                    break;
            }

            return true;
        }

        /// <summary>
        /// Follows the same path as the state notice, setting the news in the proxy before the news
        /// callback fires.
        /// </summary>
        bool LOBBY2CLIENT_GETGUILDSTATE_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GetGuildState_Ret gsRet = note.Body as LOBBY2CLIENT_GetGuildState_Ret;
            emLobby2ClientErr err = (emLobby2ClientErr)gsRet.ret;

            switch (err)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    GuildProxy.instance.SetGuildNews(gsRet.item);
                    RefreshGuildNews();
                    break;

                default:
                    Util.Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(gsRet.ret));
                    break;
            }
            return true;
        }

        void RefreshGuildNews()
        {
            CallRefreshDelegate(GuildController.instance.refreshGuildNewsHandler);
        }

        /// <summary>
        /// Every change flag is computed while the old info is still cached, then the new info is
        /// stored, then the callbacks fire, so they all read the new value.
        /// </summary>
        void UpdateMyGuildInfo(GuildInfo newInfo)
        {
            // A null old value means no guild is cached, and a null newInfo means the player has
            // no guild now.
            GuildInfo oldInfo = GuildProxy.instance.MyGuildInfo;

            bool ritualChanged = false;        // 祭祀
            bool contentChanged = false;       // 声明
            bool lvChanged = false;            // 等级
            bool leaderChanged = false;        // 会长
            bool myPositionChanged = false;    // 我的职位
            // Reset at the start so that a plain update never carries a stale join flag.
            _joinedNewGuild = false;           // 加入新公会
            bool leftGuild = false;            // 离开的公会
            bool memberChanged = false;        // 成员数量
            bool techChanged = false;          // 科技等级，热度
            bool shopChanged = false;          // 商店开启状态

            if (oldInfo != null)
            {
                if (newInfo != null)
                {
                    if (oldInfo.todayRitualProgress != newInfo.todayRitualProgress)
                    {
                        ritualChanged = true;
                    }
                    if (oldInfo.notice != newInfo.notice || oldInfo.manifesto != newInfo.manifesto)
                    {
                        contentChanged = true;
                    }
                    // A level change also refreshes the shop limits; for example level 3 to level
                    // 4 sets both lvChanged and shopChanged, while an exp-only change sets just
                    // lvChanged.
                    if (oldInfo.level != newInfo.level)
                    {
                        lvChanged = true;
                        shopChanged = true;
                    }
                    if (oldInfo.exp != newInfo.exp)
                    {
                        lvChanged = true;
                    }
                    if (oldInfo.leader != newInfo.leader)
                    {
                        leaderChanged = true;
                    }
                    if (oldInfo.myPosition != newInfo.myPosition)
                    {
                        myPositionChanged = true;
                    }
                    if (oldInfo.memberCount != newInfo.memberCount)
                    {
                        memberChanged = true;
                    }
                    if (oldInfo.techLevel != newInfo.techLevel || oldInfo.techExp != newInfo.techExp)
                    {
                        techChanged = true;
                    }
                }
                else
                {
                    // Losing the guild wipes all guild data in the proxy before MyGuildInfo is set
                    // to null.
                    leftGuild = true;
                    GuildProxy.instance.ClearAllGuildInfo();
                    shopChanged = true;
                }
            }
            else
            {
                // Going from no guild to a guild marks a new membership and sends the war-info
                // request.
                if (newInfo != null)
                {
                    _joinedNewGuild = true;
                    GuildController.instance.SendRetrieveWarInfoRequest();
                }
                // Set even when both old and new are null, so the shop limits are refreshed on
                // every call that finds no cached guild.
                shopChanged = true;
            }

            // Stored before any callback runs, so the leave callback already sees MyGuildInfo as
            // null.
            GuildProxy.instance.MyGuildInfo = newInfo;

            if (shopChanged)
            {
                Shop.Controller.ShopController.instance.RefreshShopGoodsRestrict(FunctionType.GuildShop);
            }

            if (ritualChanged)
            {
                GuildController.instance.RefreshGuildRitualProgress();
            }
            if (contentChanged)
            {
                CallRefreshDelegate(GuildController.instance.refreshGuildTextHandler);
            }
            if (lvChanged)
            {
                GuildController.instance.RefreshGuildLevelExp();
            }
            if (leaderChanged)
            {
                CallRefreshDelegate(GuildController.instance.refreshGuildLeaderHandler);
            }
            if (myPositionChanged)
            {
                CallRefreshDelegate(GuildController.instance.refreshMyPositionHandler);
                GuildController.instance.RefreshMainReminderStat();
            }
            if (techChanged)
            {
                CallRefreshDelegate(GuildController.instance.refreshGuildTechHandler);
            }
            // A leave that was not caused by a quit reply shows the message with type 1, text id
            // 14409910.
            if (leftGuild && !_handlingQuitReply)
            {
                OnLeftGuildSuccess(1);
            }
            if (memberChanged)
            {
                // A change in member count fires refreshGuildLvExpHandler, the same delegate used
                // by no other flag.
                CallRefreshDelegate(GuildController.instance.refreshGuildLvExpHandler);
            }
        }

        void RefreshGuildList()
        {
            CallRefreshDelegate(GuildController.instance.refreshGuildListHandler);
        }

        /// <summary>
        /// The territories are set up before joinedGuildHandler fires, so listeners can read them.
        /// </summary>
        void OnJoinedGuildSuccess()
        {
            GuildProxy.instance.InitTerritories();

            CallRefreshDelegate(GuildController.instance.joinedGuildHandler);
        }

        /// <summary>
        /// The text id is the base 14409909 plus leftType, and the message appears before
        /// leftGuildHandler fires.
        /// </summary>
        void OnLeftGuildSuccess(uint leftType)
        {
            Alert.FlyWordsProperty(GameBase.Language.Language.GetLanguageById(14409909 + leftType));
            CallRefreshDelegate(GuildController.instance.leftGuildHandler);
        }

        /// <summary>
        /// Takes the guild id as an argument, so it needs its own null check rather than
        /// CallRefreshDelegate.
        /// </summary>
        void OnApplySuccess(uint applyingGuildID)
        {
            if (GuildController.instance.applyGuildHandler != null)
            {
                GuildController.instance.applyGuildHandler(applyingGuildID);
            }
        }

        void OnMemberApproved(uint approvalType)
        {
            // The text id is 14409920 plus approvalType; for example type 1 gives 14409921.
            Alert.FlyWordsProperty(GameBase.Language.Language.GetLanguageById(14409920 + approvalType));
            CallRefreshDelegate(GuildController.instance.approvalSuccessHandler);
        }

        void OnOperateMemberSuccess(uint operType)
        {
            // The text id is 14409922 plus operType; for example operType 3 gives 14409925.
            Alert.FlyWordsProperty(GameBase.Language.Language.GetLanguageById(14409922 + operType));
            CallRefreshDelegate(GuildController.instance.operateMemberSuccessHandler);
        }

        void RefreshApprovalList()
        {
            CallRefreshDelegate(GuildController.instance.refreshGuildApprovalHandler);
        }

        void OnGetApprovalListFailed()
        {
            CallRefreshDelegate(GuildController.instance.retrieveApprovalListFailedHandler);
        }

        void OnModifiedGuildTextSuccess()
        {
            CallRefreshDelegate(GuildController.instance.modifiedGuildTextSuccessHandler);
        }

        void RefreshMemberList()
        {
            CallRefreshDelegate(GuildController.instance.refreshGuildMemberHandler);
        }

        /// <summary>
        /// Skips the call when no listener is attached, so a delegate without subscribers is not
        /// treated as an error.
        /// </summary>
        void CallRefreshDelegate(DelegatesDefine.VOID_VOID_delegate dlg)
        {
            if (dlg != null)
            {
                dlg();
            }
        }
    }
}
