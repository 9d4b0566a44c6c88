/*
 * Main screen of team raids: lists open rooms, shows the player's remaining raid count, and lets
 * the player refresh the list, join a room or create one. Start subscribes to proxy events before
 * sending the first room-list request, so the reply can reach AddRoomListHandler; OnDestroy
 * removes the same four handlers. A full list rebuilds the grid and the room dictionary keyed by
 * leader id. A single-room update reuses a row already found in that dictionary. When a room is
 * created, this view closes and the room view opens. Joining goes through a confirm alert before
 * the enter request is sent.
 */
using GameBase;
using UnityEngine;
using Zenlavio.TeamBattle.Model;
using Zenlavio.TeamBattle.Controller;
using System.Collections.Generic;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.NewHand.Model;
using Zenlavio.Item.Model;
using GameBase.ResMgr;
using GameBase.Language;

namespace Zenlavio.TeamBattle.View
{
    using UnityEngine;
    /// <summary>
    /// 组队活动主界面
    /// </summary>
    public class TeamBattleMainView : MonoBehaviour
    {
        //预制路径
        public const string PrefabPath = "ui/team_battle/team_battle_main_view";

        /// <summary>
        /// TEXTURE_BG
        /// </summary>
        public const string TEXTURE_BG = "panjun_bg";

        // 核心
        [HideInInspector]
        public GameObject core;
        // 滚动层
        [HideInInspector]
        public UIScrollView m_scrollView;
        // 组队网格
        [HideInInspector]
        public UIGrid m_grid;
        // 组队模板
        [HideInInspector]
        public TeamRoomTempletView m_templet;
        // 玩家剩余次数
        [HideInInspector]
        public UILabel m_lbResidueTimes;
        // 创建按钮label
        [HideInInspector]
        public UILabel m_lbCreateBtn;
        // 标题label
        [HideInInspector]
        public UILabel m_lbTitle;
        // 刷新按钮label
        [HideInInspector]
        public UILabel m_lbRefresh;
        /// <summary>
        /// 背景色
        /// </summary>
        [HideInInspector]
        public UITexture texture_bg;

        /// <summary>
        /// Maps each leader id to the row showing that room. It is null until the first full list
        /// arrives.
        /// </summary>
        private Dictionary<ulong, TeamRoomTempletView> teamBattleRoomViewDic;

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
            TeamBattleProxy.instance.addRoomListHandler += this.AddRoomListHandler;
            TeamBattleProxy.instance.updateRoomHandler += this.UpdateRoomFromList;
            TeamBattleProxy.instance.createRoomHandler += this.CreateRoomView;
            // The remaining-count label is also refreshed whenever the item proxy raises its
            // combine-chip event.
            ItemProxy.instance.Event_CombineChipHandler += this.SetResidueTimes;
            this.InitUI();
            // Runs only after the handlers above are attached.
            this.ClickRefreshHandler();
            this.SetResidueTimes();
        }

        /// <summary>
        /// OnDestroy
        /// </summary>
        private void OnDestroy()
        {
            TeamBattleProxy.instance.addRoomListHandler -= this.AddRoomListHandler;
            TeamBattleProxy.instance.updateRoomHandler -= this.UpdateRoomFromList;
            TeamBattleProxy.instance.createRoomHandler -= this.CreateRoomView;
            ItemProxy.instance.Event_CombineChipHandler -= this.SetResidueTimes;
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        private void InitUI()
        {
            // The background texture is loaded by name from the texture folder.
            this.texture_bg.mainTexture = ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
            this.m_templet.gameObject.SetActive(false);
            this.m_lbCreateBtn.text = Language.GetLanguageById(14500111);
            this.m_lbTitle.text = Language.GetLanguageById(14500113);
            this.m_lbRefresh.text = Language.GetLanguageById(10151001);
        }

        /// <summary>
        /// 向列表中添加房间
        /// </summary>
        private void AddRoomListHandler(Dictionary<ulong, TeamBattleRoomInfo> roomList)
        {
            // A full list replaces all rows: the dictionary is recreated and every grid child is
            // cleared before rows are added again.
            teamBattleRoomViewDic = new Dictionary<ulong, TeamRoomTempletView>();
            TransformUtil.ClearChildren(this.m_grid.transform, true);
            foreach(ulong key in roomList.Keys)
            {
                TeamBattleRoomInfo teamRoomInfo = null;
                // The keys come from the same dictionary, so the lookup finds each entry.
                roomList.TryGetValue(key, out teamRoomInfo);
                this.AddRoomToList(teamRoomInfo);
            }
            this.m_grid.Reposition();
            m_scrollView.ResetPosition();
        }

        /// <summary>
        /// Relies on teamBattleRoomViewDic having been created by AddRoomListHandler. A second room
        /// with the same leader id replaces the earlier entry in the dictionary.
        /// </summary>
        public void AddRoomToList(TeamBattleRoomInfo teamRoomListInfo)
        {
            var ht = Instantiate(this.m_templet.gameObject) as GameObject;

            ht.gameObject.SetActive(true);
            ht.transform.SetParent(this.m_grid.transform, false);
            ht.transform.localPosition = Vector3.zero;
            ht.transform.localScale = Vector3.one;
            ht.transform.localRotation = Quaternion.identity;

            TeamRoomTempletView roomTempletView = ht.GetComponent<TeamRoomTempletView>();
            roomTempletView.SetData(teamRoomListInfo);
            // Checking ContainsKey and removing first keeps the Add below from throwing on a
            // duplicate leader id.
            if (teamBattleRoomViewDic.ContainsKey(teamRoomListInfo.leaderId)) 
            {
                teamBattleRoomViewDic.Remove(teamRoomListInfo.leaderId);
            }
            teamBattleRoomViewDic.Add(teamRoomListInfo.leaderId, roomTempletView);
        }

        public void UpdateRoomFromList(TeamBattleRoomInfo teamRoomListInfo)
        {
            TeamRoomTempletView teamRoomView = null;
            // The room must already be in the dictionary. If it is not, the update is ignored.
            if (teamBattleRoomViewDic != null && teamBattleRoomViewDic.TryGetValue(teamRoomListInfo.leaderId, out teamRoomView))
            {
                // The row is removed and then re-added under the same key with the new data, so
                // the set of keys does not change.
                teamBattleRoomViewDic.Remove(teamRoomListInfo.leaderId);
            }
            // A room update before the first list arrives finds the dictionary still null and is ignored.
            if (teamRoomView == null)
            {
                return;
            }
            teamBattleRoomViewDic.Add(teamRoomListInfo.leaderId, teamRoomView);
            teamRoomView.SetData(teamRoomListInfo);
        }
        
        /// <summary>
        /// 设置玩家剩余次数
        /// </summary>
        private void SetResidueTimes()
        {
            // The count is read from the RaidTeamCount base resource and formatted into the label.
            uint leftTimes = GameProxy.instance.GetBaseRes(EBaseResType.RaidTeamCount);
            this.m_lbResidueTimes.text = Language.GetLanguageById(14500101, leftTimes);
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        public void ClickCloseHandler()
        {
            // "RealClose" must match the private method's name.
            UIUtil.PlayCloseViewAni(this.core, this.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
        }
        /// <summary>
        /// 点击加入队伍按钮
        /// </summary>
        /// <param name="teamRoomInfo"></param>
        public void ClickEnterIntoTeamHandler(TeamBattleRoomInfo teamRoomInfo)
        {
            string name = System.Text.Encoding.UTF8.GetString(teamRoomInfo.leaderName);
            // The confirm lambda captures the room, so EnterBattleHandler receives it as its
            // object argument.
            Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14500114, name), () => { EnterBattleHandler(teamRoomInfo); });
        }

        /// <summary>
        /// 加入队伍处理
        /// </summary>
        /// <param name="confirmData"></param>
        public void EnterBattleHandler(object confirmData)
        {
            // Expects a TeamBattleRoomInfo. The enter request sends the player's own id and the
            // room leader's id.
            var teamRoomInfo = confirmData as TeamBattleRoomInfo;
            TeamBattleController.instance.C2SOptRaidTeam(Protocol.RaidTeamOpt.RTO_ENTER, GameProxy.instance.PlayerInfo.charId, teamRoomInfo.leaderId);
        }


        /// <summary>
        /// 点击打开创建组队界面
        /// </summary>
        public void ClickCreateRoomHandler()
        {
            // Opens the create view by path, then plays this view's close animation.
            UIMgr.instance.Open("ui/team_battle/create_team_battle_room_view");
            this.ClickCloseHandler();
        }

        /// <summary>
        /// 点击刷新类表
        /// </summary>
        public void ClickRefreshHandler()
        {
            // Only sends the request; the rows change later, when the proxy raises
            // addRoomListHandler.
            TeamBattleController.instance.C2SGetRaidTeam();
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// 创建房间回掉
        /// </summary>
        /// <param name="MemberInfoDic"></param>
        private void CreateRoomView(Dictionary<ulong, TeamBattlePlayerInfo> MemberInfoDic)
        {
            // Closes at once, without the close animation, and opens the room view. The member
            // dictionary passed in is not used here.
            UIMgr.instance.Close(PrefabPath);
            UIMgr.instance.Open(TeamBattleRoomView.PrefabPath);
        }
    }
}
