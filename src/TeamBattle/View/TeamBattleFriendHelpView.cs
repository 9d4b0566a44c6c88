/*
 * Lists the player's friends as clones of one row template so that one of them can be asked to
 * help. Start does nothing; the list is built only when the opener calls SetFunc, which stores the
 * function type, fills the grid and passes that type on to every row. For cross-server team war,
 * friends below the level in that function's data are left out. Closing plays an animation and
 * then closes the view by its prefab path.
 */
using Zenlavio.Friend.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;

namespace Zenlavio.TeamBattle.View
{
    using UnityEngine;

    /// <summary>
    /// 获取好友助战信息
    /// </summary>
    public class TeamBattleFriendHelpView : MonoBehaviour
    {
        // 预制路径
        public const string PrefabPath = "ui/team_battle/team_battle_friend_help_view";

        // 视窗核心
        [HideInInspector]
        public GameObject core;
        // 助战模板
        [HideInInspector]
        public FriendHelpInfoTemplate m_Template;
        // 助战网格
        [HideInInspector]
        public UIGrid m_grid;
        // 助战滚动窗口
        [HideInInspector]
        public UIScrollView m_scrollView;

        // 功能类型
        private FunctionType _funcType;

        /// <summary>
        /// Start
        /// </summary>
        private void Start()
        {
        }

        /// <summary>
        /// 设置功能系统
        /// </summary>
        /// <param name="functionType"></param>
        internal void SetFunc(FunctionType functionType)
        {
            // The type must be stored before SetFriendInfo runs, because both the level filter and
            // each row read it.
            this._funcType = functionType;
            this.SetFriendInfo();
        }

        /// <summary>
        /// 设置助阵玩家信息
        /// </summary>
        private void SetFriendInfo()
        {
            // The template is hidden so that only its clones appear in the grid.
            this.m_Template.gameObject.SetActive(false);
            var trans = this.m_grid.transform;

            // Stays 0 unless the function is cross-server team war and its function data is
            // present; a value of 0 turns the filter off. Example: a limit of 30 skips a level-29
            // friend and keeps a level-30 one.
            uint levelLimit = 0;
            if(this._funcType == FunctionType.ServerTeamWar)
            {
                FunctionData funcData = FunctionData.GetFunctionData((uint)this._funcType);
                if (funcData != null)
                {
                    levelLimit = funcData.playerLevel;
                }
            }

            for (int i = 0, count = FriendProxy.instance.GetFriendListCount(EFriendType.Friend); i < count; i++)
            {
                var info = FriendProxy.instance.GetFrinedByIndex(i, EFriendType.Friend);
                //此处等级的限制只有在跨服中存在
                if (levelLimit > 0 && info.charLevel < levelLimit) continue;
                this.CreateItem(trans, info);
            }

            // The grid and scroll view are reset once after all rows are added, not after each
            // row.
            this.m_grid.Reposition();
            this.m_scrollView.ResetPosition();
        }

        /// <summary>
        /// 创建item
        /// </summary>
        private GameObject CreateItem(Transform trans, ClientFriendInfo info)
        {
            var itemGo = Instantiate(this.m_Template.gameObject) as GameObject;
            itemGo.SetActive(true);
            itemGo.transform.localPosition = Vector3.zero;
            itemGo.transform.localScale = Vector3.one;
            // The parent is set with worldPositionStays false, so the local zero position and unit
            // scale set above are kept under the grid.
            itemGo.transform.SetParent(trans, false);
            var item = itemGo.GetComponent<FriendHelpInfoTemplate>();
            item.SetFriendInfo(info, this._funcType);
            return itemGo;
        }

        /// <summary>
        /// 点击关闭按钮
        /// </summary>
        public void ClickCloseHandler()
        {
            // "CloseViewHandler" names the private method by string and must match it.
            UIUtil.PlayCloseViewAni(this.core, this.gameObject, "CloseViewHandler", UIUtil.EViewAniType.NormalView);
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        private void CloseViewHandler()
        {
            UIMgr.instance.Close(PrefabPath);
        }


    }
}
