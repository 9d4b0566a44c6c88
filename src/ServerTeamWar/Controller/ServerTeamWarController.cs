/*
 * A Unity MonoBehaviour singleton that runs the client side of the server team war. Public Try and
 * Send methods check the daily open window, then build and send request protocols. Handlers
 * registered with the observer facade under numeric ids react to replies and notifications. The
 * current team id is kept here, while member, ready and ranking data live in ServerTeamWarProxy,
 * which the handlers update before firing the view delegates. A fight-result notification stores
 * the battle report that the report methods read round by round, and DoEndBattleProc closes the
 * battle and shows its result.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.UI;
using Observers.FacadeExpand;
using Observers;
using Observers.Interfaces;
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.ServerTeamWar.View;
using GameBase.Protocol;
using Zenlavio.Protocol;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Vip.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Refresh.Model;
using Zenlavio.Battle.Model;
using Zenlavio.Battle.View;
using System;
using Zenlavio.Friend.View;
using Zenlavio.Tips.View;
namespace Zenlavio.ServerTeamWar.Controller
{
    public class ServerTeamWarController : MonoBehaviour
    {
        #region 单例
        /// <summary>
        /// Assigned in Awake. Other classes reach the controller only through this field.
        /// </summary>
        public static ServerTeamWarController instance;
        #endregion

        #region 委托
        /// <summary>
        /// Hooks for views. Each one is invoked only when non-null, and only after the controller
        /// or proxy data it announces has been updated.
        /// </summary>
        public DelegatesDefine.VOID_VOID_delegate enterTeamDelegate;
        public DelegatesDefine.VOID_VOID_delegate leaveTeamDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshMembersDelegate;
        public DelegatesDefine.VOID_VOID_delegate refreshMyReadyStatDelegate;
        public DelegatesDefine.VOID_VOID_delegate battleStartDelegate;
        /// <summary>
        /// Receives the isclose flag from the close notification unchanged.
        /// </summary>
        public DelegatesDefine.VOID_BOOL_delegate refreshTeamOpenStatDelegate;
        /// <summary>
        /// Fired for an only-mine honor rank reply and again at the end of a battle.
        /// </summary>
        public DelegatesDefine.VOID_VOID_delegate refreshMyRankingDelegate;
        public DelegatesDefine.VOID_VOID_delegate openRankingViewDelegate;
        #endregion

        #region 数据
        /// <summary>
        /// Zero means not in a team, which is what IsInTeam tests. It is set by create and join
        /// successes and cleared by a quit success or by a quit notification for the local player.
        /// SendTeamOperationRequest and SendInviteFriendRequest send it as the team id.
        /// </summary>
        private uint _currentTeamId;

        /// <summary>
        /// Replaced by each fight-result notification. The report accessors return null, 0 or false
        /// while it is null.
        /// </summary>
        private ServerTeamWarInfo _battleInfo;
        /// <summary>
        /// The round currently being replayed, chosen by SetTurnDetailByRound and read by
        /// GetMemberBodyByRound and IsAutoLeft.
        /// </summary>
        private ServerTeamTurnInfo _currentTurnInfo;
        /// <summary>
        /// Holds the map sub type and reward list for the result view. It is rebuilt only when a
        /// fight result arrives while the main view is open.
        /// </summary>
        private BattleStartInfo _bInfo;
        public ServerTeamTurnInfo CurrentTurnInfo { get { return _currentTurnInfo; } }

        /// <summary>
        /// Returns the round before the given one, so round 3 reads GetRound(2). Round 0 has no
        /// predecessor and gives null, and so does a missing report.
        /// </summary>
        public ServerTeamTurnInfo PrevTurnInfo(int round)
        {
            if (_battleInfo == null || round == 0)
                return null;
            return _battleInfo.GetRound(round - 1);
        }

        /// <summary>
        /// Gives false instead of throwing when no report has arrived yet.
        /// </summary>
        public bool IsWin
        {
            get
            {
                return _battleInfo != null && _battleInfo.IsWin;
            }
        }

        public List<string> MvpNames
        {
            get
            {
                if (_battleInfo != null)
                    return _battleInfo.MvpNames;
                return null;
            }
        }
        #endregion

        #region 接口
        /// <summary>
        /// A second controller throws here instead of taking over instance.
        /// </summary>
        void Awake()
        {
            if (instance != null)
            {
                throw new System.Exception("ServerTeamWarController must be singleton");
            }
            instance = this;
        }
        /// <summary>
        /// Registration here is paired with removal in OnDestroy, so the handlers are only
        /// registered while this component exists.
        /// </summary>
        void Start()
        {
            RegisterProtocol();
        }

        void OnDestroy()
        {
            UnregisterProtocol();
        }
        #endregion

        #region 注册骨架协议
        /// <summary>
        /// Each id is registered under its decimal string. Any pair added here must be mirrored in
        /// UnregisterProtocol with the same name and handler.
        /// </summary>
        void RegisterProtocol()
        {
            Observers.Facade.Instance.RegisterObserver(210371.ToString(), LOBBY2CLIENT_SERVERTEAMOP_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(210376.ToString(), LOBBY2CLIENT_SERVERTEAMINVITEFRIEND_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(210385.ToString(), LOBBY2CLIENT_SERVERTEAMGETHONORRANK_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(210374.ToString(), LOBBY2CLIENT_SERVERTEAMPLAYERS_NTF_Handler);
            Observers.Facade.Instance.RegisterObserver(210373.ToString(), LOBBY2CLIENT_SERVERTEAMCLOSE_NTF_Handler);
            Observers.Facade.Instance.RegisterObserver(210377.ToString(), LOBBY2CLIENT_SERVERTEAMINVITED_NTF_Handler);
            Observers.Facade.Instance.RegisterObserver(210379.ToString(), LOBBY2CLIENT_SERVERTEAMCHANGEPOS_NTF_Handler);
            Observers.Facade.Instance.RegisterObserver(210383.ToString(), LOBBY2CLIENT_SERVERTEAMDOREADY_NTF_Handler);
            Observers.Facade.Instance.RegisterObserver(210380.ToString(), LOBBY2CLIENT_SERVERTEAMWAITFIGHT_NTF_Handler);
            Observers.Facade.Instance.RegisterObserver(210381.ToString(), LOBBY2CLIENT_SERVERTEAMFIGHTRESULT_NTF_Handler);
            Observers.Facade.Instance.RegisterObserver(210382.ToString(), LOBBY2CLIENT_SERVERTEAMQUIT_NTF_Handler);
        }
        void UnregisterProtocol()
        {
            // When the facade is already gone there is nothing to remove from, so the method
            // returns early.
            if (Observers.Facade.Instance == null)
                return;
            Observers.Facade.Instance.RemoveObserver(210371.ToString(), LOBBY2CLIENT_SERVERTEAMOP_RET_Handler);
            Observers.Facade.Instance.RemoveObserver(210376.ToString(), LOBBY2CLIENT_SERVERTEAMINVITEFRIEND_RET_Handler);
            Observers.Facade.Instance.RemoveObserver(210385.ToString(), LOBBY2CLIENT_SERVERTEAMGETHONORRANK_RET_Handler);
            Observers.Facade.Instance.RemoveObserver(210374.ToString(), LOBBY2CLIENT_SERVERTEAMPLAYERS_NTF_Handler);
            Observers.Facade.Instance.RemoveObserver(210373.ToString(), LOBBY2CLIENT_SERVERTEAMCLOSE_NTF_Handler);
            Observers.Facade.Instance.RemoveObserver(210377.ToString(), LOBBY2CLIENT_SERVERTEAMINVITED_NTF_Handler);
            Observers.Facade.Instance.RemoveObserver(210379.ToString(), LOBBY2CLIENT_SERVERTEAMCHANGEPOS_NTF_Handler);
            Observers.Facade.Instance.RemoveObserver(210383.ToString(), LOBBY2CLIENT_SERVERTEAMDOREADY_NTF_Handler);
            Observers.Facade.Instance.RemoveObserver(210380.ToString(), LOBBY2CLIENT_SERVERTEAMWAITFIGHT_NTF_Handler);
            Observers.Facade.Instance.RemoveObserver(210381.ToString(), LOBBY2CLIENT_SERVERTEAMFIGHTRESULT_NTF_Handler);
            Observers.Facade.Instance.RemoveObserver(210382.ToString(), LOBBY2CLIENT_SERVERTEAMQUIT_NTF_Handler);
        }
        #endregion

        #region 请求
        /// <summary>
        /// Create and quit skip the CanOpenServerTeamWar window check that the other team
        /// operations make, so they can be sent at any time of day.
        /// </summary>
        public void TryCreateTeam()
        {
            SendTeamOperationRequest(EServerTeamOpType.EServerTeamOpType_Create);
        }
        /// <summary>
        /// Outside the window the request is dropped after a confirm dialog; CanOpenServerTeamWar
        /// has already flown its own message. showAlert holds the send itself. It runs at once
        /// while reward times remain; at zero or below it runs only as the confirm action of a
        /// dialog.
        /// </summary>
        public void TryBeginFight()
        {
            if (!CanOpenServerTeamWar())
            {
                Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(348), null);
                return;
            }
            Action showAlert = () =>
            {
                SendTeamOperationRequest(EServerTeamOpType.EServerTeamOpType_BeginFight);
            };
            if (ServerTeamWarProxy.instance.GetRemainRewardTimes() <= 0)
            {
                Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(14830907), showAlert, null);
            }
            else
            {
                showAlert();
            }
        }
        /// <summary>
        /// Follows the same window check and reward-times confirm as TryBeginFight, but sends
        /// DoReady.
        /// </summary>
        public void TryReady()
        {
            if (!CanOpenServerTeamWar())
            {
                Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(348), null);
                return;
            }
            Action showAlert = () =>
            {
                SendTeamOperationRequest(EServerTeamOpType.EServerTeamOpType_DoReady);
            };
            if (ServerTeamWarProxy.instance.GetRemainRewardTimes() <= 0)
            {
                Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(14830907), showAlert, null);
            }
            else
            {
                showAlert();
            }
        }
        public void TryInviteAll()
        {
            if (!CanOpenServerTeamWar())
            {
                Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(348), null);
                return;
            }
            SendTeamOperationRequest(EServerTeamOpType.EServerTeamOpType_InviteAll);
        }
        /// <summary>
        /// The team id usually comes from an invitation. Being nonzero, it overrides _currentTeamId
        /// in the request.
        /// </summary>
        public void TryJoinTeam(uint teamId)
        {
            if (!CanOpenServerTeamWar())
            {
                Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(348), null);
                return;
            }
            SendTeamOperationRequest(EServerTeamOpType.EServerTeamOpType_Join, teamId);
        }
        public void TryQuitTeam()
        {
            SendTeamOperationRequest(EServerTeamOpType.EServerTeamOpType_Quit);
        }
        /// <summary>
        /// Passes 0 as the team id so the request falls back to the current team. Only this method
        /// passes a memberId.
        /// </summary>
        public void TryKickMember(ulong memberId)
        {
            if (!CanOpenServerTeamWar())
            {
                Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(348), null);
                return;
            }
            SendTeamOperationRequest(EServerTeamOpType.EServerTeamOpType_Kick, 0, memberId);
        }
        //对队伍的操作
        void SendTeamOperationRequest(EServerTeamOpType type, uint teamId = 0, ulong memberId = 0)
        {
            // A nonzero teamId argument wins, and zero falls back to _currentTeamId, which is
            // itself 0 outside a team. memberId defaults to 0 for every operation except kick.
            Protocol.CLIENT2LOBBY_ServerTeamOp_Req handler = new Protocol.CLIENT2LOBBY_ServerTeamOp_Req();
            handler.type = type;
            if (teamId != 0)
            {
                handler.teamid = teamId;
            }
            else
            {
                handler.teamid = _currentTeamId;
            }
            handler.memberid = memberId;
            ProtocolProxy.Instance.SendProtocol(handler);
        }
        bool LOBBY2CLIENT_SERVERTEAMOP_RET_Handler(INotification note)
        {
            // On success, state changes by operation type. The already-in-team code is handled
            // like entering a team, without touching _currentTeamId. Any other code is shown as
            // flying text looked up with the code itself as the language id.
            LOBBY2CLIENT_ServerTeamOp_Ret data = note.Body as Protocol.LOBBY2CLIENT_ServerTeamOp_Ret;
            Protocol.emLobby2ClientErr errcode = (Protocol.emLobby2ClientErr)data.ret;
            switch (errcode)
            {
                case Protocol.emLobby2ClientErr.L2C_SUCCESS:
                    switch (data.type)
                    {
                        case EServerTeamOpType.EServerTeamOpType_Kick:
                            // After a successful kick, the FriendInfoView prefab is closed.
                            UIMgr.instance.Close(FriendInfoView.m_strPrefabPath);
                            break;
                        case EServerTeamOpType.EServerTeamOpType_Create:
                            _currentTeamId = data.teamid;
                            if (enterTeamDelegate != null)
                            {
                                enterTeamDelegate();
                            }
                            break;
                        case EServerTeamOpType.EServerTeamOpType_Join:
                            _currentTeamId = data.teamid;
                            // A join can come from the invite dialog while the main view is
                            // closed. The view is then opened and switched to team mode before the
                            // delegates fire; an already open view only receives the delegates.
                            if (!UIMgr.instance.IsOpening("ui/server_team_war/server_team_main_view"))
                            {
                                var view = UIMgr.instance.Open<ServerTeamMainView>("ui/server_team_war/server_team_main_view");
                                view.EnterTeam();
                            }
                            if (enterTeamDelegate != null)
                            {
                                enterTeamDelegate();
                            }
                            if (refreshMembersDelegate != null)
                            {
                                refreshMembersDelegate();
                            }
                            break;
                        case EServerTeamOpType.EServerTeamOpType_Quit:
                            // The id and the proxy members are cleared before leaveTeamDelegate
                            // runs, so listeners already see an empty team.
                            _currentTeamId = 0;
                            ServerTeamWarProxy.instance.ClearMembers();
                            if (leaveTeamDelegate != null)
                            {
                                leaveTeamDelegate();
                            }
                            break;
                        // No client action is taken on success for these three operations.
                        case EServerTeamOpType.EServerTeamOpType_BeginFight:

                            break;
                        case EServerTeamOpType.EServerTeamOpType_DoReady:
                            break;
                        case EServerTeamOpType.EServerTeamOpType_InviteAll:
                            break;
                    }
                    break;
                case Protocol.emLobby2ClientErr.L2C_STEAM_IN_TEAM:
                    //自己已经在队伍中时，再次点击进入队伍
                    if (enterTeamDelegate != null)
                    {
                        enterTeamDelegate();
                    }
                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(data.ret));
                    break;
            }
            return true;
        }

        bool LOBBY2CLIENT_SERVERTEAMFIGHTRESULT_NTF_Handler(INotification note)
        {
            LOBBY2CLIENT_ServerTeamFightReuslt_Ntf data = note.Body as Protocol.LOBBY2CLIENT_ServerTeamFightReuslt_Ntf;
            // The report is stored even when the main view is closed. The start info and battle
            // view, however, are only set up when that view is open.
            _battleInfo = new ServerTeamWarInfo(data.res);
            UIMgr.instance.Close("ui/server_team_war/server_team_matching_view");
            if (UIMgr.instance.IsOpening("ui/server_team_war/server_team_main_view"))
            {
                _bInfo = new BattleStartInfo();
                _bInfo.eMapSubType = Game.EMapSubType.ServerTeamWar;
                _bInfo.rewardGameResDataList = new List<Zenlavio.Game.Model.GameResData>();
                // Each reward source becomes one GameResData entry, in order. The (string)null
                // cast fixes which overload of ConvertGameResDataFromClientSource receives the
                // null.
                for (int i = 0, count = data.sources.Count; i < count; i++)
                {
                    _bInfo.rewardGameResDataList.Add(GameResUtil.ConvertGameResDataFromClientSource(data.sources[i], (string)null));
                }
                UIMgr.instance.Open<Zenlavio.ServerTeamWar.View.ServerTeamBattleView>("ui/server_team_war/server_team_battle_view");
                // The help view is closed as the battle view opens.
                UIMgr.instance.Close("ui/help_view");
                if (battleStartDelegate != null)
                {
                    battleStartDelegate();
                }
            }
            return true;
        }
        bool LOBBY2CLIENT_SERVERTEAMQUIT_NTF_Handler(INotification note)
        {
            LOBBY2CLIENT_ServerTeamQuit_Ntf data = note.Body as Protocol.LOBBY2CLIENT_ServerTeamQuit_Ntf;
            // The proxy receives the new leader position together with the removed id, and it is
            // updated for every quitter before the local-player check.
            ServerTeamWarProxy.instance.RemoveMemberById(data.quitid, data.newleaderpos);
            // When the player who quit is the local player, whether by leaving or by being kicked,
            // the client leaves the team view. For anyone else, only the member list is refreshed.
            // For the local player, _currentTeamId is also cleared on this path.
            if (data.quitid == GameProxy.instance.PlayerInfo.charId)
            {
                _currentTeamId = 0;
                if (data.iskick)
                {
                    // The extra dialog appears only when the local player was kicked; a voluntary
                    // quit just leaves the view.
                    Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(14830909), null);
                }
                if (leaveTeamDelegate != null)
                {
                    leaveTeamDelegate();
                }
            }
            else
            {
                if (refreshMembersDelegate != null)
                {
                    refreshMembersDelegate();
                }
            }
            return true;
        }

        bool LOBBY2CLIENT_SERVERTEAMWAITFIGHT_NTF_Handler(INotification note)
        {
            LOBBY2CLIENT_ServerTeamWaitFight_Ntf data = note.Body as Protocol.LOBBY2CLIENT_ServerTeamWaitFight_Ntf;
            // iscancle false opens the matching view and starts its countdown from data.seconds.
            // True closes that view and flies a message instead.
            if (!data.iscancle)
            {
                var gui = UIMgr.instance.Open<Zenlavio.ServerTeamWar.View.ServerTeamMatchingView>("ui/server_team_war/server_team_matching_view");
                gui.SetCD(data.seconds);
            }
            else
            {
                UIMgr.instance.Close("ui/server_team_war/server_team_matching_view");
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(14830902));
            }
            return true;
        }
        bool LOBBY2CLIENT_SERVERTEAMDOREADY_NTF_Handler(INotification note)
        {
            LOBBY2CLIENT_ServerTeamDoReady_Ntf data = note.Body as Protocol.LOBBY2CLIENT_ServerTeamDoReady_Ntf;
            // Any member's ready change triggers a refresh of the whole member list, not
            // refreshMyReadyStatDelegate.
            ServerTeamWarProxy.instance.UpdateReadyStatByMemberId(data.memberid, data.isready);
            if (refreshMembersDelegate != null)
            {
                refreshMembersDelegate();
            }
            return true;
        }

        //队员换位置
        public void SendChangePosRequest(byte posFrom, ulong charIdFrom, byte posTo, ulong charIdTo)
        {
            // Client positions are 0-based and are sent 1-based. Moving charIdFrom from slot 0
            // into slot 2, which charIdTo holds, sends {charIdFrom, 3} and {charIdTo, 1}, a swap.
            // A charIdTo of 0 means the target slot is empty, so only the first item is sent.
            Protocol.CLIENT2LOBBY_ServerTeamChangePos_Req handler = new Protocol.CLIENT2LOBBY_ServerTeamChangePos_Req();
            Protocol.ServerTeamPos item1 = new ServerTeamPos();
            item1.charid = charIdFrom;
            item1.pos = posTo + 1u;
            handler.item.Add(item1);
            if (charIdTo != 0)
            {
                Protocol.ServerTeamPos item2 = new ServerTeamPos();
                item2.charid = charIdTo;
                item2.pos = posFrom + 1u;
                handler.item.Add(item2);
            }
            ProtocolProxy.Instance.SendProtocol(handler);
        }

        bool LOBBY2CLIENT_SERVERTEAMCHANGEPOS_NTF_Handler(INotification note)
        {
            LOBBY2CLIENT_ServerTeamChangePos_Ntf data = note.Body as Protocol.LOBBY2CLIENT_ServerTeamChangePos_Ntf;
            // Positions come from the server's item list, not from the request that was sent.
            ServerTeamWarProxy.instance.UpdatePos(data.item);
            if (refreshMembersDelegate != null)
            {
                refreshMembersDelegate();
            }
            return true;
        }
        //被人邀请
        bool LOBBY2CLIENT_SERVERTEAMINVITED_NTF_Handler(INotification note)
        {
            // Invitations are dropped without a dialog while BattleProxy.instance is non-null or
            // the player is already in a team. The notification still counts as handled.
            if (BattleProxy.instance != null || IsInTeam())
                return true;
            LOBBY2CLIENT_ServerTeamInvited_Ntf data = note.Body as Protocol.LOBBY2CLIENT_ServerTeamInvited_Ntf;
            // The inviter's name is formatted into the text. Confirming calls TryJoinTeam, which
            // checks the open window again at that moment.
            Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(14830903, data.name), () =>
            {
                TryJoinTeam(data.teamid);
            }, null);
            return true;
        }
        //设置是否开放队伍入口
        public void SendTeamCloseRequest(bool close)
        {
            Protocol.CLIENT2LOBBY_ServerTeamClose_Req handler = new Protocol.CLIENT2LOBBY_ServerTeamClose_Req();
            handler.isclose = close;
            ProtocolProxy.Instance.SendProtocol(handler);
        }
        bool LOBBY2CLIENT_SERVERTEAMCLOSE_NTF_Handler(INotification note)
        {
            LOBBY2CLIENT_ServerTeamClose_Ntf data = note.Body as LOBBY2CLIENT_ServerTeamClose_Ntf;
            // Passes the server's isclose flag straight to the view.
            if (refreshTeamOpenStatDelegate != null)
            {
                refreshTeamOpenStatDelegate(data.isclose);
            }
            return true;
        }

        bool LOBBY2CLIENT_SERVERTEAMPLAYERS_NTF_Handler(INotification note)
        {
            LOBBY2CLIENT_ServerTeamPlayers_Ntf data = note.Body as Protocol.LOBBY2CLIENT_ServerTeamPlayers_Ntf;
            // New members from data.item go into the proxy before the views are refreshed.
            ServerTeamWarProxy.instance.AddMembers(data.item);
            if (refreshMembersDelegate != null)
            {
                refreshMembersDelegate();
            }
            return true;
        }

        //发送邀请
        public void SendInviteFriendRequest(ulong charId)
        {
            if (!CanOpenServerTeamWar())
            {
                Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(348), null);
                return;
            }
            Protocol.CLIENT2LOBBY_ServerTeamInviteFriend_Req handler = new Protocol.CLIENT2LOBBY_ServerTeamInviteFriend_Req();
            // Outside a team this sends team id 0.
            handler.teamid = _currentTeamId;
            handler.charid = charId;
            ProtocolProxy.Instance.SendProtocol(handler);
        }

        bool LOBBY2CLIENT_SERVERTEAMINVITEFRIEND_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_ServerTeamInviteFriend_Ret data = note.Body as Protocol.LOBBY2CLIENT_ServerTeamInviteFriend_Ret;
            Protocol.emLobby2ClientErr errcode = (Protocol.emLobby2ClientErr)data.ret;
            switch (errcode)
            {
                case Protocol.emLobby2ClientErr.L2C_SUCCESS:
                    // Success also uses FlyWordErr, but with a fixed language id instead of the
                    // reply code.
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(14830908));
                    break;
                default:
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(data.ret));
                    break;
            }
            return true;
        }


        //发送获取荣耀排行榜
        public void SendRetrieveHonorRankRequest(bool fullList = true)
        {
            Protocol.CLIENT2LOBBY_ServerTeamGetHonorRank_Req handler = new Protocol.CLIENT2LOBBY_ServerTeamGetHonorRank_Req();
            // The reply echoes onlymine, and the reply handler uses it to choose between a
            // ranking-entry refresh and opening the full list.
            handler.onlymine = !fullList;
            ProtocolProxy.Instance.SendProtocol(handler);
        }

        bool LOBBY2CLIENT_SERVERTEAMGETHONORRANK_RET_Handler(INotification note)
        {
            LOBBY2CLIENT_ServerTeamGetHonorRank_Ret data = note.Body as Protocol.LOBBY2CLIENT_ServerTeamGetHonorRank_Ret;
            // Honor and the player's own rank are stored on every reply. The ranking list is
            // stored, and the ranking view opened, only when the reply was not only-mine.
            GameProxy.instance.SetBaseRes(EBaseResType.ServerTeamHonor, data.myhonor);
            ServerTeamWarProxy.instance.UpdateMyRanking(data.myrank);
            if (data.onlymine)
            {
                if (refreshMyRankingDelegate != null)
                {
                    refreshMyRankingDelegate();
                }
            }
            else
            {
                ServerTeamWarProxy.instance.SetRankingList(data.item);
                UIMgr.instance.Open<Zenlavio.ServerTeamWar.View.ServerTeamWarRankingView>("ui/server_team_war/server_team_ranking_view");
            }
            return true;
        }
        #endregion

        #region 战报
        /// <summary>
        /// Without a report this returns null. Otherwise i goes unchanged to the report of the
        /// chosen side.
        /// </summary>
        internal ServerTeamMemberBattleInfo GetTeamMemberAtPos(bool isMyTeam, int i)
        {
            if (_battleInfo != null)
            {
                if (isMyTeam)
                    return _battleInfo.GetMyTeamMemberAtPos(i);
                else
                    return _battleInfo.GetOppTeamMemberAtPos(i);
            }
            return null;
        }

        /// <summary>
        /// Gives 0 rounds while no report exists.
        /// </summary>
        internal int GetTotalRound()
        {
            if (_battleInfo != null)
            {
                return _battleInfo.GetTotalRound();
            }
            return 0;
        }

        /// <summary>
        /// Must run before GetMemberBodyByRound and IsAutoLeft, which read CurrentTurnInfo. Without
        /// a report it clears the current round.
        /// </summary>
        public void SetTurnDetailByRound(int round)
        {
            if (_battleInfo != null)
            {
                _currentTurnInfo = _battleInfo.GetRound(round);
            }
            else
                _currentTurnInfo = null;
        }

        /// <summary>
        /// The result depends only on CurrentTurnInfo's fighter hero id for the chosen side, and is
        /// the empty string while no round is selected.
        /// </summary>
        public string GetMemberBodyByRound(bool myTeam, int round)
        {
            if (CurrentTurnInfo == null)
                return string.Empty;
            if (myTeam)
            {
                var hero = HeroData.GetHeroData(CurrentTurnInfo.MyTeamFighterHeroId);
                return hero.halfBody;
            }
            else
            {
                var hero = HeroData.GetHeroData(CurrentTurnInfo.OppTeamFighterHeroId);
                return hero.halfBody;
            }
        }

        /// <summary>
        /// Reads _battleInfo.IsWin, so a report must already be stored. The proxy team state is
        /// reset first, and then the battle view is swapped for the result view. That view gets 3
        /// on a win and 0 otherwise as its byte argument, plus the stored start info.
        /// </summary>
        internal void DoEndBattleProc()
        {
            //战斗结果界面
            ServerTeamWarProxy.instance.ResetTeamStatAfterBattle();
            UIMgr.instance.Close("ui/server_team_war/server_team_battle_view");
            var view = UIMgr.instance.Open<BattleResultView>(BattleResultView.PrefabPath);
            view.SetBattleResult(EBattleEndType.Normal, (byte)(_battleInfo.IsWin ? 3 : 0), _bInfo);
            if (refreshMembersDelegate != null)
            {
                refreshMembersDelegate();
            }
            if (refreshMyReadyStatDelegate != null)
            {
                refreshMyReadyStatDelegate();
            }
            if (refreshMyRankingDelegate != null)//从可参加跨服组队赛，到不可参加，使用此接口刷新下排名界面入口
            {
                refreshMyRankingDelegate();
            }
        }
        #endregion

        /// <summary>
        /// Compares the previous round's fighter slot with the current round's. Suppose round 2 had
        /// the fighter in slot 1, alive, and round 3 shows slot 2: that gives true. Had slot 1
        /// died, it gives false. Round 0, or no selected round, gives false. A selected round
        /// implies a report, since SetTurnDetailByRound clears it otherwise.
        /// </summary>
        internal bool IsAutoLeft(bool isMyTeam, int _currentRound)
        {
           
            if (_currentRound == 0 || CurrentTurnInfo == null)
                return false;
            ServerTeamTurnInfo turn = _battleInfo.GetRound(_currentRound - 1);
            if (isMyTeam)
            {
                if (turn.MyTeamFighterPos != CurrentTurnInfo.MyTeamFighterPos)
                {
                    if (!turn.MyTeamFighterDead)
                        return true;
                }               
                return false;
            }
            else
            {
                if (turn.OppTeamFighterPos != CurrentTurnInfo.OppTeamFighterPos)
                {
                    if (!turn.OppTeamFighterDead)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 尝试提示打开VIP界面已购买参赛次数
        /// </summary>
        internal void TryBuyTimes()
        {
            // The buy limit comes from the VIP data for the player's VIP level and is compared
            // with the count of times already bought.
            VipData data = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel));
            if (GameProxy.instance.GetBuyTimes(ERefershType.ServerTeamWarCanGetRewardTimes) >= data.serverTeamWarCanBuyTimes)
            {
                // When the limit is reached and ShowVip returns false, only a flying message is
                // shown. When it returns true, the recharge tips view opens with fixed content.
                if (!GameProxy.instance.ShowVip())
                {
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(14830910));
                    return;
                }
                else
                {
                    var view = UIMgr.instance.Open<RechargeTipsView>("ui/alert/recharge_tips_view");
                    view.content = GameBase.Language.Language.GetLanguageById(14830911);
                    return;
                }
            }
            else
            {
                // The price is indexed by the count already bought, so after 2 purchases it reads
                // index 2. Confirming sends the buy request for the ServerTeamWar map sub type.
                var data2 = RefreshData.GetRefreshData((ushort)ERefershType.ServerTeamWarCanGetRewardTimes);
                uint price = data2.GetrefreshValueArrByIndex(GameProxy.instance.GetBuyTimes(ERefershType.ServerTeamWarCanGetRewardTimes));
                Alert.ConfirmWithClose(string.Empty, GameBase.Language.Language.GetLanguageById(14830904, price), () =>
                    {
                        Zenlavio.Game.GameController.instance.SendBuyStageTimesRequest(Zenlavio.Game.EMapSubType.ServerTeamWar);
                    }, null);
            }
        }

        public bool CanOpenServerTeamWar()
        {
            var gameData = GameData.GetGameData();
            DateTime time = GameProxy.instance.ServerTime;
            // Server time is packed as HHMM, so 14:05 becomes 1405. Both bounds are inclusive:
            // with close 1430, 14:30 still counts as open.
            int now = time.Hour * 100 + time.Minute;
            if (now >= gameData.ServerTeamWarOpenTime && now <= gameData.ServerTeamWarCloseTime)
                return true;
            // Insert(2, ":") turns 1430 into "14:30"; a value under 1000, such as 930, is padded to
            // four digits first and gives "09:30".
            Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(14830905, gameData.ServerTeamWarOpenTime.ToString("0000").Insert(2, ":"), gameData.ServerTeamWarCloseTime.ToString("0000").Insert(2, ":")));
            return false;
        }

        /// <summary>
        /// False when the function data is missing, hidden, or needs a higher player level.
        /// Otherwise it is true while reward times remain.
        /// </summary>
        public bool ShowReminder
        {
            get
            {
                FunctionData data = FunctionData.GetFunctionData((ushort)FunctionType.ServerTeamWar);
                if (data == null || !data.isShow || data.playerLevel > GameProxy.instance.GetBaseRes(EBaseResType.Level))
                    return false;
                return ServerTeamWarProxy.instance.GetRemainRewardTimes() > 0;
            }
        }

        bool IsInTeam()
        {
            return _currentTeamId != 0;
        }
    }
}
