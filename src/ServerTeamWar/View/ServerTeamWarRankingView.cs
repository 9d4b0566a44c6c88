/*
 * Shows the ranking window with three tabs sharing one grid: the player honor ranking from
 * ServerTeamWarProxy, the reward table from ServerTeamRankingData and the ServerTeamData table.
 * Each tab switch clears the grid and clones the matching hidden template once per entry. The
 * player's own honor, power and ranking are set once as the view opens.
 */
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.ServerTeamWar.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Util;
using MDebug;
using UnityEngine;

namespace Zenlavio.ServerTeamWar.View
{
    public class ServerTeamWarRankingView : BaseView
    {
        public const string PrefabPath = "ui/server_team_war/server_team_ranking_view";
        #region monobehaviours

        public List<UILabel> m_listToggleLabel;
        public List<UIToggle> m_listToggleBtn;
        public UIScrollView m_ScrollView;
        public UIGrid m_Grid;
        public List<GameObject> m_listTemplate;
        public UILabel m_NoRankingLabel;
        public UILabel m_MyHonourLabel;
        public UILabel m_MyPowerLabel;
        public UILabel m_MyRankingLabel;
        #endregion

        protected override void InitFixedObjects()
        {
            m_NoRankingLabel.text = Language.GetLanguageById(14835014);
            m_NoRankingLabel.gameObject.SetActive(false);
            // Tab labels use consecutive language ids from 14835001, one per toggle label in list
            // order.
            for (int i = 0, max = m_listToggleLabel.Count; i < max; i++)
            {
                m_listToggleLabel[i].text = Language.GetLanguageById((uint)(14835001 + i));
            }
            // CreateItems clones these templates, so the originals stay hidden.
            for (int i = 0, max = m_listTemplate.Count; i < max; i++)
            {
                m_listTemplate[i].SetActive(false);
            }

            m_MyHonourLabel.text = Language.GetLanguageById(14835015, GameProxy.instance.GetBaseRes(EBaseResType.ServerTeamHonor));
            m_MyPowerLabel.text = Language.GetLanguageById(14835016, UIUtil.ParseResCount(GameProxy.instance.PlayerInfo.PlayerEffect));
            m_MyRankingLabel.text = ServerTeamWarProxy.instance.GetMyRanking();

            // The window opens on the player ranking tab.
            CreateItems(0);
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
        /// Callbacks also arrive for the toggle being turned off; those are skipped so a switch
        /// rebuilds once. The tab index is the toggle's position in m_listToggleBtn.
        /// </summary>
        public void ClickToggle(UIToggle uiToggle)
        {
            if(!uiToggle.value)
                return;
            int index = m_listToggleBtn.IndexOf(uiToggle);
            CreateItems(index);
        }

        /// <summary>
        /// Index 0, 1 or 2 picks the tab; any other index, including -1 for an unlisted toggle,
        /// only clears the grid and resets the layout.
        /// </summary>
        public void CreateItems(int index)
        {
            TransformUtil.ClearChildren(m_Grid.transform, true);
            switch (index)
            {
                case 0:
                    List<Protocol.ClientServerTeamPlayer> rankList = ServerTeamWarProxy.instance.GetRankingList();
                    // The no-ranking label shows only for a null or empty player ranking; the
                    // other tabs hide it.
                    if (rankList != null && rankList.Count > 0)
                    {
                        m_NoRankingLabel.gameObject.SetActive(false);
                        for (int i = 0, max = rankList.Count; i < max; i++)
                        {
                            GameObject go = Instantiate(m_listTemplate[0]) as GameObject;
                            go.transform.SetParent(m_Grid.transform, false);
                            go.GetComponent<ServerTeamRankingTemplate1>().SetData(rankList[i]);
                            go.SetActive(true);
                        }
                    }
                    else
                    {
                        m_NoRankingLabel.gameObject.SetActive(true);
                    }
                    break;
                case 1:
                    m_NoRankingLabel.gameObject.SetActive(false);
                    for ( int i = 0, max = ServerTeamRankingData.GetTotalCount(); i < max; i++)
                    {
                        GameObject go = Instantiate(m_listTemplate[1]) as GameObject;
                        go.transform.SetParent(m_Grid.transform, false);
                        go.GetComponent<ServerTeamRankingTemplate2>().SetData(ServerTeamRankingData.GetDataByIndex(i));
                        go.SetActive(true);
                    }
                    break;
                case 2:
                    m_NoRankingLabel.gameObject.SetActive(false);
                    for (int i = 0, max = ServerTeamData.GetTotalCount(); i < max; i++)
                    {
                        GameObject go = Instantiate(m_listTemplate[2]) as GameObject;
                        go.transform.SetParent(m_Grid.transform, false);
                        // The ServerTeamData table is listed from its last entry to its first;
                        // with 3 entries the rows use indexes 2, 1, 0.
                        go.GetComponent<ServerTeamRankingTemplate3>().SetData(ServerTeamData.GetDataByIndex(max - i - 1));
                        go.SetActive(true);
                    }
                    break;
            }
            // After rebuilding, the grid is laid out and the scroll view is reset to its start so
            // a new tab is not shown at the old scroll offset.
            m_Grid.Reposition();
            m_ScrollView.ResetPosition();
        }
    }
}
