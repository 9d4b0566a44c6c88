/*
 * Shows the boxes a player can open after winning a treasure battle. Start hides the tips and
 * subscribes to the proxy's open-box and mask delegates. It then runs InitData before
 * InitRewardIcon, because InitData creates the lists that InitRewardIcon fills. Each show reward
 * gets a closed box at one of five x positions. A click goes through CarttonRewardContainerView to
 * the controller, and the proxy later calls OpenBoxCartton with that box's index. When the free
 * opens are used up, the remaining boxes reveal the remaining show rewards.
 */
using System.Collections;
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Treasure.Controller;
using Zenlavio.Treasure.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using Zenlavio.Vip.Model;
using UnityEngine;
using System;

namespace Zenlavio.Treasure.View
{
    public class CarttonOpenBoxView : MonoBehaviour
    {
        public const string PrefabPath = "ui/treasure/cartton_open_box_view";

        // 五个宝箱容器
        public CarttonRewardContainerView m_treasureRewardView;
        public GameObject m_rewardPanel;
        public UISprite m_spMask;
        public UILabel m_lbTips;
        public UILabel m_lbTips1;
        public UILabel m_lbTips2;
        /// <summary>
        /// Fixed x positions from -300 to 300 in steps of 150, indexed by reward order, so
        /// InitRewardIcon can place at most five show rewards.
        /// </summary>
        private List<int> rewardPositionList;

        // 当前舞台奖励列表
        public List<CarttonRewardContainerView> treasureRewardViewList;

        // 打完免费次数移动的奖励列表，免除循环错误
        private List<CarttonRewardContainerView> _removeViewList;

        public Action action;

        // Use this for initialization
        void Start()
        {
            m_lbTips.gameObject.SetActive(false);
            m_lbTips1.gameObject.SetActive(false);
            m_lbTips2.gameObject.SetActive(false);
            m_spMask.gameObject.SetActive(false);
            // Both subscriptions are removed again in OnDestroy, so the proxy never calls back
            // into a destroyed view.
            TreasureProxy.instance.openBoxHandler += OpenBoxCartton;
            TreasureProxy.instance.showCarttonMaskHanlder += ShowCarttonMask;
            InitData();
            InitRewardIcon();
        }

        void OnDestroy()
        {
            TreasureProxy.instance.openBoxHandler -= OpenBoxCartton;
            TreasureProxy.instance.showCarttonMaskHanlder -= ShowCarttonMask;
        }

        private void InitData()
        {
            treasureRewardViewList = new List<CarttonRewardContainerView>();
            _removeViewList = new List<CarttonRewardContainerView>();
            rewardPositionList = new List<int>();
            rewardPositionList.Add(-300);
            rewardPositionList.Add(-150);
            rewardPositionList.Add(0);
            rewardPositionList.Add(150);
            rewardPositionList.Add(300);
        }

        private void OpenBoxCartton(uint clickIndex)
        {
            // 打开卡通宝箱
            GameResData resData = TreasureProxy.instance.GetOpenBoxReward();

            // 动画播放
            treasureRewardViewList[(int)clickIndex].OpenBox(true);
            // clickIndex is a box's original index. It stays valid because opened views leave
            // treasureRewardViewList only once the reward queue is empty.
            treasureRewardViewList[(int)clickIndex].PlayOpenBoxCartton(resData);

            // 保持奖励容器
            CarttonRewardContainerView removeRewardView = treasureRewardViewList[(int)clickIndex];
            // Opened views are collected instead of being removed at once, so the indexes of later
            // clicks still point at the right boxes.
            _removeViewList.Add(removeRewardView);

            // Started by name, because Unity's StopCoroutine with a string only stops coroutines
            // started this way.
            StartCoroutine("WaitingCarttonOver", clickIndex);
        }

        private IEnumerator WaitingCarttonOver(uint clickIndex)
        {
            // The half-second wait lets the open animation play before the mask shown on the click
            // is hidden.
            yield return new WaitForSeconds(0.5f);
            StopCoroutine("WaitingCarttonOver");

            // 解除遮罩
            Alert.HideMaskView();

            // 如果免费次数打开完成
            if (!TreasureProxy.instance.HasOpenBoxReward())
            {
                // 移除已打开的宝箱列表
                for (int i = 0, count = _removeViewList.Count; i < count; i++)
                {
                    treasureRewardViewList.Remove(_removeViewList[i]);
                }
                _removeViewList.Clear();

                m_lbTips.gameObject.SetActive(true);
                m_lbTips.text = GameBase.Language.Language.GetLanguageById(10310003);

                // 打开剩下的所有宝箱
                List<GameResData> rewardList = TreasureProxy.instance.BattleWinRewardInfo.showRewardList;
                // The opened rewards were also removed from the show list, so remaining box i
                // shows show-list entry i. Example: five boxes with free opens at boxes 1 and 3
                // leave boxes 0, 2 and 4, which show the three entries left in the list.
                for (int i = 0, count = treasureRewardViewList.Count; i < count; i++)
                {
                    CarttonRewardContainerView containerView = treasureRewardViewList[i];
                    containerView.ShowOtherReward(rewardList[i]);
                }
            }
        }

        
        private void ShowCarttonMask()
        {
            m_spMask.gameObject.SetActive(true);
        }

        public void InitRewardIcon()
        {
            m_treasureRewardView.gameObject.SetActive(false);
            treasureRewardViewList.Clear();

            TreasureRewardInfo treasureRewardInfo = TreasureProxy.instance.BattleWinRewardInfo;
            for (int i = 0, count = treasureRewardInfo.showRewardList.Count; i < count; i++)
            {
                // Show-list order sets each box's index and x position, all at y 90; each box
                // starts closed and disabled.
                AddRewardToStage(treasureRewardInfo.showRewardList[i], rewardPositionList[i], 90.0f, i);
            }

            for (int i = 0, count = treasureRewardViewList.Count; i < count; i++)
            {
                // Once every box is built, its reward icon is moved to the small anchor inside the
                // box and the box becomes clickable.
                treasureRewardViewList[i].StartAddRewardToBox();
                treasureRewardViewList[i].SetBoxEnabled(true);
            }

            m_lbTips.gameObject.SetActive(true);
            m_lbTips1.gameObject.SetActive(true);
            m_lbTips1.text = GameBase.Language.Language.GetLanguageById(14600503);
            m_lbTips2.gameObject.SetActive(true);
            m_lbTips2.text = GameBase.Language.Language.GetLanguageById(14600504);
            int openBoxTimes = TreasureProxy.instance.GetOpenBoxRewardCount();
            uint moneyNeedVipLevel = VipData.addTreasureTimesVipLevel;
            uint moneyNumber = VipData.GetVipData(moneyNeedVipLevel).treasureTimes;
            // With more than one open left, the tip shows that count. Otherwise it names
            // VipData.addTreasureTimesVipLevel and the treasureTimes that level grants. Example:
            // openBoxTimes 3 uses text 14600501 with 3.
            if (openBoxTimes > 1)
            {
                m_lbTips.text = GameBase.Language.Language.GetLanguageById(14600501, openBoxTimes);
            }
            else
            {
                m_lbTips.text = GameBase.Language.Language.GetLanguageById(14600502, moneyNeedVipLevel, moneyNumber);
            }
        }

        private void AddRewardToStage(GameResData gameResData, float rewardX, float rewardY, int index)
        {
            // Each box is a clone of the hidden template m_treasureRewardView, parented to
            // m_rewardPanel without keeping its world position.
            GameObject rewardObject = Instantiate(m_treasureRewardView.gameObject) as GameObject;
            rewardObject.SetActive(true);
            rewardObject.transform.SetParent(m_rewardPanel.transform, false);
            rewardObject.transform.localPosition = new Vector3(rewardX, rewardY);

            CarttonRewardContainerView carttonRewardView = rewardObject.GetComponent<CarttonRewardContainerView>();
            carttonRewardView.SetData(gameResData);
            carttonRewardView.ResetIndex((uint)index);
            carttonRewardView.OpenBox(false);
            carttonRewardView.SetBoxEnabled(false);
            treasureRewardViewList.Add(carttonRewardView);
        }

        public void ClickCloseBtn()
        {
            // action runs after the close request, whether or not anything is subscribed to the
            // proxy.
            UIMgr.instance.Close(PrefabPath);
            if( action != null )
            {
                action.Invoke();
            }
        }
    }
}
