/*
 * Fills one row of the ranking reward table: a medal or text rank as in the player ranking, then
 * one reward icon per rewardItems entry laid out in the grid.
 */
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using MDebug;
using UnityEngine;

namespace Zenlavio.ServerTeamWar.View
{
    public class ServerTeamRankingTemplate2 : MonoBehaviour
    {
        #region monobehaviours

        public UILabel m_rankingLabel;
        public UISprite m_rankingSprite;
        private List<GameResBigView> rewards;
        public List<Transform> effectList;
        public UIGrid grid;

        #endregion

        public void SetData(ServerTeamRankingData serverTeamRankingData)
        {
            // Ranks 1 to 3 use a sprite named from the rank and effect rank - 1; any other rank, 0
            // included, uses the text label.
            if (serverTeamRankingData.rank > 0 && serverTeamRankingData.rank <= 3)
            {
                m_rankingSprite.gameObject.SetActive(true);
                m_rankingLabel.gameObject.SetActive(false);
                
                m_rankingSprite.spriteName = "paihangbang_no" + serverTeamRankingData.rank + "_icon";
                effectList[(int)serverTeamRankingData.rank - 1].gameObject.SetActive(true);
            }
            else
            {
                m_rankingSprite.gameObject.SetActive(false);
                m_rankingLabel.gameObject.SetActive(true);

                m_rankingLabel.text = Language.GetLanguageById(14835013, serverTeamRankingData.rank);
            }
            // The grid's children are cleared before building, so calling SetData again does not
            // stack reward icons.
            TransformUtil.ClearChildren(grid.transform, true);
            rewards = new List<GameResBigView>();
            GameResBigView gr;
            int max = serverTeamRankingData.rewardItems.Length;
            for (int i = 0; i < max; i++)
            {
                // Each icon shows tip, collider and count at scale 75; an empty rewardItems array
                // leaves the grid empty.
                gr = GameResUtil.GetBaseResBigView(grid.transform, false);
                gr.isShowTip = true;
                gr.isEnabledCollider = true;
                gr.isShowCount = true;
                gr.Scale = 75f;
                gr.GameResData = serverTeamRankingData.rewardItems[i];
                rewards.Add(gr);
            }
            // Repositions once after all icons are added so the grid lays them out together.
            grid.Reposition();
            for (int i = 0, max2 = rewards.Count - max; i < max2; i++)
            {
                rewards[max + i].gameObject.SetActive(false);
            }
        }
    }
}
