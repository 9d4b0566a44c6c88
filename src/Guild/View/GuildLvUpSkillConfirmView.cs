/*
 * Confirm panel for raising one guild skill. SetData fills the current-level and next-level texts
 * for a skill id and the player's level, and ClickConfirm sends the level-up request for the
 * stored id. The level-up button and the max-level hint both stay hidden until SetData picks one
 * of them. The panel closes when the player leaves the guild.
 */
using UnityEngine;
using Zenlavio.UI;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Util;
using GameBase.Language;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;

namespace Zenlavio.Guild.View
{
    public class GuildLvUpSkillConfirmView : BaseView
    {
        public const string PREFAB_PATH = "ui/guild/guild_lvup_skill_confirm_view";

        public UILabel lbConfirmButton;
        public UILabel lbCurrentSkillLv;
        public UILabel lbCurrentSkillProp;
        public UILabel lbNextSkillLv;
        public UILabel lbNextSkillProp;
        public UILabel lbAmount;
        public GameObject goLevelUpButton;
        public UILabel lbMaxLevelHint;

        /// <summary>
        /// Set by SetData and read by ClickConfirm, so SetData has to run before a confirm click
        /// can send the right id.
        /// </summary>
        private byte _skillId;

        protected override void InitFixedObjects()
        {
            lbConfirmButton.text = Language.GetLanguageById(14438001);
            lbMaxLevelHint.text = Language.GetLanguageById(14430016);
            lbMaxLevelHint.gameObject.SetActive(false);
            goLevelUpButton.SetActive(false);
        }

        protected override void RegisterDelegates()
        {
            GuildController.instance.leftGuildHandler += LeftGuildProcess;
        }

        protected override void UnregisterDelegates()
        {
            GuildController.instance.leftGuildHandler -= LeftGuildProcess;
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }

        public void SetData(byte skillId, int mySkillLv)
        {
            _skillId = skillId;
            GuildSkillData curSkillData = null;
            GuildSkillData nextSkillData = null;

            // Skill rows are looked up with a zero-based level. For mySkillLv 3 the current row is
            // level 2 and the next row is level 3; the next row is fetched only while 3 is below
            // the skill's max level.
            if (mySkillLv > 0)
            {
                curSkillData = GuildSkillData.GetSkillDataByIDAndLevel(skillId, mySkillLv - 1);
            }
            if (mySkillLv < GuildSkillData.GetMaxLevelForSkill(skillId))
            {
                nextSkillData = GuildSkillData.GetSkillDataByIDAndLevel(skillId, mySkillLv);
            }
            
            if (curSkillData != null)
            {
                lbCurrentSkillLv.text = Language.GetLanguageById(14430015, Language.GetLanguageById(curSkillData.nameUIWordsID),mySkillLv); //当前等级：
                lbCurrentSkillProp.text = UIUtil.GetPropertyDataDescribe(curSkillData.pdBaseValue, curSkillData.pdBasePercent, true);
            }
            else
            {
                // At level 0 there is no current row, so the skill name comes from the next-level
                // row and the level shown is 0; this branch needs that next row to exist.
                lbCurrentSkillLv.text = Language.GetLanguageById(14430015, Language.GetLanguageById(nextSkillData.nameUIWordsID), 0); //当前等级：
                lbCurrentSkillProp.text = string.Empty;
            }

            if (nextSkillData != null)
            {
                lbNextSkillLv.text = Language.GetLanguageById(14430015, Language.GetLanguageById(nextSkillData.nameUIWordsID), mySkillLv + 1); //升级至：
                lbNextSkillProp.text = UIUtil.GetPropertyDataDescribe(nextSkillData.pdBaseValue, nextSkillData.pdBasePercent, true);
                // The amount text combines the player's current guild coins with the count of only
                // the first cost entry of the next level.
                lbAmount.text = Language.GetLanguageById(14430014, GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.CoinGuild), nextSkillData.levelUpCost[0].count);
                lbMaxLevelHint.gameObject.SetActive(false);
                goLevelUpButton.SetActive(true);
            }
            else
            {
                // At max level the next-level texts are blanked, and the level-up button is hidden
                // in favour of the max-level hint.
                lbNextSkillLv.text = string.Empty;
                lbNextSkillProp.text = string.Empty;
                lbAmount.text = string.Empty;
                lbMaxLevelHint.gameObject.SetActive(true);
                goLevelUpButton.SetActive(false);
            }
        }


        //*******************************************************************
        //	event handler
        //*******************************************************************
        public void ClickConfirm()
        {
            GuildController.instance.SendLevelUpSkillRequest(_skillId);
        }
        
        private void LeftGuildProcess()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }
    }
}
