/*
 * Shows a ranking list built from server data handed to CreateItems, with one
 * UnchartedRankingTemplate row per entry.
 */
using UnityEngine;
using GameBase.Language;
using System.Collections.Generic;
using Zenlavio.Protocol;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.Game;

namespace Zenlavio.Uncharted.View
{
    public class UnchartedRankingView : BaseView
    {
        public const string PrefabPath = "ui/uncharted/uncharted_ranking_view";

        public UILabel lbTitle;
        public UIScrollView svRanking;
        public UIGrid gdRanking;
        public GameObject templateRanking;

        protected override void InitFixedObjects()
        {
            lbTitle.text = Language.GetLanguageById(15007101);
        }

        protected override void RegisterDelegates()
        {
        }

        protected override void UnregisterDelegates()
        {
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        /// <summary>
        /// Only the first ClientRankList is used, and an empty list leaves the existing rows in
        /// place. Old rows are cleared, and the grid and scroll view are reset both before and
        /// after filling, so layout and scroll position match the new rows.
        /// </summary>
        public void CreateItems(List<ClientRankList> list)
        {
            if (list.Count > 0)
            {
                ClientRankList crl = list[0];
                gdRanking.transform.ClearChildren();
                gdRanking.Reposition();
                svRanking.ResetPosition();
                foreach (var item in crl.items)
                {
                    GameObject temporaryGo = GameObject.Instantiate(templateRanking) as GameObject;
                    temporaryGo.transform.SetParent(gdRanking.transform, false);    //注意：如果想缩放为1，请设置成false
                    UnchartedRankingTemplate renderer = temporaryGo.transform.GetComponent<UnchartedRankingTemplate>();
                    // Each row fills itself from its ClientRank entry before it is shown.
                    renderer.SetData(item);
                    temporaryGo.SetActive(true);
                }
                gdRanking.Reposition();
                svRanking.ResetPosition();
            }
        }
    }
}
