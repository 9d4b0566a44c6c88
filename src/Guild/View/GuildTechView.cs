/*
 * Shows the guild's technology level and experience, the claimable level reward, the player's
 * guild coin, and one item per guild skill. The skill items are cloned from a template in
 * InitSkills. Controller and resource events are routed to refresh methods. Skill events refresh
 * only the item whose SkillId matches. If the player leaves the guild, or guild info becomes null,
 * the view closes itself.
 */
using UnityEngine;
using Zenlavio.UI;
using Zenlavio.Guild.Model;
using GuildInfo = Zenlavio.Guild.Model.GuildInfo;
using Zenlavio.Guild.Controller;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Protocol;
using GameBase.Language;

namespace Zenlavio.Guild.View
{
	public class GuildTechView: BaseView 
	{
	    public const string PrefabPath = "ui/guild/guild_tech_view";

		public UILabel lbTitle;
		public UILabel lbCurrentTechLv;
		public UILabel lbTechExp;
		public UILabel lbExpBonus;
		public UILabel lbReceiveBonusWord;
		public UILabel lbRewardName;
		public UISprite spGuildIcon;
		public UISprite spReward;
		public GameObject goRewardEffect;

		public UIProgressBar progressBarExp;
		public UILabel lbCurrentGuildCoinWord;
		public UILabel lbCurrentGuildCoinValue;
		
		public GameObject templateTechItem;
		public UIScrollView svTechItems;
		public UIGrid gdTechItems;

		protected override void InitFixedObjects ()
		{
			goRewardEffect.SetActive(false);
			lbTitle.text = Language.GetLanguageById(14401006);
			lbCurrentGuildCoinWord.text = Language.GetLanguageById(14430005);
			lbReceiveBonusWord.text = Language.GetLanguageById(14430010);
			lbRewardName.text = string.Empty;
			
			// Placeholders are set before RefreshTechLvExp fills in the real level, experience and
			// bonus.
			lbCurrentTechLv.text = Language.GetLanguageById(14430001, string.Empty);
			lbTechExp.text = string.Empty;
			progressBarExp.value = 0;
			lbExpBonus.gameObject.SetActive(false);
			RefreshTechLvExp();
			RefreshMyGuildCoin();

			spGuildIcon.atlas = UIMgr.instance.GetAtlas("guild_icon");
			spGuildIcon.spriteName = GuildProxy.instance.MyGuildInfo.photo.ToString();
			InitSkills();
		}

		private void InitSkills ()
		{
			GuildInfo info = GuildProxy.instance.MyGuildInfo;
			if (info == null)
			{
				LeftGuildProcess();
				return;
			}

			// Existing items are cleared, and the grid and scroll view reset, before cloning and
			// again after. This way the new list starts laid out from the top.
			gdTechItems.transform.ClearChildren(true);
			gdTechItems.Reposition();
	        svTechItems.ResetPosition();
			int mySkillLevel = 0;
			// Skill ids run from 1 through the total tech count inclusive, and each reads its
			// level from index id - 1.
			for (int i = 1, count = GuildSkillData.GetTotalTechNum(); i <= count; ++i) {
				mySkillLevel = (int)GuildProxy.instance.MyGuildSkillLevel[i-1];
				CloneSkillIcon((byte)i, mySkillLevel);
			}

			gdTechItems.Reposition();
	        svTechItems.ResetPosition();
		}

		private void CloneSkillIcon (byte skillId, int mySkillLevel)
		{
			GameObject item = Instantiate (templateTechItem) as GameObject;
			item.transform.SetParent (gdTechItems.transform, false);
			// SetData runs on the inactive clone, before it is activated.
			item.GetComponent<GuildTechItemTemplate>().SetData(skillId, mySkillLevel);
			item.SetActive(true);
		}

		protected override void RegisterDelegates ()
		{
			GameProxy.instance.setBaseResHandler += SetBaseResHandler;
			GuildController.instance.leftGuildHandler += LeftGuildProcess;
			GuildController.instance.refreshGuildTechHandler += RefreshTechLvExp;
			GuildController.instance.guildSkillUnlockedHandler += RefreshUnlockedSkill;
			GuildController.instance.guildSkillLevelUpHandler += RefreshSkillLevel;
			GuildController.instance.receivedTechRewardHandler += ReceivedTechReward;
		}

		protected override void UnregisterDelegates ()
		{
			GameProxy.instance.setBaseResHandler -= SetBaseResHandler;
			GuildController.instance.leftGuildHandler -= LeftGuildProcess;
			GuildController.instance.refreshGuildTechHandler -= RefreshTechLvExp;
			GuildController.instance.guildSkillUnlockedHandler -= RefreshUnlockedSkill;
			GuildController.instance.guildSkillLevelUpHandler -= RefreshSkillLevel;
			GuildController.instance.receivedTechRewardHandler -= ReceivedTechReward;
		}

		public override void RealClose()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		public void ClickGetTechReward ()
		{
			GuildTechData data = GuildTechData.GetGuildTechDataByLevel(GuildProxy.instance.MyGuildInfo.techLevel);
			System.Collections.Generic.List<PrizeInfo> list = GameProxy.instance.GetPrizeInfo(ePrizeGet.ePrizeGet_GuildTechnologyReward);
			bool hasReceived = false;
			// The reward counts as received only when the first prize entry's got flag is 1. A
			// null or empty list means not received.
			if (list != null && list.Count > 0 && list[0].got == 1) {
				hasReceived = true;
			}
			// A level with rewards that are not yet received sends the claim request. Otherwise
			// the reward list view opens, showing the rewards or the no-reward hint.
			if (data.techRewards != null && !hasReceived) {
				GuildController.instance.SendGetTechRewardsRequest();
			} else {
				UIMgr.instance.Open<GuildTechRewardView>(GuildTechRewardView.PrefabPath);
			}
		}

		public void ClickOpenRule ()
		{
			Alert.Help(14430018);
		}

		private void LeftGuildProcess ()
		{
			UIMgr.instance.Close(PrefabPath);
		}

		private void RefreshTechLvExp()
		{
			GuildInfo info = GuildProxy.instance.MyGuildInfo;
			if (info != null)
			{
				GuildTechData data = GuildTechData.GetGuildTechDataByLevel(info.techLevel);
				lbCurrentTechLv.text = Language.GetLanguageById(14430001, info.techLevel);
				lbTechExp.text = Language.GetLanguageById(14430002, info.techExp, data.requireExp);
				// The float cast keeps the fraction. For example, 30 experience out of 120
				// required gives 0.25.
				progressBarExp.value = (float)info.techExp / data.requireExp;
				// The bonus label is shown only for a positive bonus percentage.
				if (data.bonusPowerPercent > 0) {
					lbExpBonus.text = Language.GetLanguageById(14430003, data.bonusPowerPercent);
					lbExpBonus.gameObject.SetActive(true);
				} else {
					lbExpBonus.gameObject.SetActive(false);
				}

				System.Collections.Generic.List<PrizeInfo> list = GameProxy.instance.GetPrizeInfo(ePrizeGet.ePrizeGet_GuildTechnologyReward);
				bool hasReceived = false;
				if (list != null && list.Count > 0 && list[0].got == 1) {
					hasReceived = true;
				}
				// Uses the same received check as ClickGetTechReward, so the highlighted sprite
				// and effect match whether a click would claim the reward.
				if (data.techRewards != null && !hasReceived) {
					spReward.color = UIUtil.BTN_ENABLE_COLOR;
					lbRewardName.text = Language.GetLanguageById(14430011, info.techLevel);
					goRewardEffect.SetActive(true);
				} else {
					spReward.color = UIUtil.BTN_DISABLE_COLOR;
					lbRewardName.text = string.Empty;
					goRewardEffect.SetActive(false);
				}
			}
			else
			{
				LeftGuildProcess();
			}
		}

		private void RefreshMyGuildCoin ()
		{
			lbCurrentGuildCoinValue.text = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.CoinGuild).ToString();
		}

		private void SetBaseResHandler (EBaseResType eBaseResType, uint oldValue, uint newValue)
		{
			// Only guild coin changes update the coin label, and the value is read again from
			// PlayerInfo.
			if (eBaseResType == EBaseResType.CoinGuild)
			{
				RefreshMyGuildCoin();
			}
		}

		private void RefreshUnlockedSkill (uint skillId)
		{
			foreach (Transform child in gdTechItems.transform) {
				GuildTechItemTemplate template = child.GetComponent<GuildTechItemTemplate>();
				// The byte SkillId widens to uint for the comparison. The loop stops at the first
				// match, so only one item is refreshed.
				if (template.SkillId == skillId) {
					template.RefreshUnlockStatus();
					break;
				}
			}
		}

		private void RefreshSkillLevel (uint skillId)
		{
			foreach (Transform child in gdTechItems.transform) {
				GuildTechItemTemplate template = child.GetComponent<GuildTechItemTemplate>();
				if (template.SkillId == skillId) {
					template.RefreshSkillLevel();
					break;
				}
			}
		}

		private void ReceivedTechReward ()
		{
			// Only the reward visuals are dimmed here. Level, experience and the reward name label
			// keep their current values until the next tech refresh.
			spReward.color = UIUtil.BTN_DISABLE_COLOR;
			goRewardEffect.SetActive(false);
		}
	}
}
