/*
 * Shows the result screen after an arena challenge. Awake fills in the best rank, the new rank,
 * the rank gain and the coinDiamond award from the reward ArenaProxy has stored, and Start plays
 * the open animation and the pvp sound. On close, the reward's isShow flag is cleared and written
 * back, the close animation plays, and RealClose removes the view through UIMgr.
 */
using UnityEngine;
using GameBase;
using GameBase.Language;
using Zenlavio.Arena.Controller;
using Zenlavio.Arena.Model;
using Zenlavio.Map.View;
using Zenlavio.Game;
using Zenlavio.Item;
using Zenlavio.Item.Model;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.Map;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using Zenlavio.Tips.View;

namespace Zenlavio.Arena.View
{
	public class ArenaWinView : MonoBehaviour 
	{
		public UILabel m_historyTipLabel;
		public UILabel m_historyLabel;
		public UILabel m_noRankLabel;
		public UILabel m_curentTipLabel;
		public UILabel m_currentLabel;
		public UILabel m_upLabel;

		public UILabel m_awardTipLabel;
		public UILabel m_awardLabel;

		public UILabel m_awardSendTipLabel;
		public UILabel m_confirmTipLabel;
		
		public GameObject core;

		public Transform titleLabelT;
		/// <summary>
		/// Key passed to UIMgr.Close in RealClose.
		/// </summary>
		public static string m_strPrefabPath = "ui/arena/arena_win_view";

		void Awake()
		{
            UIUtil.SetText(titleLabelT,Language.GetLanguageById(13360034));
			m_historyTipLabel.text = Language.GetLanguageById(13360024);
			m_curentTipLabel.text = Language.GetLanguageById(13360025);
			m_awardTipLabel.text = Language.GetLanguageById(13360026);
			m_awardSendTipLabel.text = Language.GetLanguageById(13360027);
			m_confirmTipLabel.text = Language.GetLanguageById(13360028);

			ArenaReward ar = ArenaProxy.instance.GetChallengeArenaReward();
			m_historyLabel.text = ar.bestRank.ToString();
			m_currentLabel.text = ar.newRank.ToString();

			// A best rank of 0 means no earlier rank, so the gain is counted from 10000: new rank
			// 350 gives 9650. Otherwise best 500 and new 350 gives 150.
			long upValue = 0;
			if(ar.bestRank == 0)
				upValue = 10000 - ar.newRank;
			else 
				upValue = ar.bestRank - ar.newRank;

			m_upLabel.text = upValue.ToString();
            m_awardLabel.text = ar.coinDiamond.ToString();
            
			// The no-rank label appears only when both ranks are 0; the history number is hidden
			// whenever the best rank is 0.
			m_noRankLabel.gameObject.SetActive(ar.newRank == 0 && ar.bestRank == 0);
			m_historyLabel.gameObject.SetActive(ar.bestRank != 0);
		}

		void Start()
		{			
			UIUtil.PlayOpenViewAni(core,UIUtil.EViewAniType.NormalView);

			Mgr.SoundMgr.PlayEff(UIMgr.instance.gameObject,GameData.GetGameData().soundUIpvp);
		}
		
		#region * Click
		public void ClickClose()
		{
			// isShow is cleared and stored back through SetChallengeArenaReward before the close
			// animation starts.
			ArenaReward ar = ArenaProxy.instance.GetChallengeArenaReward();
			ar.isShow = false;
			ArenaProxy.instance.SetChallengeArenaReward(ar);

			UIUtil.PlayCloseViewAni(core,gameObject,"RealClose",UIUtil.EViewAniType.NormalView);
		}
		#endregion

		#region * RealClose
		public void RealClose()
		{
			UIMgr.instance.Close(m_strPrefabPath);
		}
		#endregion
	}
}
