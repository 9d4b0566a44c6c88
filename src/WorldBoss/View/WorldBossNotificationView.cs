/*
 * Shows a popup announcing a world boss. Start localizes the title and button labels, plays the
 * open animation and sets the world boss reminder flag on the proxy. The opener calls SetInfo or
 * SetInfoWithCloseAction, which builds the boss model under the model root and writes the boss's
 * colored name with its level. Attack Later closes through an animation that invokes RealClose,
 * which closes the view and then runs any stored close action. Attack Now instead requests both
 * leaderboards and the boss list without closing the view.
 */
using UnityEngine;
using System;
using GameBase.Language;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Battle.Soldier;
using Zenlavio.Game;
using Zenlavio.WorldBoss.Model;
using Zenlavio.WorldBoss;
using Zenlavio.Protocol;
using Zenlavio.WorldBoss.Controller;

namespace Zenlavio.WorldBoss.View
{
    public class WorldBossNotificationView : MonoBehaviour
    {
        // ----------------- params

        public const string    PREFAB_PATH = "ui/world_boss/world_boss_notification_view";

        private WorldBossInfo     _worldBossInfo;
        private System.Action _closeAction;

        // ----------------- components

        public GameObject _coreGameObject;

        public UIPanel bossModelParentPanel;
        public UILabel descritptionLabel;
        public UILabel promptAttackLabel;
        public Transform modelRootTransform;
        public UILabel attackLaterLabel;
        public UILabel attackNowLabel;
        public UISprite titleSpriteT;

        
        // ------------------- 系统方法

        void Start()
        {
            UIUtil.SetText(titleSpriteT.transform, Language.GetLanguageById(14100105));
            
            Init();

            UIUtil.PlayOpenViewAni(_coreGameObject, UIUtil.EViewAniType.FullScreenView);

            WorldBossProxy.instance.SetWorldBossReminder(true);
        }

        // ------------------- 内部方法

        private void Init()
        {
            promptAttackLabel.text = Language.GetLanguageById(14100101);
            attackLaterLabel.text = Language.GetLanguageById(14100102);
            attackNowLabel.text = Language.GetLanguageById(14100103);
        }

        public void SetInfo(WorldBossInfo worldBossInfo)
        {
            this._worldBossInfo = worldBossInfo;

            HeroInfo heroInfo = HeroInfo.GetMockInitHeroInfo(this._worldBossInfo.worldBossData.heroID);

            // Removes any earlier model, so a second SetInfo call replaces it instead of stacking
            // another.
            TransformUtil.ClearChildren(this.modelRootTransform, true);
            SoldierInstance soldier = SoldierInstance.CreateSoldierInstance(heroInfo, "idle");
            // A sorting order one above the parent panel draws the model on top of that panel's
            // widgets.
            soldier.gameObject.AddComponent<Helper.RenderChanger>().ChangeSortingOrder(bossModelParentPanel.sortingOrder + 1);
            // Passing false for worldPositionStays keeps the soldier's local transform relative to
            // the model root.
            soldier.transform.SetParent(this.modelRootTransform, false);

            Helper.ParticleSystemScaler.SetParticleSystemScale(this.modelRootTransform.gameObject, 0.4f);
            // Moving the whole hierarchy to the NGUI layer lets the UI camera render the model.
            TransformUtil.SetLayerRecursion(soldier.transform, LayerMask.NameToLayer("NGUI"));
            
            this.descritptionLabel.text = WorldBossUtil.GetWorldBossFullNameWithLevel(this._worldBossInfo);
            this.descritptionLabel.color = WorldBossUtil.GetBossNameColor(this._worldBossInfo.worldBossData.bossType);
        }

        public void SetInfoWithCloseAction(WorldBossInfo worldBossInfo, System.Action closeAction)
        {
            SetInfo(worldBossInfo);

            // The action is stored after SetInfo and runs only when RealClose is reached.
            this._closeAction = closeAction;
        }

        void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);

            // Without a stored action, as after a plain SetInfo call, closing only removes the
            // view.
            if(_closeAction != null)
            {   
                _closeAction();
            }
        }

        // ------------------- 点击

        public void ClickAttackLater()
        {
            UIUtil.PlayCloseViewAni(_coreGameObject, gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void ClickAttackNow()
        {
            Zenlavio.WorldBoss.Controller.WorldBossLeaderboardController.instance.RequestRankData(ERankType.ERankType_Exploits);
            Zenlavio.WorldBoss.Controller.WorldBossLeaderboardController.instance.RequestRankData(ERankType.ERankType_Harm);
            WorldBossController.instance.SendMsg_GetArmyBossList();
        }
    }
}
