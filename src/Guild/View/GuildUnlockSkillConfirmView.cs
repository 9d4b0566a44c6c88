/*
 * Confirmation dialog for unlocking a guild skill. SetData fills the hint, the description and the
 * cost line, and keeps the skill id; ClickConfirm sends the unlock request for that id, so SetData
 * must come first. While the view's delegates are registered, leaving the guild closes the dialog.
 */
using Zenlavio.UI;
using GameBase.Language;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.Game;

namespace Zenlavio.Guild.View
{
	public class GuildUnlockSkillConfirmView : BaseView

        {
        public const string PREFAB_PATH = "ui/guild/guild_unlock_skill_confirm_view";
        public UILabel lbConfirmButton;
        public UILabel lbUnlockSkillHint;
        public UILabel lbUnlockSkillDesc;
        public UILabel lbAmount;
        public UISprite spPriceIcon;
        /// <summary>
        /// Skill id kept from SetData for ClickConfirm.
        /// </summary>
        byte _skillId;

        protected override void InitFixedObjects()
            {
            lbConfirmButton.text = Language.GetLanguageById(14438001);
            spPriceIcon.atlas = UIMgr.instance.GetAtlas("main");
            spPriceIcon.spriteName = "currency_banggong";
            }

        /// <summary>
        /// Paired with UnregisterDelegates so the leave-guild handler does not outlive the view.
        /// </summary>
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

        public void SetData(GuildSkillData data)
            {
            _skillId = data.skillid;
            lbUnlockSkillHint.text = Language.GetLanguageById(14430013, Language.GetLanguageById(data.nameUIWordsID));
            lbUnlockSkillDesc.text = Language.GetLanguageById(data.desUIWordsID);
            // The cost line shows the guild's current tech exp next to the skill's unlock cost,
            // with the banggong icon set in InitFixedObjects.
            lbAmount.text = Language.GetLanguageById(14430014, GuildProxy.instance.MyGuildInfo.techExp, GuildSkillData.GetUnlockCost(data.skillid));
            }

        public void ClickConfirm()
            {
            GuildController.instance.SendUnlockSkillRequest(_skillId);
            }

        private void LeftGuildProcess()
            {
            UIMgr.instance.Close(PREFAB_PATH);
            }
        }
    }
