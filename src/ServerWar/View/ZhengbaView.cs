/*
 * Full-screen zhengba screen running in one of two modes, chosen by serverWarStatus, which the
 * opener sets before Start. During ZhengbaRunning it waits for the opponent list and places up to
 * 15 opponents from the saved slot offset. Otherwise it places up to 10 ranked players from the
 * rank data at offset 3. Both data handlers unsubscribe themselves on their first call, so the
 * layout is built once. A coroutine refreshes the countdown every second until it runs out, and
 * clicking an opponent saves its slot and starts the attack.
 */
using UnityEngine;
using System.Collections;
using Zenlavio.UI;
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Util;
using Zenlavio.ServerWar.Controller;
using System.Collections.Generic;
using Zenlavio.Protocol;
using Zenlavio.ServerWar.Model;
using Zenlavio.Map.View;
using Zenlavio.Game;
using Zenlavio.Shop.Controller;
using EServerWarStatus = Zenlavio.Game.EServerWarStatus;

namespace Zenlavio.ServerWar.View
{
	public class ZhengbaView : MonoBehaviour
	{
		public const string PREFAB_PATH = "ui/server_war/zhengba_view";

        /// <summary>
        /// PlayerPrefs key holding the posIndex of the last opponent clicked; it is read back to
        /// place the next opponent list.
        /// </summary>
        public const string POS_INDEX_KEY = "ZHENGBA_VIEW_POS_INDEX_KEY";

		public GameObject core;

        public UILabel btnLabelReward;
        public UILabel btnLabelRank;
        public UILabel btnLabelShop;
        public UILabel btnLabelRule;
        public UILabel btnLabelArrange;

        public UILabel labelTitle2;
        public UILabel labelRank;
        public UILabel labelTime;
        
        /// <summary>
        /// Must be assigned before Start runs, because Start branches on eServerWarStatus.
        /// </summary>
        public ServerWarStatus serverWarStatus;
        public List<ZhengbaOpponentView> opponentList;
        public List<GameObject> opponentBgList;

        /// <summary>
        /// 15 in running mode and 10 otherwise; caps how many players SetOpponentListData places.
        /// </summary>
        int _maxOpponentCount;
        public UIScrollView uiScrollView;
	
		void Start ()
        {
            uiScrollView.gameObject.SetActive(false);
			UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.FullScreenView);

            btnLabelReward.text = Language.GetLanguageById(14810130);
            btnLabelRank.text = Language.GetLanguageById(14810131);
            btnLabelShop.text = Language.GetLanguageById(14810132);
            btnLabelRule.text = Language.GetLanguageById(14810133);
            btnLabelArrange.text = Language.GetLanguageById(14810134);

            // A rank of zero or below shows text 14810139 instead of a number;
            // ChangeZhengbaRankHandler repeats the same rule.
            labelRank.text = Language.GetLanguageById(14810136, ServerWarProxy.instance.ZhengbaRank <= 0 ? Language.GetLanguageById(14810139): ServerWarProxy.instance.ZhengbaRank.ToString());
            
            // Stopping by name before starting guarantees at most one UpdateUITime loop runs.
            StopCoroutine("UpdateUITime");
            StartCoroutine("UpdateUITime");

            if (serverWarStatus.eServerWarStatus == EServerWarStatus.ZhengbaRunning)
            {
                _maxOpponentCount = 15;
                labelTitle2.text = Language.GetLanguageById(14810103);
                ServerWarProxy.instance.updateZhengbaOpponentsHandler += UpdateZhengbaOpponentsHandler;
            }
            else
            {
                _maxOpponentCount = 10;
                labelTitle2.text = Language.GetLanguageById(14810135);
                labelTime.text = string.Empty;
                ServerWarProxy.instance.updateZhengbaRankDataHandler += UpdateZhengbaRankDataHandler;
                // A true result means rank data is ready, so the handler runs directly. Because it
                // unsubscribes itself, a later update event does not lay the list out again.
                if (ServerWarController.instance.DoRequestZhengbaRankData())
                {
                    UpdateZhengbaRankDataHandler();
                    ChangeZhengbaRankHandler(0);
                }
            }

            ServerWarProxy.instance.changeZhengbaRankHandler += ChangeZhengbaRankHandler;
            // Requested in both modes; in running mode the reply comes back through
            // updateZhengbaOpponentsHandler.
            ServerWarController.instance.DoRequestZhengbaInfo();
		}

        void OnDestroy()
        {
            if (ServerWarProxy.instance != null)
            {
                ServerWarProxy.instance.updateZhengbaRankDataHandler -= UpdateZhengbaRankDataHandler;
                ServerWarProxy.instance.updateZhengbaOpponentsHandler -= UpdateZhengbaOpponentsHandler;
                ServerWarProxy.instance.changeZhengbaRankHandler -= ChangeZhengbaRankHandler;
            }
        }

        void UpdateZhengbaRankDataHandler()
        {
            ServerWarProxy.instance.updateZhengbaRankDataHandler -= UpdateZhengbaRankDataHandler;
            SetOpponentListData(ServerWarProxy.instance.ZhengbaRankData.item, 3);
        }

        void ChangeZhengbaRankHandler(uint value)
        {
            labelRank.text = Language.GetLanguageById(14810136, ServerWarProxy.instance.ZhengbaRank <= 0 ? Language.GetLanguageById(14810139): ServerWarProxy.instance.ZhengbaRank.ToString());
        }

        void UpdateZhengbaOpponentsHandler()
        {
            ServerWarProxy.instance.updateZhengbaOpponentsHandler -= UpdateZhengbaOpponentsHandler;
            // The saved slot offset (default 0) restores the layout used when the last opponent
            // was clicked.
            SetOpponentListData(ServerWarProxy.instance.ZhengbaOpponentList, PlayerPrefs.GetInt(POS_INDEX_KEY, 0));
        }

        /// <summary>
        /// Example: 3 players with posIndex 3 fill slots 3 to 5, empty the other slots, and show
        /// backgrounds 3 to 7, because the end is max(5, 3+1) + 3 = 8. With 15 players and posIndex
        /// 2, slots 2 to 16 are filled and backgrounds 2 to 17 are shown. Both lists need at least
        /// that many entries.
        /// </summary>
        void SetOpponentListData(List<ClientServerWarPlayer> cswpList, int posIndex = 0)
        {
            // Offsets above 4 reset to 0, so a saved value can only shift the layout within one
            // group of five.
            if (posIndex > 4)
            {
                posIndex = 0;
            }
            List<ClientServerWarPlayer> list = new List<ClientServerWarPlayer>();
            for (int i = 0, a = cswpList.Count; i < a; ++i)
            {
                ClientServerWarPlayer clientServerWarPlayer = cswpList[i];
                list.Add(clientServerWarPlayer);
                if (list.Count == _maxOpponentCount)
                {
                    break;
                }
            }

            // Reversing puts the last kept entry into the first used slot.
            list.Reverse();

            for (int i = 0; i < posIndex; ++i)
            {
                opponentList[i].Data = null;
                opponentBgList[i].SetActive(false);
            }

            int j = list.Count + posIndex;
            for (int i = posIndex; i < j; ++i)
            {
                opponentList[i].Data = list[i - posIndex];
                opponentList[i].posIndex = i % 5;
            }

            for (int i = j, a = opponentList.Count; i < a; ++i)
            {
                opponentList[i].Data = null;
            }

            // Backgrounds always cover at least five slots and extend one slot past the last
            // filled opponent.
            j = Mathf.Max(5, list.Count + 1) + posIndex;
            for (int i = posIndex; i < j; ++i)
            {
                opponentBgList[i].SetActive(true);
            }
            for (int i = j, a = opponentList.Count; i < a; ++i)
            {
                opponentBgList[i].SetActive(false);
            }
            
            uiScrollView.gameObject.SetActive(true);
            // The scroll position is reset after activation, so it fits the content that was just
            // laid out.
            uiScrollView.ResetPosition();
        }

        /// <summary>
        /// The first pass runs as soon as the coroutine starts, then once per second. When the
        /// remaining seconds are no longer positive, it hides the label and ends.
        /// </summary>
        IEnumerator UpdateUITime()
        {
            WaitForSeconds wfs = new WaitForSeconds(1);
            while (true)
            {
                int rewardTime = ServerWarUtil.ZhengbaWarLeftSecond();
                if (rewardTime > 0)
                {
                    labelTime.gameObject.SetActive(true);
                    labelTime.text = Language.GetLanguageById(14810137, TimeUtil.FormatTimeToDHMSCN(rewardTime));
                }
                else
                {
                    labelTime.gameObject.SetActive(false);
                    yield break;
                }
                yield return wfs;
            }
        }

        public void ClickHelp()
        {
            Alert.Help(1481_0006);
        }

        public void ClickShop()
        {
            ShopController.OpenShopViewDirect(FunctionType.CrossServerShop);
        }

        public void ClickReward()
        {
            UIMgr.instance.Open<ZhengbaRankView>(ZhengbaRankView.PREFAB_PATH);
        }

        public void ClickRank()
        {
            ServerWarRankView serverWarRankView = UIMgr.instance.Open<ServerWarRankView>("ui/server_war/server_war_rank_view");
            serverWarRankView.isJifen = false;
        }

        public void ClickArrange()
        {
            ArrangeHeroMainView arrangeHeroMainView = UIMgr.instance.Open<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
            arrangeHeroMainView.SetInfo(EChallengeType.maze, null);
        }

        public void ClickOpponent(ZhengbaOpponentView zhengbaOpponentView)
        {
            // Empty slots are ignored; otherwise the slot index is saved before the attack starts,
            // so the next layout reuses it.
            if (zhengbaOpponentView == null || zhengbaOpponentView.Data == null)
                return;

            PlayerPrefs.SetInt(POS_INDEX_KEY, zhengbaOpponentView.posIndex);
            ServerWarController.instance.DoAttackServerWarPlayerStart(zhengbaOpponentView.Data, EMapSubType.ServerZhengbaWar);
        }

		public void ClickClose()
		{
            // The close animation calls back by method name, so RealClose must keep that exact
            // name.
            UIUtil.PlayCloseViewAni(core, base.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
		}
		
		void RealClose()
		{
			UIMgr.instance.Close(PREFAB_PATH);
		}
	}
}
