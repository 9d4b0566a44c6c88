/*
 * Popup that explains one day's ranking and lists its rewards for ranks 1 to 3. Day must be set
 * before Start, because Init reads it to load the SevenDaysRankData row. Init fills the title and
 * detail text and clones the hidden template once per rank. Closing plays the close animation and
 * hands RealClose over by name.
 */
using UnityEngine;
using Zenlavio.SevendaysAward.Model;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;


namespace Zenlavio.SevendaysAward.View
{
	public class SevenDayRankHelpView : MonoBehaviour
	{
		public const string PREFAB_PATH = "ui/sevendays_award/seven_day_rank_help_view";
		/// <summary>
		/// 帮助界面的标题
		/// </summary>
		public UILabel m_lbTitle;
		/// <summary>
		/// 帮助界面的内容
		/// </summary>
		public UILabel m_lbDetil;
		/// <summary>
		/// 关闭直接去领取
		/// </summary>
		public UILabel m_lbCloseBtn;
		/// <summary>
		/// 模板
		/// </summary>
		public GameObject m_goTemp;
		/// <summary>
		/// 奖励位置
		/// </summary>
		public UIGrid m_rewardGrid;

		public GameObject core;
		/// <summary>
		/// 当前所操作的day
		/// </summary>
		private uint _day;
		/// <summary>
		/// Set this before Start runs; Init loads the rank settings for this day.
		/// </summary>
		public uint Day
		{
			get{return this._day;}
			set
			{
				this._day = value;
			}
		}

		void Start ()
		{
			this.Init ();
			UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.FullScreenView);
		}

		private void Init()
		{
			SevenDaysRankData sevenDaysRankData = SevenDaysRankData.GetSevendaysAwardData (this._day);
			// 隐藏模板
			this.m_goTemp.SetActive(false);
			// 数据
			string info = Language.GetLanguageById(sevenDaysRankData.supplementaryWords);
			// The day's supplementary text is inserted into the shared detail text.
			this.m_lbDetil.text = Language.GetLanguageById(14800008, info);
			// 标题
			this.m_lbTitle.text = Language.GetLanguageById(14800009);

			// 生成奖励
			this.AddRankTemp(sevenDaysRankData.reward1List, 1);
			this.AddRankTemp(sevenDaysRankData.reward2List, 2);
			this.AddRankTemp(sevenDaysRankData.reward3List, 3);
			// The grid is repositioned once, after all three rows are added.
			this.m_rewardGrid.Reposition();
		}
		
		private void AddRankTemp(GameResData[] gameResData, uint rank)
		{
			// The template is hidden, so each clone must be activated.
			GameObject temp = Instantiate(this.m_goTemp) as GameObject;
			temp.SetActive(true);
			temp.transform.SetParent(this.m_rewardGrid.transform, false);
			UIGrid grid = temp.GetComponentInChildren<UIGrid>();
			// The first label in the clone is assumed to be the rank caption.
			temp.GetComponentsInChildren<UILabel>()[0].text = Language.GetLanguageById(14800010, rank);
			// Removes any children copied from the template before the rewards are added.
			grid.transform.ClearChildren(true);
			for(int i = 0, imax = gameResData.Length; i < imax; i++)
			{
				GameResData resData = gameResData[i];
				GameResBigView resV = GameResUtil.GetBaseResBigView(grid.transform);
				resV.isShowTip = true;
				resV.isEnabledCollider = true;
				resV.isShowCount = true;
				resV.nameLabel.fontSize = 10;
				resV.Scale = 55;
				// Assigning GameResData comes last, after the display options are set.
				resV.GameResData = resData;
			}
			grid.Reposition();
		}

		private void RealClose ()
		{
			UIMgr.instance.Close(SevenDayRankHelpView.PREFAB_PATH);
		}

		/// <summary>
		/// 点击关闭
		/// </summary>
		public void ClickClose()
		{
			// RealClose is passed as a string, so renaming that method would not be caught by the
			// compiler.
			UIUtil.PlayCloseViewAni(core, this.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
		}
	}
}
