/*
 * Reward preview window for team battles. It clones awardItemPrefab under rewardResGrid for one
 * reward and fills the clone, and it closes through an animation that calls RealClose, which
 * closes the window in UIMgr under PrefabPath.
 */
using Zenlavio.Game.Model;
using Zenlavio.GetAward.View;
using Zenlavio.Item.View;
using Zenlavio.TeamBattle.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using UnityEngine;
using GameBase;

namespace Zenlavio.TeamBattle.View.Battle
{
    /// <summary>
    /// 组队战斗，奖励预览，窗体
    /// </summary>
    public class TeamBattleRewardAlertView : MonoBehaviour
    {
        /// <summary>
        /// 配置文件相应的路径
        /// </summary>
        public const string PrefabPath = "ui/team_battle/team_battle_preview_view";

        /// <summary>
        /// 核心工作部分
        /// </summary>
        public GameObject core;

        /// <summary>
        /// 标题标签
        /// </summary>
        public UILabel titleLabel;

        /// <summary>
        /// 提示词
        /// </summary>
        public UILabel promptLabel;

        /// <summary>
        /// 物品显示网格
        /// </summary>
        public UIGrid rewardResGrid;

        /// <summary>
        /// 模块显示的克隆件
        /// </summary>
        public GetAward.View.templateAward awardItemPrefab;

        /// <summary>
        /// 克隆资源模块
        /// </summary>
        /// <param name="gameResData"></param>
        private void CloneRewardResItem(GameResData gameResData)
        {
            // NGUITools.AddChild instantiates the prefab as a child of the grid. Nothing here
            // repositions the grid or activates the clone.
            GameObject obj = NGUITools.AddChild(rewardResGrid.gameObject, awardItemPrefab.gameObject);
            templateAward templateAward = obj.GetComponent<templateAward>();
            templateAward.SetData(gameResData);
        }

        /// <summary>
        /// 真实的关闭
        /// </summary>
        private void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// 缩小关闭
        /// </summary>
        public void ClickClose()
        {
            // RealClose is named by string here, so renaming that method must be matched in this
            // argument.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }
    }
}
