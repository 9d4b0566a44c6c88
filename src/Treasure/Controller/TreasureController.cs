/*
 * Handles the client side of treasure robbing, combining and box opening. Public Request methods
 * check local state and send lobby requests, and six observer handlers registered on Start process
 * the matching lobby replies. A successful battle-start reply stores the debris and treasure ids
 * in fields, which RequestBattleEnd and RequestOpenBox read later, so those calls rely on that
 * reply having arrived first. A reply with a non-success code shows the localized error text for
 * that code; successful replies update TreasureProxy or BattleProxy, open result views or set up
 * battle start data. The handlers are removed again on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using GameBase.Protocol;
using Observers.Interfaces;

using Zenlavio.UI;
using Zenlavio.Protocol;
using Zenlavio.Game;
using Zenlavio.Util;
using Zenlavio.Battle;
using GameBase.Language;
using Zenlavio.Item.Model;
using ItemInfo = Zenlavio.Item.Model.ItemInfo;
using Zenlavio.Game.Model;
using Zenlavio.Map.Model;
using Zenlavio.Battle.Model;
using ProtoBuf;
using Zenlavio.Treasure.View;
using Zenlavio.Tips.View;
using GameBase.ResMgr;
using Zenlavio.Treasure.Model;
using Zenlavio.ResSystemTips;
using Observers;

namespace Zenlavio.Treasure.Controller
{
    /// <summary>
    /// Only one instance may exist; Awake enforces this, and other code reaches the controller
    /// through the static instance field.
    /// </summary>
    public class TreasureController : MonoBehaviour
    {
        public static TreasureController instance;

        /// <summary>
        /// Debris id from the last successful battle-start reply; RequestBattleEnd sends it and
        /// uses it to look up the treasure id.
        /// </summary>
        private uint _treasureDebrisId;
        /// <summary>
        /// Treasure id from the last successful battle-start reply; RequestOpenBox sends it as the
        /// box request's treasure index.
        /// </summary>
        private uint _treasureId;

        /// <summary>
        /// Box slot saved by RequestOpenBox while a box request is pending, then passed to
        /// PlayOpenBox when the reply arrives.
        /// </summary>
        private uint _clickIndex;

        public TreasureController()
        {
        }

        void Awake()
        {
            // A second controller throws here instead of replacing the static reference, so the
            // first one stays the one reached through instance.
            if (instance != null)
            {
                throw new Exception("TreasureController must be singleton");
            }
            instance = this;
        }

        private void Start()
        {
            RegisterProtocol();
        }

        private void OnDestroy()
        {
            DestroyProtocol();
        }

        private void RegisterProtocol()
        {
            // Observers are keyed by the packet number turned into a string, and each key must
            // match the one removed in DestroyProtocol.
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_ROBPLAYER_RET).ToString(), LOBBY2CLIENT_ROBPLAYER_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET).ToString(), LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET).ToString(), LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_TREASURE_COMBINE_RET).ToString(), LOBBY2CLIENT_TREASURE_COMBINE_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_ROB_OPEN_BOX_RET).ToString(), LOBBY2CLIENT_ROB_OPEN_BOX_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_USE_ITEM_SPECAIL_RET).ToString(), LOBBY2CLIENT_USE_ITEM_SPECAIL_RET_Handler);
        }

        private void DestroyProtocol()
        {
            // Removal is skipped entirely when no Facade instance exists at destroy time.
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_ROBPLAYER_RET).ToString(), LOBBY2CLIENT_ROBPLAYER_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET).ToString(), LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET).ToString(), LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_TREASURE_COMBINE_RET).ToString(), LOBBY2CLIENT_TREASURE_COMBINE_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_ROB_OPEN_BOX_RET).ToString(), LOBBY2CLIENT_ROB_OPEN_BOX_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_USE_ITEM_SPECAIL_RET).ToString(), LOBBY2CLIENT_USE_ITEM_SPECAIL_RET_Handler);
            }
        }

        private bool LOBBY2CLIENT_ROBPLAYER_RET_Handler(INotification note)
        {
            LOBBY2CLIENTRobPlayerRet msg = note.Body as LOBBY2CLIENTRobPlayerRet;
            // Every handler casts the numeric ret to the shared error enum; any value other than
            // success shows the language entry whose id equals that numeric code.
            emLobby2ClientErr ret = (emLobby2ClientErr)msg.ret;
            switch (ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    TreasureProxy.instance.SetHasDebrisPlayerList(msg.player);
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(msg.ret));
                    break;
            }
            return true;
        }

        private bool LOBBY2CLIENT_ROB_TREASURE_BATTLE_START_RET_Handler(INotification note)
        {
            LOBBY2CLIENTRobTreasureBattleStartRet msg = note.Body as LOBBY2CLIENTRobTreasureBattleStartRet;
            emLobby2ClientErr ret = (emLobby2ClientErr)msg.ret;
            switch (ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        _treasureDebrisId = msg.itemId;
                        _treasureId = msg.treasureId;
                        // opt 0 builds a single battle from the reply, and opt 1 asks at once for
                        // the battle end as a five-times win without showing a battle; any other
                        // value only stores the two ids above.
                        switch (msg.opt)
                        {
                            case 0:
                                {
                                    ShowOneWarView(msg);
                                    break;
                                }
                            case 1:
                                {
                                    RequestBattleEnd(eTreasureTimes.Five, eTreasureResult.win, false);
                                    break;
                                }
                        }
                        break;
                    }
                default:
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(msg.ret));
                        break;
                    }
            }
            // This runs for success and error alike and closes the mask that RequestBattleStart
            // showed before sending.
            Alert.HideMaskView();
            return true;
        }

        private bool LOBBY2CLIENT_ROB_TREASURE_BATTLE_END_RET_Handler(INotification note)
        {
            LOBBY2CLIENTRobTreasureBattleEndRet msg = note.Body as LOBBY2CLIENTRobTreasureBattleEndRet;
            emLobby2ClientErr ret = (emLobby2ClientErr)msg.ret;
            switch (ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        switch (msg.opt)
                        {
                            case 0:
                                {
                                    // A win uses only the first prize entry as the battle reward,
                                    // and a loss passes a null reward list; the uint skip and win
                                    // flags become bools through != 0, so any nonzero value counts
                                    // as true.
                                    if (msg.iswin == 1)
                                    {
                                        TreasureProxy.instance.SetBattleWinRewardInfo(msg.prize[0]);
                                        BattleProxy.instance.SetRewardGameResDataList(TreasureProxy.instance.BattleWinRewardInfo.baseRewardList, msg.isSkip != 0, msg.iswin != 0);
                                    }
                                    else
                                    {
                                        BattleProxy.instance.SetRewardGameResDataList(null, msg.isSkip != 0, msg.iswin != 0);
                                    }
                                    break;
                                }
                            case 1:
                                {
                                    // Each prize entry becomes one TreasureRewardInfo, in order,
                                    // and the list goes to the result view together with the
                                    // debris id from the reply.
                                    List<TreasureRewardInfo> rewardList = new List<TreasureRewardInfo>();
                                    for (int i = 0, j = msg.prize.Count; i < j; i++)
                                    {
                                        TreasureRewardInfo rewardInfo = new TreasureRewardInfo(msg.prize[i]);
                                        rewardList.Add(rewardInfo);
                                    }
                                    TreasureFiveWarResultView view = UIMgr.instance.Open<TreasureFiveWarResultView>("ui/treasure/treasure_five_war_result_view");
                                    view.InitRewardList(rewardList);
                                    view.debrisId = msg.itemId;
                                    break;
                                }
                        }
                        break;
                    }
                default:
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(msg.ret));
                        break;
                    }
            }
            return true;
        }

        private bool LOBBY2CLIENT_TREASURE_COMBINE_RET_Handler(INotification note)
        {
            LOBBY2CLIENTTreasureCombineRet msg = note.Body as LOBBY2CLIENTTreasureCombineRet;
            emLobby2ClientErr ret = (emLobby2ClientErr)msg.ret;
            switch (ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        // The reply's treasureIndex is the template id sent by
                        // RequestTreasureCombine, so it resolves to the combined treasure's config
                        // row.
                        TreasureData treasureData = TreasureData.GetTreasureDataById(msg.treasureIndex);
                        TreasureProxy.instance.ShowCombineEffct();
                        // The award list and the hiding of the combine effect happen in the
                        // coroutine, after its delay.
                        StartCoroutine(showAward(treasureData));
                        break;
                    }
                default:
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(msg.ret));
                        break;
                    }
            }
            return true;
        }

        private IEnumerator showAward(TreasureData treasureData)
        {
            // The awards appear 1.3 seconds after the combine effect is shown.
            WaitForSeconds wfs = new WaitForSeconds(1.3f);
            yield return wfs;
            // The configured treasure rewards are copied into a new list for the award controller.
            GetAward.Controller.GetAwardController.instance.SetAwardList(new List<GameResData>(treasureData.treasure));
            TreasureProxy.instance.HideCombineEffct();
            // The condition reduces to isOpen or HasTreasureDebris, so the entry is removed only
            // when the treasure is not open and no debris for it remain.
            if (treasureData.isOpen || (!treasureData.isOpen && TreasureProxy.instance.HasTreasureDebris(treasureData)))
            {
            }
            else
            {
                TreasureProxy.instance.RemoveTreasure(treasureData);
            }
        }

        private bool LOBBY2CLIENT_ROB_OPEN_BOX_RET_Handler(INotification note)
        {
            LOBBY2CLIENTRobOpenBoxRet msg = note.Body as LOBBY2CLIENTRobOpenBoxRet;
            emLobby2ClientErr ret = (emLobby2ClientErr)msg.ret;
            switch (ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        // An empty source list leaves any reward already held in TreasureProxy
                        // untouched, and the box animation plays either way, using the slot saved
                        // by RequestOpenBox.
                        if (msg.sources.Count > 0)
                        {
                            TreasureProxy.instance.SetOpenBoxReward(msg.sources);
                        }
                        TreasureProxy.instance.PlayOpenBox(_clickIndex);
                        break;
                    }
                default:
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(msg.ret));
                        break;
                    }
            }
            return true;
        }

        private bool LOBBY2CLIENT_USE_ITEM_SPECAIL_RET_Handler(INotification note)
        {
            LOBBY2CLIENTUseItemSpecialRet msg = note.Body as LOBBY2CLIENTUseItemSpecialRet;
            emLobby2ClientErr ret = (emLobby2ClientErr)msg.ret;

            switch (ret)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    {
                        // Success needs no handling here; only errors give feedback.
                        break;
                    }
                default:
                    {
                        Alert.FlyWordErr(Language.GetLanguageById(msg.ret));
                        break;
                    }
            }
            return true;
        }

        /// <summary>
        /// 请求抢夺玩家列表
        /// </summary>
        public void RequestGetRobList(uint debrisId)
        {
            // The treasure id sent with the request is looked up from the debris id through
            // TreasureProxy.
            CLIENT2LOBBYRobPlayerReq req = new CLIENT2LOBBYRobPlayerReq();
            req.itemId = debrisId;
            TreasureData treasureData = TreasureProxy.instance.GetTreasureDataByDebrisId(debrisId);
            req.treasureId = treasureData.id;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// 请求开始抢夺玩家
        /// </summary>
        public bool RequestBattleStart(uint debrisId, ulong charID, eTreasureTimes opt)
        {
            // The mask goes up before any check, so each path that stops or waits here hides it
            // again; a path that sends straight away leaves the mask to the battle-start reply
            // handler.
            Alert.ShowMaskView();
            TreasureData treasureData = TreasureProxy.instance.GetTreasureDataByDebrisId(debrisId);
            uint jingLi = treasureData.jingLi;
            PlayerInfo playerInfo = GameProxy.instance.PlayerInfo;
            uint playerJingLi = playerInfo.GetBaseRes(EBaseResType.JingLi);
            // A required jingLi strictly above the player's JingLi resource blocks the start:
            // needing 5 while holding 4 opens the buy tips and returns false, while holding 5 is
            // enough.
            if (jingLi > playerJingLi)
            {
                GameResData itemRes = new GameResData();
                itemRes.eGameResType = EGameResType.ITEM;
                itemRes.subId = 121000070u;
                BuyGameResTipsView view = UIMgr.instance.Open<BuyGameResTipsView>("ui/alert/buy_game_res_tips_view");
                string contentStr = Language.GetLanguageById(10170211);
                view.SetInfo(contentStr, itemRes);
                Alert.HideMaskView();
                return false;
            }

            // While the avoid period is active, the player must confirm first; confirming ends the
            // period through EndAvoidHandler and then sends. true is returned in both branches,
            // even while the confirmation is still open.
            if (!TreasureProxy.instance.IsOpenAvoidTime())
            {
                SendStartBattle(debrisId, charID, opt);
            }
            else
            {
                Alert.HideMaskView();
                Alert.ConfirmWithClose(string.Empty, Language.GetLanguageById(14600105), () =>
                {
                    TreasureProxy.instance.EndAvoidHandler();
                    SendStartBattle(debrisId, charID, opt);
                }, null);
            }
            return true;
        }

        private void SendStartBattle(uint debrisId, ulong charID, eTreasureTimes opt)
        {
            // The player list is closed before the request goes out.
            TreasureProxy.instance.ClosePlayerList();
            TreasureData treasureData = TreasureProxy.instance.GetTreasureDataByDebrisId(debrisId);
            CLIENT2LOBBYRobTreasureBattleStartReq req = new CLIENT2LOBBYRobTreasureBattleStartReq();
            req.itemId = debrisId;
            req.treasureId = treasureData.id;
            req.charId = charID;
            req.opt = (uint)opt;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// 请求结束抢夺战斗
        /// </summary>
        public void RequestBattleEnd(eTreasureTimes opt, eTreasureResult result, bool isSkip)
        {
            // Debris and treasure ids come from the last battle-start reply rather than from
            // parameters, so this must follow a successful start; result is sent as its numeric
            // enum value and isSkip as 1 or 0.
            CLIENT2LOBBYRobTreasureBattleEndReq req = new CLIENT2LOBBYRobTreasureBattleEndReq();
            req.itemId = _treasureDebrisId;
            TreasureData treasureData = TreasureProxy.instance.GetTreasureDataByDebrisId(_treasureDebrisId);
            req.treasureId = treasureData.id;
            req.opt = (uint)opt;
            req.isSkip = (uint)(isSkip ? 1 : 0);
            req.iswin = (uint)result;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// 请求合成宝箱
        /// </summary>
        public bool RequestTreasureCombine(uint treasureTid)
        {
            TreasureData treasureData = TreasureData.GetTreasureDataById(treasureTid);
            // When the local check fails, nothing is sent: the error entry with id 100 is shown
            // and false is returned.
            if (!TreasureProxy.instance.CanCombineByTreasureData(treasureData))
            {
                Alert.FlyWordErr(Language.GetLanguageById(100));
                return false;
            }

            CLIENT2LOBBYTreasureCombineReq req = new CLIENT2LOBBYTreasureCombineReq();
            req.treasureIndex = treasureTid;
            ProtocolProxy.Instance.SendProtocol(req);
            return true;
        }

        public void RequestOpenBox(uint clickIndex)
        {
            // Once box rewards are held in TreasureProxy, later clicks play locally without a new
            // request; otherwise the slot is saved for the reply and the box for the last started
            // treasure is requested.
            if (TreasureProxy.instance.HasOpenBoxReward())
            {
                TreasureProxy.instance.PlayOpenBox(clickIndex);
            }
            else
            {
                _clickIndex = clickIndex;
                CLIENT2LOBBYRobOpenBoxReq req = new CLIENT2LOBBYRobOpenBoxReq();
                req.treasureIndex = _treasureId;
                ProtocolProxy.Instance.SendProtocol(req);
            }
        }

        public bool RequestUseItemSpecial(eFreeWar efreeWar)
        {
            ItemInfo itemInfo;
            uint itemId = 0;
            // Each mode maps to a fixed item id, and any mode other than normal or advanced falls
            // back to the normal item.
            switch (efreeWar)
            {
                case eFreeWar.normal:
                    itemInfo = ItemProxy.instance.GetItemInfo(125000190u);
                    itemId = 125000190u;
                    break;
                case eFreeWar.advanced:
                    itemInfo = ItemProxy.instance.GetItemInfo(125000200u);
                    itemId = 125000200u;
                    break;
                default:
                    itemInfo = ItemProxy.instance.GetItemInfo(125000190u);
                    itemId = 125000190u;
                    break;
            }
            // A missing item or a zero count shows the resource tips for that item and sends
            // nothing.
            if (itemInfo == null || itemInfo.m_uiCount == 0)
            {
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.ITEM, itemId, ResTipsType.Normal);
                return false;
            }
            CLIENT2LOBBYUseItemSpecialReq req = new CLIENT2LOBBYUseItemSpecialReq();
            req.choose = eUseItem.eUseItemRob;
            // The request carries the mode's numeric value, not the item id chosen above.
            req.value = (uint)efreeWar;
            ProtocolProxy.Instance.SendProtocol(req);
            return true;
        }

        public delegate void GotTreasureListHandler();
        public GotTreasureListHandler gotTreasureListHandler;

        /// <summary>
        /// Builds the battle data for a single fight from the start reply and stores it on
        /// GameController; it always returns true.
        /// </summary>
        private bool ShowOneWarView(LOBBY2CLIENTRobTreasureBattleStartRet msg)
        {
            TreasureData treasureData = TreasureProxy.instance.GetTreasureDataByDebrisId(msg.itemId);

            // 队伍
            GameBase.MDebug.Log("战斗开始");
            // The maze formation is read here and written back as the arena formation at the end,
            // so both hold the same hero list afterwards.
            List<uint> all_hero = GameProxy.instance.GetFormation(ESortieHeroType.maze);

            // 地图
            uint map_id = treasureData.mapID;

            // 战斗
            BattleStartInfo battleStartInfo = new BattleStartInfo();
            // The seed is drawn over almost the whole int range, because the integer form of
            // Random.Range excludes its maximum.
            battleStartInfo.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            battleStartInfo.mapData = MapData.GetMapData(map_id);
            battleStartInfo.mySoldierInfoList = new List<BattleSoldierInfo>();
            battleStartInfo.rewardHeroExp = 0;
            battleStartInfo.rewardGameResDataList = new List<GameResData>();
            battleStartInfo.eMapSubType = EMapSubType.Treasure;
            // The ref call fills in both sides from the reply after the defaults above are set.
            BattleUtil.ParseClientBattlePlayer(msg.battle_player, msg.enemy_player, ref battleStartInfo, EMapSubType.Treasure);
            // The battle map config is loaded by a path built from the looked-up map data's mapID.
            battleStartInfo.battleMapData = ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + battleStartInfo.mapData.mapID);
            GameController.instance.BattleStartInfo = battleStartInfo;
            GameProxy.instance.SetFormation(all_hero, ESortieHeroType.Arena);

            return true;
        }
    }
}
