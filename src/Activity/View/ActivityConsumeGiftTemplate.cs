/*
 * One row of the spending-reward list. SetData shows the threshold and up to four reward icons,
 * stores the current and required values, and passes CheckCondition to the base class to choose
 * the button state. ClickButton then asks the controller to claim the reward using the stored id
 * and index.
 */
using System.Collections.Generic;

using GameBase.Language;

using Zenlavio.Activity.Controller;
using Zenlavio.Activity.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.UI.Component;

using UnityEngine;

namespace Zenlavio.Activity.View
{
	public class ActivityConsumeGiftTemplate : ActivityCommonListItemTemplate
	{
		public UILabel m_labelcontent;
		public UILabel m_labenBtn;
		public UILabel m_labelValue;

		private uint m_id;
		private uint m_index;

		// for check condition
		private uint _currentVal;
		private uint _maxVal;

		public UIGrid grid;

		/// <summary>
		/// The condition is met once the current value reaches the threshold, e.g. 250 against 200.
		/// </summary>
		public bool CheckCondition()
		{
			return _currentVal >= _maxVal;
		}

		public void SetData(uint id, uint currentVal, uint got, uint maxVal, string content, List<ClientSource> reward, uint index)
		{
			m_id = id;
			m_index = index;

			m_labelcontent.text = Language.GetLanguageById(137000068u);
			m_labelValue.text = maxVal.ToString();
			GameResData gameResData;
			int len = reward.Count;
			// At most four icons are created; with six rewards, the last two are not shown.
			for (int i = 0; i < len && i < 4; ++i)
			{
				gameResData = new GameResData();
				gameResData.SetGameResData(reward[i]);
				var bigView = GameResUtil.GetBaseResBigView(grid.transform, false);
				bigView.isShowTip = true;
				bigView.isEnabledCollider = true;
				bigView.isShowCount = true;
				bigView.Scale = 80;
				bigView.GameResData = gameResData;
			}
			grid.Reposition();
			m_labenBtn.gameObject.SetActive(true);

			// These must be set before SetBtnLabelStat runs, because it calls CheckCondition,
			// which reads them.
			_currentVal = currentVal;
			_maxVal = maxVal;

			SetBtnLabelStat(CheckCondition, got);
		}

		public void ClickButton()
		{
			ActivityController.instance.RequestActivityReward(m_id, m_index, string.Empty);
		}
	}
}
