/*
 * Runs the team battle screen: a chat panel with team, guild and world tabs, boss status, a
 * join-request list shown only to the team leader, and the treasure-box reward popup. Awake builds
 * the chat tab map and the request dictionary, seeds the chat from the proxy's history, and
 * subscribes to proxy events; OnDestroy removes those subscriptions and the HP observer added in
 * Start. Every chat message is first stored in a per-tab list in _chatListDic and gets a row only
 * when its tab is the current one. Switching tabs destroys all rows and rebuilds them from that
 * tab's list. Request rows are tracked by character id in _requesterDic so that a repeat request
 * replaces the existing row.
 */
#region using

using Zenlavio;
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Chat.Controller;
using Zenlavio.Chat.Model;
using Zenlavio.Friend.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Model;
using Zenlavio.Helper;
using Zenlavio.Hero.Model;
using Zenlavio.Item.Model;
using Zenlavio.Protocol;
using Zenlavio.TeamBattle.Controller;
using Zenlavio.TeamBattle.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;
using Language = GameBase.Language;
#endregion

namespace Zenlavio.TeamBattle.View.Battle
{
    public class TeamBattleView : MonoBehaviour
    {
        public const string PrefabPath = "ui/team_battle/team_battle_view";
        public const string BoxDownPath = "eff/treasure_down";
        public const string BoxOpenPath = "eff/treasure_open";

        /// <summary>
        /// Recent chat history captured once in Awake, capped at MAX_SHOW_NUMBER entries, used only
        /// to seed the tabs.
        /// </summary>
        private List<ClientChatInfo> _showChatList;

        public GameObject core;

        public List<UIToggle> m_toggleList;

        public UIScrollView m_chatScrollView;
        public GameObject chatRootMover;
        public UITable m_chatTable;
        public TeamChatTempView m_teamChatTemp;

        public UIInput m_lbInput;
        public UILabel m_lbContent;
        public UILabel labelSend;

        public UILabel m_lbKillCount;
        public UILabel m_lbBossName;
        public UILabel m_lbLevel;
        public UISlider m_sliderHp;

        public UIScrollView m_requestScrollView;
        public UITable m_requestTable;
        public TeamBattleRequestView m_requestTempView;
        /// <summary>
        /// Caps both the seeded history and the number of rows kept in the chat table.
        /// </summary>
        private const int MAX_SHOW_NUMBER = 30;
        /// <summary>
        /// Index of the selected chat tab. It is also the key into _chatListDic and matches the
        /// values in _chatTypeDic.
        /// </summary>
        int _currentIndex;
        /// <summary>
        /// Messages kept per tab index. This list is not capped, unlike the rows shown on screen.
        /// </summary>
        private Dictionary<uint, List<ClientChatInfo>> _chatListDic;
        /// <summary>
        /// Maps a chat type value to a tab index: Team to 0, Guild to 1, World to 2.
        /// </summary>
        private Dictionary<uint, uint> _chatTypeDic;

        public UILabel m_lbAgree;
        public UILabel m_lbRefuse;
        /// <summary>
        /// Request row views keyed by requester character id, so agree and refuse can find and
        /// destroy the row.
        /// </summary>
        private Dictionary<ulong, TeamBattleRequestView> _requesterDic;

        public UILabel m_lbReward;
        public Transform m_transformReward;
        public Transform m_transformStart;
        public Transform m_transformEnd;
        public Transform m_transformContainer;

        #region monobehaviour

        void Awake()
        {
            // Captures history before the dictionaries exist. DynamicCreateChatList reads it only
            // after the tab map below has been filled.
            SetShowChatList();
            _chatListDic = new Dictionary<uint, List<ClientChatInfo>>();
            _chatTypeDic = new Dictionary<uint, uint>();
            _requesterDic = new Dictionary<ulong, TeamBattleRequestView>();
            _chatTypeDic.Add((uint)EChatType.Team, 0);
            _chatTypeDic.Add((uint)EChatType.Guild, 1);
            _chatTypeDic.Add((uint)EChatType.World, 2);
            Initialize();
            RegisterHeroChange();
            // Runs while _currentIndex is still 0, so only tab 0 messages get rows here. The other
            // tabs are only stored until they are selected.
            DynamicCreateChatList();
            if (TeamBattleProxy.instance.ImLeader)
            {
                CreateRequestList();
            }
        }

        #region chat

        /// <summary>
        /// Keeps the last MAX_SHOW_NUMBER messages of the proxy's list in order. For example, 45
        /// messages drop the first 15 and keep entries 15 to 44.
        /// </summary>
        private void SetShowChatList()
        {
            List<ClientChatInfo> chatInfoList = ChatProxy.instance.GetChatList();
            _showChatList = new List<ClientChatInfo>();
            for (int i = 0, count = chatInfoList.Count; i < count; i++)
            {
                if (_showChatList.Count >= MAX_SHOW_NUMBER)
                {
                    _showChatList.RemoveAt(0);
                }
                _showChatList.Add(chatInfoList[i]);
            }
        }

        #endregion

        void Start()
        {
            // Boss HP changes arrive through the observer facade rather than a proxy delegate. The
            // registration is undone in OnDestroy.
            Observers.Facade.Instance.RegisterObserver("TEAM_BATTLE_MONSTER_CHANGE_HP", ChangeMonsterHP);
            KeyboardMover.Do(chatRootMover);
            
            uint bossId = TeamBattleProxy.instance.GetBossId;
            var bossHp = TeamBattleProxy.instance.GetBossHp;
            var leftTime = TeamBattleProxy.instance.GetNeedTime;
            var count = TeamBattleProxy.instance.GetCount;
            // Shows the current boss state stored in the proxy right away, since the change event
            // only fires on later updates.
            ChangeTeamBattleMonsterHandler(bossId, bossHp, leftTime, (ushort)count);
            ClickToggleHandler(m_toggleList[0]);
            m_toggleList[0].Set(true);
            m_requestTempView.gameObject.SetActive(false);
            AddHeroHpBar();
        }

        void OnDestroy()
        {
            Observers.Facade.Instance.RemoveObserver("TEAM_BATTLE_MONSTER_CHANGE_HP", ChangeMonsterHP);
            UnRegisterTaskChange();
        }
        /// <summary>
        /// Places the reward panel over the box's on-screen position as an offset from the screen
        /// centre. It then adds one reward view per entry, each tweened over 0.8 seconds between
        /// m_transformStart and m_transformEnd.
        /// </summary>
        public void CreateBoxReward(Transform t)
        {
            List<GameResData> rewardList = TeamBattleProxy.instance.GetShowBoxRewardList();
            m_transformReward.gameObject.SetActive(true);
            // On a 1920x1080 screen, a box projected to (1200, 700) gives (1200-960, 700-540) =
            // (240, 160). The depth component of the screen point is dropped below.
            Vector3 boxPos =
                BattleCameraController.instance.battleCamera.
                    WorldToScreenPoint(t.transform.position) -
                new Vector3(Screen.width / 2, Screen.height / 2, 0);

            m_transformReward.transform.localPosition =
                new Vector3(boxPos.x, boxPos.y, 0);

            for (int i = 0, iMax = rewardList.Count; i < iMax; i++)
            {

                var goldView = GameResUtil.GetBaseResBigView(m_transformContainer, false);
                goldView.isShowTip = true;
                goldView.isEnabledCollider = true;
                goldView.isShowName = true;
                goldView.GameResData = rewardList[i];

                TweenTransform.Begin(goldView.gameObject, 0.8f, m_transformStart,
                                        m_transformEnd);
            }
        }

        /// <summary>
        /// Hides the reward panel and destroys every reward view created by CreateBoxReward.
        /// </summary>
        public void DestroyReward()
        {
            m_transformReward.gameObject.SetActive(false);
            TransformUtil.ClearChildren(m_transformContainer, true);
        }
        #endregion

        #region delegate

        /// <summary>
        /// Every delegate added here has a matching removal in UnRegisterTaskChange, which
        /// OnDestroy calls.
        /// </summary>
        void RegisterHeroChange()
        {
            ChatProxy.instance.addChatListHandler += AddChatListHandler;
            TeamBattleProxy.instance.createTeamBattleHandler += CreateTeamBattleHanlder;
            TeamBattleProxy.instance.changeTeamBattleMonsterHandler += ChangeTeamBattleMonsterHandler;
            TeamBattleProxy.instance.addTeamChatHandler += AddTeamChatHandler;
            TeamBattleProxy.instance.addRequestHanler += AddRequestHandler;
            TeamBattleProxy.instance.addHeroHpBarHandler += AddHeroHpBar;
            TeamBattleProxy.instance.removeHeroHpBarHandler += RemoveHeroHpBar;
            BattleProxy.instance.destroyTeamBattleRewardHandler += DestroyReward;
            BattleProxy.instance.createTeamBattleRewardHandler += CreateBoxReward;
        }

        void UnRegisterTaskChange()
        {
            ChatProxy.instance.addChatListHandler -= AddChatListHandler;
            TeamBattleProxy.instance.createTeamBattleHandler -= CreateTeamBattleHanlder;
            TeamBattleProxy.instance.changeTeamBattleMonsterHandler -= ChangeTeamBattleMonsterHandler;
            TeamBattleProxy.instance.addTeamChatHandler -= AddTeamChatHandler;
            TeamBattleProxy.instance.addRequestHanler -= AddRequestHandler;
            TeamBattleProxy.instance.addHeroHpBarHandler -= AddHeroHpBar;
            TeamBattleProxy.instance.removeHeroHpBarHandler -= RemoveHeroHpBar;
            BattleProxy.instance.destroyTeamBattleRewardHandler -= DestroyReward;
            BattleProxy.instance.createTeamBattleRewardHandler -= CreateBoxReward;
        }

        /// <summary>
        /// Receives the team as object and casts it. It reuses the monster handler with the team's
        /// monster index, max health, time and count.
        /// </summary>
        void CreateTeamBattleHanlder(object teamArmy)
        {
            var team = (ClientRaidTeamArmy)teamArmy;
            ChangeTeamBattleMonsterHandler(team.monsterIndex, team.maxhealth, team.needTime, (ushort)team.count);
        }

        /// <summary>
        /// Only the kill count and the boss's name and level come from these arguments. The HP bar
        /// is driven separately by ChangeMonsterHP.
        /// </summary>
        void ChangeTeamBattleMonsterHandler(uint monsterId, uint monsterHp, uint liveSecond, ushort count)
        {
            m_lbKillCount.text = Language.Language.GetLanguageById(14500301, count);
            MonsterData monsterData = MonsterData.GetMonsterData(monsterId);
            m_lbBossName.text = monsterData.monsterNameWithColor;
            m_lbLevel.text = Language.Language.GetLanguageById(10100567, monsterData.monsterLv);
        }

        void AddHeroHpBar()
        {
            m_sliderHp.gameObject.SetActive(true);
        }

        void RemoveHeroHpBar()
        {
            m_sliderHp.gameObject.SetActive(false);
        }

        /// <summary>
        /// Returns false without touching the slider when it is gone or hidden. This way HP updates
        /// apply only between AddHeroHpBar and RemoveHeroHpBar.
        /// </summary>
        bool ChangeMonsterHP(Observers.Interfaces.INotification note)
        {
            if (m_sliderHp == null || !m_sliderHp.gameObject.activeInHierarchy)
            {
                return false;
            }
            m_sliderHp.value = TeamBattleProxy.instance.GetBossHpScale();
            return true;
        }

        #endregion

        #region  event

        void Initialize()
        {
            labelSend.text = Language.Language.GetLanguageById(10161001);
            m_lbContent.text = Language.Language.GetLanguageById(10161002);
            m_lbAgree.text = Language.Language.GetLanguageById(14500306);
            m_lbRefuse.text = Language.Language.GetLanguageById(14500307);
            m_lbReward.text = Language.Language.GetLanguageById(14500309);
            // The tab labels and shared toggle group are set only when exactly three toggles are
            // wired, in the Team, Guild, World order used by _chatTypeDic.
            if (m_toggleList.Count == 3)
            {
               UIToggle toggle;
                var groupIndex = UIMgr.ToggleGroupIndex;
                toggle = m_toggleList[0];
                toggle.GetComponentInChildren<UILabel>().text = Language.Language.GetLanguageById(10160004);
                toggle.group = groupIndex;
                toggle = m_toggleList[1];
                toggle.GetComponentInChildren<UILabel>().text = Language.Language.GetLanguageById(10160003);
                toggle.group = groupIndex;
                toggle = m_toggleList[2];
                toggle.GetComponentInChildren<UILabel>().text = Language.Language.GetLanguageById(10160001);
                toggle.group = groupIndex;
            }
        }
        /// <summary>
        /// Toggle callbacks fire for the toggle being turned off as well. Only the newly checked
        /// one proceeds.
        /// </summary>
        public void ClickToggleHandler(UIToggle uiToggle)
        {
            if (uiToggle.value == false)
            {
                return;
            }
            int currentIndex = m_toggleList.IndexOf(uiToggle);
            switch (currentIndex)
            {
                // The guild tab needs guild membership. Without it, the previous tab is checked
                // again and the chat rows are left as they were.
                case 1:
                    bool hasGuild = GuildProxy.instance.MyGuildInfo != null;
                    if (!hasGuild)
                    {
                        Alert.FlyWordErr(Language.Language.GetLanguageById(10161018));
                        m_toggleList[_currentIndex].value = true;
                        return;
                    }
                    break;
            }
            TransformUtil.ClearChildren(m_chatTable.transform, true);
            _currentIndex = currentIndex;
            // A tab that has never received a message has no list, so it stays empty and no
            // reposition is needed.
            if (!_chatListDic.ContainsKey((uint)_currentIndex)) return;
            for (int i = 0, count = _chatListDic[(uint)_currentIndex].Count; i < count; i++)
            {
                addChatToList(_chatListDic[(uint)_currentIndex][i], false);
            }
            m_chatTable.Reposition();
            m_chatScrollView.ResetPosition();
        }

        /// <summary>
        /// Wraps a local text as a system team message. Stored UTF-8 encoded, it goes through the
        /// same path as received chat. Empty text is ignored.
        /// </summary>
        void AddTeamChatHandler(string rewardStr, bool showEffect)
        {
            if (rewardStr.Length == 0) return;
            ClientChatInfo chatInfo = new ClientChatInfo();
            chatInfo.chatTxt = System.Text.Encoding.UTF8.GetBytes(rewardStr);
            chatInfo.chatType = (uint)EChatType.Team;
            chatInfo.issystem = 1;
            addChatInfoToDic(chatInfo, showEffect);
            m_chatTable.Reposition();
            m_chatScrollView.ResetPosition();
        }

        /// <summary>
        /// Appends the given requesters without clearing; a requester already listed has the older
        /// row destroyed and replaced by the newest view.
        /// </summary>
        void AddRequestHandler(Dictionary<ulong, TeamBattlePlayerInfo> requestDic)
        {
            foreach (ulong key in requestDic.Keys)
            {
                var requester = default(TeamBattlePlayerInfo);
                // Rows are built per entry through addRequesterToList, whose dictionary step
                // replaces any row already shown for the same id.
                if (!requestDic.TryGetValue(key, out requester)) continue;
                addRequesterToList(requester);
            }
            m_requestTable.Reposition();
            m_requestScrollView.ResetPosition();
        }

        /// <summary>
        /// Builds the full request list from the proxy, clearing the table first. Awake calls it
        /// only for the team leader.
        /// </summary>
        void CreateRequestList()
        {
            TransformUtil.ClearChildren(m_requestTable.transform, true);
            Dictionary<ulong, TeamBattlePlayerInfo> requestDic = TeamBattleProxy.instance.RequestDic;
            foreach (ulong key in requestDic.Keys)
            {
                var requester = default(TeamBattlePlayerInfo);
                if (!requestDic.TryGetValue(key, out requester)) continue;
                addRequesterToList(requester);
            }
            m_requestTable.Reposition();
            m_requestScrollView.ResetPosition();
        }

        /// <summary>
        /// Clones the hidden template row under the request table. The row's view is keyed by the
        /// requester's character id.
        /// </summary>
        void addRequesterToList(TeamBattlePlayerInfo requestPlayer)
        {
            var list = Instantiate(m_requestTempView.gameObject) as GameObject;
            list.gameObject.AddComponent<UIDragScrollView>();
            list.gameObject.SetActive(true);
            list.transform.SetParent(m_requestTable.transform, false);
            list.transform.localScale = Vector3.one;
            list.transform.localPosition = Vector3.zero;
            list.transform.localRotation = Quaternion.identity;
            var requestTempView = list.GetComponent<TeamBattleRequestView>();
            requestTempView.SetRequestData(requestPlayer);
            AddRequesterViewToDic(requestPlayer.crti.charId, requestTempView);
        }

        /// <summary>
        /// Destroys the row for the id and drops it from the dictionary. Agree, refuse and
        /// duplicate replacement all route through here.
        /// </summary>
        void RemoveRequesterFromList(ulong key)
        {
            var requesterTempView = default(TeamBattleRequestView);
            _requesterDic.TryGetValue(key, out requesterTempView);
            Destroy(requesterTempView.gameObject);
            RemoveRequesterViewFromDic(key);
        }

        /// <summary>
        /// When the id is already present, its older row is destroyed before the new view is
        /// stored. This keeps one row per requester and avoids a duplicate-key exception from Add.
        /// </summary>
        void AddRequesterViewToDic(ulong key, TeamBattleRequestView requesterTempView)
        {
            if (_requesterDic.ContainsKey(key))
            {
                RemoveRequesterFromList(key);
            }
            _requesterDic.Add(key, requesterTempView);
        }

        void RemoveRequesterViewFromDic(ulong key)
        {
            var requesterTempView = default(TeamBattleRequestView);
            if (_requesterDic.TryGetValue(key, out requesterTempView))
            {
                _requesterDic.Remove(key);
            }
        }

        /// <summary>
        /// The template is active only while rows are cloned and is hidden again afterwards.
        /// </summary>
        void DynamicCreateChatList()
        {
            m_teamChatTemp.gameObject.SetActive(true);
            for (int i = 0, count = _showChatList.Count; i < count; i++)
            {
                ClientChatInfo chatInfo = _showChatList[i];
                addChatInfoToDic(chatInfo);
            }
            m_chatTable.Reposition();
            m_chatScrollView.ResetPosition();
            m_teamChatTemp.gameObject.SetActive(false);
        }

        /// <summary>
        /// Files a message under its tab. A chat type missing from _chatTypeDic leaves the out
        /// value 0 and lands on tab 0. A row is added only if that tab is showing.
        /// </summary>
        void addChatInfoToDic(ClientChatInfo chatInfo, bool showEffct = false)
        {
            var chatType = 0u;
            _chatTypeDic.TryGetValue(chatInfo.chatType, out chatType);
            List<ClientChatInfo> chatList;
            if (!_chatListDic.ContainsKey(chatType))
            {
                chatList = new List<ClientChatInfo>();
                _chatListDic[chatType] = chatList;
            }
            else
            {
                chatList = _chatListDic[chatType];
            }
            chatList.Add(chatInfo);
            if (chatType == _currentIndex)
            {
                addChatToList(chatInfo, showEffct);
            }
        }

        /// <summary>
        /// Rows from senders that FriendProxy rejects are stored but never drawn.
        /// </summary>
        void addChatToList(ClientChatInfo chatInfo, bool showEffct = false)
        {
            if (!FriendProxy.instance.CanShowChat(chatInfo.srcCharId)) return;
            var itemList = m_chatTable.GetChildList();
            // At the cap, the oldest row is destroyed immediately rather than at frame end, so the
            // following Reposition no longer counts it.
            if (itemList.Count >= MAX_SHOW_NUMBER)
            {
                DestroyImmediate(itemList[0].gameObject);
            }
            var list = Instantiate(m_teamChatTemp.gameObject) as GameObject;
            list.gameObject.AddComponent<UIDragScrollView>();
            list.gameObject.SetActive(true);
            list.transform.SetParent(m_chatTable.transform, false);
            TeamChatTempView teamChatTempView = list.GetComponent<TeamChatTempView>();
            teamChatTempView.setData(chatInfo, showEffct);
            var boxCollider = teamChatTempView.GetComponent<BoxCollider>();
            // Sizes the drag collider to the message bubble's background so the whole bubble
            // scrolls the view.
            boxCollider.size = new Vector3(teamChatTempView.chatItemView.back.width, teamChatTempView.chatItemView.back.height);
            boxCollider.center = new Vector3(boxCollider.center.x, -20);
        }

        /// <summary>
        /// Private messages are excluded from this panel. Every other type is filed by
        /// addChatInfoToDic.
        /// </summary>
        void AddChatListHandler(ClientChatInfo chatInfo)
        {

            if (chatInfo.chatType == (uint)EChatType.Private) return;
            addChatInfoToDic(chatInfo);
            m_chatTable.Reposition();
            m_chatScrollView.ResetPosition();
        }

        /// <summary>
        /// Finds the chat type whose tab index equals the current tab and sends on that channel. It
        /// falls back to World if no entry matches. Team messages carry the leader id as the
        /// target; the others send 0.
        /// </summary>
        public void ClickSendHandler()
        {
            var chatType = (uint)EChatType.World;
            var currentIndex = 0u;
            foreach (uint chatKey in _chatTypeDic.Keys)
            {
                if (_chatTypeDic.TryGetValue(chatKey, out currentIndex)
                    && _currentIndex == currentIndex)
                {
                    chatType = chatKey;
                }
            }

            string chatInputStr = m_lbInput.value;
            switch (chatType)
            {
                case (uint)EChatType.Team:
                    ChatController.instance.C2SSendChat(chatType, chatInputStr, TeamBattleProxy.instance.GetLeaderId(), EChatKind.Normal);
                    break;
                default:
                    ChatController.instance.C2SSendChat(chatType, chatInputStr, 0, EChatKind.Normal);
                    break;
            }
            // The input is cleared right after the send request, whatever the outcome.
            m_lbInput.value = string.Empty;
        }

        public void ClickCloseBtn()
        {
            Alert.ConfirmWithClose(string.Empty, Language.Language.GetLanguageById(10310101),
                ConfirmExitBattle, () => { });
        }

        /// <summary>
        /// Removes the row locally before the agree request is sent, so the row does not wait on
        /// the server reply.
        /// </summary>
        public void ClickAgreeBtn(ulong key)
        {
            RemoveRequesterFromList(key);
            TeamBattleController.instance.C2SOptRaidTeam(RaidTeamOpt.RTO_AGREE,
                key,
                TeamBattleProxy.instance.GetLeaderId());
        }

        public void ClickRefuseBtn(ulong key)
        {
            RemoveRequesterFromList(key);
            TeamBattleController.instance.C2SOptRaidTeam(RaidTeamOpt.RTO_REFUSE,
                key,
                TeamBattleProxy.instance.GetLeaderId());
        }

        public void ClickBoxBtn()
        {
            UIMgr.instance.Open<TeamBattleRewardView>("ui/team_battle/team_battle_reward_view");
        }


        /// <summary>
        /// Sends a cancel for the local player's own character id to the team leader, after
        /// requesting the player list.
        /// </summary>
        void ConfirmExitBattle()
        {
            GameController.instance.RequestPlayerList();
            TeamBattleController.instance.C2SOptRaidTeam(RaidTeamOpt.RTO_CANCEL,
                GameProxy.instance.PlayerInfo.charId,
                TeamBattleProxy.instance.GetLeaderId());
        }
        #endregion
    }
}
