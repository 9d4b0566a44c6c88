/*
 * Shows the outcome of one sweep run as a row: a run-count label, exp and gold totals in their own
 * nodes, and an icon for every other reward. setData sorts the rewards, fills the labels and
 * spawns icons into the reward grid. It then asks the owning ClearMapView to animate the player's
 * exp bar, and after callFinishedTimer seconds it reports the run as finished so the view can go
 * on. Start positions the enclosing scroll view once the row is in place.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio;
using Zenlavio.UI;
using Zenlavio.Game;
using Zenlavio.Map.Model;
using Zenlavio.UI.Component;
using Zenlavio.Game.Model;
using System.Collections.Generic;
using System;
using Zenlavio.Guild.Controller;

namespace Zenlavio.Map.View
{
    public class ClearMapResultBtnView : MonoBehaviour
    {
        public ClearMapView clearMapView;

        public UIScrollView scrollview;
        public UIGrid grid;

        public int currentShowRewardBtnIndex;

        public UIGrid rewardItemGrid;
        public UITable rewardBaseResTable;
        public UILabel timesLabel;
        public GameObject expNode;
        public GameObject goldNode;
        public UILabel expValueLabel;
        public UILabel goldValueLabel;
        public UILabel noRewardLabel;

        /// <summary>
        /// Delay in seconds before OnShowComplete tells the view that this run is finished.
        /// </summary>
        public float callFinishedTimer = 0.5f;

        private uint expValue;
        private uint goldValue;

        /// <summary>
        /// Start looks for the scroll view and grid among the parents, so the row must already be
        /// parented under them when Start runs. ClearMapView does this before activating it. If the
        /// laid-out grid is shorter than the panel's view, the vertical drag is set to 0, the top;
        /// otherwise it is set to 1, the bottom.
        /// </summary>
        void Start()
        {
            if (noRewardLabel) noRewardLabel.text = Language.GetLanguageById(10170029);
            scrollview = NGUITools.FindInParents<UIScrollView>(this.transform);
            grid = NGUITools.FindInParents<UIGrid>(this.transform);
            grid.Reposition();

            if (NGUIMath.CalculateRelativeWidgetBounds(grid.transform).size.y < scrollview.panel.GetViewSize().y)
            {
                scrollview.SetDragAmount(0, 0, false);
            }
            else
            {
                scrollview.SetDragAmount(0, 1, false);
            }
        }

        /// <summary>
        /// Exp and gold are kept out of the icon list only when their node exists; without a node
        /// they become icons like every other resource. Both nodes are activated before the loop.
        /// Example: with both nodes present, rewards [Exp 120, Gold 300, item A] give labels 120
        /// and 300 and one icon, so the no-reward label is hidden.
        /// </summary>
        public void setData(string times, List<GameResData> gameResDataList, bool displayIconFormt = true)
        {
            timesLabel.text = times;

            List<GameResData> list = new List<GameResData>();
            if (expNode) expNode.SetActive(true);
            if (goldNode) goldNode.SetActive(true);
            for (int i = 0, iMax = gameResDataList.Count; i < iMax; i++)
            {
                GameResData data = gameResDataList[i];
                if (data.eGameResType == EGameResType.RES)
                {
                    if (data.subId == (uint)EBaseResType.Exp)
                    {
                        if (expNode)
                        {
                            expValue = data.count;
                        }
                        else
                        {
                            list.Add(data);
                        }
                    }
                    else if (data.subId == (uint)EBaseResType.Gold)
                    {
                        if (goldNode)
                        {
                            goldValue = data.count;
                        }
                        else
                        {
                            list.Add(data);
                        }
                    }
                    else if (data.subId == (uint)EBaseResType.HeroSoul)
                    {
                        list.Add(data);
                    }
                    else
                    {
                        list.Add(data);
                    }
                }
                else
                {
                    list.Add(data);
                }
            }
            ShowValues();
            int count = list.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    CloneDropItemButton(list[i], i, i == count - 1, displayIconFormt);
                }
                if (noRewardLabel) noRewardLabel.gameObject.SetActive(false);
            }
            else
            {
                if (noRewardLabel) noRewardLabel.gameObject.SetActive(true);
            }
            if (clearMapView != null) clearMapView.InvokeExpIncreasing();
            Invoke("OnShowComplete", callFinishedTimer);
        }

        /// <summary>
        /// Each call adds one icon to rewardItemGrid at scale 75, with collider, tip and count
        /// turned on. When displayIconFormt is false it also shows crit and calls CombineLabels
        /// with a constant. The grid is laid out again after every icon.
        /// </summary>
        private void CloneDropItemButton(GameResData gameResData, int index, bool isLast, bool displayIconFormt)
        {
            GameResBigView t = GameResUtil.GetBaseResBigView(rewardItemGrid.transform, false);
            t.Scale = 75;
            t.isEnabledCollider = true;
            t.isShowTip = true;
            t.isShowCount = true;
            if (!displayIconFormt)
            {
                t.isShowCrit = true;
                t.CombineLabels(15005005);
            }
            t.GameResData = gameResData;
            rewardItemGrid.Reposition();
        }

        /// <summary>
        /// When GuildController.SplitExp reports a nonzero extra part, the plain number is replaced
        /// by formatted text that holds both parts. Otherwise the label shows the raw total.
        /// </summary>
        private void ShowValues()
        {
            if (expNode)
            {
                expValueLabel.text = Convert.ToUInt32(expValue).ToString();
                uint heroExp, extraHeroExp;
                GuildController.SplitExp(expValue, out heroExp, out extraHeroExp);
                if (extraHeroExp > 0)
                {
                    expValueLabel.text = Language.GetLanguageById(10310005, heroExp, extraHeroExp);
                }
            }
            if (goldNode) goldValueLabel.text = Convert.ToUInt32(goldValue).ToString();
            if (rewardBaseResTable) rewardBaseResTable.Reposition();
        }

        private void OnShowComplete()
        {
            if(clearMapView != null) clearMapView.OnCurrentClearFinish();
        }
    }
}
