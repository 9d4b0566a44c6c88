/*
 * Connects the map screens to the lobby server. It sends challenge, formation, evaluation-reset,
 * chapter-chest and stage-purchase requests, and handles the replies by updating the shared
 * proxies (MapProxy, GameProxy, WorldBossProxy, BattleProxy) and opening UI. A challenge is a
 * round trip: SendMsg_C2S_ChallengeReq records the request kind, S2C_ChallengeRet turns the
 * server's reward lists into one merged reward list, and the later result message
 * (S2C_ChallengeRes) updates stage, chapter and refresh counters and may open a first-recharge
 * offer. ShowBuyMapCount stores the target stage and opens cost dialogs whose confirm callbacks
 * check the player's VIP limits and diamonds again before sending a request.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Protocol;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using GameBase.Protocol;
using Zenlavio.Map.Model;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.Battle.Model;
using GameBase.Language;
using Zenlavio.GetAward.Controller;
using Zenlavio.FirstRecharge.Model;
using Zenlavio.Map.View;
using Zenlavio.WorldBoss.Model;
using Zenlavio.Refresh.Model;
using Observers;
using Observers.Interfaces;
using Zenlavio.Tips.View;
using Zenlavio.RechargeShop.View;
using Zenlavio.Vip.Model;

namespace Zenlavio.Map.Controller
{
    /// <summary>
    /// Single scene component whose static instance is the entry point for other code; it listens
    /// for server replies from Start until OnDestroy.
    /// </summary>
    public class MapController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; a second MapController in the scene makes Awake throw instead of
        /// replacing this reference.
        /// </summary>
        public static MapController instance;
        /// <summary>
        /// Kind of the pending challenge request, set when the request is sent and passed to
        /// MapProxy.ChallengeRet when the reply arrives, then set back to NONE. An error reply
        /// returns early and leaves it as it was.
        /// </summary>
        private EBattleReqType _battleReqType;
        /// <summary>
        /// Stage chosen in ShowBuyMapCount, read later by HasResetTimes and ClickConfimResetMap,
        /// which run as dialog callbacks after ShowBuyMapCount has returned.
        /// </summary>
        private MapInfo _targetMapInfo;

        /// <summary>
        /// 外部接口
        /// </summary>
        private uint m_uiStar = 0;
        /// <summary>
        /// Plain get/set over m_uiStar. It is separate from MapInfo.m_uiStar, which the result
        /// handler overwrites from server evaluations.
        /// </summary>
        public uint _Star
        {
            get { return m_uiStar; }
            set { m_uiStar = value; }
        }

        /// <summary>
        /// Throwing here stops a duplicate controller from taking over the static instance and
        /// registering a second set of packet handlers.
        /// </summary>
        void Awake()
        {
            if (null != instance)
            {
                throw new System.Exception("MapController must be singleton.");
            }
            instance = this;
        }

        /// <summary>
        /// Registration waits until Start, so handlers exist only after Awake has set the singleton
        /// that other code uses to send requests.
        /// </summary>
        void Start()
        {
            RegisterProtocol();
        }

        /// <summary>
        /// Removes every handler added in RegisterProtocol, so packets that arrive after this
        /// object is destroyed reach no handlers on it.
        /// </summary>
        void OnDestroy()
        {
            UnregisterProtocol();
        }

        #region protocol

        /// <summary>
        /// Each packet id is turned into its decimal string because Facade observers are keyed by
        /// name. The same seven ids and delegates must be listed again in UnregisterProtocol.
        /// </summary>
        void RegisterProtocol()
        {
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_CHALLENGE_INSTANCE_RET).ToString(), S2C_ChallengeRet);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_CHALLENGE_RESULT).ToString(), S2C_ChallengeRes);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_CHANGE_FORMATION_RET).ToString(), S2C_ChangeFormationRet);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_FESTIVITY_NTF).ToString(), S2C_FESTIVITY_NTF_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_RESETEVALUATIONTIMES_RET).ToString(), S2C_ResetMapEvaluationTimesRet);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_GET_CHAPTERREWARD_RET).ToString(), S2C_GetChapterRewardRet);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_BUYMAPTIMES_RET).ToString(), S2C_BuyActivityMapTimesRet);
        }

        /// <summary>
        /// Mirrors RegisterProtocol one to one; when adding a packet, add it to both methods.
        /// </summary>
        void UnregisterProtocol()
        {
            // During shutdown the Facade may already be gone; in that case there is nothing to
            // remove from.
            if (Facade.Instance == null)
            {
                return;
            }

            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_CHALLENGE_INSTANCE_RET).ToString(), S2C_ChallengeRet);
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_CHALLENGE_RESULT).ToString(), S2C_ChallengeRes);
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_CHANGE_FORMATION_RET).ToString(), S2C_ChangeFormationRet);
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_FESTIVITY_NTF).ToString(), S2C_FESTIVITY_NTF_Handler);
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_RESETEVALUATIONTIMES_RET).ToString(), S2C_ResetMapEvaluationTimesRet);
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_GET_CHAPTERREWARD_RET).ToString(), S2C_GetChapterRewardRet);
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_BUYMAPTIMES_RET).ToString(), S2C_BuyActivityMapTimesRet);
        }

        /// <summary>
        /// Reply to a challenge or sweep request. It merges every reward entry into one list of
        /// GameResData, one entry per resource, item, hero and equipment id, and hands that list to
        /// MapProxy together with the battle player data and the summed hero experience.
        /// </summary>
        private bool S2C_ChallengeRet(INotification ntf)
        {
            LOBBY2CLIENT_ChallengeInstanceRet msg = ntf.Body as LOBBY2CLIENT_ChallengeInstanceRet;
            // A nonzero ret is a language id for the error text; nothing is merged and the proxy
            // is not called.
            if (msg.ret != 0)
            {
                Util.Alert.FlyWordErr(Language.GetLanguageById(msg.ret));
                return false;
            }

            #region parse reward

            // One reward entry arrives per battle (several when sweeping), so totals are collected
            // in dictionaries first and turned into GameResData afterwards.
            var gameResDatalist = new List<GameResData>();
            uint rewardExp = 0;           //经验
            uint rewardHeroExp = 0;       //英雄经验
            // Keys are coin types, item template ids, hero ids and equipment ids. Values are
            // summed amounts; for heroes and equipment the value is how many times the id
            // appeared.
            Dictionary<EBaseResType, uint> rewardRes = new Dictionary<EBaseResType, uint>();
            Dictionary<uint, uint> rewardItem = new Dictionary<uint, uint>();
            Dictionary<uint, uint> rewardHero = new Dictionary<uint, uint>();
            Dictionary<uint, uint> rewardEquip = new Dictionary<uint, uint>();
            // Example: two sweep entries giving coin type A 50 and then A 30 end as one entry A =
            // 80, and account experience 10 + 12 ends as 22.
            for (int index = 0; index < msg.rewardList.Count; index++)
            {
                var rewards = msg.rewardList[index];

                rewardExp += rewards.rewardExp;
                rewardHeroExp += rewards.heroExp;

                #region 货币，道具，英雄，装备

                for (int j = 0; j < rewards.coin.Count; j++)
                {
                    var coin = rewards.coin[j];
                    // Add on the first sighting, then add to the total, so repeated coin types
                    // across or within entries merge into one amount.
                    if (!rewardRes.ContainsKey((EBaseResType)coin.coinType))
                    {
                        rewardRes.Add((EBaseResType)coin.coinType, coin.coinNum);
                    }
                    else
                    {
                        rewardRes[(EBaseResType)coin.coinType] += coin.coinNum;
                    }
                }

                for (int j = 0; j < rewards.opt_items.Count; j++)
                {
                    var item = rewards.opt_items[j];
                    if (!rewardItem.ContainsKey(item.templateid))
                    {
                        rewardItem.Add(item.templateid, item.totalnum);
                    }
                    else
                    {
                        rewardItem[item.templateid] += item.totalnum;
                    }
                }

                // Heroes and equipment come as bare ids with no count; each occurrence counts as
                // one, so the ids [5, 5, 7] become {5: 2, 7: 1}.
                for (int i = 0; i < rewards.heros.Count; i++)
                {
                    uint heroID = rewards.heros[i];
                    if (!rewardHero.ContainsKey(heroID))
                    {
                        rewardHero[heroID] = 1;
                    }
                    else
                    {
                        rewardHero[heroID] += 1;
                    }
                }

                for (int i = 0; i < rewards.equip.Count; i++)
                {
                    uint equipID = rewards.equip[i];
                    if (!rewardEquip.ContainsKey(equipID))
                    {
                        rewardEquip[equipID] = 1;
                    }
                    else
                    {
                        rewardEquip[equipID] += 1;
                    }
                }
                #endregion

            }

            #region 合并到 GameResData

            // The per-entry rewardExp field and any coin of type Exp both go into one RES/Exp
            // entry, so the reward view shows experience once.
            GameResData expA = new GameResData();
            expA.eGameResType = EGameResType.RES;       // 经验统一为RES
            expA.subId = (uint)EBaseResType.Exp;        // res exp
            expA.count = rewardExp;
            // Coins of type Exp are folded into expA and skipped; every other coin type becomes
            // its own RES entry.
            foreach (var item in rewardRes)
            {
                if (item.Key == EBaseResType.Exp)
                {
                    expA.count += item.Value;           // 经验需要合并
                    continue;
                }
                GameResData grd = new GameResData();
                grd.eGameResType = EGameResType.RES;
                grd.subId = (uint)item.Key;
                grd.count = item.Value;
                gameResDatalist.Add(grd);
            }
            // The experience entry is added after the other currencies and is added even when its
            // count is 0. Items, heroes and equipment follow in that order.
            gameResDatalist.Add(expA);

            // Order inside each group follows Dictionary enumeration; no sorting is done here.
            foreach (var item in rewardItem)
            {
                GameResData gri = new GameResData();
                gri.eGameResType = EGameResType.ITEM;
                gri.subId = item.Key;
                gri.count = item.Value;
                gameResDatalist.Add(gri);
            }
            foreach (var item in rewardHero)
            {
                GameResData grh = new GameResData();
                grh.eGameResType = EGameResType.HERO;
                grh.subId = item.Key;
                grh.count = item.Value;
                gameResDatalist.Add(grh);
            }
            foreach (var item in rewardEquip)
            {
                GameResData gre = new GameResData();
                gre.eGameResType = EGameResType.EQUIP;
                gre.subId = item.Key;
                gre.count = item.Value;
                gameResDatalist.Add(gre);
            }
            #endregion

            #endregion
            // Hero experience is passed separately and is not part of the GameResData list.
            MapProxy.instance.ChallengeRet(msg.battle_player, msg.instanceId, rewardHeroExp, gameResDatalist, _battleReqType);
            // Cleared after use so a later reply is not handled with the kind of an earlier
            // request.
            _battleReqType = EBattleReqType.NONE;
            return true;
        }

        /// <summary>
        /// Server confirmation of a finished battle, reached after SendMsg_C2S_FinishChallenge. It
        /// refreshes shared counters, updates the stage's stars and challenge count, adjusts
        /// refresh counters on a win, then may show a first-recharge offer for a Normal stage that
        /// still has no stars.
        /// </summary>
        private bool S2C_ChallengeRes(INotification ntf)
        {
            LOBBY2CLIENT_ChallengeResult msg = ntf.Body as LOBBY2CLIENT_ChallengeResult;
            if (msg.ret != 0)
            {
                // An error here means client and server disagree about the battle, so the only
                // choice offered is a confirm whose callback reloads the game.
                Alert.Confirm(string.Empty, Language.GetLanguageById(msg.ret), GameController.instance.ReLoadGame);
                return false;
            }

            // Server values overwrite the local hero-map share count and elite remaining times on
            // every successful result, win or loss.
            GameProxy.instance.PlayerInfo.heroMapShareCount = msg.heromap_share_count;
            MapProxy.instance.ResetEliteStageRemainTimes(msg.elitemap_count);
            MapInfo mapInfo = MapProxy.instance.GetMapInfo(msg.instanceId);
            // Campaign stages (Normal, Hard, Epic) and the Activity/GodChallenge stages keep their
            // progress in different proxy structures, so each branch refreshes its own set.
            if (mapInfo.data.mapSubType != EMapSubType.Activity && mapInfo.data.mapSubType != EMapSubType.GodChallenge)
            {
                if (msg.iswin)
                {
                    // Zero stars here is checked before the evaluation below overwrites it, so the
                    // new-hand notification fires only on the first clear of a Normal stage.
                    if (mapInfo.data.mapSubType == EMapSubType.Normal && mapInfo.m_uiStar == 0)
                    {
                        // 新手引导
                        Observers.Facade.Instance.SendNotification("NEW_HAND_NORMAL_STAGE_CLEAR", mapInfo.data.mapID);
                    }

                    // Hard and Epic wins each add one to their refresh counter read through
                    // GameProxy.GetRefreshCount.
                    if (mapInfo.data.mapSubType == EMapSubType.Hard)
                    {
                        // 挑战困难关卡成功, 精英可挑战次数加1
                        GameProxy.instance.SetRefreshCount(ERefershType.Hard, GameProxy.instance.GetRefreshCount(ERefershType.Hard) + 1);
                    }
                    else if (mapInfo.data.mapSubType == EMapSubType.Epic)
                    {
                        // 挑战史诗关卡成功, 史诗可挑战次数加1
                        GameProxy.instance.SetRefreshCount(ERefershType.Epic, GameProxy.instance.GetRefreshCount(ERefershType.Epic) + 1);
                    }
                }

                // Any result, win or loss, unlocks the stage locally.
                mapInfo.m_bLock = false;

                // 更新关卡信息
                if (msg.evaluation != null)
                {
                    mapInfo.m_uiChallengeTimes = msg.evaluation.challengeTimes;
                    mapInfo.m_uiStar = msg.evaluation.evaluation;
                }

                // 更新章节信息
                MapProxy.instance.FixPlayerAllMapInfo(true);
            }
            else
            {
                // Activity and GodChallenge wins each add one to their own refresh counter and use
                // up one remaining attempt of the chapter; losses change neither.
                if (msg.iswin)
                {
                    if (mapInfo.data.mapSubType == EMapSubType.Activity)
                    {
                        GameProxy.instance.SetRefreshCount(ERefershType.BuyMapTimes, GameProxy.instance.GetRefreshCount(ERefershType.BuyMapTimes) + 1);
                    }
                    else if (mapInfo.data.mapSubType == EMapSubType.GodChallenge)
                    {
                        GameProxy.instance.SetRefreshCount(ERefershType.GodChallengeMapTimes, GameProxy.instance.GetRefreshCount(ERefershType.GodChallengeMapTimes) + 1);
                    }
                    // Fixed step of 1 per win, keyed by chapter id rather than stage id.
                    MapProxy.instance.ReduceActivityChapterRemainTimes(mapInfo.data.chapterID, 1);
                }

                // Same fields as the campaign branch; the server's evaluation is taken as is when
                // present.
                if (msg.evaluation != null)
                {
                    mapInfo.m_uiStar = msg.evaluation.evaluation;
                    mapInfo.m_uiChallengeTimes = msg.evaluation.challengeTimes;
                }

                // 更新活动信息
                MapProxy.instance.FixPlayerAllActivityMapInfo(null, false);
            }

            // 挑战世界BOSS
            if (msg.boss != null && msg.boss.index != 0)
            {
                // An index of 0 means no boss data; otherwise a new WorldBossInfo replaces the
                // stored one.
                WorldBossProxy.instance.newWorldBossInfo = new WorldBossInfo(msg.boss);
            }
            
            // Runs after both branches, then MapProxy is told the result for this stage id.
            MapProxy.instance.ResetEpicStageRemainTimes();
            MapProxy.instance.ChallengeRes(msg.instanceId);

            // BattleProxy may not exist outside a battle; when it does, its stored reward list is
            // cleared once the result has been handled.
            if (BattleProxy.instance != null)
            {
                BattleProxy.instance.SetRewardGameResDataList(null);
            }

            // The offer is skipped while a function-open guide is pending or the new-hand guide is
            // running.
            if (NewHand.Model.NewHandProxy.instance.CurrentFunctionOpenName == string.Empty 
                && !NewHand.Model.NewHandProxy.instance.InNewHand)
            {
                EFirstRechargeType firstRechargeType = FirstRechargeProxy.instance.GetFirstRechargeIconType();
                // Star count here is the value after the update above, so this targets a Normal
                // stage still at zero stars after the result.
                if (mapInfo.data.mapSubType == EMapSubType.Normal && mapInfo.m_uiStar == 0)
                {
                    // On the first failure the offer always opens; after that Random.Range(0, 100)
                    // gives 0..99, so a probability setting of 30 passes on 0..30, 31 times in
                    // 100. The view opened depends on the first-recharge type, and Null opens
                    // nothing.
                    if (msg.failTimes == 1 || (msg.failTimes > 1 && UnityEngine.Random.Range(0, 100) <= GameData.GetGameData().firstRechargeProbility))
                    {
                        switch (firstRechargeType)
                        {
                            case EFirstRechargeType.Null:
                                break;
                            case EFirstRechargeType.ActivityFirstRecharge:
                                UIMgr.instance.Open(RechargeFirstPayView.PrefabPath);
                                break;
                            case EFirstRechargeType.TaiwanFirstRecharge:
                                UIMgr.instance.Open(FirstRecharge.View.FirstRecahrgeMainView.PrefabPath);
                                break;
                            case EFirstRechargeType.GlobalFirstRecharge:
                                UIMgr.instance.Open(RechargeFirstPayOtherView.PrefabPath);
                                break;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Formation and support formation are both stored under the sortie type the server echoes
        /// back, then MapProxy is told of the new main formation.
        /// </summary>
        private bool S2C_ChangeFormationRet(INotification ntf)
        {
            LOBBY2CLIENT_ChangeFormation_Ret msg = ntf.Body as LOBBY2CLIENT_ChangeFormation_Ret;
            if (msg.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(msg.ret));
                return false;
            }

            // The message's type field is cast to ESortieHeroType here, while the request sends a
            // ChangeFormationType.
            GameProxy.instance.SetFormation(msg.formation, (ESortieHeroType)msg.type);
            GameProxy.instance.SetSupportFormation(msg.assistformation, (ESortieHeroType)msg.type);
            MapProxy.instance.ChangeFormationSuccess(msg.formation);
            return true;
        }

        /// <summary>
        /// Server push that opens or closes a festival activity; a body of the wrong type is
        /// treated as a fatal error.
        /// </summary>
        private bool S2C_FESTIVITY_NTF_Handler(INotification ntf)
        {
            LOBBY2CLIENT_Festivity_Ntf msg = ntf.Body as LOBBY2CLIENT_Festivity_Ntf;
            if (null == msg)
            {
                throw new System.Exception("S2C: receive null message (festivity ntf).");
            }

            // Passes the festival id and open flag to MapProxy unchanged.
            MapProxy.instance.SetPlayerActivityInfo(msg.FestivityId, msg.bOpen);
            return true;
        }

        /// <summary>
        /// Reply to SendMsg_C2S_ResetEvaluationTimes. On success the server's reset count and
        /// challenge count for the stage are stored in MapProxy.
        /// </summary>
        private bool S2C_ResetMapEvaluationTimesRet(INotification ntf)
        {
            LOBBY2CLIENT_ResetEvaluationTimes_Ret msg = ntf.Body as LOBBY2CLIENT_ResetEvaluationTimes_Ret;
            if (null == msg)
            {
                throw new System.Exception("S2C: reveive null message (reset map evaluation ret).");
            }
            if (0 != msg.ret)
            {
                string tips = Language.GetLanguageById(msg.ret);
                Alert.FlyWordErr(tips);
                return false;
            }

            // msg.times is the reset count that ShowBuyMapCount and ClickConfimResetMap later use
            // to look up the next reset cost.
            MapProxy.instance.ResetMapEvaluationTimes(msg.instanceId, msg.times, msg.challengeTimes);

            return true;
        }

        /// <summary>
        /// Reply to a chapter chest claim: marks the chest as taken on the ChapterInfo and shows
        /// the chest's configured rewards through GetAwardController.
        /// </summary>
        private bool S2C_GetChapterRewardRet(INotification ntf)
        {
            LOBBY2CLIENT_GetChapterReward_Ret msg = ntf.Body as LOBBY2CLIENT_GetChapterReward_Ret;
            if (null == msg)
            {
                throw new System.Exception("S2C: reveive null message (get chapter reward ret).");
            }
            if (0 != msg.ret)
            {
                string tips = Language.GetLanguageById(msg.ret);
                Alert.FlyWordErr(tips);
                return false;
            }

            // The award list shown is read from the chapter's static data, not from the reply.
            ChapterInfo chapterInfo = MapProxy.instance.GetChapterInfo(msg.chapterId);
            var gameResData = new List<GameResData>();
            // The request writes the EMapSubType as a number into copyType; the reply is matched
            // against 1, 2 and 13 for the normal, hard and epic chest fields, with box index 0, 1
            // and 2 for copper, silver and gold. Any other pair leaves the list empty.
            if (msg.copyType == 1)
            {
                if (msg.boxIndex == 0)
                {
                    chapterInfo.normalCopperChestGot = true;
                    gameResData = chapterInfo.data.normalCopperChestRewardResList;
                }
                if (msg.boxIndex == 1)
                {
                    chapterInfo.normalSilverChestGot = true;
                    gameResData = chapterInfo.data.normalSilverChestRewardResList;
                }
                if (msg.boxIndex == 2)
                {
                    chapterInfo.normalGoldChestGot = true;
                    gameResData = chapterInfo.data.normalGoldChestRewardResList;
                }
            }
            else if (msg.copyType == 2)
            {
                if (msg.boxIndex == 0)
                {
                    chapterInfo.hardCopperChestGot = true;
                    gameResData = chapterInfo.data.hardCopperChestRewardResList;
                }
                if (msg.boxIndex == 1)
                {
                    chapterInfo.hardSilverChestGot = true;
                    gameResData = chapterInfo.data.hardSilverChestRewardResList;
                }
                if (msg.boxIndex == 2)
                {
                    chapterInfo.hardGoldChestGot = true;
                    gameResData = chapterInfo.data.hardGoldChestRewardResList;
                }
            }
            else if (msg.copyType == 13)
            {
                if (msg.boxIndex == 0)
                {
                    chapterInfo.epicCopperChestGot = true;
                    gameResData = chapterInfo.data.epicCopperChestRewardResList;
                }
                if (msg.boxIndex == 1)
                {
                    chapterInfo.epicSilverChestGot = true;
                    gameResData = chapterInfo.data.epicSilverChestRewardResList;
                }
                if (msg.boxIndex == 2)
                {
                    chapterInfo.epicGoldChestGot = true;
                    gameResData = chapterInfo.data.epicGoldChestRewardResList;
                }
            }

            // Runs for every successful reply, even when no copyType/boxIndex pair matched.
            MapProxy.instance.GetChapterRewardSuccess(msg.chapterId, msg.boxIndex);
            // With no match, an empty list is passed here.
            GetAwardController.instance.SetAwardList(gameResData);
            return true;
        }

        /// <summary>
        /// Reply to a purchase of Activity stage attempts; the server's new purchase count replaces
        /// the local one.
        /// </summary>
        private bool S2C_BuyActivityMapTimesRet(INotification ntf)
        {
            LOBBY2CLIENT_BuyMapTimesRet msg = ntf.Body as LOBBY2CLIENT_BuyMapTimesRet;
            if (null == msg)
            {
                throw new System.Exception("S2C: receive null message (buy activity map times ret).");
            }
            if (0 != msg.ret)
            {
                string tips = Language.GetLanguageById(msg.ret);
                Alert.FlyWordErr(tips);
                return false;
            }

            // This count is the index used to look up the next purchase price in ShowBuyMapCount
            // and ClickConfirmBuyActivityMapCount.
            GameProxy.instance.PlayerInfo.heroMapBuyCount = msg.count;
            MapProxy.instance.BuyActivityMapTimesSuccess();
            return true;
        }
        #endregion

        #region C2S

        /// <summary>
        /// uiClearTimes is sent as the sweep count. The reply comes back in S2C_ChallengeRet.
        /// </summary>
        public void SendMsg_C2S_ChallengeReq(uint uiMapID, uint uiClearTimes, EBattleReqType battleReqType)
        {
            // Stored before sending so the reply handler can pass it on to MapProxy.
            _battleReqType = battleReqType;
            CLIENT2LOBBY_ChallengeInstanceReq msg = new CLIENT2LOBBY_ChallengeInstanceReq();
            msg.instanceId = uiMapID;
            msg.sweepTimes = uiClearTimes;
            ProtocolProxy.Instance.SendProtocol(msg);
        }

        /// <summary>
        /// Reports a finished battle: uiWin is sent as the win flag and uiStars as the evaluation.
        /// The server answers with the result handled in S2C_ChallengeRes.
        /// </summary>
        public void SendMsg_C2S_FinishChallenge(uint uiWin, uint uiStars)
        {
            CLIENT2LOBBY_ChallengeResult msg = new CLIENT2LOBBY_ChallengeResult();
            msg.isWin = uiWin;
            msg.evaluation = uiStars;

            ProtocolProxy.Instance.SendProtocol(msg);
        }

        /// <summary>
        /// Copies both hero id lists into the request in order; both lists must be non-null. The
        /// server's answer is handled in S2C_ChangeFormationRet.
        /// </summary>
        public void SendMsg_C2S_ChangeFormation(List<uint> listHeroID, List<uint> assistHeroIDList, ChangeFormationType type)
        {
            CLIENT2LOBBY_ChangeFormation_Req msg = new CLIENT2LOBBY_ChangeFormation_Req();
            int count = listHeroID.Count;
            for (int i = 0; i < count; i++)
            {
                msg.formation.Add(listHeroID[i]);
            }

            int assistHeroIDCount = assistHeroIDList.Count;
            for (int i = 0; i < assistHeroIDCount; i++)
            {
                msg.assistFormation.Add(assistHeroIDList[i]);
            }
            // The formation type goes out as ChangeFormationType and comes back as a number that
            // the reply handler casts to ESortieHeroType.
            msg.type = type;

            ProtocolProxy.Instance.SendProtocol(msg);
        }

        /// <summary>
        /// 重置关卡评价次数
        /// </summary>
        /// <param name="uiMapID"></param>
        public void SendMsg_C2S_ResetEvaluationTimes(uint uiMapID)
        {
            // The server's answer is handled in S2C_ResetMapEvaluationTimesRet.
            CLIENT2LOBBY_ResetEvaluationTimes_Req msg = new CLIENT2LOBBY_ResetEvaluationTimes_Req();
            msg.instanceId = uiMapID;
            ProtocolProxy.Instance.SendProtocol(msg);
        }

        /// <summary>
        /// 获取章节奖励
        /// </summary>
        /// <param name="chapterID"></param>
        /// <param name="boxIndex"></param>
        /// <param name="mapSubType"></param>
        public void SendMsg_C2S_GetChapterRewardReq(uint chapterID, uint boxIndex, EMapSubType mapSubType)
        {
            CLIENT2LOBBY_GetChapterReward_Req msg = new CLIENT2LOBBY_GetChapterReward_Req();
            msg.chapterId = chapterID;
            // The sub-type's numeric value becomes copyType, which S2C_GetChapterRewardRet
            // compares with 1, 2 and 13.
            msg.copyType = (uint)mapSubType;
            msg.boxIndex = boxIndex;
            ProtocolProxy.Instance.SendProtocol(msg);
        }

        /// <summary>
        /// 购买活动关卡挑战次数
        /// </summary>
        public void SendMsg_C2S_BuyActivityMapTimes()
        {
            // The request carries no fields; the server's answer updates the purchase count in
            // S2C_BuyActivityMapTimesRet.
            CLIENT2LOBBY_BuyMapTimesReq msg = new CLIENT2LOBBY_BuyMapTimesReq();
            ProtocolProxy.Instance.SendProtocol(msg);
        }
        #endregion

        /// <summary>
        /// Opens the chapter view and gives it the chapter context before asking it to move to the
        /// stage.
        /// </summary>
        internal void NavigatorToSpecificMap(MapInfo info)
        {
            // The view is opened first, then filled; NavigateToMap runs last so the view has its
            // data when it looks for the stage.
            ChapterInfoView chapterInfoView = UIMgr.instance.Open<ChapterInfoView>("ui/map/chapter_info_view");
            // Activity and GodChallenge stages belong to an ActivityInfo found by chapter id; the
            // other sub-types use ChapterInfo together with the stage's sub-type.
            if (info.data.mapSubType == EMapSubType.Activity || info.data.mapSubType == EMapSubType.GodChallenge)
            {
                ActivityInfo activityInfo = MapProxy.instance.GetActivityInfo(info.data.chapterID);
                chapterInfoView.SetActivityInfoAndType(activityInfo);
            }
            else
            {
                ChapterInfo chapterInfo = MapProxy.instance.GetChapterInfo(info.data.chapterID);
                chapterInfoView.SetChapterInfoAndType(chapterInfo, info.data.mapSubType);
            }
            chapterInfoView.NavigateToMap(info);
        }

        /// <summary>
        /// Entry point for buying or resetting attempts on a stage. Activity and GodChallenge open
        /// a diamond confirm dialog; Epic and Hard only check their limits and show an error;
        /// Normal checks VIP reset rights and then opens a reset dialog.
        /// </summary>
        public void ShowBuyMapCount(EMapSubType mapSubType, MapInfo info)
        {
            // Kept for the confirm callbacks, which run later and read the stage from this field.
            _targetMapInfo = info;
            switch (mapSubType)
            {
                case EMapSubType.Activity:
                    string titleStr = Language.GetLanguageById(10170203);
                    string messageStr = Language.GetLanguageById(10140006);
                    GameResData grd = new GameResData();
                    grd.eGameResType = EGameResType.RES;
                    grd.subId = (uint)EBaseResType.Diamond;
                    // Price of the next purchase, looked up in the BuyMapTimes refresh table by
                    // how many purchases were already made.
                    grd.count = RefreshData.GetRefreshData((uint)ERefershType.BuyMapTimes).GetrefreshValueArrByIndex(GameProxy.instance.PlayerInfo.heroMapBuyCount); ;
                    Alert.Confirm(titleStr, messageStr, grd, ClickConfirmBuyActivityMapCount);
                    break;

                case EMapSubType.GodChallenge:
                    string titleStr1 = Language.GetLanguageById(10170215);
                    string messageStr1 = Language.GetLanguageById(10140006);
                    GameResData grd1 = new GameResData();
                    grd1.eGameResType = EGameResType.RES;
                    grd1.subId = (uint)EBaseResType.Diamond;
                    // Same lookup for GodChallenge, but the purchase count comes from
                    // GameProxy.GetBuyTimes and not from PlayerInfo.
                    grd1.count = RefreshData.GetRefreshData((uint)ERefershType.GodChallengeMapTimes).GetrefreshValueArrByIndex(GameProxy.instance.GetBuyTimes(ERefershType.GodChallengeMapTimes));
                    Alert.Confirm(titleStr1, messageStr1, grd1, ClickConfirmBuyGodChallengeMapCount);
                    break;

                // Epic and Hard share one pattern: stop with an error when no attempts remain for
                // the sub-type or the stage is used up. When both checks pass, nothing further
                // happens here.
                case EMapSubType.Epic:
                    if (_targetMapInfo == null)
                    {
                        return;
                    }

                    if (MapProxy.instance.EpicStageRemainTimes <= 0)
                    {
                        Util.Alert.FlyWordErr(Language.GetLanguageById(10170046));  // 可挑战次数不足
                        return;
                    }

                    // The stage counts as used up once its challenge count reaches its entry
                    // limit; with enterCount 3 and m_uiChallengeTimes 3 the error is shown.
                    if (_targetMapInfo.data.enterCount <= _targetMapInfo.m_uiChallengeTimes)
                    {
                        Util.Alert.FlyWordErr(Language.GetLanguageById(10170210));  // 挑战次数已满
                        return;
                    }

                    break;

                case EMapSubType.Hard:
                    if (_targetMapInfo == null)
                    {
                        return;
                    }

                    if (MapProxy.instance.EliteStageRemainTimes <= 0)
                    {
                        Util.Alert.FlyWordErr(Language.GetLanguageById(10170046));  // 可挑战次数不足
                        return;
                    }

                    if (_targetMapInfo.data.enterCount <= _targetMapInfo.m_uiChallengeTimes)
                    {
                        Util.Alert.FlyWordErr(Language.GetLanguageById(10170210));  // 挑战次数已满
                        return;
                    }

                    break;

                // Normal stages can have their challenge count reset for diamonds, limited by VIP
                // level.
                case EMapSubType.Normal:
                    if (_targetMapInfo == null)
                    {
                        return;
                    }

                    // Without reset rights a lack-of-VIP-level tip is shown and no dialog opens.
                    if (!HasResetTimes())
                    {
                        var grdR = new GameResData();
                        grdR.eGameResType = EGameResType.RES;
                        grdR.subId = (uint)EBaseResType.VipLevel;
                        Zenlavio.ResSystemTips.ResSystemTips.ShowResTips(grdR, ResTipsType.Lack);
                        return;
                    }

                    string titleRefresh = Language.GetLanguageById(13360029);
                    string messageRefresh = Language.GetLanguageById(10140006);
                    GameResData grd2 = new GameResData();
                    grd2.eGameResType = EGameResType.RES;
                    grd2.subId = (uint)EBaseResType.Diamond;
                    // Reset price comes from the Hard refresh table, indexed by how many times
                    // this stage was already reset; ClickConfimResetMap looks it up the same way.
                    grd2.count = RefreshData.GetRefreshData((uint)ERefershType.Hard).GetrefreshValueArrByIndex(_targetMapInfo.m_uiResetTimes);
                    Alert.Confirm(titleRefresh, messageRefresh, grd2, ClickConfimResetMap);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// True only when a target stage is set, it is not a Hard stage, and its reset count is
        /// below resetHardMapMax for the player's VIP level. Example: with a maximum of 3, a stage
        /// reset twice returns true and one reset three times returns false.
        /// </summary>
        private bool HasResetTimes()
        {
            if (_targetMapInfo == null)
            {
                return false;
            }

            PlayerInfo playerData = GameProxy.instance.PlayerInfo;

            uint vipLv = playerData.GetBaseRes(EBaseResType.VipLevel);
            VipData vipData = VipData.GetVipData(vipLv);

            // The VIP limit is read from the VipData row of the player's current VIP level.
            return _targetMapInfo.data.mapSubType != EMapSubType.Hard && _targetMapInfo.m_uiResetTimes < vipData.resetHardMapMax;
        }

        /// <summary>
        /// Confirm callback of the Normal reset dialog; it reads _targetMapInfo, so ShowBuyMapCount
        /// must have set it first.
        /// </summary>
        public void ClickConfimResetMap()
        {
            // The price is looked up again instead of reusing the dialog's value; if it exceeds
            // the player's diamonds, a resource tip is shown and nothing is sent.
            uint curTimes = RefreshData.GetRefreshData((uint)ERefershType.Hard).GetrefreshValueArrByIndex(_targetMapInfo.m_uiResetTimes);
            if (curTimes > GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Diamond))
            {
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 104, ResTipsType.Lack);
                return;
            }
            // The reply updates the stage through S2C_ResetMapEvaluationTimesRet.
            instance.SendMsg_C2S_ResetEvaluationTimes(_targetMapInfo.data.mapID);
        }

        /// <summary>
        /// Confirm callback of the Activity purchase dialog. It checks the VIP purchase limit, then
        /// the diamond price, and only then sends the purchase request through GameController.
        /// </summary>
        public void ClickConfirmBuyActivityMapCount()
        {
            VipData vipData = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel));
            // When ShowVip is false a message is shown; the purchase-limit check below applies
            // only when ShowVip is true.
            if (!GameProxy.instance.ShowVip())
            {
                Alert.FlyWordErr(Language.GetLanguageById(10610025));
            }
            else if (GameProxy.instance.PlayerInfo.heroMapBuyCount >= vipData.heroBuyTimes)
            {
                // At the VIP purchase limit the recharge tips view opens and nothing is sent.
                RechargeTipsView view = UIMgr.instance.Open<RechargeTipsView>("ui/alert/recharge_tips_view");
                view.content = Language.GetLanguageById(10610019);
                return;
            }

            // Price of the next purchase, indexed by the purchases already made, compared with the
            // player's diamonds.
            uint cost = RefreshData.GetRefreshData((uint)ERefershType.BuyMapTimes).GetrefreshValueArrByIndex(GameProxy.instance.PlayerInfo.heroMapBuyCount);
            if (cost > GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Diamond))
            {
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 104, ResTipsType.Lack);
                return;
            }
            // The purchase request goes through GameController; the reply handled in this class is
            // S2C_BuyActivityMapTimesRet.
            GameController.instance.SendBuyStageTimesRequest(EMapSubType.Activity);
        }

        /// <summary>
        /// Same checks as the Activity callback, with the purchase count read from
        /// GameProxy.GetBuyTimes for GodChallenge. The limit compared against is still
        /// vipData.heroBuyTimes.
        /// </summary>
        public void ClickConfirmBuyGodChallengeMapCount()
        {
            VipData vipData = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel));
            if (!GameProxy.instance.ShowVip())
            {
                Alert.FlyWordErr(Language.GetLanguageById(10610025));
            }
            else if (GameProxy.instance.GetBuyTimes(ERefershType.GodChallengeMapTimes) >= vipData.heroBuyTimes)
            {
                RechargeTipsView view = UIMgr.instance.Open<RechargeTipsView>("ui/alert/recharge_tips_view");
                view.content = Language.GetLanguageById(10610019);
                return;
            }

            // Uses the GodChallengeMapTimes table with the same count as the limit check, so price
            // and limit are based on the same purchase number.
            uint cost = RefreshData.GetRefreshData((uint)ERefershType.GodChallengeMapTimes).GetrefreshValueArrByIndex(GameProxy.instance.GetBuyTimes(ERefershType.GodChallengeMapTimes));
            if (cost > GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Diamond))
            {
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 104, ResTipsType.Lack);
                return;
            }
            // Sent through GameController with the GodChallenge sub-type.
            GameController.instance.SendBuyStageTimesRequest(EMapSubType.GodChallenge);
        }

    }
}
