/*
 * A popup for one ritual reward chest. SetData takes a 1-based chest index, lists that chest's
 * rewards and sets the receive button. The button is enabled only while the chest is unclaimed and
 * today's guild progress has reached its threshold; this is rechecked on progress and daily
 * refresh events. ClickReceive sends the same 1-based index, and the view closes after a
 * successful claim or on leaving the guild.
 */
using System.Collections.Generic;

using GameBase.Language;

using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Protocol;

namespace Zenlavio.Guild.View
{
	public class GuildRitualRewardView : BaseView
	{
		public const string PrefabPath = "ui/guild/guild_ritual_reward_view";

        public UILabel promptLabel;
        public UILabel lbConfirmBtn;

		public UIGrid gridItems;

		public UIButton btnReceive;

		/// <summary>
		/// The 1-based chest index from SetData; the data arrays use it minus one.
		/// </summary>
		private uint _chestIndex;

		protected override void InitFixedObjects()
		{
            lbConfirmBtn.text = Language.GetLanguageById(14409928);
		}

		protected override void RegisterDelegates()
		{
			GuildController.instance.leftGuildHandler += LeftGuildProcess;
			GuildController.instance.refreshGuildRitualProgressHandler += RefreshGuildRitualProgress;
			GuildController.instance.dailyRefreshHandler += RefreshGuildRitualProgress;
			GuildController.instance.getGuildRitualRewardSuccessHandler += HideUIWhenGotReward;
		}

		protected override void UnregisterDelegates()
		{
			GuildController.instance.leftGuildHandler -= LeftGuildProcess;
			GuildController.instance.refreshGuildRitualProgressHandler -= RefreshGuildRitualProgress;
			GuildController.instance.dailyRefreshHandler -= RefreshGuildRitualProgress;
			GuildController.instance.getGuildRitualRewardSuccessHandler -= HideUIWhenGotReward;
		}

		public override void RealClose()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		/// <summary>
		/// The index starts at 1, so chest 2 reads GuildRitualReward[1] and the threshold
		/// guildRitualChestRateArr[1].
		/// </summary>
		public void SetData(uint index)
		{
			_chestIndex = index;
			List<GameResData> rewards = GameData.GetGameData().GuildRitualReward[(int)index - 1];
			promptLabel.text = Language.GetLanguageById(14409303, GameData.GetGameData().guildRitualChestRateArr[index - 1]);
			for (int i = 0, imax = rewards.Count; i < imax; ++i )
			{
				// Each reward gets a big view under the grid that shows its name and count; the
				// grid is laid out once all views are added.
				GameResBigView view = GameResUtil.GetBaseResBigView(gridItems.transform, false);
                view.isShowName = true;
                view.isShowCount = true;
				view.GameResData = rewards[i];
			}
			gridItems.Reposition();

			RefreshGuildRitualProgress();
		}

		public void ClickReceive()
		{
			GuildController.instance.SendRetriveGuildRitualRewardRequest(_chestIndex);
		}

		private void LeftGuildProcess()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		private void RefreshGuildRitualProgress()
		{
			uint progress = GuildProxy.instance.MyGuildInfo.todayRitualProgress;
			bool hasGot = GuildProxy.instance.MyRitualInfo.HasReceivedChest(_chestIndex - 1); 
			// For example, with a threshold of 300, progress 250 disables the button; at 300 the
			// button is enabled unless the chest was already received.
			if (hasGot || progress < GameData.GetGameData().guildRitualChestRateArr[_chestIndex - 1])
			{
				btnReceive.isEnabled = false;
			}
			else
			{
				btnReceive.isEnabled = true;
			}
		}

		private void HideUIWhenGotReward()
		{
			UIMgr.instance.Close(PrefabPath);
		}
	}
}
