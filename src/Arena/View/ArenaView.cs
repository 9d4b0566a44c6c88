/*
 * Shows the arena main screen and keeps it current. Start loads an ArenaInfo snapshot from
 * ArenaProxy, subscribes to proxy and shop events, and then fills in the labels, the rank reward,
 * the opponent slots and the defence heroes. The events later redraw single parts: the opponents,
 * the defence formation, the rank, the resource counters and the shop reminder. OnDestroy removes
 * the same handlers. Buttons send requests through ArenaController or ShopController, or open
 * other views; a challenge is blocked when JingLi is below the configured pvp cost, and single
 * challenges are also rate-limited.
 */
using UnityEngine;
using System.Collections.Generic;
using GameBase;
using GameBase.Language;
using Zenlavio.Protocol;

using Zenlavio.Arena.Model;

using Zenlavio.Mgr;
using Zenlavio.Map.View;
using Zenlavio.Battle;
using Zenlavio.Tips.View;
using Zenlavio.Game;
using Zenlavio.Hero.View;
using Zenlavio.UI;
using Zenlavio.ArenaRegulation.View;
using Zenlavio.Game.Model;
using Zenlavio.Shop.Controller;
using Zenlavio.Util;
using Zenlavio.Arena.Controller;

namespace Zenlavio.Arena.View
{
    /// <summary>
    /// 竞技场主界面
    /// </summary>
    public class ArenaView : MonoBehaviour
    {
        /// <summary>
        /// Key passed to UIMgr.Close in RealClose.
        /// </summary>
        public const string PrefabPath = "ui/arena/arena_view";

        public GameObject core;
        public UILabel labelFormation;
        public UILabel labelRank;
        public UILabel labelRegulation;
        public UILabel labelRankInterface;
        public UILabel labelShop;
        public UILabel labelNotRank;
        public UILabel labelFight;
        public UILabel labelRankNum;

        public UILabel labelCurrentJinJi;
        public UILabel labelCurrentEnergy;
        public UILabel labelRankReward;

        /// <summary>
        /// spriteReward, labelReward and goRewardBg are parallel arrays: index i of each makes one
        /// reward slot. SetTimeAndTimesData uses indices 0 to 2, so each array needs at least three
        /// entries.
        /// </summary>
        public UISprite[] spriteReward;
        public UILabel[] labelReward;
        public GameObject[] goRewardBg;
        public UILabel labelSendReward;

        public UILabel labelReset;
        public GameObject objBtnReset;

        public GameObject objNotRank;

        /// <summary>
        /// Each slot is filled from the opponent at the same index, and that index is passed to
        /// SetData.
        /// </summary>
        public AreanEnemyView[] enemy;
        /// <summary>
        /// SetHeroData clears indices 0 to 5, so this array needs at least six slots.
        /// </summary>
        public ArenaHeroView[] hero;
        /// <summary>
        /// Each of these buttons gets ClickShowTips as its press handler. ClickShowTips expects an
        /// AreanEnemyView on the button's grandparent.
        /// </summary>
        public GameObject[] goBtnTips;
        
        public GameObject shopReminder;

        /// <summary>
        /// Snapshot that SetTimeAndTimesData, SetEnemyData and ResetOpp read. Start and
        /// RefreshRankingData replace it; RefreshEnemyData draws from its argument and does not
        /// store it here.
        /// </summary>
        public ArenaInfo _arenaInfo;

        /// <summary>
        /// Time of the last accepted single challenge, taken from Time.realtimeSinceStartup. With
        /// _interval at 2, an accept at 10.0 makes a click at 11.5 do nothing and lets a click at
        /// 12.1 through.
        /// </summary>
        private float _time;
        private float _interval = 2f;
        
        private void Awake()
        {
            // Gives the field a non-null value before Start replaces it with the proxy's data.
            _arenaInfo = new ArenaInfo();
        }

        void Start()
        {
            _arenaInfo = ArenaProxy.instance.GetArenaInfo();

            // Handlers are registered before the screen is filled, and _arenaInfo must be loaded
            // before SetTimeAndTimesData and SetEnemyData read it.
            RegisterLotteryChange();
            Initialize();
            SetTimeAndTimesData();
            SetEnemyData();
            SetHeroData();

            // Runs after RegisterLotteryChange, so RefreshShopReminder is already subscribed if
            // this refresh raises refreshShopsInFuncReminder.
            ShopController.instance.RefreshShopGoodsRestrict(FunctionType.ArenaShop);
        }

        void OnDestroy()
        {
            // The proxies and controller are reached through static instances, so without this
            // their delegates would keep calling into this destroyed view.
            UnRegisterLotteryChange();
        }

        #region * RegisterHandler
        private void RegisterLotteryChange()
        {
            // Each += here has a matching -= in UnRegisterLotteryChange; keep both lists in step.
            ArenaProxy.instance.getArenaInfoHandler += RefreshEnemyData;
            ArenaProxy.instance.refreshArenaDefenceHandler += RefreshDefData;
            ArenaProxy.instance.getMaxRankHandler += ShowMaxRank;
            ArenaProxy.instance.refreshArenaRankingHandler += RefreshRankingData;
            ArenaProxy.instance.resetOppHandler += ResetOpp;
            // Raised for any base resource; UpdateRJingLiHandler reacts only to the two it shows.
            GameProxy.instance.setBaseResHandler += UpdateRJingLiHandler;
            ShopController.instance.refreshShopsInFuncReminder += RefreshShopReminder;
        }

        private void UnRegisterLotteryChange()
        {
            ArenaProxy.instance.getArenaInfoHandler -= RefreshEnemyData;
            ArenaProxy.instance.refreshArenaDefenceHandler -= RefreshDefData;
            ArenaProxy.instance.getMaxRankHandler -= ShowMaxRank;
            ArenaProxy.instance.refreshArenaRankingHandler -= RefreshRankingData;
            ArenaProxy.instance.resetOppHandler -= ResetOpp;
            GameProxy.instance.setBaseResHandler -= UpdateRJingLiHandler;
            ShopController.instance.refreshShopsInFuncReminder -= RefreshShopReminder;
        }
        #endregion

        #region * Initialize
        private void Initialize()
        {
            UIUtil.PlayOpenViewAni(core, UIUtil.EViewAniType.NormalView);

            labelFormation.text = Language.GetLanguageById(13360002u);
            labelRank.text = Language.GetLanguageById(13360003u);
            labelRegulation.text = Language.GetLanguageById(13360004u);
            labelRankInterface.text = Language.GetLanguageById(13360005u);
            labelShop.text = Language.GetLanguageById(13360007u);
            labelNotRank.text = Language.GetLanguageById(13360019u);
            labelRankReward.text = Language.GetLanguageById(13360021u);
            labelSendReward.text = Language.GetLanguageById(13360022u);

            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;

            // Starting values only; later changes arrive through UpdateRJingLiHandler.
            labelCurrentJinJi.text = playerInfo.GetBaseRes(EBaseResType.CoinJingJi).ToString();
            labelCurrentEnergy.text = playerInfo.GetBaseRes(EBaseResType.JingLi).ToString();

            labelReset.text = Language.GetLanguageById(13360009u);

            // onPress passes true on press and false on release, which ClickShowTips uses to show
            // and close the tip.
            for (int i = 0, max = goBtnTips.Length; i < max; i++)
            {
                UIEventListener.Get(goBtnTips[i]).onPress = ClickShowTips;
            }
        }

        #region * SetData
        private void SetTimeAndTimesData()
        {
            // Power of the locally stored arena formation, cast to uint before formatting, so the
            // fractional part is dropped.
            float capacity = BattleUtil.CalTotalFightCapacityByLocal(ESortieHeroType.Arena);
            labelFight.text = Language.GetLanguageById(13360001u, new object[] { UIUtil.ParseResCount((uint)capacity) });

            // The entry under the table's last key is the default used while unranked; a ranked
            // player replaces it with GetRankRewardDataEX(rank).
            RankRewardData rankRewardData = RankRewardData.GetRankRewardData(RankRewardData.GetRankRewardLastKey());

            // Rank 0 means the player has no rank: show the not-ranked marker and hide the number.
            if (_arenaInfo.rank == 0)
            {
                objNotRank.SetActive(true);
                labelRankNum.enabled = false;
            }
            else
            {
                objNotRank.SetActive(false);
                labelRankNum.enabled = true;
                labelRankNum.text = _arenaInfo.rank.ToString();

                rankRewardData = RankRewardData.GetRankRewardDataEX(_arenaInfo.rank);
            }

            GameResData[] gameResData = rankRewardData.RewardRes;
            // When RewardRes is null, the error is logged and the slots keep whatever they showed
            // before.
            if (gameResData != null)
            {
                // Hide all three slots first so a shorter reward list leaves nothing stale; with
                // two rewards, slot 2 stays hidden.
                for (int i = 0; i < 3; i++)
                {
                    labelReward[i].gameObject.SetActive(false);
                    spriteReward[i].gameObject.SetActive(false);
                    goRewardBg[i].SetActive(false);
                }

                for (int i = 0, count = gameResData.Length; i < count && i < 3; i++)
                {
                    labelReward[i].text = gameResData[i].count.ToString();

                    // Base resources change only the sprite name on the current atlas. Other types
                    // also set the atlas and shrink the icon to 0.8 scale.
                    if (gameResData[i].eGameResType == EGameResType.RES)
                    {
                        spriteReward[i].spriteName = GameResUtil.GetBaseResIcon((uint) gameResData[i].subId);
                    }
                    else
                    {
                        spriteReward[i].atlas = GameResUtil.GetGameResAtlas(gameResData[i]);
                        spriteReward[i].spriteName = GameResUtil.GetGameResIcon(gameResData[i]);
                        spriteReward[i].transform.localScale = new Vector3(.8f, .8f, .8f);
                    }

                    labelReward[i].gameObject.SetActive(true);
                    spriteReward[i].gameObject.SetActive(true);
                    goRewardBg[i].SetActive(true);
                }
            }
            else
            {
                MDebug.LogError("res data is null");
            }
        }

        private void SetEnemyData()
        {
            // Slots past the opponent count are hidden, and an error is logged for each one.
            int count = _arenaInfo.opponentList.Count;
            for (int i = 0, max = enemy.Length; i < max; i++)
            {
                if (i < count)
                {
                    enemy[i].SetData(_arenaInfo.opponentList[i], i);
                    enemy[i].gameObject.SetActive(true);
                }
                else
                {
                    enemy[i].gameObject.SetActive(false);
                    MDebug.LogError("opponentList out of index,i=" + i + ",len=" + _arenaInfo.opponentList.Count);
                }
            }
        }

        /// <summary>
        /// Slots beyond the opponent count are hidden; filled slots are shown again.
        /// </summary>
        void RefreshEnemyData(ArenaInfo info)
        {
            for (int i = 0, max = enemy.Length; i < max; i++)
            {
                bool hasOpponent = i < info.opponentList.Count;
                if (hasOpponent)
                {
                    enemy[i].SetData(info.opponentList[i], i);
                }
                enemy[i].gameObject.SetActive(hasOpponent);
            }
        }

        /// <summary>
        /// Clears every slot, then packs the non-zero IDs into consecutive slots; for [0, 12, 0,
        /// 34], slot 0 gets 12 and slot 1 gets 34. The power label is then recomputed, because the
        /// formation has changed.
        /// </summary>
        void RefreshDefData(List<uint> listHeroID)
        {
            for (int i = 0; i < hero.Length; i++)
            {
                hero[i].ClearData();
            }

            uint heroID;
            int heroCount = 0;
            for (int i = 0; i < listHeroID.Count; i++)
            {
                heroID = listHeroID[i];
                if (heroID != 0)
                {
                    hero[heroCount].SetData(heroID);
                    heroCount++;
                }
            }

            float capacity = BattleUtil.CalTotalFightCapacityByLocal(ESortieHeroType.Arena);
            labelFight.text = Language.GetLanguageById(13360001u, new object[] { UIUtil.ParseResCount((uint)capacity) });
        }

        private void SetHeroData()
        {
            // Only the first six formation entries are read. Zero IDs are skipped and the rest are
            // packed from slot 0, as in RefreshDefData.
            for (int i = 0; i < 6; i++)
            {
                hero[i].ClearData();
            }

            uint heroID;
            int heroCount = 0;
            List<uint> heroIDList = GameProxy.instance.GetFormation(ESortieHeroType.Arena);
            for (int i = 0, count = heroIDList.Count; i < count && i < 6; i++)
            {
                heroID = heroIDList[i];
                if (heroID != 0)
                {
                    hero[heroCount].SetData(heroID);
                    heroCount++;
                }
            }
            heroIDList = null;
        }
        #endregion
        #endregion

        #region * click
        public void ClickRegulationHandler()
        {
            UIMgr.instance.Open<ArenaRegulationView>(ArenaRegulationView.PrefabPath);
        }

        public void ClickRankHandler()
        {
            UIUtil.OpenRankView(ERankType.ERankType_Arena);
        }

        public void ClickFightRecordHandler()
        {
        }

        public void ClickShopHandler()
        {
            ShopController.OpenShopView(FunctionType.ArenaShop);
        }

        public void ClickRefreshEnemyHandler()
        {
            // The request is sent only when the arena function is open; otherwise the click does
            // nothing.
            if (GameProxy.instance.FunctionIsOpen(FunctionType.Arena))
            {
                ArenaController.instance.C2SGetArenaInfo();
            }
        }

        public void ClickResetHandler()
        {
            // Reset and buy, below, share C2SResetArena and differ only in the ERelifeType value
            // sent.
            ArenaController.instance.C2SResetArena((uint) ERelifeType.ERelifeType_RestBattleTime);
        }

        /// <summary>
        /// 购买挑战次数
        /// </summary>
        public void ClickBuyHandler()
        {
            ArenaController.instance.C2SResetArena((uint) ERelifeType.ERelifeType_BuyChallengeArena);
        }

        /// <summary>
        /// 发起挑战
        /// </summary>
        public void ClickChallengeHandler(AreanEnemyView arena)
        {
            if (arena != null)
            {
                // The timer is updated before the JingLi check, so a click refused for low JingLi
                // still starts a new 2-second window.
                if (Time.realtimeSinceStartup - _time > _interval)
                {
                    _time = Time.realtimeSinceStartup;
                    
                    uint jingli = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.JingLi);
                    // If JingLi is below pvpConsumeJingLi, a buy-resource tip for a fixed item
                    // opens and no challenge is sent.
                    if (jingli < GameData.GetGameData().pvpConsumeJingLi)
                    {
                        GameResData gameResData = new GameResData()
                        {
                            eGameResType = EGameResType.ITEM,
                            subId = 121000070u
                        };

                        BuyGameResTipsView tips = UIMgr.instance.Open<BuyGameResTipsView>("ui/alert/buy_game_res_tips_view");
						string msg =  Language.GetLanguageById(10170211) ;
                        tips.SetInfo(msg, gameResData);
                        return;
                    }
                    // Sends the opponent's slot index and its displayed name, then stores the
                    // clicked view in ArenaProxy.ArenaEnemy.
                    ArenaController.instance.C2SChallengeArena(arena.iIndex, arena.labelName.text, EChallengeType.Arena);
                    ArenaProxy.instance.ArenaEnemy = arena;
                }
            }
            else
            {
                MDebug.Log("arena is null");
            }
        }

        public void ClcickChallenge5TimesHandler(AreanEnemyView arena)
        {
            MDebug.Log("ClcickChallenge5TimesHandler");
            // Same JingLi check and tip as ClickChallengeHandler, but with no click throttle and
            // no null check on arena.
            uint jingli = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.JingLi);
            if (jingli < GameData.GetGameData().pvpConsumeJingLi)
            {
                GameResData gameResData = new GameResData()
                {
                    eGameResType = EGameResType.ITEM,
                    subId = 121000070u
                };

                BuyGameResTipsView tips = UIMgr.instance.Open<BuyGameResTipsView>("ui/alert/buy_game_res_tips_view");
				string msg = Language.GetLanguageById(10170211) ;
                tips.SetInfo(msg, gameResData);
                return;
            }
            // Sends the five-challenge request, then C2SResetArena with 0.
            ArenaController.instance.C2SChallengeArena5time(arena.iIndex);
            ArenaController.instance.C2SResetArena(0);
        }

        /// <summary>
        /// 点击英雄，进入布阵界面
        /// </summary>
        public void ClickFormationHandler()
        {
			ArrangeHeroMainView formationView =  UIMgr.instance.Open<ArrangeHeroMainView>("ui/map/arrange_hero_main_view");
			// Opens the formation editor for the arena challenge type, with no second argument.
			formationView.SetInfo(EChallengeType.Arena, null);
        }
        
        public void ClickShowTips(GameObject btnPlay, bool show)
        {
            // The button sits two levels below its opponent slot, so the grandparent holds the
            // AreanEnemyView.
            AreanEnemyView item = btnPlay.transform.parent.parent.gameObject.GetComponent<AreanEnemyView>();

            // The tip view is opened on the TIPS layer on both press and release; on release it is
            // then closed.
            TipsView tips = UIMgr.instance.Open<TipsView>(TipsView.m_strPrefabPath, EUILayer.TIPS);
            Vector3 posCell = item.transform.localPosition;
            // Uses the slot's local x and z, with y at half the button collider's height; a
            // collider 60 high gives y = 30.
            Vector3 posItem = new Vector3(posCell.x, btnPlay.GetComponent<BoxCollider>().size.y * 0.5f, posCell.z);
            
            if(show)
                tips.SetTips(item.GetData(), btnPlay.transform, posItem);
            else
                tips.CloseTips();
        }
        
        #endregion

        #region * Close
        public void CloseHandler()
        {
            // The string names RealClose, which runs when the animation ends, so renaming that
            // method breaks closing.
            UIUtil.PlayCloseViewAni(core,gameObject,"RealClose",UIUtil.EViewAniType.NormalView);
        }
        #endregion

        #region * RealClose
        private void RealClose()
        {
            UIMgr.instance.Close(ArenaView.PrefabPath);
        }
        #endregion

        private void ShowMaxRank(CMaxRank rank)
        {
        }

        private void ResetOpp()
        {
            // Redraws the opponents from the stored _arenaInfo snapshot.
            SetEnemyData();
        }

        /// <summary>
        /// The new value is read again from PlayerInfo instead of from newValue. Resource types
        /// other than JingLi and CoinJingJi are ignored.
        /// </summary>
        private void UpdateRJingLiHandler(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
            if (eBaseResType == EBaseResType.JingLi)
            {
                labelCurrentEnergy.text = playerInfo.GetBaseRes(EBaseResType.JingLi).ToString();
            }
            else if (eBaseResType == EBaseResType.CoinJingJi)
            {
                labelCurrentJinJi.text = playerInfo.GetBaseRes(EBaseResType.CoinJingJi).ToString();
            }
        }

        /// <summary>
        /// 刷新竞技场排名。
        /// </summary>
        void RefreshRankingData()
        {
            // Reloads the snapshot, then redraws the rank, the reward slots and the power label.
            _arenaInfo = ArenaProxy.instance.GetArenaInfo();
            SetTimeAndTimesData();
        }

        private void RefreshShopReminder(uint funcType, bool show)
        {
            // Only the arena shop's reminder affects this view.
            if (funcType == (uint)FunctionType.ArenaShop)
                shopReminder.SetActive(show);
        }
    }
}
