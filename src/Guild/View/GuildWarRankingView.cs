/*
 * Lists guild-war rankings in a scrollable grid, with one GuildWarRankingTemplate row per item
 * from the first ClientRankList passed to CreateItems. The view closes itself through ClickClose
 * when the player leaves the guild.
 */
using Zenlavio.Guild.Controller;
using Zenlavio.Game;
using Zenlavio.Protocol;
using Zenlavio.UI;
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Util;

namespace Zenlavio.Guild.View
{
    public class GuildWarRankingView : BaseView
    {
        public const string PrefabPath = "ui/guild/guild_war_ranking_view";

        public UILabel lbHint;
        public UILabel lbTitle;
        public UIScrollView svRanking;
        public UIGrid gdRanking;
        public GameObject templateRanking;

        protected override void InitFixedObjects()
        {
            lbHint.text = GameBase.Language.Language.GetLanguageById(14448011);
            lbTitle.text = GameBase.Language.Language.GetLanguageById(14440020);
        }

        protected override void RegisterDelegates()
        {
            GuildController.instance.leftGuildHandler += LeftGuildProcess;
        }

        protected override void UnregisterDelegates()
        {
            GuildController.instance.leftGuildHandler -= LeftGuildProcess;
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        void LeftGuildProcess()
        {
            ClickClose();
        }

        /// <summary>
        /// Only list[0] is used. An empty list returns without touching the grid, so any rows
        /// already shown stay in place.
        /// </summary>
        public void CreateItems(List<ClientRankList> list)
        {
            if (list.Count > 0)
            {
                ClientRankList crList = list[0];


                // Clears existing rows and resets the layout and scroll before building new rows.
                TransformUtil.ClearChildren(gdRanking.transform, true);
                gdRanking.Reposition();
                svRanking.ResetPosition();

                // Rows are created in the order of crList.items, so the display order comes from
                // the data.
                for (int i = 0, cnt = crList.items.Count; i < cnt; i++)
                {
                    ClientRank cr = crList.items[i];

                    GameObject go = GameObject.Instantiate(templateRanking) as GameObject;
                    go.transform.SetParent(gdRanking.transform, false);

                    GuildWarRankingTemplate mrt = go.transform.GetComponent<GuildWarRankingTemplate>();

                    mrt.SetData(cr);
                    go.SetActive(true);
                }

                // Lays out the finished rows, then resets the scroll view to the start.
                gdRanking.Reposition();
                svRanking.ResetPosition();
            }
        }
    }
}
