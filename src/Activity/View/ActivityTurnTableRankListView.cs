/*
 * Shows a turntable ranking with prize rows and player rows. Awake subscribes to the proxy's
 * rank-list event, and OnDestroy unsubscribes. SetData sends the rank request and builds one prize
 * row per rank boundary in values, using the matching rewards entry. RefreshRankListInfoHandler
 * adds one row per player when the rank data arrives.
 */
using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Activity.View
{
    public class ActivityTurnTableRankListView : ActivityBaseView
    {
        public const string m_strPrefabPath = "ui/activity/turn_table_rank_list_view";
        const string TEXTURE_BG = "huodongbeijing";

        private void Awake()
        {
            ActivityProxy.instance.RefreshTurnTableRankListHandler += RefreshRankListInfoHandler;
        }
        private void Start()
        {
            texture_bg.mainTexture = GameBase.ResMgr.ResMgr.instance.Load<Texture>("texture/" + TEXTURE_BG);
        }
        void OnDestroy()
        {
            ActivityProxy.instance.RefreshTurnTableRankListHandler -= RefreshRankListInfoHandler;
            StopCoroutine("TurnTableSwitch");
        }
        /// <summary>
        /// 描述图
        /// </summary>
        public UITexture texture_character;

        /// <summary>
        /// 背景图
        /// </summary>
        public UITexture texture_bg;

        
        public UIGrid prizeGrid;
        public UIScrollView prizeScrollView;
        public UIGrid rankGrid;
        public UIScrollView rankScrollView;

        public TurnTableRankListTemplate rankTemplate;
        public RankPrizeTemplateView prizeTemplate;

        public override void SetData(ClientActivity data)
        {
            base.SetData(data);

            // Only sends the request; the player rows are built later in
            // RefreshRankListInfoHandler when ActivityProxy raises its event.
            ActivityController.instance.RequestTurnTableRank(data.id);

            //排名节点序列
            List<uint> rankValues = data.values;

            for (int i = 0, length = rankValues.Count; i < length; i++)
            {
                GameObject go = NGUITools.AddChild(prizeGrid.gameObject, prizeTemplate.gameObject);
                go.SetActive(true);
                RankPrizeTemplateView prizeView = go.GetComponent<RankPrizeTemplateView>();
                // Each row covers the range from the previous boundary to this one. With values
                // [3,10,20] the rows get (-1,3), (3,10) and (10,20): for the first row
                // uint.MaxValue is cast to int, which gives -1 in an unchecked context.
                int currI = (int)((i - 1 < 0) ? uint.MaxValue : rankValues[i - 1]);
                int currJ = (int)rankValues[i];
                //奖励List
                List<GameResData> gameResData = new List<GameResData>();
                // rewards is read at the same index, so it needs at least as many entries as
                // values; a null entry gives a row with no rewards.
                SourceList sl = data.rewards[i];

                if (sl != null)
                {
                    for (int j = 0; j < sl.source.Count; j++)
                    {
                        gameResData.Add(new GameResData(sl.source[j]));
                    }
                }
                prizeView.SetInfo(currI, currJ, gameResData);
                
                prizeGrid.Reposition();
                prizeScrollView.ResetPosition();
            }
            
        }

        /// <summary>
        /// Appends one row per player with its 0-based position in the list; it does not clear
        /// earlier rows, so each raised event adds more rows.
        /// </summary>
        private void RefreshRankListInfoHandler(uint actID, List<PlayerTurntableData> data)
        {
            for (int i = 0, length = data.Count; i < length; i++)
            {
                GameObject go = NGUITools.AddChild(rankGrid.gameObject, rankTemplate.gameObject);

                go.SetActive(true);
                TurnTableRankListTemplate template = go.GetComponent<TurnTableRankListTemplate>();
                template.SetData(i, data[i]);
            }
            rankGrid.Reposition();
            rankScrollView.ResetPosition();
        }
    }
}
