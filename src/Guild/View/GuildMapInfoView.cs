/*
 * Detail panel for a guild battle map. SetData takes a MapData and looks up its reward table. It
 * then fills in the name, icon, description, stamina cost, pass rewards, remaining challenge
 * times, recommended power, a grid of drop items and the power of the player's maze team.
 * ClickFight checks the maze formation and the stamina before asking the guild controller to start
 * the battle, and a click flag blocks repeated fight requests until it is reset. Controller and
 * GameProxy events reset that flag, refresh the remaining times after more are bought, and close
 * the panel when the player leaves the guild or on the daily refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.UI;
using Zenlavio.UI.Component;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Hero.Model;
using GameBase.Language;
using Zenlavio.Map.Model;
using Zenlavio.Map.View;
using Zenlavio.Battle;
using Zenlavio.Game.Model;
using Zenlavio.Protocol;
using Zenlavio.Mgr;
using Zenlavio.Guild.Controller;
using Zenlavio.Guild.Model;
using Zenlavio.Tips.View;
using Zenlavio.Map.Controller;


namespace Zenlavio.Guild.View
{
    public class GuildMapInfoView : BaseView
    {
        //***********************************************************
        //	public const vars
        //***********************************************************
        public const string PrefabPath = "ui/guild/guild_map_info_view";

        //***********************************************************
        //	private vars
        //***********************************************************
        private MapData _data;
        /// <summary>
        /// Looked up from _data.mapRewardID in SetData; the exp, gold and drop helpers all read it,
        /// so they only work after SetData.
        /// </summary>
        private MapRewardData _rewardData;
        /// <summary>
        /// Blocks repeated start-battle requests from repeated clicks; it is set on the first click
        /// and cleared by ResetMapInfoFightBtn or by a successful purchase of times.
        /// </summary>
        private bool hasClickedFight = false;

        //***********************************************************
        //	inspector vars
        //***********************************************************
        public UITexture m_txBackground;
        public UISprite m_spMapIcon;					// 地图位置小图标
        public UILabel m_lbMapName;						// 地图名
        public UILabel m_lbMapDescribe;					// 地图描述
        public UILabel m_lbConsumeStamina;				// 挑战消耗体力
        public UILabel m_lbStaminaCost;					// 挑战消耗的体力
        public UIWidget m_containerPassReward;	// 通关奖励容器
        public UILabel m_lbPassReward;					// 通关奖励
        public UILabel m_lbRewardExp;					// 奖励的经验
        public GameObject m_sprRewardGold;					// 奖励的金币图标
        public UILabel m_lbRewardGold;					// 奖励的金币
        public UILabel m_lbTodayRemainTimes;			// 剩余挑战次数
        public UILabel m_lbMapDrop;						// 地图掉落
        public UILabel m_lbMyHero;						// 我的宠物
        public UILabel m_lbPower;						// 战斗力
        public UILabel m_lbSetHero;						// 设置宠物
        public UILabel myPowerLabel;
        public UILabel m_lbRecommendedCombatForces;		// 推荐战力及标题
        public UILabel m_lbFight;						// 挑战按钮
        public UIScrollView m_svDropItemList;
        public UIGrid m_gdDropItemList;					// 掉落物品列表
        public UIGrid m_gdMapHeroList;					// 地图宠物阵容
        public UIGrid m_gdMapComboSkillList;			// 地图宠物大招列表

        //**********************************************************************************
        //	protected functions
        //**********************************************************************************
        protected override void InitFixedObjects()
        {
            // Plays the full-screen opening animation on the view's core object when the fixed
            // objects are set up.
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.FullScreenView);
        }

        protected override void RegisterDelegates()
        {
            GuildController.instance.leftGuildHandler += LeftGuildProcess;
            GuildController.instance.dailyRefreshHandler += DailyRefresh;
            GameProxy.instance.refreshPurchaseTimesDelegate += BuyTotalTimesSuccessHandler;
            // Lets the guild controller clear the fight click guard from outside this view.
            GuildController.instance.resetMapInfoFightBtn += ResetMapInfoFightBtn;
        }

        protected override void UnregisterDelegates()
        {
            GuildController.instance.leftGuildHandler -= LeftGuildProcess;
            GuildController.instance.dailyRefreshHandler -= DailyRefresh;
            GameProxy.instance.refreshPurchaseTimesDelegate -= BuyTotalTimesSuccessHandler;
            GuildController.instance.resetMapInfoFightBtn -= ResetMapInfoFightBtn;
        }

        public override void RealClose()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        //*******************
        //作战力显示逻辑
        //*******************
        private void ShowMyPower()
        {
            // Power is computed from two hero lists, the maze formation and the maze support
            // formation, each turned from ids into HeroInfo, and is shown as an unsigned value.
            List<uint> supports = GameProxy.instance.GetSupportFormation(ESortieHeroType.maze);
            List<uint> fromationList = GameProxy.instance.GetFormation(ESortieHeroType.maze);
            List<HeroInfo> heroes = HeroProxy.instance.GetHeroesList(fromationList);
            List<HeroInfo> supporters = HeroProxy.instance.GetHeroesList(supports);
            uint power = (uint)BattleUtil.BCalTotalFightCapacity(heroes, supporters, ESortieHeroType.maze);
            this.myPowerLabel.text = Language.GetLanguageById(10170212, power);
        }

        public void SetData(MapData data)
        {
            _data = data;
            // The reward table is fetched first because the exp, gold and drop lookups below all
            // read _rewardData.
            _rewardData = MapRewardData.GetMapRewardData(_data.mapRewardID);
            string mapName = Language.GetLanguageById(_data.nameWordsID);

            m_lbMapName.text = mapName;

            m_spMapIcon.atlas = UIMgr.instance.GetAtlas(_data.mapMarkAtlas);
            m_spMapIcon.spriteName = _data.mapIcon;

            m_lbMapDescribe.text = Language.GetLanguageById(_data.desWordsID);

            m_lbConsumeStamina.text = Language.GetLanguageById(10170006);
            m_lbStaminaCost.text = _data.tokenCost.ToString();

            m_lbPassReward.text = Language.GetLanguageById(10170027);
            GameResData resRewardExpData = GetCorrespondingRewardExp();
            GameResData resRewardGoldData = GetCorrespondingRewardGold();
            // The pass-reward block is hidden only when neither exp nor gold is found; if only
            // gold exists, the exp label shows 0.
            if (resRewardExpData == null && resRewardGoldData == null)
            { m_containerPassReward.gameObject.SetActive(false); }
            else
            {
                m_containerPassReward.gameObject.SetActive(true);
                uint rewardExpCount = resRewardExpData == null ? 0 : resRewardExpData.count;
                uint rewardGoldCount = resRewardGoldData == null ? 0 : resRewardGoldData.count;
                m_lbRewardExp.text = rewardExpCount.ToString();
                // A gold count of 0 hides both the gold icon and its label; for example, a reward
                // with 120 exp and no gold shows only 120.
                if (rewardGoldCount > 0)
                {
                    m_sprRewardGold.SetActive(true);
                    m_lbRewardGold.text = rewardGoldCount.ToString();
                }
                else
                {
                    m_sprRewardGold.SetActive(false);
                    m_lbRewardGold.gameObject.SetActive(false);
                }
            }

            // Remaining times come from GuildProxy without any map id, so the same figures appear
            // for any map shown here.
            ResetChallengeTime();

            m_lbMapDrop.text = Language.GetLanguageById(10170008);
            m_lbMyHero.text = Language.GetLanguageById(10170009);
            m_lbSetHero.text = Language.GetLanguageById(10170011);
            m_lbRecommendedCombatForces.text = Language.GetLanguageById(14410001, UIUtil.ParseResCount(_data.recommendFightCapacity));
            m_lbFight.text = Language.GetLanguageById(10170014);

            // The drop list is scrolled back and emptied before the new items are added, so
            // showing another map does not keep the old drops.
            ResetUIPanelPos(m_svDropItemList);

            ClearUIGridChildren(m_gdDropItemList);

            // Items come from a copy of the reward item array; any null entry makes CloneDropItem
            // throw.
            List<GameResData> goodsList = GetCorrespondingRewardGoodsList();
            for (int i = 0, length = goodsList.Count; i < length; ++i)
            {
                CloneDropItem(goodsList[i]);
            }

            // A single Reposition after the loop lays out all the newly added drop views.
            m_gdDropItemList.Reposition();

            ShowMyPower();
        }

        //*****************
        //	reward logic
        //*****************
        private GameResData GetCorrespondingRewardExp()
        {
            // Returns the first base reward whose subId matches the player experience type; later
            // matching entries are ignored.
            for (int i = 0, length = _rewardData.NormalRewardBaseResData.Length; i < length; ++i)
            {
                if (_rewardData.NormalRewardBaseResData[i].subId == (uint)EBaseResType.Exp) //只有玩家经验
                {
                    return _rewardData.NormalRewardBaseResData[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as the exp lookup, but for the gold type: it returns the first match or
        /// null.
        /// </summary>
        private GameResData GetCorrespondingRewardGold()
        {
            for (int i = 0, length = _rewardData.NormalRewardBaseResData.Length; i < length; ++i)
            {
                if (_rewardData.NormalRewardBaseResData[i].subId == (uint)EBaseResType.Gold)
                {
                    return _rewardData.NormalRewardBaseResData[i];
                }
            }
            return null;
        }


        private List<GameResData> GetCorrespondingRewardGoodsList()
        {
            // A new list is built from the array so the caller gets its own list; a null array
            // would make the List constructor throw.
            return new List<GameResData>(_rewardData.NormalRewardItemResData);
        }

        //****************
        //	clone logic
        //****************
        private void CloneDropItem(GameResData gameResData)
        {
            if (gameResData == null)
            {
                throw (new Exception("Clone drop item btn failed."));
            }

            // GameResUtil creates the view under the drop grid; the flags turn on the count, the
            // tip and the collider before the data is assigned.
            GameResBigView gameResView = GameResUtil.GetBaseResBigView(m_gdDropItemList.transform);
            gameResView.isShowCount = true;
            gameResView.isShowTip = true;
            gameResView.isEnabledCollider = true;
            gameResView.GameResData = gameResData;
        }

        /// <summary>
        /// Activates the template if needed so the clone starts active, then parents the copy under
        /// the combo skill grid in local space; skillInfo is only checked for null.
        /// </summary>
        private void CloneComboSkill(GameObject goTemplet, SkillInfo skillInfo)
        {
            if (null == goTemplet || null == skillInfo)
            {
                throw (new Exception("Clone map combo skill btn failed: null skill info."));
            }

            if (!goTemplet.activeSelf)
            {
                goTemplet.SetActive(true);
            }

            GameObject cloneObj = Instantiate(goTemplet) as GameObject;
            cloneObj.transform.SetParent(this.m_gdMapComboSkillList.transform, false);
        }

        private uint CalcCanChallengeTimes()
        {
            uint canChallengeTimes = 0;

            return canChallengeTimes;
        }

        private uint GetDisplayCanChallengeTimes()
        {
            uint displayCanChallengeTimes = 0;

            return displayCanChallengeTimes;
        }

        /// <summary>
        /// Compares the player's current TiLi resource with this map's tokenCost: with 5 and a cost
        /// of 6 the result is true, and with exactly 6 it is false.
        /// </summary>
        private bool NotEnoughStamina()
        {
            bool notEnough = false;
            //地图1消耗体力小于当前体力
            if (GameProxy.instance.GetBaseRes(EBaseResType.TiLi) < _data.tokenCost)
            {
                notEnough = true;
            }
            return notEnough;
        }

        private bool hasResetTimes()
        {
            return false;
        }

        //******************
        //	common utils
        //******************
        private void ClearUIGridChildren(UIGrid grid)
        {
            TransformUtil.ClearChildren(grid.transform, true);
        }

        private void ResetUIPanelPos(UIScrollView sv)
        {
            sv.ResetPosition();
        }

        //*********************
        //	view update utils
        //*********************
        private void ResetChallengeTime()
        {
            uint restTime = 0;
            uint original = 0;
            // The zero starting values are passed by ref for GuildProxy to fill with the remaining
            // and original counts, which the language string formats as its two arguments.
            GuildProxy.instance.GetRemainTimes(ref restTime, ref original);
            m_lbTodayRemainTimes.text = String.Format(Language.GetLanguageById(10170007), restTime, original);
        }

        private void ResetPower(uint uiPower)
        {
            // Formats the given power through ParseResCount into the m_lbPower text.
            m_lbPower.text = Language.GetLanguageById(10170010, UIUtil.ParseResCount(uiPower));
        }

        //*********************
        //buy stamina logic
        //********************
        private void ShowBuyStaminaTips()
        {
            // A bare descriptor for the special energy item is built for the purchase tip; only
            // its type and subId are set.
            GameResData gd = new GameResData();
            gd.eGameResType = EGameResType.ITEM;
            gd.subId = (uint)EItemSpecialId.ENERGY;
            BuyGameResTipsView bgr = UIMgr.instance.Open<BuyGameResTipsView>("ui/alert/buy_game_res_tips_view");
            string content = Language.GetLanguageById(10170049);
            bgr.SetInfo(content, gd);
        }

        //***********************************************************
        //event handler
        //***********************************************************
        public override void ClickClose()
        {
            // Turns the chapter info effect back on before the base close runs.
            UIUtil.ShowChapterInfoEft(true);
            base.ClickClose();
        }

        public void ClickBackToHome()
        {
            // Closes through the PanelMin UI layer instead of this view's prefab path.
            UIMgr.instance.Close(EUILayer.PanelMin);
        }

        public void ClickSetHero()
        {
            ArrangeHeroMainView view = UIMgr.instance.Open<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
            // The arrangement view is opened for the maze challenge type, which matches the maze
            // formation read by ShowMyPower and ClickFight.
            view.SetInfo(EChallengeType.maze);
        }

        public void ClickBuyTimes()
        {
            GuildController.instance.BuyGuildBattleTimes();
        }

        public void ClickFight()
        {
            // Once the guard is set, later clicks return at once until it is cleared; both
            // early-failure paths below clear it themselves so the player can retry.
            if (hasClickedFight == true) return;
            hasClickedFight = true;

            // An empty maze formation shows an error text and stops before any stamina check or
            // request is made.
            if (GameProxy.instance.GetFormation(ESortieHeroType.maze).Count < 1)
            {
                Alert.FlyWordErr(Language.GetLanguageById(10170031));
                ResetMapInfoFightBtn();
                return;
            }
            
            // With too little stamina, the buy-energy tip opens instead of sending a battle
            // request.
            if (NotEnoughStamina())
            {
                ShowBuyStaminaTips();
                ResetMapInfoFightBtn();
                return;
            }

            // Only on this path does the guard stay set after the click; the fight sound plays
            // after the request is sent.
            GuildController.instance.SendStartBattleRequest(_data.mapID);
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIbtfight);
        }

        //*******************
        // GameProxy event
        //*******************

        private void LeftGuildProcess()
        {
            UIMgr.instance.Close(PrefabPath);
        }

        private void Proc_ChallengeRes(uint uiMapID)
        {
        }

        private void ResetMapInfoFightBtn()
        {
            hasClickedFight = false;
        }

        private void Proc_ActivityNotify(uint uiActivityID, uint uiOpen)
        {
        }

        private void Proc_RestMapEvaluationTimes(uint uiMapID)
        {
        }

        private void Proc_SetBaseRes(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
        }

        private void BuyTotalTimesSuccessHandler()
        {
            // After more times are bought, the fight guard is cleared and the remaining-times
            // label is read again from GuildProxy.
            hasClickedFight = false;
            ResetChallengeTime();
        }

        private void DailyRefresh()
        {
            // The daily refresh closes the panel through ClickClose, so the chapter effect is
            // turned back on just as with a manual close.
            ClickClose();
        }
    }
}
