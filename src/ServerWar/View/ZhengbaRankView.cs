/*
 * Popup that pairs zhengba reward tiers with ranked players. Start hides the grid, subscribes to
 * rank-data updates and requests the data. When the request call returns true, it fills the rows
 * at once. Otherwise it waits for updateZhengbaRankDataHandler. SetRankData gives the i-th reward
 * entry to the i-th ranked player and hides the unused rows out of a fixed twelve.
 */
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.ServerWar.Model;
using System.Collections.Generic;
using Zenlavio.Protocol;
using Zenlavio.ServerWar.Controller;
using Zenlavio.Game;

namespace Zenlavio.ServerWar.View
{
	public class ZhengbaRankView : MonoBehaviour
	{
        public const string PREFAB_PATH = "ui/server_war/zhengba_rank_view";

        /// <summary>
        /// The grid prefab must have at least this many child rows, because SetRankData addresses
        /// children 0 to 11 by index.
        /// </summary>
        const int MAX_RANK_COUNT = 12;

        public GameObject core;
        public UILabel descLabel;
        public UIGrid rankItemViewGrid;
        public UIScrollView rankScrollView;

        void Start ()
        {
            // The grid stays hidden until SetRankData has filled it.
            rankItemViewGrid.gameObject.SetActive(false);
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);

            descLabel.text = Language.GetLanguageById(14810138);
            ServerWarProxy.instance.updateZhengbaRankDataHandler += SetRankData;

            // A true result means the data can be shown now; otherwise the handler subscribed
            // above fills the rows when the data arrives.
            if (ServerWarController.instance.DoRequestZhengbaRankData())
            {
                SetRankData();
            }
        }

        void OnDestroy()
        {
            if (ServerWarProxy.instance != null)
            {
                ServerWarProxy.instance.updateZhengbaRankDataHandler -= SetRankData;
            }
        }

        void SetRankData()
        {
            LOBBY2CLIENT_ServerWarGetFightRank_Ret serverWarGetFightRank_Ret = ServerWarProxy.instance.ZhengbaRankData;
            // Missing data is replaced by a fresh empty response instead of being used as null.
            if (serverWarGetFightRank_Ret == null)
            {
                serverWarGetFightRank_Ret = new LOBBY2CLIENT_ServerWarGetFightRank_Ret();
            }
            List<ClientServerWarPlayer> list = new List<ClientServerWarPlayer>();
            List<ServerWarRankData> serverWarRankDataList = ServerWarRankData.GetServerWarRankData(EServerWarRankType.ZhengbaAllServer);
            // The rows shown are capped by both the reward table and the row count. With 20 reward
            // entries cnt is 12; with 5 entries only five players are listed, even if more are
            // ranked.
            int cnt = Mathf.Min(serverWarRankDataList.Count, MAX_RANK_COUNT);
            
            for (int i=0, a=serverWarGetFightRank_Ret.item.Count; i < a; ++i)
            {
                ClientServerWarPlayer clientServerWarPlayer = serverWarGetFightRank_Ret.item[i];
                list.Add(clientServerWarPlayer);
                if (list.Count == cnt)
                {
                    break;
                }
            }

            Transform parent = rankItemViewGrid.transform;
            for (int i = 0, a = list.Count; i < a; ++i)
            {
                parent.GetChild(i).GetComponent<ZhengbaRankItemView>().SetData(serverWarRankDataList[i], list[i]);
            }
            // Rows past the last player get null data, which hides them.
            for (int i = list.Count; i < MAX_RANK_COUNT; ++i)
            {
                parent.GetChild(i).GetComponent<ZhengbaRankItemView>().SetData(null, null);
            }

            rankItemViewGrid.gameObject.SetActive(true);
            rankItemViewGrid.Reposition();
        }

        public void ClickClose()
		{
			UIUtil.PlayCloseViewAni(core, base.gameObject, "RealClose", UIUtil.EViewAniType.NormalView);
		}
		
		void RealClose()
		{
			UIMgr.instance.Close(PREFAB_PATH);
		}
	}
}
