/*
 * Drives the cross-server team war lobby: a not-in-team panel with search and create, and an
 * in-team panel with seat models, ready or fight buttons, an open-room toggle and an auto-start
 * countdown. The view subscribes to ServerTeamWarController, FriendController and GameProxy events
 * in RegisterDelegates, fills its player, times and score labels right away, and removes the same
 * handlers in UnregisterDelegates. Team membership is kept locally in _isInTeam, flipped by the
 * enter and leave events, and RefreshInTeamStat switches panels from it. Member refreshes read
 * seats from ServerTeamWarProxy, recompute the team bonus and all-ready state, and start or stop a
 * one-second repeating countdown that makes the leader begin the fight when it reaches zero.
 */
using System;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Friend;
using Zenlavio.Friend.Controller;
using Zenlavio.Friend.Model;
using Zenlavio.Friend.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Map.View.ArrangeHelper;
using Zenlavio.Protocol;
using Zenlavio.ServerTeamWar.Controller;
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.TeamBattle.View;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.ServerTeamWar.View
{
    public class ServerTeamMainView : BaseDraggableView
    {
        /// <summary>
        /// RealClose passes this path to UIMgr.instance.Close.
        /// </summary>
        public const string PrefabPath = "ui/server_team_war/server_team_main_view";
        
        #region MonoBehaviours

        public UILabel lbTitle;
        public UILabel lbRankingBtn;
        public UILabel lbSearchTeamBtn;
        public UILabel lbCreateTeamBtn;
        public UILabel lbSearchTeamDesc;
        public UILabel lbCreateTeamDesc;
        public UILabel lbHint;
        public UILabel lbShopBtn;
        public UILabel lbInviteAllBtn;
        public UILabel lbReadyBtn;
        public UILabel lbFightBtn;
        public UITexture texBg;
        public UILabel lbRoomStatToggle;
        public UILabel lbPlayerName;
        public UILabel lbVip;
        public UILabel lbPower;
        public UILabel lbRemainTimes;
        public UILabel lbPoint;
        public UILabel lbRenown;
        public UILabel lbTeamBonus;
        public UILabel lbCountDownToStartBattle;
        public UITexture texHeroModel;
        
        public GameObject nodeNotInTeam;
        public GameObject nodeInTeam;
        public GameObject btnReady;
        public GameObject btnFight;
        public UIToggle toggleRoomOpenStat;
        
        /// <summary>
        /// Seat widgets indexed from 0; RefreshMembers and ClickShowPlayerDetail read proxy
        /// position index + 1 for each, and the list count also feeds the full-team check in
        /// RefreshMembers.
        /// </summary>
        public List<ArrangePlayerItemSubNode> _seatNodes;

        #endregion

        #region private fields
        
        /// <summary>
        /// Set by EnterTeam and cleared by LeaveTeam; it picks which panel is shown and whether
        /// closing asks to quit the team instead.
        /// </summary>
        private bool _isInTeam;
        /// <summary>
        /// Member picked in ClickShowPlayerDetail, held until ShowMemberDetail uses it for the
        /// detail window and then clears it.
        /// </summary>
        private ClientServerTeamPlayer _checkingPlayer;
        /// <summary>
        /// Last all-ready state applied to the countdown, so RefreshMembers only starts or stops
        /// the countdown when this state changes.
        /// </summary>
        private bool _allReady;
        /// <summary>
        /// Seconds left before auto-start, lowered by one on each DoCountDown tick.
        /// </summary>
        private int _countDown;
        
        #endregion

        #region Functions

        protected override void InitFixedObjects()
        {
            // Static texts come from language ids; the hint also takes GameData's
            // ServerTeamWarHonorDoubleTimeDisp as its argument.
            lbTitle.text = Language.GetLanguageById(14830001);
            lbRankingBtn.text = Language.GetLanguageById(14831001);
            lbSearchTeamBtn.text = Language.GetLanguageById(14831002);
            lbCreateTeamBtn.text = Language.GetLanguageById(14831003);
            lbSearchTeamDesc.text = Language.GetLanguageById(14831004);
            lbCreateTeamDesc.text = Language.GetLanguageById(14831005);
            lbHint.text = Language.GetLanguageById(14831006, GameData.GetGameData().ServerTeamWarHonorDoubleTimeDisp);
            lbShopBtn.text = Language.GetLanguageById(14831007);
            lbInviteAllBtn.text = Language.GetLanguageById(14831008);
            lbFightBtn.text = Language.GetLanguageById(14831009);
            lbRoomStatToggle.text = Language.GetLanguageById(14831015);

            texBg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/panjun_bg");

            // The room starts shown as open; RefreshTeamOpenStat later sets it from the closed
            // flag it receives.
            toggleRoomOpenStat.value = true;

            // Requests honor ranking data as the view opens, with the flag false, unlike
            // ClickRanking which passes true.
            ServerTeamWarController.instance.SendRetrieveHonorRankRequest(false);

            // On a fresh instance _isInTeam is false, so this shows the not-in-team panel until
            // EnterTeam runs.
            RefreshInTeamStat();
        }

        protected override void RegisterDelegates()
        {
            ServerTeamWarController.instance.enterTeamDelegate += EnterTeam;
            ServerTeamWarController.instance.leaveTeamDelegate += LeaveTeam;

            ServerTeamWarController.instance.refreshMembersDelegate += RefreshMembers;
            ServerTeamWarController.instance.refreshMyReadyStatDelegate += RefreshReadyStat;
            ServerTeamWarController.instance.refreshTeamOpenStatDelegate += RefreshTeamOpenStat;
            ServerTeamWarController.instance.refreshMyRankingDelegate += RefreshPointAndRenown;
            // Any firing of the friend detail event while registered runs ShowMemberDetail, which
            // relies on _checkingPlayer set by ClickShowPlayerDetail.
            FriendController.instance.openFriendDetailDelegate += ShowMemberDetail;   
            
            //刷新购买挑战次数界面
            GameProxy.instance.refreshPurchaseTimesDelegate += RefreshRemainTimes;
            
            //刷新VIP
            GameProxy.instance.setRefreshCountHandler += SetRefreshCountHandler;
            // Win-times changes redo the player info because the VIP label text is built from the
            // VIP level and the ServerTeamWarWinTimes refresh count.
            GameProxy.instance.refreshServerTeamWinTimesHandler += RefreshPlayerInfo;

            // Fills the labels once at registration so they are correct before any event arrives.
            RefreshPlayerInfo();
            RefreshRemainTimes();
            RefreshPointAndRenown();
        }

        protected override void UnregisterDelegates()
        {
            // Mirrors RegisterDelegates handler for handler, so the singletons stop calling into
            // this view once it unregisters.
            ServerTeamWarController.instance.enterTeamDelegate -= EnterTeam;
            ServerTeamWarController.instance.leaveTeamDelegate -= LeaveTeam;

            ServerTeamWarController.instance.refreshMembersDelegate -= RefreshMembers;
            ServerTeamWarController.instance.refreshMyReadyStatDelegate -= RefreshReadyStat;
            ServerTeamWarController.instance.refreshTeamOpenStatDelegate -= RefreshTeamOpenStat;
            ServerTeamWarController.instance.refreshMyRankingDelegate -= RefreshPointAndRenown;
            FriendController.instance.openFriendDetailDelegate -= ShowMemberDetail;
            GameProxy.instance.refreshPurchaseTimesDelegate -= RefreshRemainTimes;
            GameProxy.instance.setRefreshCountHandler -= SetRefreshCountHandler;
            GameProxy.instance.refreshServerTeamWinTimesHandler -= RefreshPlayerInfo;

        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        #region Node Control

        /// <summary>
        /// Swaps two seats after a drag: it sends the change-position request with both seats'
        /// player ids, then swaps the hero and player ids on the two nodes at once without waiting
        /// for a reply; equal seats do nothing. Example: dragging seat 0 onto seat 2 sends (0, id0,
        /// 2, id2), and node 0 then shows node 2's model and node 2 shows node 0's.
        /// </summary>
        public override void ChangeHeroSeat(int seatFrom, int seatTo)
        {
            if (seatFrom == seatTo)
                return;
            ArrangePlayerItemSubNode node1 = _seatNodes[seatFrom];
            ArrangePlayerItemSubNode node2 = _seatNodes[seatTo];
            // Node 1's ids are saved first because SetModel on node 1 overwrites them before node
            // 2 is set.
            uint heroId = node1.HeroId;
            ulong playerId = node1.PlayerId;
            Debug.LogWarning(string.Format("{0},{1} - {2},{3}", seatFrom, playerId, seatTo, node2.PlayerId));
            ServerTeamWarController.instance.SendChangePosRequest((byte)seatFrom, node1.PlayerId, (byte)seatTo, node2.PlayerId);
            node1.SetModel(node2.HeroId, node2.PlayerId);
            node2.SetModel(heroId, playerId);
        }

        /// <summary>
        /// Shows one player on the seat at player.pos, using the photo as hero id and the char id
        /// as player id.
        /// </summary>
        public void AddPlayer(ClientServerTeamPlayer player)
        {
            _seatNodes[(int)player.pos].SetModel(player.battle_player.photo, player.battle_player.charId);
        }

        /// <summary>
        /// Clears one seat by setting zero hero and player ids.
        /// </summary>
        public override void RemoveHeroSeat(int seatTarget)
        {
            _seatNodes[seatTarget].SetModel(0, 0);
        }

        /// <summary>
        /// Rebuilds name, VIP text, power and the half-body hero material from GameProxy's
        /// PlayerInfo; the body comes from HeroData for the current avatar id.
        /// </summary>
        private void RefreshPlayerInfo()
        {
            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
            
            lbPlayerName.text = playerInfo.FullName;

            lbVip.text = ServerTeamWarProxy.instance.GetVipAndRank(playerInfo.GetBaseRes(EBaseResType.VipLevel), GameProxy.instance.GetRefreshCount(ERefershType.ServerTeamWarWinTimes));
            
            // Power is PlayerEffect formatted through UIUtil.ParseResCount.
            lbPower.text = Language.GetLanguageById(14830002, UIUtil.ParseResCount(GameProxy.instance.PlayerInfo.PlayerEffect));

            HeroData hd = HeroData.GetHeroData(playerInfo.GetBaseRes(EBaseResType.AvatarId));
            texHeroModel.material = HeroUtil.LoadHeroBodyMat(hd.halfBody);
        }

        /// <summary>
        /// Shows exactly one of the two panels; in a team it also picks the action button and its
        /// ready text, and hides the countdown until RefreshMembers finds everyone ready.
        /// </summary>
        private void RefreshInTeamStat()
        {
            nodeNotInTeam.SetActive(!_isInTeam);
            nodeInTeam.SetActive(_isInTeam);
            if (_isInTeam)
            {
                RefreshLeaderStat();
                RefreshReadyStat();
                lbCountDownToStartBattle.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The leader gets the fight button and every other member the ready button; the two are
        /// never shown together.
        /// </summary>
        private void RefreshLeaderStat()
        {
            if (ServerTeamWarProxy.instance.IsLeader())
            {
                btnFight.SetActive(true);
                btnReady.SetActive(false);
            }
            else
            {
                btnFight.SetActive(false);
                btnReady.SetActive(true);
            }
        }

        /// <summary>
        /// A ticked toggle means open, so the request sends the inverse as the closed flag;
        /// unticking the toggle sends true.
        /// </summary>
        public void ToggleRoomStat()
        {
            ServerTeamWarController.instance.SendTeamCloseRequest(!toggleRoomOpenStat.value);
        }

        #endregion

        #region On Clicks

        public void ClickRanking()
        {
            ServerTeamWarController.instance.SendRetrieveHonorRankRequest(true);
        }
        
        public void ClickSearchTeam()
        {
            ServerTeamWarController.instance.TryJoinTeam(0);
        }

        /// <summary>
        /// Opens the team battle friend help view and sets its function to ServerTeamWar.
        /// </summary>
        public void ClickInviteFriend(ArrangePlayerItemSubNode node)
        {
            TeamBattleFriendHelpView helpView = UIMgr.instance.Open<TeamBattleFriendHelpView>("ui/team_battle/team_battle_friend_help_view");
            helpView.SetFunc(FunctionType.ServerTeamWar);
        }

        public void ClickCreateTeam()
        {
            ServerTeamWarController.instance.TryCreateTeam();
        }

        public void ClickReady()
        {
            ServerTeamWarController.instance.TryReady();
        }

        /// <summary>
        /// Stops the auto-start countdown and hides its label before asking to begin, so
        /// DoCountDown cannot fire a second TryBeginFight.
        /// </summary>
        public void ClickFight()
        {
            this.CancelInvoke();
            lbCountDownToStartBattle.gameObject.SetActive(false);
            ServerTeamWarController.instance.TryBeginFight();
        }

        public void ClickBuyTimes()
        {
            ServerTeamWarController.instance.TryBuyTimes();
        }

        public void ClickShop()
        {
            GameProxy.instance.OpenFunctionWindow(FunctionType.ServerTeamWarShop, 0);
        }

        /// <summary>
        /// Only the leader's click sends the invite-all request; other members' clicks do nothing.
        /// </summary>
        public void ClickInviteAll()
        {
            if (ServerTeamWarProxy.instance.IsLeader())
            {
                ServerTeamWarController.instance.TryInviteAll();
            }
        }

        /// <summary>
        /// Finds the seat from the parent HeroDragDropContainer and looks up the member at seat +
        /// 1. CurrentClientFriendInfo is cleared before the relationship request, and
        /// ShowMemberDetail, subscribed to openFriendDetailDelegate, later reads _checkingPlayer.
        /// </summary>
        public void ClickShowPlayerDetail(PlayerDragDropItem node)
        {
            HeroDragDropContainer container =
                node.transform.parent.GetComponent<HeroDragDropContainer>();
            // A drag item that is not under a seat container is ignored.
            if(container == null)
                return;
            int seat = container.seatIndex;
            _checkingPlayer = ServerTeamWarProxy.instance.GetPlayerAtPos((byte)(seat + 1));
            FriendProxy.instance.CurrentClientFriendInfo = null;
            FriendController.instance.RequestFriendRelationship(_checkingPlayer.battle_player.charId);
        }

        /// <summary>
        /// While in a team, closing only asks for confirmation and then quits the team; this method
        /// does not close the view in that case. Out of a team, the base close runs.
        /// </summary>
        public override void ClickClose()
        {
            if (_isInTeam)
            {
                Alert.ConfirmWithClose(String.Empty, Language.GetLanguageById(14830901), () =>
                {
                    ServerTeamWarController.instance.TryQuitTeam();
                }, null);
            }
            else
            {
                base.ClickClose();
            }
        }

        public void ClickHelp()
        {
            Alert.Help(900008002);
        }
        
		#endregion

        /// <summary>
        /// Entered through enterTeamDelegate; it does not fill the seats, which RefreshMembers
        /// does.
        /// </summary>
        public void EnterTeam()
        {
            _isInTeam = true;
            RefreshInTeamStat();
        }

        /// <summary>
        /// Empties every seat before switching back to the not-in-team panel.
        /// </summary>
        private void LeaveTeam()
        {
            for (int i = 0, max = _seatNodes.Count; i < max; i++)
            {
                _seatNodes[i].SetModel(0, 0);
            }
            _isInTeam = false;
            RefreshInTeamStat();
        }

        /// <summary>
        /// Walks every seat, reading proxy position i + 1, placing each member's model or clearing
        /// empty seats. Members that are neither robot nor leader count toward the bonus, and any
        /// empty seat or unready member clears allReady. Example: a leader, two ready humans, a
        /// ready robot and one empty seat give num 2 and allReady false.
        /// </summary>
        private void RefreshMembers()
        {
            ClientServerTeamPlayer player;
            //计算队伍奖励
            int num = 0;
            bool allReady = true;
            for (int i = 0, max = _seatNodes.Count; i < max; i++)
            {
                player = ServerTeamWarProxy.instance.GetPlayerAtPos((byte)(i + 1));
                if (player == null)
                {
                    _seatNodes[i].SetModel(0, 0);
                    allReady = false;
                }
                else
                {
                    _seatNodes[i].SetModel(player.battle_player.photo, player.battle_player.charId);
                    //机器人不加分
                    //队长不加分
                    if (!player.isrobot && !player.isleader)
                    {
                        num++;
                    }
                    if (!player.isready)
                    {
                        allReady = false;
                    }
                }
            }
            //检查是否人已坐满
            if (_seatNodes.Count < 5)
            {
                // allReady also stays false when fewer than five seat nodes exist, so a smaller
                // layout never auto-starts.
                allReady = false;
            }
            // Only a change of the all-ready state touches the countdown, so repeated refreshes
            // while everyone is ready do not restart it.
            if (_allReady != allReady)
            {
                RefreshAllReadyStat(allReady);
            }
            // Leader-dependent buttons and the room toggle are recomputed on every member refresh.
            RefreshLeaderStat();
            
            RefreshOpenRoomToggle();
            
            player = null;
            
            // Bonus is num times serverTeamSourceBonusPerMember; e.g. 2 counted members and a
            // per-member value of 10 show 20.
            lbTeamBonus.text = Language.GetLanguageById(14831018, num * GameData.GetGameData().serverTeamSourceBonusPerMember);
        }

        private void RefreshOpenRoomToggle()
        {
            toggleRoomOpenStat.gameObject.SetActive(ServerTeamWarProxy.instance.IsLeader());
        }

        private void RefreshReadyStat()
        {
            if (ServerTeamWarProxy.instance.ImReady())
            {
                lbReadyBtn.text = Language.GetLanguageById(14831011);
            }
            else
            {
                lbReadyBtn.text = Language.GetLanguageById(14831010);
            }
        }

        /// <summary>
        /// Opens FriendInfoView with _checkingPlayer converted to friend info plus the three
        /// relationship flags, then clears _checkingPlayer so each pick is used once.
        /// </summary>
        void ShowMemberDetail(bool isFriend, bool black, bool apply)
        {
            FriendInfoView view = UIMgr.instance.Open<FriendInfoView>(FriendInfoView.m_strPrefabPath);
            view.SetServerTeamMemberInfo(
                FriendUtil.ConvertServerTeamPlayerToFriendInfo(_checkingPlayer),
                isFriend,
                black, 
                apply);
            _checkingPlayer = null;
        }

        /// <summary>
        /// The event reports closed while the toggle shows open, so the toggle takes the inverse.
        /// </summary>
        private void RefreshTeamOpenStat(bool closed)
        {
            toggleRoomOpenStat.value = !closed;
        }
        
        /// <summary>
        /// Score and honor come from base resources; the renown text also carries the player's
        /// ranking from ServerTeamWarProxy.
        /// </summary>
        private void RefreshPointAndRenown()
        {
            lbPoint.text = Language.GetLanguageById(14831012, GameProxy.instance.GetBaseRes(EBaseResType.ServerTeamScore));

            lbRenown.text = Language.GetLanguageById(14831013, GameProxy.instance.GetBaseRes(EBaseResType.ServerTeamHonor), ServerTeamWarProxy.instance.GetMyRanking());
        }

        /// <summary>
        /// A change of state cancels every pending invoke on this view first. When ready, the
        /// countdown restarts from GameData's ServerTeamWarCountDownAfterAllReady; otherwise the
        /// label is hidden.
        /// </summary>
        private void RefreshAllReadyStat(bool ready)
        {
            if(_allReady != ready)
                CancelInvoke();
            _allReady = ready;
            if (ready)
            {
                _countDown = GameData.GetGameData().ServerTeamWarCountDownAfterAllReady;
                lbCountDownToStartBattle.text = Language.GetLanguageById(14830906, _countDown);
                lbCountDownToStartBattle.gameObject.SetActive(true);
                // With zero delay the first decrement comes right away, so a configured 5 shows 4
                // almost at once and reaches 0 about four seconds later.
                InvokeRepeating("DoCountDown", 0f, 1f);
            }
            else
            {
                lbCountDownToStartBattle.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// One tick: lowers the count and updates the label; at zero the leader requests the fight,
        /// and on every client the countdown stops and the label hides.
        /// </summary>
        private void DoCountDown()
        {
            --_countDown;
            if (_countDown == 0)
            {
                if (ServerTeamWarProxy.instance.IsLeader())
                {
                    ServerTeamWarController.instance.TryBeginFight();
                }
                // This resets _allReady to false, so a later RefreshMembers that still sees
                // everyone ready starts a fresh countdown.
                RefreshAllReadyStat(false);
                CancelInvoke();
            }
            else
            {
                lbCountDownToStartBattle.text =Language.GetLanguageById(14830906, _countDown);
            }
        }

        /// <summary>
        /// Only the reward-times refresh type updates this view; other types are ignored.
        /// </summary>
        private void SetRefreshCountHandler(ERefershType type, uint value)
        {
            switch (type)
            {
                case ERefershType.ServerTeamWarCanGetRewardTimes:
                    RefreshRemainTimes();
                    break;
            }
        }

        private void RefreshRemainTimes()
        {
            lbRemainTimes.text = Language.GetLanguageById(14831014, ServerTeamWarProxy.instance.GetRemainRewardTimes());
        }

        #endregion
    }
}
