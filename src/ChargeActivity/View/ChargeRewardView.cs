/*
 * Pop-up that lists an activity's reward resources. SetInfo creates one big resource view under
 * the grid for each GameResData, lays the grid out and sets the title text from an id. Closing
 * plays a close animation that is handed the name of RealClose, and RealClose then closes the
 * window by its prefab path.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using UnityEngine;

namespace Zenlavio.ChargeActivity.View
{
    public class ChargeRewardView : MonoBehaviour
    {
        #region Static and Constant

        /// <summary>
        /// 预制体路径
        /// </summary>
        public const string PrefabPath = "ui/charge_activity/charge_reward_view";

        #endregion
        #region Field

        public GameObject core;

        /// <summary>
        /// 标题
        /// </summary>
        public UILabel titleLabel;

        /// <summary>
        /// 需要的奖励资源
        /// </summary>
        public UIGrid rewardResGrid;

        #endregion
        #region Method

        #region Public
        /// <summary>
        /// 设置信息
        /// </summary>
        /// <param name="rewardResList">需要的奖励的资源列表</param>
        public void SetInfo(GameResData[] rewardResList, uint titleId)
        {
            // i holds the array length and j walks through it. An empty array adds no items, and
            // only the title is set.
            for (int i = rewardResList.Length, j = 0; j < i; j++)
            {
                CloneRewardResItem(rewardResList[j]);
            }
            rewardResGrid.Reposition();
            titleLabel.text = Language.GetLanguageById(titleId);
        }
        #endregion

        #region Private

        /// <summary>
        /// 复制奖励的资源条目
        /// </summary>
        /// <param name="gameResData">需要的资源</param>
        private void CloneRewardResItem(GameResData gameResData)
        {
            GameResBigView gameResBigView = GameResUtil.GetBaseResBigView(rewardResGrid.transform);
            // Each reward item shows both the resource name and its count.
            gameResBigView.isShowName = true;
            gameResBigView.isShowCount = true;
            gameResBigView.GameResData = gameResData;
        }

        private void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        #endregion

        #region Handler Implements
        /// <summary>
        /// 点击关闭
        /// </summary>
        public void ClickClose()
        {
            // RealClose is referenced only through this string, so the string must stay equal to
            // the method name if either is renamed.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }
        #endregion

        #endregion
    }
}
