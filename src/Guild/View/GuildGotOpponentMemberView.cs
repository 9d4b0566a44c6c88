/*
 * Shows the matched enemy player before a guild war battle and counts down to its start. On
 * opening, the view fills the enemy's photo, name, guild position, power, VIP mark and level from
 * GuildController.instance.EnemyPlayer. A repeating one-second invoke then calls RefreshCountDown
 * until the count reaches zero, at which point it calls StartGuildWarBattle. The view subscribes
 * to no controller events.
 */
using MDebug;
using Zenlavio.Game;
using Zenlavio.Protocol;
using UnityEngine;
using GameBase.Language;
using Zenlavio.UI;
using Zenlavio.Guild.Controller;
using Zenlavio.Util;

namespace Zenlavio.Guild.View
{
    public class GuildGotOpponentMemberView : BaseView
    {
        public const string PrefabPath = "ui/guild/guild_got_opponent_member_view";

        public UILabel lbTitle;
        public UILabel lbCountDown;
        public UILabel lbCountDownWord;
        public UISprite spHeadIcon;
        public UILabel lbName;
        public UILabel lbPower;
        public UILabel lbPosition;
        public GameObject goVipMark;
        public UILabel lbLevel;

        
        protected override void InitFixedObjects()
        {
            lbTitle.text = Language.GetLanguageById(14440011);
            // The countdown must be set before InvokeRepeating, since the first tick runs
            // one second after opening.
            _countDown = 5;
            RefreshEnemyInfo();
            lbCountDown.text = Language.GetLanguageById(14440012, _countDown);
            lbCountDownWord.text = Language.GetLanguageById(14440014);
            // The first tick fires after one second and decrements, so the label shows 5 for a full second, then
            // 4, 3, 2, 1; at 0 the battle starts, about five seconds after opening.
            InvokeRepeating("RefreshCountDown", 1f, 1f);
        }

        protected override void RegisterDelegates()
        {
        }

        protected override void UnregisterDelegates()
        {
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        #region Custom Logic

        /// <summary>
        /// Byte counter that is set to 5 and only decremented; the zero check stops the ticks
        /// before it could wrap below 0.
        /// </summary>
        private byte _countDown;

        private void RefreshEnemyInfo()
        {
            ClientBattlePlayer enemyInfo = GuildController.instance.EnemyPlayer;
            // With no enemy data, the info widgets keep whatever the prefab shows, while the
            // countdown still runs and the battle still starts.
            if (enemyInfo != null)
            {
                UIUtil.SetHeroPhoto(spHeadIcon, enemyInfo.photo);
                lbName.text = enemyInfo.charName;
                lbPosition.text = Zenlavio.Guild.Model.GuildProxy.GetPositionDescription(enemyInfo.guild_job);
                lbPower.text = Language.GetLanguageById(14440009, enemyInfo.effect);
                // The VIP mark is shown for any nonzero VIP level.
                goVipMark.SetActive(enemyInfo.vipLevel != 0);
                lbLevel.text = enemyInfo.charLevel.ToString();
            }
        }

        private void RefreshCountDown()
        {
            // The counter is decremented before the check, so the tick that takes it from 1 to 0
            // starts the battle and never displays 0.
            _countDown--;
            if (_countDown > 0)
            {
                lbCountDown.text = Language.GetLanguageById(14440012, _countDown);
            }
            else
            {
                // CancelInvoke with no arguments stops every pending invoke on this component, so
                // StartGuildWarBattle is called once.
                CancelInvoke();
                GuildController.instance.StartGuildWarBattle();
            }
        }

        #endregion Custom Logic
    }
}
