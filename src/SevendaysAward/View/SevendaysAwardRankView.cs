/*
 * Fills the seven-day ranking panel with one row per rank entry cloned from a hidden template, the
 * first reward list as icons, and a countdown label. SetData rebuilds both grids from scratch on
 * each call and restarts the countdown coroutine. That coroutine refreshes the label once a second
 * until the remaining time leaves its range.
 */
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.SevendaysAward.Controller;
using Zenlavio.SevendaysAward.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.SevendaysAward.View
{
    public class SevendaysAwardRankView : MonoBehaviour
    {
        public UIGrid rankGrid;
        public RankTempView rankTempView;
        public UIGrid rewardGrid;
        public UILabel rankTimer;
        public UILabel labelTitle;

        private void Awake()
        {
            // The template stays hidden and serves only as a source for clones, so it never shows
            // as a row itself.
            this.rankTempView.gameObject.SetActive(false);
        }

        public void SetData(List<SevenDayRankElement> rankList, SevenDaysRankData rewardData, uint curDay)
        {
            this.labelTitle.text = Language.GetLanguageById(135100003u, new object[0]);
            this.rankTimer.text = SevendaysAwardProxy.instance.GetRankTimerStrByDay(curDay);
            TransformUtil.ClearChildren(this.rankGrid.transform, true);
            int i = 0;
            int count = rankList.Count;
            while (i < count)
            {
                GameObject gameObject = UnityEngine.Object.Instantiate(this.rankTempView.gameObject) as GameObject;
                // Clones copy the template's inactive state, so each one must be activated;
                // SetParent with false keeps the clone's local layout under the grid.
                gameObject.gameObject.SetActive(true);
                gameObject.transform.SetParent(this.rankGrid.transform, false);
                RankTempView component = gameObject.GetComponent<RankTempView>();
                component.SetData(rankList[i], curDay, rewardData);
                i++;
            }
            this.rankGrid.Reposition();
            TransformUtil.ClearChildren(this.rewardGrid.transform, true);
            // Only reward1List is shown in the reward grid.
            for (int j = 0; j < rewardData.reward1List.Length; j++)
            {
                GameResBigView baseResBigView = GameResUtil.GetBaseResBigView(this.rewardGrid.transform, false);
                baseResBigView.isShowName = true;
                baseResBigView.isShowCount = true;
                baseResBigView.isShowResDrop = true;
                baseResBigView.isEnabledCollider = true;
                baseResBigView.Scale = 75f;
                baseResBigView.GameResData = rewardData.reward1List[j];
            }
            this.rewardGrid.Reposition();
            // Each SetData stops earlier timer coroutines before starting a new one, so only
            // one updates rankTimer at a time.
            base.StopAllCoroutines();
            base.StartCoroutine(this.ShowTimer(curDay));
        }

        public IEnumerator ShowTimer(uint curDay)
        {
            while (true)
            {
                yield return new WaitForSeconds(1f);
                long curRemaining = SevendaysAwardProxy.instance.GetRankTimerByDay(curDay);
                // A remaining time below 0 or above 86400 seconds (one day) ends the loop, and the
                // label keeps the text from the previous tick.
                if (curRemaining < 0L || curRemaining > 86400L)
                {
                    base.StopCoroutine("ShowTimer");
                    break;
                }
                this.rankTimer.text = SevendaysAwardProxy.instance.GetRankTimerStrByDay(curDay);
            }
        }
    }
}
