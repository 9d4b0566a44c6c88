/*
 * Asks the player whether to share their world boss. Awake sets the localized texts, and Start
 * loads the hero texture and plays the open animation. Close and Cancel both close through the
 * animation, which calls RealClose by name. OK sends the share message first and then closes the
 * same way.
 */
using UnityEngine;
using GameBase.Language;
using Zenlavio.WorldBoss.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Hero;
using Zenlavio.WorldBoss.Controller;

namespace Zenlavio.WorldBoss.View
{
    public class WorldBossShareView : MonoBehaviour
    {
        public const string    PREFAB_PATH          = "ui/world_boss/world_boss_share_view";
        public GameObject core;

        public UILabel descriptionLabel;
        public UILabel cancelLabel;
        public UILabel okLabel;

        public UITexture beautiful_girl;

        void Awake()
        {
            this.descriptionLabel.text = Language.GetLanguageById(14100801);
            this.cancelLabel.text = Language.GetLanguageById(14100802);
            this.okLabel.text = Language.GetLanguageById(14100803);
        }

        void Start()
        {
            this.beautiful_girl.material = HeroUtil.LoadHeroBodyMat("body_caiwenji");

            UIUtil.PlayOpenViewAni(this.core, UIUtil.EViewAniType.FullScreenView);
        }

        void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }

        public void ClickClose()
        {
            UIUtil.PlayCloseViewAni(this.core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void ClickCancel()
        {
            UIUtil.PlayCloseViewAni(this.core, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void ClickOK()
        {
            // The share request is sent before the close animation starts, so it goes out even
            // though the view is closing.
            WorldBossController.instance.SendMsg_RebelArmyBossShare();
            ClickClose();
        }
    }

}
