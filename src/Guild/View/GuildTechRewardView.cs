/*
 * Lists the reward items for the guild's current technology level in a grid. When the level's data
 * has no reward array, it shows a hint instead. The view closes itself when the player leaves the
 * guild.
 */
using UnityEngine;
using Zenlavio.Guild.Model;
using Zenlavio.Game;
using Zenlavio.UI;
using Zenlavio.Guild.Controller;
using Zenlavio.UI.Component;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using GameBase.Language;

namespace Zenlavio.Guild.View
{
	public class GuildTechRewardView : BaseView
	{
	    public const string PrefabPath = "ui/guild/guild_tech_reward_view";
		public UILabel promptLabel;
		public UILabel lbConfirmBtn;
		public UILabel lbNoRewardHint;
		public UIGrid gridItems;

		private uint _chestIndex;

		protected override void InitFixedObjects ()
		{
			lbConfirmBtn.text = Language.GetLanguageById(14409929);
			lbNoRewardHint.text = Language.GetLanguageById(14430021);
		}

		protected override void RegisterDelegates ()
		{
			GuildController.instance.leftGuildHandler += LeftGuildProcess;
			// Rewards are built when delegates are registered, so the list reflects the technology
			// level at the time the view is opened.
			RefreshRewards();
		}

		protected override void UnregisterDelegates ()
		{
			GuildController.instance.leftGuildHandler -= LeftGuildProcess;
		}

		public override void RealClose()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		private void RefreshRewards()
		{
			promptLabel.text = Language.GetLanguageById(14430020);
			GuildTechData data = GuildTechData.GetGuildTechDataByLevel(GuildProxy.instance.MyGuildInfo.techLevel);
			// A null techRewards array means the level has no rewards. A non-null one adds one
			// item per reward to the grid.
			if (data.techRewards != null) {
				lbNoRewardHint.gameObject.SetActive(false);
				for (int i=0, count=data.techRewards.Length; i<count; ++i)
				{
					// Each reward gets a new big item view parented under the grid, with its name
					// and count shown. Reposition then lays them out.
					GameResBigView first = GameResUtil.GetBaseResBigView(gridItems.transform, false);
					first.isShowName = true;
					first.isShowCount = true;
					first.GameResData = data.techRewards[i];
				}
				gridItems.Reposition();
			} else {
			lbNoRewardHint.gameObject.SetActive(true);
			}
		}

		private void LeftGuildProcess()
		{
			UIMgr.instance.Close(PrefabPath);
		}
	}
}
