/*
 * Team battle reward window that lists current rewards and merges new drops into the list while it
 * is open. Start subscribes to the proxy's reward event and fills the list from the proxy's reward
 * dictionary; OnDestroy unsubscribes. _rewardViewDic maps each subId to its displayed item, so a
 * later reward with a known subId adds its count to that item instead of cloning a new one. Each
 * change repositions the grid and resets the scroll view.
 */
using Zenlavio.Game.Model;
using Zenlavio.GetAward.View;
using Zenlavio.Item.View;
using Zenlavio.TeamBattle.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using System.Collections.Generic;
using UnityEngine;
using GameBase;

namespace Zenlavio.TeamBattle.View.Battle
{
    /// <summary>
    /// 组队战斗，奖励，窗体
    /// </summary>
    public class TeamBattleRewardView : MonoBehaviour
    {
        /// <summary>
        /// 配置文件相应的路径
        /// </summary>
        public const string PrefabPath = "ui/team_battle/team_battle_reward_view";

        /// <summary>
        /// 核心工作部分
        /// </summary>
        public GameObject core;

        /// <summary>
        /// 标题标签
        /// </summary>
        public UILabel titleLabel;

        /// <summary>
        /// 物品显示网格
        /// </summary>
        public UIGrid rewardResGrid;

        /// <summary>
        /// 模块显示的预览效果
        /// </summary>
        public GetAward.View.templateAward awardItemPrefab;

        /// <summary>
        /// 滚动条视图预览
        /// </summary>
        public UIScrollView scrollView;

        /// <summary>
        /// 已显示的奖励模块，按子ID索引
        /// </summary>
        private Dictionary<uint, templateAward> _rewardViewDic = new Dictionary<uint, templateAward>();

        private void Start()
        {
            TeamBattleProxy.instance.addRewardHandler += AddRewardHandler;
            Dictionary<uint, GameResData> rewardDic = TeamBattleProxy.instance.GetRewardDic();
            // The dictionary's values are copied into an array, so items appear in the
            // dictionary's enumeration order.
            List<GameResData> rewardList = new List<GameResData>(rewardDic.Values);
            SetInfo(rewardList.ToArray());
        }

        private void OnDestroy()
        {
            TeamBattleProxy.instance.addRewardHandler -= AddRewardHandler;
        }

        /// <summary>
        /// 增加一个奖励, 同类累加
        /// </summary>
        /// <param name="gameResData"></param>
        private void AddRewardHandler(GameResData gameResData)
        {
            // The displayed item holds the running total. For example, a shown count of 3 plus a
            // new drop of 2 gives a new GameResData with count 5 and the same subId and type,
            // which is set on the existing item.
            uint subId = gameResData.subId;
            if (_rewardViewDic.ContainsKey(subId))
            {
                uint oldCount = _rewardViewDic[subId].GetResData().count;
                GameResData newResData = new GameResData();
                newResData.subId = gameResData.subId;
                newResData.count = gameResData.count + oldCount;
                newResData.eGameResType = gameResData.eGameResType;
                _rewardViewDic[subId].SetData(newResData);
            }
            else
            {
                CloneRewardResItem(gameResData);
            }
            // Lays out the new or changed item and scrolls the view back to its start.
            rewardResGrid.Reposition();
            scrollView.ResetPosition();
        }

        /// <summary>
        /// 设置预览信息, 不累加
        /// </summary>
        /// <param name="rewardResList"></param>
        public void SetInfo(GameResData[] rewardResList)
        {
            for (int i = 0, count = rewardResList.Length; i < count; i++)
            {
                CloneRewardResItem(rewardResList[i]);
            }
            // Only the template is hidden. Each clone is activated in CloneRewardResItem, so
            // cloning from the inactive template still gives visible items.
            awardItemPrefab.gameObject.SetActive(false);
            rewardResGrid.Reposition();
            scrollView.ResetPosition();
            titleLabel.text = GameBase.Language.Language.GetLanguageById(14500309);
        }

        /// <summary>
        /// 克隆资源模块
        /// </summary>
        /// <param name="gameResData"></param>
        /// 
        private void CloneRewardResItem(GameResData gameResData)
        {
            GameObject obj = NGUITools.AddChild(rewardResGrid.gameObject, awardItemPrefab.gameObject);
            templateAward templateAward = obj.GetComponent<templateAward>();
            templateAward.gameObject.SetActive(true);
            templateAward.SetData(gameResData);
            // If a subId repeats, the entry is replaced by the newest clone; the older clone stays
            // in the grid but no longer receives merged counts.
            if (_rewardViewDic.ContainsKey(gameResData.subId))
            {
                _rewardViewDic.Remove(gameResData.subId);
            }
            _rewardViewDic.Add(gameResData.subId, templateAward);
        }


        /// <summary>
        /// 真实的关闭
        /// </summary>
        private void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void ClickClose()
        {
            // RealClose is named by string here, so a rename of that method must be matched in
            // this argument.
            UIUtil.PlayCloseViewAni(core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }
    }
}
