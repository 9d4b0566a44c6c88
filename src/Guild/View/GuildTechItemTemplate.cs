/*
 * Shows one guild technology skill: name, level, property bonus and the cost shown next to it.
 * Before unlock, the cost is the unlock price in technology experience. After unlock, it is the
 * next level's cost in guild coin. SetData fills everything from a skill id and level.
 * RefreshUnlockStatus and RefreshSkillLevel update the entry in place after server events, and
 * ClickSkill forwards the skill id to the controller.
 */
using UnityEngine;
using Zenlavio.Guild.Model;
using GameBase.Language;
using Zenlavio.Util;
using Zenlavio.UI;
using Zenlavio.Guild.Controller;
using Zenlavio.Game;
using Zenlavio.Mgr;

namespace Zenlavio.Guild.View
{
	public class GuildTechItemTemplate : MonoBehaviour
	{
		public UILabel lbSkillName;
		public UILabel lbLevel;
		public UILabel lbAddProp;
		public UILabel lbLvUpCost;
		public UISprite spSkillIcon;
		public UISprite spCoinIcon;
		public GameObject goGuildSkillNotUnlocked;

		private GuildSkillData _data;
		private GuildSkillData _nextData;
		/// <summary>
		/// Skill ids are 1-based; arrays indexed by skill use _skillId - 1.
		/// </summary>
		private byte _skillId;

		public byte SkillId {
			get {
				return _skillId;
			}
		}

		void Start ()
		{
		
		}

		void Update ()
		{
		
		}

		internal void SetData (byte skillId, int mySkillLevel)
		{
			_skillId = skillId;
			// The current row is looked up with level - 1 and the next row with level. For level
			// 3, that means 2 and 3. The icon always comes from the next row.
			_data = GuildSkillData.GetSkillDataByIDAndLevel(skillId, mySkillLevel - 1);
			_nextData = GuildSkillData.GetSkillDataByIDAndLevel(skillId, mySkillLevel);
			// Unlock flags are a per-guild array indexed from 0, so skill 1 reads element 0.
			bool unlocked = GuildProxy.instance.MyGuildInfo.guildSkillUnlocked[skillId - 1];
			goGuildSkillNotUnlocked.SetActive(!unlocked);
			spSkillIcon.atlas = UIMgr.instance.GetAtlas("guildskill");
			spSkillIcon.spriteName = _nextData.skillIcon;
			lbSkillName.text = Language.GetLanguageById(_data.nameUIWordsID);

			// At level 0 there is no bonus to list, so the level reads 0 and the skill's
			// description is shown instead of its property values.
			if (mySkillLevel > 0) {
				lbLevel.text = Language.GetLanguageById(14430009, _data.level);
				lbAddProp.text = UIUtil.GetPropertyDataDescribe(_data.pdBaseValue, _data.pdBasePercent, true, false);
			} else {
				lbLevel.text = Language.GetLanguageById(14430009, 0);
				lbAddProp.text = Language.GetLanguageById(_data.desUIWordsID);
			}

			if (unlocked) {
				goGuildSkillNotUnlocked.SetActive(false);
				// Unlocked skills show the next level's first cost entry with a guild-coin icon.
				// Locked skills show the unlock cost with a technology-experience icon and a
				// greyed icon.
				lbLvUpCost.text = Language.GetLanguageById(14430007, _nextData.levelUpCost[0].count);
				spSkillIcon.color = UIUtil.BTN_ENABLE_COLOR;
				spCoinIcon.spriteName = GameResUtil.GetBaseResIcon(EBaseResType.CoinGuild, false);
			} else {
				goGuildSkillNotUnlocked.SetActive(true);
				lbLvUpCost.text = Language.GetLanguageById(14430007, GuildSkillData.GetUnlockCost(_data.skillid));
				spSkillIcon.color = UIUtil.BTN_DISABLE_COLOR;
				spCoinIcon.spriteName = GameResUtil.GetBaseResIcon(EBaseResType.GuildTechnologyExp, false);
			}
		}

		public void RefreshUnlockStatus ()
		{
			// Asks GuildProxy for the unlock state rather than the stored flag array, so it
			// reflects state after an unlock event. _data and _nextData are not reloaded here.
			if (GuildProxy.instance.GuildSkillUnlocked(_skillId)) {


				// As in SetData and RefreshSkillLevel, the cost comes from
				// _nextData.
				lbLvUpCost.text = Language.GetLanguageById(14430007, _nextData.levelUpCost[0].count);

				goGuildSkillNotUnlocked.SetActive(false);
				spSkillIcon.color = UIUtil.BTN_ENABLE_COLOR;
				spCoinIcon.spriteName = GameResUtil.GetBaseResIcon(EBaseResType.CoinGuild, false);
                // The level is read live from GuildProxy to choose between the bonus text and the
                // level-0 description.
                if (GuildProxy.instance.MyGuildSkillLevel[_skillId - 1] > 0)
                {
                    lbLevel.text = Language.GetLanguageById(14430009, _data.level);
                    lbAddProp.text = UIUtil.GetPropertyDataDescribe(_data.pdBaseValue, _data.pdBasePercent, true, false);
                }
                else
                {
                    lbLevel.text = Language.GetLanguageById(14430009, 0);
                    lbAddProp.text = Language.GetLanguageById(_data.desUIWordsID);
                }
			} else {
				spCoinIcon.spriteName = GameResUtil.GetBaseResIcon(EBaseResType.GuildTechnologyExp, false);
				lbLvUpCost.text = Language.GetLanguageById(14430007, GuildSkillData.GetUnlockCost(_data.skillid));
				
				goGuildSkillNotUnlocked.SetActive(true);
				spSkillIcon.color = UIUtil.BTN_DISABLE_COLOR;
			}
		}

		public void RefreshSkillLevel ()
		{
			// Reloads both rows from the current level, so the text shows the new level's bonus
			// and the following level's cost.
			uint mySkillLevel = GuildProxy.instance.MyGuildSkillLevel[_skillId - 1];
			_data = GuildSkillData.GetSkillDataByIDAndLevel(_skillId, (int)mySkillLevel - 1);
			_nextData = GuildSkillData.GetSkillDataByIDAndLevel(_skillId, (int)mySkillLevel);
			lbLevel.text = Language.GetLanguageById(14430009, _data.level);
			lbAddProp.text = UIUtil.GetPropertyDataDescribe(_data.pdBaseValue, _data.pdBasePercent, true, false);

			lbLvUpCost.text = Language.GetLanguageById(14430007, _nextData.levelUpCost[0].count);
		}

		public void ClickSkill ()
		{
			GuildController.instance.TryUnlockSkill(_skillId);
		}
	}
}
