/*
 * The main guild ritual screen. It builds three ritual options from GuildRitualData and one chest
 * per entry of guildRitualChestRateArr along a progress slider, then keeps them in step with
 * GuildProxy. Guild progress drives the slider. The player's own ritual info drives the
 * chosen-option mark, the cost display, the chest states and the seven-day reward button. Option
 * and chest clicks pass 1-based indices to the controller or to GuildRitualRewardView, and a
 * ritual success shows the reward text built for that option.
 */
using System.Collections.Generic;
using GameBase.Language;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using UnityEngine;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.UI.Component;

namespace Zenlavio.Guild.View
{

	public class GuildRitualView : Game.BaseView
	{
		public const string PrefabPath = "ui/guild/guild_ritual_view";
		public UILabel titleLabel;

		public UISlider guildProgress;
		public UILabel guildProgressLabel;

		public GameObject chestTemplate;

		public List<UILabel> optionsLabel;
		public List<Transform> costNode;
		public UILabel alreadyRitualedLabel;

		public List<Transform> ritualOptions;
		public Transform hasRitualMark;
		public UILabel sevenDayRewardWordLabel;
		public UILabel sevenDayProgressLabel;
		public UIButton getSevenDayReward;
        public UILabel lbReceiveBtn;

        public Transform nameLabelTA;
		public Transform nameLabelTB;
		public Transform nameLabelTC;

		/// <summary>
		/// Chest templates in the order of guildRitualChestRateArr; position i matches reward index
		/// i + 1.
		/// </summary>
		private List<GuildRitualChestTemplate> _lstChests;
		/// <summary>
		/// One reward message per option, built once in InitFixedObjects and read by
		/// RitualSuccessProcess with a 1-based index.
		/// </summary>
		private List<string> _rewardWord;

		protected override void Awake()
		{
			base.Awake();
			// RefreshMyRitualProgress indexes _lstChests, so the chest list must exist by the time
			// it runs.
			RefreshGuildRitualProgress();
			RefreshMyRitualProgress();
			RefreshRitualRewardsStatus();
			Util.UIUtil.SetText(nameLabelTA, Language.GetLanguageById(14401010));
			Util.UIUtil.SetText(nameLabelTB, Language.GetLanguageById(14401011));
			Util.UIUtil.SetText(nameLabelTC, Language.GetLanguageById(14401012));
		}

		protected override void InitFixedObjects()
		{
			titleLabel.text = Language.GetLanguageById(14401004);
            lbReceiveBtn.text = Language.GetLanguageById(14409304);

			GameData gameData = GameData.GetGameData();
			_rewardWord = new List<string>();
			// Exactly three options are built, so GuildRitualData, optionsLabel, ritualOptions and
			// costNode each need at least three entries.
			for (int i = 0; i < 3; ++i)
			{
				GuildRitualData data = gameData.GuildRitualData[i];				
				optionsLabel[i].text = Language.GetLanguageById(14401200, data.contribution, data.guildExp, data.ritualProgress);
				_rewardWord.Add(Language.GetLanguageById(14401205, data.contribution, data.contribution, data.guildExp, data.ritualProgress));
				var sprite = ritualOptions[i].GetComponent<UISprite>();
				sprite.atlas = UIMgr.instance.GetAtlas("guild_buttons");
				// Sprite names count from 1, so option 0 uses the sprite whose name ends in 1.
				sprite.spriteName = string.Format("juntuan_jisi_{0}", i + 1);
				costNode[i].GetComponentInChildren<UISprite>().spriteName = GameResUtil.GetBaseResIcon(data.costType, false);
				costNode[i].GetComponentInChildren<UILabel>().text = data.cost.ToString();

			}
			alreadyRitualedLabel.text = Language.GetLanguageById(14401204);
			alreadyRitualedLabel.gameObject.SetActive(false);
			sevenDayRewardWordLabel.text = Language.GetLanguageById(14401202, gameData.guildSevenDayReward);

			_lstChests = new List<GuildRitualChestTemplate>();
			// One chest per threshold; each chest's own SetData places it along the width of the
			// slider's foreground widget.
			for (int i = 0, imax = gameData.guildRitualChestRateArr.Length; i < imax; ++i)
			{
				Transform tf = (Instantiate(chestTemplate) as GameObject).transform;
				tf.SetParent(guildProgress.transform, false);
				GuildRitualChestTemplate template = tf.GetComponent<GuildRitualChestTemplate>();
				template.SetData(i, guildProgress.foregroundWidget.width);
				tf.gameObject.SetActive(true);
				_lstChests.Add(template);
			}

			gameData = null;
		}

		protected override void RegisterDelegates()
		{
			GuildController.instance.leftGuildHandler += LeftGuildProcess;
			GuildController.instance.refreshMyRitualProgressHandler += RefreshMyRitualProgress;
			GuildController.instance.refreshGuildRitualProgressHandler += RefreshGuildRitualProgress;
			GuildController.instance.dailyRefreshHandler += DailyRefresh;
			GuildController.instance.ritualSuccessHandler += RitualSuccessProcess;
		}

		protected override void UnregisterDelegates()
		{
			GuildController.instance.leftGuildHandler -= LeftGuildProcess;
			GuildController.instance.refreshMyRitualProgressHandler -= RefreshMyRitualProgress;
			GuildController.instance.refreshGuildRitualProgressHandler -= RefreshGuildRitualProgress;
			GuildController.instance.dailyRefreshHandler -= DailyRefresh;
			GuildController.instance.ritualSuccessHandler -= RitualSuccessProcess;
		}

		public override void RealClose()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		public void ClickRitual(Transform trans)
		{
			// A positive ritualIndex means the player has already chosen an option, so a second
			// ritual is refused with an error message.
			if (GuildProxy.instance.MyRitualInfo.ritualIndex > 0)
			{
				Alert.FlyWordErr(Language.GetLanguageById(14409911));
				return;
			}

			// The option's position in ritualOptions selects its data. The third option (index 2)
			// does nothing unless GuildRitualMax is open.
			int index = ritualOptions.IndexOf(trans);
			if (index == 2 && !GameProxy.instance.FunctionIsOpen(FunctionType.GuildRitualMax))
			{
				return;
			}

			System.Action ritualAction = delegate
			{						
				// The request uses 1-based option numbers, so index 2 sends 3.
				GuildController.instance.SendGuildRitualRequest((uint)index + 1);
			};
			GuildRitualData ritualInfo = GameData.GetGameData().GuildRitualData[index];
			// With enough of the cost resource, the player confirms before the request goes out.
			// Otherwise the shortage tips appear and nothing is sent.
			if (GameProxy.instance.GetBaseRes(ritualInfo.costType) >= ritualInfo.cost)
			{
				Alert.Confirm(Language.GetLanguageById(14409912, GuildProxy.GetRitualOption((uint)index)), Language.GetLanguageById(14409913), ritualInfo.ConvertToResData(), ritualAction);
			}
			else
			{
				ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, (uint)ritualInfo.costType, ResTipsType.Lack, null);
			}
		}

		public void ClickChest(GuildRitualChestTemplate template)
		{
			// Chest positions are 0-based but the reward view expects 1-based indices, so the
			// first chest opens index 1.
			int index = _lstChests.IndexOf(template) + 1;
			GuildRitualRewardView view = UIMgr.instance.Open<GuildRitualRewardView>(GuildRitualRewardView.PrefabPath);
			view.SetData((uint)index);
		}

		public void ClickGetSevenDayReward()
		{
			GuildController.instance.SendRetrieveRitualSevenDayRewardRequest();
		}

		private void LeftGuildProcess()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		private void RefreshMyRitualProgress()
		{			
			var ritualInfo = GuildProxy.instance.MyRitualInfo;
			
			sevenDayProgressLabel.text = Language.GetLanguageById(14401203, ritualInfo.myRitualDays, 7);
			// For example, 7 days with the reward not yet taken enables the button; 8 days after
			// taking the reward disables it.
			if (ritualInfo.myRitualDays >= 7 && !ritualInfo.hasReceivedSevenDayReward)
			{
				getSevenDayReward.isEnabled = true;
			}
			else
			{
				getSevenDayReward.isEnabled = false;
			}

			if (ritualInfo.ritualIndex > 0)
			{
				//place the "chosen" flag
				hasRitualMark.gameObject.SetActive(true);
				// ritualIndex is 1-based, so option 1 moves the mark and label under
				// ritualOptions[0] and hides costNode[0].
				hasRitualMark.SetParent(ritualOptions[(int)ritualInfo.ritualIndex - 1], false);
				alreadyRitualedLabel.gameObject.SetActive(true);
				alreadyRitualedLabel.transform.SetParent(ritualOptions[(int)ritualInfo.ritualIndex - 1], false);

				//hide specified consumption
				costNode[(int)ritualInfo.ritualIndex - 1].gameObject.SetActive(false);
			}
			else
			{
				//show consumption
				for (int i = 0, imax = costNode.Count; i < imax; ++i)
					costNode[i].gameObject.SetActive(true);

				//hide the "chosen" flag
				hasRitualMark.gameObject.SetActive(false);
				alreadyRitualedLabel.gameObject.SetActive(false);
			}
			// Updates one chest per entry of hasReceivedProgressReward, so _lstChests must hold at
			// least that many chests.
			for (int i = 0, imax = ritualInfo.hasReceivedProgressReward.Count; i < imax; ++i)
			{
				_lstChests[i].ChangeChestStatus(i);
			}
			ritualInfo = null;
		}

		private void RefreshGuildRitualProgress()
		{
			GameData gameData = GameData.GetGameData();
			guildProgressLabel.text = Language.GetLanguageById(14401201, GuildProxy.instance.MyGuildInfo.todayRitualProgress);
			// The slider takes a fraction of guildRitualMax; for example, progress 150 with a max
			// of 600 gives 0.25.
			guildProgress.value = (float)GuildProxy.instance.MyGuildInfo.todayRitualProgress / gameData.guildRitualMax;

		}

		private void RefreshRitualRewardsStatus()
		{

		}

		private void RitualSuccessProcess(uint index)
		{
			// The index is 1-based like the ritual request, so option 3 shows _rewardWord[2].
			Alert.FlyWordsProperty(_rewardWord[(int)index - 1]);
		}

		/// <summary>
		/// Redraws both the player's and the guild's progress; the chest states are refreshed
		/// inside RefreshMyRitualProgress.
		/// </summary>
		private void DailyRefresh()
		{
			RefreshMyRitualProgress();
			RefreshGuildRitualProgress();
		}

	}
}
