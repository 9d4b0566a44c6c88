/*
 * Full-screen panel for one world boss. Awake fills the static texts and the attack cost icons,
 * the opener then calls SetInfo with the boss record, and Update redraws the escape countdown and
 * festivity state every frame from that record. Each attack button checks the token count and the
 * time left before asking WorldBossController to start a battle, with mode 0 for normal and 1 for
 * full force. Too few tokens opens the purchase tip instead. A base resource handler, bound in
 * Start and removed in OnDestroy, rewrites the token label whenever a base resource changes.
 */
using System;

using Zenlavio.Hero;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.WorldBoss.Controller;
using Zenlavio.UI.Component;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Tips.View;
using Zenlavio.Protocol;
using Zenlavio.Map.View;
using Zenlavio.Mgr;
using Zenlavio.Hero.Model;
using Zenlavio.WorldBoss.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Helper;

using UnityEngine;

namespace Zenlavio.WorldBoss.View
{
    public class WorldBossDetailView : MonoBehaviour
    {
        public const string PREFAB_PATH = "ui/world_boss/world_boss_detail_view";

        public GameObject core;
        public UITexture bossTexture;
        public UILabel bossTipsLabel;
        public UILabel embattleLabel;
        public UILabel bossNameLabel;
        public UILabel bossLevelLabel;
        public UILabel bossEscapeTimeTitleLabel;
        public UILabel bossEscapeTimeLabel;
        public UILabel bossHPLabel;
        public UISlider bossHpBar;
        public UILabel punitiveTokenCountTitleLabel;
        public UILabel punitiveTokenCountLabel;
        public UILabel preferentialActivity1Label;
        public UILabel preferentialActivity2Label;
        public UILabel normalAttackCostLabel;
        public UILabel normalAttackLabel;
        public UILabel fullForceAttackCostLabel;
        public UILabel fullForceAttackLabel;
        public UISprite normalAttackSprite;
        public UISprite fullForceAttackSprite;
        public UISprite needAttackSprite;

        /// <summary>
        /// Set by SetInfo and read by Update and both attack handlers, so SetInfo has to be called
        /// before Update first runs.
        /// </summary>
        private WorldBossInfo _worldBossInfo;


        void Awake()
        {
            Init();
        }

        void Start()
        {
            BindDelegate();
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.FullScreenView);
        }

        void OnDestroy()
        {
            // Removes the handler so the game proxy stops calling into this view once it is
            // destroyed.
            UnbindDelegate();
        }

        void BindDelegate()
        {
            GameProxy.instance.setBaseResHandler += SetBaseResHandler;
        }

        void UnbindDelegate()
        {
            GameProxy.instance.setBaseResHandler -= SetBaseResHandler;
        }


        void Update()
        {
            // Seconds left = closeTime - (server now - createTime), floored at 0 by Mathf.Max.
            // Example: closeTime 3600, createTime 1000 and server time 1600 give 3600 - 600 = 3000
            // seconds.
            long deltaTime = System.Convert.ToInt64(Mathf.Max(System.Convert.ToInt64(_worldBossInfo.worldBossData.closeTime) - (GameProxy.instance.ServerTimeTicksSEC - _worldBossInfo.createTime), 0));
            bossEscapeTimeLabel.text = TimeUtil.FormatTimeToHMS(deltaTime);

            bool isFullForceAttackCostHalfActive = WorldBossUtil.IsFullForceAttackCostHalfActive();
            bool isDoubleExploitActive = WorldBossUtil.IsDoubleExploitActive();
            // Reads the full force cost from WorldBossUtil each frame, replacing the value Init
            // took from bossToBlowResource.
            fullForceAttackCostLabel.text = string.Format("x{0}", WorldBossUtil.GetFullForceAttackCost().ToString());
            // Each festivity line is coloured by whether its bonus is active right now: the first
            // by the half cost for full force, the second by double exploit.
            preferentialActivity1Label.color = WorldBossUtil.GetFestivityDescriptionColor(isFullForceAttackCostHalfActive);
            preferentialActivity2Label.color = WorldBossUtil.GetFestivityDescriptionColor(isDoubleExploitActive);
        }

        void Init()
        {
            bossTipsLabel.text = GameBase.Language.Language.GetLanguageById(14100401);
            embattleLabel.text = GameBase.Language.Language.GetLanguageById(14100402);
            bossEscapeTimeTitleLabel.text = GameBase.Language.Language.GetLanguageById(14100404);
            punitiveTokenCountTitleLabel.text = GameBase.Language.Language.GetLanguageById(14100407);
            preferentialActivity1Label.text = GameBase.Language.Language.GetLanguageById(14100409);
            preferentialActivity2Label.text = GameBase.Language.Language.GetLanguageById(14100410);
            normalAttackLabel.text = GameBase.Language.Language.GetLanguageById(14100411);
            fullForceAttackLabel.text = GameBase.Language.Language.GetLanguageById(14100412);
            GameResData normalResData = GameData.GetGameData().bossNormalAttackResource;
            normalAttackCostLabel.text = string.Format("x{0}", normalResData.count.ToString());
            GameResData fullForceResData = GameData.GetGameData().bossToBlowResource;
            fullForceAttackCostLabel.text = string.Format("x{0}", fullForceResData.count.ToString());

            // The plain sprites are hidden, and a GameResBigView is built on each sprite's
            // transform to draw the resource icon instead, at scale 32 with no frame and no
            // background.
            needAttackSprite.GetComponent<UISprite>().enabled = false;
            normalAttackSprite.GetComponent<UISprite>().enabled = false;
            fullForceAttackSprite.GetComponent<UISprite>().enabled = false;
            GameResBigView needAttackSpritebigView = GameResUtil.GetBaseResBigView(needAttackSprite.transform, true);
            needAttackSpritebigView.Scale = 32;
            needAttackSpritebigView.IsShowBorderFrame = false;
            needAttackSpritebigView.IsShowBg = false;
            GameResBigView normalAttackSpriteSpritebigView = GameResUtil.GetBaseResBigView(normalAttackSprite.transform, true);
            normalAttackSpriteSpritebigView.Scale = 32;
            normalAttackSpriteSpritebigView.IsShowBorderFrame = false;
            normalAttackSpriteSpritebigView.IsShowBg = false;
            GameResBigView fullForceAttackSpritebigView = GameResUtil.GetBaseResBigView(fullForceAttackSprite.transform, true);
            fullForceAttackSpritebigView.Scale = 32;
            fullForceAttackSpritebigView.IsShowBorderFrame = false;
            fullForceAttackSpritebigView.IsShowBg = false;
            // The need icon and the normal attack icon both show the normal attack resource; only
            // the full force icon shows bossToBlowResource.
            needAttackSpritebigView.GameResData = normalResData;
            normalAttackSpriteSpritebigView.GameResData = normalResData;
            fullForceAttackSpritebigView.GameResData = fullForceResData;
        }

        /// <summary>
        /// Fills everything that depends on the boss; the view opener calls it right after
        /// UIMgr.Open returns.
        /// </summary>
        public void SetInfo(WorldBossInfo worldBossInfo)
        {
            _worldBossInfo = worldBossInfo;
            bossTexture.material = HeroUtil.LoadHeroBodyMat(_worldBossInfo.worldBossData.halfBody);
            bossNameLabel.text = WorldBossUtil.GetWorldBossFullName(_worldBossInfo.worldBossData);
            bossNameLabel.text = WorldBossUtil.GetWorldBossFullName(_worldBossInfo.worldBossData);
            bossNameLabel.color = WorldBossUtil.GetBossNameColor(_worldBossInfo.worldBossData.bossType);
            bossLevelLabel.text = GameBase.Language.Language.GetLanguageById(14100403, _worldBossInfo.level);
            bossHPLabel.text = GameBase.Language.Language.GetLanguageById(14100406, worldBossInfo.curHealth, worldBossInfo.maxHealth);
            bossHpBar.value = ((float)worldBossInfo.curHealth / (float)worldBossInfo.maxHealth);
            // Shows rebelArmyFreeCount against bossFreeMaxCount; SetBaseResHandler rebuilds this
            // text the same way.
            punitiveTokenCountLabel.text = GameBase.Language.Language.GetLanguageById(14100408, GameProxy.instance.PlayerInfo.rebelArmyFreeCount, GameData.GetGameData().bossFreeMaxCount);
        }

        void RealClose()
        {
            UIMgr.instance.Close(PREFAB_PATH);
        }

        public void ClickClose()
        {
            // RealClose is passed by name as a string, so its method name and this argument must
            // stay in step.
            UIUtil.PlayCloseViewAni(core, base.gameObject, "RealClose", UIUtil.EViewAniType.FullScreenView);
        }

        public void ClickEmbattle()
        {
            ArrangeHeroMainView arrangeHeroMainView = UIMgr.instance.Open<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
            // Opens the hero arrangement view with EChallengeType.maze and no extra data.
            arrangeHeroMainView.SetInfo(EChallengeType.maze, null);
        }

        public void ClickAddPunitiveToken()
        {
            // Builds an item resource record for the purchase tip, which receives it together with
            // a localized text.
            GameResData gameResData = new GameResData();
            gameResData.eGameResType = EGameResType.ITEM;
            gameResData.subId = 125000110;
            BuyGameResTipsView buyGameResTipsView = UIMgr.instance.Open<BuyGameResTipsView>("ui/alert/buy_game_res_tips_view");
            string tips = GameBase.Language.Language.GetLanguageById(14100413);
            buyGameResTipsView.SetInfo(tips, gameResData);
        }

        public void ClickNormalAttack()
        {
            // A normal attack needs at least bossNormalAttackResource.count tokens; with fewer,
            // the purchase tip opens and no battle request is sent.
            if (GameProxy.instance.PlayerInfo.rebelArmyFreeCount < GameData.GetGameData().bossNormalAttackResource.count)
            {
                ClickAddPunitiveToken();
                return;
            }

            // Same time-left formula as in Update but without the floor, so zero or below shows an
            // error word and stops here.
            long deltaTime = System.Convert.ToInt64(_worldBossInfo.worldBossData.closeTime) - (GameProxy.instance.ServerTimeTicksSEC - _worldBossInfo.createTime);
            if (deltaTime <= 0)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(14100414));
                return;
            }

            // The first argument picks the attack mode, 0 here and 1 in ClickFullForceAttack; the
            // boss is named by its owner's user id.
            WorldBossController.instance.SendMsg_ArmyBossBattleStart(0, _worldBossInfo.ownerUserId);
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().SoundUIfightpanjun);
        }

        public void ClickFullForceAttack()
        {
            // Full force is checked against the cost from WorldBossUtil, the same figure Update
            // shows, not the configured bossToBlowResource count.
            if (GameProxy.instance.PlayerInfo.rebelArmyFreeCount < WorldBossUtil.GetFullForceAttackCost())
            {
                ClickAddPunitiveToken();
                return;
            }

            long deltaTime = System.Convert.ToInt64(_worldBossInfo.worldBossData.closeTime) - (GameProxy.instance.ServerTimeTicksSEC - _worldBossInfo.createTime);
            if (deltaTime <= 0)
            {
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(14100414));
                return;
            }

            WorldBossController.instance.SendMsg_ArmyBossBattleStart(1, _worldBossInfo.ownerUserId);
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().SoundUIfightpanjun);
        }

        /// <summary>
        /// Ignores the type and values it is passed and re-reads the token count from PlayerInfo on
        /// any base resource change.
        /// </summary>
        private void SetBaseResHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            punitiveTokenCountLabel.text = GameBase.Language.Language.GetLanguageById(14100408, GameProxy.instance.PlayerInfo.rebelArmyFreeCount, GameData.GetGameData().bossFreeMaxCount);
        }
    }
}
