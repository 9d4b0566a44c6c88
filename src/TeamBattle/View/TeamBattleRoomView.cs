/*
 * Team room screen: shows a fixed number of member slots, keeps them in step with join and leave
 * events from the team proxy, and sends kick, start-timer and leave requests. Start plays the open
 * animation, sets labels, subscribes to the proxy, then builds the slots from the proxy's current
 * list. Slots are keyed 0 to total-1 in _memberTempViewDic. Slots emptied by a leaver are kept in
 * _freeSlots, and the next joiner takes the lowest of them. Only the leader sees the start button,
 * and the leader gets a different leave text. A dispose event from the proxy and the close button
 * both lead to the close animation and then closing by prefab path.
 */
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Item.Controller;
using Zenlavio.Item.View;
using Zenlavio.NewHand.Model;
using Zenlavio.Protocol;
using Zenlavio.TeamBattle.Controller;
using Zenlavio.TeamBattle.Model;
using Zenlavio.Util;
using Zenlavio.Game;
using Zenlavio.UI;
using System.Collections.Generic;
using GameBase.ResMgr;
using GameBase.Language;

namespace Zenlavio.TeamBattle.View
{
    using UnityEngine;
    /// <summary>
    /// 组队房间界面
    /// </summary>
    public class TeamBattleRoomView : MonoBehaviour
    {
        /// <summary>
        /// The main view opens this screen through this path.
        /// </summary>
        public static string PrefabPath = "ui/team_battle/team_battle_room_view";

        /// <summary>
        /// TEXTURE_BG
        /// </summary>
        public const string TEXTURE_BG = "panjun_bg";

        // 核心
        [HideInInspector]
        public GameObject core;
        // 组队网格
        [HideInInspector]
        public UIGrid m_grid;
        // 组队模板
        [HideInInspector]
        public TeamMemberTempletView m_templet;
        // 离开按钮
        [HideInInspector]
        public UILabel m_lbExitBtn;
        // 玩家开始label
        [HideInInspector]
        public UILabel m_lbStart;
        // 开始按钮
        [HideInInspector]
        public UIButton m_btnStart;
        /// <summary>
        /// 背景色
        /// </summary>
        [HideInInspector]
        public UITexture texture_bg;
        /// <summary>
        /// Maps slot index to slot view. It is recreated on each CreateMemberItems.
        /// </summary>
        private Dictionary<int, TeamMemberTempletView> _memberTempViewDic;
        /// <summary>
        /// Indices of slots emptied by RemoveMemberToList that have not been reused yet.
        /// </summary>
        private List<int> _freeSlots = new List<int>();

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
            UIUtil.PlayOpenViewAni(this.core, UIUtil.EViewAniType.NormalView);
            this.InitUI();
            this.CreateMemberItems();
        }

        /// <summary>
        /// 初始化UI内容
        /// </summary>
        private void InitUI()
        {
            this.m_templet.gameObject.SetActive(false);
            this.texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            // Both the leave caption and the start button depend on whether the local player leads
            // the team.
            int languageId = TeamBattleProxy.instance.ImLeader ? 14500208 : 14500207;
            this.m_lbExitBtn.text = Language.GetLanguageById((uint)languageId);
            this.m_lbStart.text = Language.GetLanguageById(14500212);
            this.m_btnStart.gameObject.SetActive(TeamBattleProxy.instance.ImLeader);
            // Subscribed here and removed again in OnDestroy.
            TeamBattleProxy.instance.addMemberHandler += this.AddMemberToList;
            TeamBattleProxy.instance.removeMemberHandler += this.RemoveMemberToList;
            TeamBattleProxy.instance.disposeRoomHandler += this.DisposeRoomHandler;
        }

        /// <summary>
        /// OnDestroy
        /// </summary>
        private void OnDestroy()
        {
            TeamBattleProxy.instance.addMemberHandler -= this.AddMemberToList;
            TeamBattleProxy.instance.removeMemberHandler -= this.RemoveMemberToList;
            TeamBattleProxy.instance.disposeRoomHandler -= this.DisposeRoomHandler;
        }
        /// <summary>
        /// 创建成员
        /// </summary>
        private void CreateMemberItems()
        {
            // Old rows are cleared first so a rebuild does not leave extra slots in the grid.
            DestroyMemberView();
            List<ClientRaidTeamInfo> FriendList = TeamBattleProxy.instance.GetFriendList();
            _memberTempViewDic = new Dictionary<int, TeamMemberTempletView>();
            _freeSlots.Clear();
            uint totalCount = TeamBattleProxy.instance.GetTotalCount();
            // Example: a total of 4 with 2 members in the proxy list fills slots 0 and 1 and
            // leaves slots 2 and 3 empty.
            for(int i =0;i < totalCount;i++)
            {
                var ht = Instantiate(this.m_templet.gameObject) as GameObject;
                ht.gameObject.SetActive(true);
                ht.transform.SetParent(this.m_grid.transform, false);    //ht为生成的GameObject
                ht.transform.localPosition = Vector3.zero;
                ht.transform.localScale = Vector3.one;
                ht.transform.localRotation = Quaternion.identity;
                TeamMemberTempletView memberTempView = ht.GetComponent<TeamMemberTempletView>();
                AddMemberViewToDic(i, memberTempView);
                if (i < FriendList.Count)
                {
                    // Each list entry is wrapped in a TeamBattlePlayerInfo before it is shown.
                    TeamBattlePlayerInfo tbpInfo = new TeamBattlePlayerInfo(FriendList[i]);
                    memberTempView.setMemberData(tbpInfo);
                        continue;
                }
                // Slots beyond the member list are shown empty by passing null.
                memberTempView.setMemberData(null);
            }
            this.m_grid.Reposition();
        }

        /// <summary>
        /// An existing key is removed first so that Add does not throw. The method always returns
        /// true.
        /// </summary>
        private bool AddMemberViewToDic(int key, TeamMemberTempletView tempView)
        {
            if(_memberTempViewDic.ContainsKey(key))
            {
                RemoveMemberViewToDic(key);
            }
            _memberTempViewDic.Add(key, tempView);
            return true;
        }

        private void RemoveMemberToList(ulong charId)
        {
            TeamMemberTempletView tempView = null;
            // Every slot holding the leaving id is emptied, and its index goes into _freeSlots
            // only once, even if the event repeats.
            foreach (int key in _memberTempViewDic.Keys)
            {
                if (_memberTempViewDic.TryGetValue(key, out tempView))
                {
                    if (tempView.charId == charId)
                    {
                        tempView.setMemberData(null);  
                        if (!_freeSlots.Contains(key)) _freeSlots.Add(key);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the key if it is present and returns true either way.
        /// </summary>
        private bool RemoveMemberViewToDic(int key)
        {
            TeamMemberTempletView tempView = null;
            if (_memberTempViewDic.TryGetValue(key, out tempView))
            {
                _memberTempViewDic.Remove(key);
            }
            return true;
        }

        /// <summary>
        /// 向队伍中添加队员
        /// </summary>
        public  void AddMemberToList(TeamBattlePlayerInfo playerInfo)
        {
            List<ClientRaidTeamInfo> FriendList = TeamBattleProxy.instance.GetFriendList();
            TeamMemberTempletView tempView = null;
            // The newest member goes into the lowest slot freed by a leaver; if there is none, into
            // the slot at the last index of the current list, so the
            // proxy list must already include them. An empty list gives index -1 and nothing
            // changes.
            int slot = FriendList.Count - 1;
            if (_freeSlots.Count > 0)
            {
                // Sorting puts the lowest free slot at index 0. Example: with slots 0 to 3 full,
                // the member in slot 1 leaves, so _freeSlots is [1] and the next joiner goes to
                // slot 1. With no free slot and a proxy list of 3, the joiner goes to slot 2.
                _freeSlots.Sort();
                slot = _freeSlots[0];
                _freeSlots.RemoveAt(0);
            }
            // A slot index that is not in the dictionary is skipped, and only the grid is
            // repositioned.
            if(_memberTempViewDic.TryGetValue(slot, out tempView))
            {
                tempView.setMemberData(playerInfo);
            }
            this.m_grid.Reposition();
        }

        /// <summary>
        /// 销毁队友信息
        /// </summary>
        private void DestroyMemberView()
        {
            TransformUtil.ClearChildren(this.m_grid.transform, true);
        }

        /// <summary>
        /// 点击踢出队员
        /// </summary>
        public void ClickClearMemberBtn(ulong charId)
        {
            ulong leaderId = TeamBattleProxy.instance.GetLeaderId();
            // The kick request carries the target's id and the leader's id.
            TeamBattleController.instance.C2SOptRaidTeam(Protocol.RaidTeamOpt.RTO_KICK_PERSON, charId, leaderId);
        }

        public void ClickStartBtn()
        {
            // The start request is sent only after the player confirms.
            Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14500213), ()=> { StartHandler(null); });
        }

        private void StartHandler(object confirmData)
        {
            ulong charId = GameProxy.instance.PlayerInfo.charId;
            ulong leaderId = TeamBattleProxy.instance.GetLeaderId();
            // Sends the battle-timer operation with the player's id and the leader's id.
            TeamBattleController.instance.C2SOptRaidTeam(Protocol.RaidTeamOpt.RTO_BATTLE_TIMER, charId, leaderId);
        }

        /// <summary>
        /// 离开队伍
        /// </summary>
        public void ClickExitBtn()
        {
            // The leader and the other members get different confirm texts.
            int languageId = TeamBattleProxy.instance.ImLeader ? 14500210 : 14500211;
            Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById((uint)languageId), ()=> { ConfirmHandler(null); });
        }

        private void ConfirmHandler(object confirmData)
        {
            ulong charId = GameProxy.instance.PlayerInfo.charId;
            ulong leaderId = TeamBattleProxy.instance.GetLeaderId();
            // Leaving is sent as RTO_CANCEL with the player's id and the leader's id.
            TeamBattleController.instance.C2SOptRaidTeam(Protocol.RaidTeamOpt.RTO_CANCEL, charId, leaderId);
        }


        /// <summary>
        /// 点击关闭界面
        /// </summary>
        public void ClickCloseBtn()
        {
            // Closing by the button takes the same path as the proxy's dispose event.
            this.DisposeRoomHandler();
        }

        /// <summary>
        /// 关闭房间
        /// </summary>
        private void DisposeRoomHandler()
        {
            // "CloseHandler" must match the private method's name.
            UIUtil.PlayCloseViewAni(this.core, this.gameObject, "CloseHandler", UIUtil.EViewAniType.NormalView);
        }

        private void CloseHandler()
        {
            UIMgr.instance.Close(PrefabPath);
        }
    }
}
