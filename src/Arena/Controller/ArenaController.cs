/*
 * Connects the arena screens to the lobby server. The C2S methods build request messages and send
 * them through the protocol proxy, and the handlers registered in Start receive the matching
 * replies. Replies are pushed into ArenaProxy (rank, opponents, rewards, defence), GameProxy
 * (formations) and GameController (battle setup), and some replies open views or alerts directly.
 * A challenge sends a request, the challenge reply builds the battle start info from
 * ArenaProxy.ArenaEnemy, and the reward reply stores the result that OpenWinView later turns into
 * a win screen. A nonzero ret in a reply is an error code that is also looked up as a language
 * text id.
 */
using Zenlavio.Protocol;
using Zenlavio.Battle;
using Zenlavio.Battle.Model;
using Zenlavio.Map.Model;
using Zenlavio.Game;
using Zenlavio.Util;
using System;
using UnityEngine;
using System.Collections.Generic;
using Zenlavio.Arena.View;
using Zenlavio.Game.Model;
using Zenlavio.Refresh.Model;
using Zenlavio.UI;
using Zenlavio.Tips.View;
using Zenlavio.Shop.Controller;
using Zenlavio.Vip.Model;
using GameBase.Language;
using Zenlavio.Arena.Model;
using System.Text;
using Zenlavio.RechargeShop.View;

namespace Zenlavio.Arena.Controller
{
    public class ArenaController : MonoBehaviour
    {
        /// <summary>
        /// Set by Awake; other code reaches the controller only through this field.
        /// </summary>
        public static ArenaController instance = null;

        /// <summary>
        /// A second instance throws instead of replacing the first, so only one controller can
        /// register itself here.
        /// </summary>
        private void Awake()
        {
            if (null != instance)
            {
                throw new Exception("ArenaController must be singleton");
            }
            instance = this;
        }

        private void Start()
        {
            // Handlers are added in Start and removed in OnDestroy, so this controller receives
            // replies only between those two calls.
            RegisterProtocol();
        }

        private void OnDestroy()
        {
            UnregisterProtocol();
        }

        /// <summary>
        /// Each numeric protocol id is turned into its string form, which is the notification name
        /// the facade matches on. The ids here must match those in UnregisterProtocol exactly.
        /// </summary>
        private void RegisterProtocol()
        {
            //S2C
            Observers.Facade.Instance.RegisterObserver(200613.ToString(), LOBBY2CLIENT_GET_ARENAINFO_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(200614.ToString(), LOBBY2CLIENT_CHALLENGE_ARENA_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(200615.ToString(), LOBBY2CLIENT_CHALLENGE_ARENA_REWARD_Handler);
            Observers.Facade.Instance.RegisterObserver(200616.ToString(), LOBBY2CLIENT_RESET_ARENA_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(200005.ToString(), LOBBY2CLIENT_CHANGE_FORMATION_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(200608.ToString(), LOBBY2CLIENT_ARENAFASTFIGHT_RET_Handler);
        }

        private void UnregisterProtocol()
        {
            // Removal is skipped when the facade instance is already null. The same handler
            // methods must be passed as at registration.
            if(Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(200613.ToString(), LOBBY2CLIENT_GET_ARENAINFO_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(200614.ToString(), LOBBY2CLIENT_CHALLENGE_ARENA_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(200615.ToString(), LOBBY2CLIENT_CHALLENGE_ARENA_REWARD_Handler);
                Observers.Facade.Instance.RemoveObserver(200616.ToString(), LOBBY2CLIENT_RESET_ARENA_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(200005.ToString(), LOBBY2CLIENT_CHANGE_FORMATION_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(200608.ToString(), LOBBY2CLIENT_ARENAFASTFIGHT_RET_Handler);
            }
        }

        /// <summary>
        /// Requests the arena state. The reply arrives in the GET_ARENAINFO handler, which stores
        /// it and shows the arena view.
        /// </summary>
        public void C2SGetArenaInfo()
        {
            CLIENT2LOBBY_GetArenaInfo_Req request = new CLIENT2LOBBY_GetArenaInfo_Req();
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(request);
        }

        /// <summary>
        /// Only EChallengeType.Arena sends anything. Any other type is logged as an error and no
        /// request goes out.
        /// </summary>
        public void C2SChallengeArena(int index, string robotName, EChallengeType type)
        {
            if(EChallengeType.Arena == type)
            {
                CLIENT2LOBBY_ChallengeArena_Req request = new CLIENT2LOBBY_ChallengeArena_Req();
                request.opponentIndex = (uint)index;
                // The robot name travels as UTF-8 bytes, not as a string.
                request.robotName = Encoding.UTF8.GetBytes(robotName);
                GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(request);
            }
            else
            {
                GameBase.MDebug.LogError("type not found,type=" + type);
            }
        }

        /// <summary>
        /// Sends a fast-fight request for the opponent at index. Its result comes back in the
        /// ARENAFASTFIGHT handler.
        /// </summary>
        public void C2SChallengeArena5time(int index)
        {
            CLIENT2LOBBY_ArenaFastFight_Req request = new CLIENT2LOBBY_ArenaFastFight_Req();
            request.opponentIndex = (uint)index;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(request);
        }
        
        /// <summary>
        /// Sends the win flag of a finished battle to the server.
        /// </summary>
        public void C2SChallengeArenaResult(bool bWin)
        {
            CLIENT2LOBBY_ChallengeArenaResult request = new CLIENT2LOBBY_ChallengeArenaResult();
            request.bWin = bWin;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(request);
        }

        /// <summary>
        /// Checks limits locally before asking the server to reset. Type 2 uses the ResetArena
        /// counter and the VIP pvpResetJoinMax, and type 1 uses the ArenaCD counter and
        /// pvpEndJoinCDMax. Every other type, including 0 and 3, is sent with no check.
        /// </summary>
        public void C2SResetArena(uint type)
        {
            if (2 == type)
            {
                VipData vipData = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel));
                uint pvpJoinMax = vipData.pvpResetJoinMax;
                uint refreshCount = GameProxy.instance.GetRefreshCount(ERefershType.ResetArena);
                // The used count must be under the VIP cap. With a cap of 3 and 2 uses the request
                // goes on; with 3 uses it stops here with an alert.
                if (refreshCount >= pvpJoinMax)
                {
                    Alert.FlyWordErr(Language.GetLanguageById(13360017));
                    return;
                }
                RefreshData refreshData = RefreshData.GetRefreshData((uint)ERefershType.ResetArena);
                // The price of the next reset is the table entry at the current use count, so
                // after 2 uses it is the entry at index 2. The player needs at least that many
                // diamonds.
                uint needTofIndex = refreshData.GetrefreshValueArrByIndex(refreshCount);
                uint diamond = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Diamond);
                if (diamond < needTofIndex)
                {
                    Alert.FlyWordErr(Language.GetLanguageById(13360018));
                    return;
                }
            }
            else if (1 == type)
            {
                VipData vipData = VipData.GetVipData(GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.VipLevel));
                uint pvpJoinMax = vipData.pvpEndJoinCDMax;
                uint refreshCount = GameProxy.instance.GetRefreshCount(ERefershType.ArenaCD);
                if (refreshCount >= pvpJoinMax)
                {
                    Alert.FlyWordErr(Language.GetLanguageById(13360017));
                    return;
                }
                RefreshData refreshData = RefreshData.GetRefreshData((uint)ERefershType.ArenaCD);
                uint needTofIndex = refreshData.GetrefreshValueArrByIndex(refreshCount);
                uint diamond = GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Diamond);
                if (diamond < needTofIndex)
                {
                    Alert.FlyWordErr(Language.GetLanguageById(13360018));
                    return;
                }
            }
            else if (3 == type)
            {

            }

            // Reached only when the checks above passed or were skipped for this type.
            CLIENT2LOBBY_ResetArena_Req request = new CLIENT2LOBBY_ResetArena_Req();
            request.type = type;
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(request);
        }

        public void C2SChangeArenaDefence(List<uint> heroId)
        {
            CLIENT2LOBBY_ChangeArenaDefence_Req request = new CLIENT2LOBBY_ChangeArenaDefence_Req();
            // Hero ids are copied in list order. An empty list sends an empty formation.
            for (int i = 0, imax = heroId.Count; i < imax; ++i)
            {
                request.formation.Add(heroId[i]);
            }
            GameBase.Protocol.ProtocolProxy.Instance.SendProtocol(request);
        }

        /// <summary>
        /// Copies rank, opponents and best rank into a fresh ArenaInfo and saves the reply's
        /// formation as the arena sortie formation. It then hands the info to ArenaProxy, which
        /// notifies a registered listener or opens the arena view.
        /// </summary>
        public bool LOBBY2CLIENT_GET_ARENAINFO_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_GetArenaInfo_Ret getArenaInfo = (note.Body as LOBBY2CLIENT_GetArenaInfo_Ret);
            ArenaInfo arenaInfo = default(ArenaInfo);
            arenaInfo.rank = getArenaInfo.rank;
            arenaInfo.opponentList = getArenaInfo.opponentList;

            GameProxy.instance.SetFormation(getArenaInfo.formation, ESortieHeroType.Arena);

            arenaInfo.bestRank = getArenaInfo.bestRank;

            ArenaProxy.instance.GetArenaInfo(arenaInfo);

            // Shows the win screen if a stored reward qualifies; the rules are in
            // ArenaProxy.OpenWinView.
            ArenaProxy.instance.OpenWinView();
            
            // Arena shop purchase limits are refreshed after every info reply.
            ShopController.instance.RefreshShopGoodsRestrict(FunctionType.ArenaShop);



            return true;
        }

        public bool LOBBY2CLIENT_CHALLENGE_ARENA_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_ChallengeArena_Ret rsp = (note.Body as LOBBY2CLIENT_ChallengeArena_Ret);

            // Return code 61 opens a buy tip for one specific item instead of a text alert. Other
            // nonzero codes show the language text with that id.
            if (rsp.ret != 0)
            {
                if (61 == rsp.ret)
                {
                    GameResData gameRes = new GameResData();
                    gameRes.eGameResType = EGameResType.ITEM;
                    gameRes.subId = 121000070;

                    var open = UIMgr.instance.Open<BuyGameResTipsView>("ui/alert/buy_game_res_tips_view");
                    string hint = Language.GetLanguageById(10170211);
                    open.SetInfo(hint, gameRes);
                }
                else
                {
                    Alert.FlyWordErr(Language.GetLanguageById(rsp.ret));
                }
                return false;
            }

            // The map comes from the enemy selected in ArenaProxy, so ArenaEnemy must be set
            // before this reply arrives.
            uint uiMapId = ArenaProxy.instance.ArenaEnemy.uiMapId;
            BattleStartInfo battleStartInfo = new BattleStartInfo();
            // Each battle gets a fresh seed drawn from the whole int range; Unity's int Range
            // excludes the upper bound.
            battleStartInfo.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            battleStartInfo.mapData = MapData.GetMapData(uiMapId);
            battleStartInfo.mySoldierInfoList = new List<BattleSoldierInfo>();
            battleStartInfo.rewardHeroExp = 0;
            battleStartInfo.rewardGameResDataList = new List<GameResData>();
            battleStartInfo.eMapSubType = EMapSubType.Arena;
            // Fills the player and enemy sides into battleStartInfo.
            BattleUtil.ParseClientBattlePlayer(rsp.battle_player, rsp.enemy_player, ref battleStartInfo, EMapSubType.Arena);
            // Battle map data is loaded by the map's mapID, so mapData must already be set. When
            // no asset exists for that id, a fixed fallback asset is loaded so battleMapData is
            // not left null.
            battleStartInfo.battleMapData = GameBase.ResMgr.ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + battleStartInfo.mapData.mapID);
            if (null == battleStartInfo.battleMapData)
            {
                battleStartInfo.battleMapData = GameBase.ResMgr.ResMgr.instance.Load<BattleMapData>("config/battle_map_data/510010010");
            }            
            // Handing the finished info to GameController is the last step; this handler does not
            // start the battle itself.
            GameController.instance.BattleStartInfo = battleStartInfo;
            return true;
        }

        public bool LOBBY2CLIENT_CHALLENGE_ARENA_REWARD_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_ChallengeArenaReward rsp = (note.Body as LOBBY2CLIENT_ChallengeArenaReward);
            // Any error offers only a confirm dialog whose action reloads the game.
            if (rsp.ret != 0)
            {
                Alert.Confirm(string.Empty, Language.GetLanguageById(rsp.ret), GameController.instance.ReLoadGame);
                return false;
            }

            ArenaReward reward = default(ArenaReward);
            reward.newRank = rsp.newRank;
            // The reward's bestRank is filled from the server's lastBestRank, and OpenWinView
            // compares the new rank against it.
            reward.bestRank = rsp.lastBestRank;
            reward.coinDiamond = rsp.coinDiamond;
            reward.csLst = rsp.items;
            // isShow allows OpenWinView to show this reward's win screen once.
            reward.isShow = true;

            GameBase.MDebug.Log("eward.newRank=" + reward.newRank + ",reward.bestRank=" + reward.bestRank);
            ArenaProxy.instance.SetChallengeArenaReward(reward);
            // Battle rewards are passed on only while a BattleProxy exists. isSkip becomes true
            // for any nonzero value.
            if (null != BattleProxy.instance)
            {
                BattleProxy.instance.SetRewardGameResDataList(GameResUtil.ParseGameResDataList(rsp.items), rsp.isSkip == 0 ? false : true, rsp.isWin, byte.MaxValue);
            }
            return true;
        }

        public bool LOBBY2CLIENT_RESET_ARENA_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_ResetArena_Ret rsp = (note.Body as LOBBY2CLIENT_ResetArena_Ret);
            if (rsp.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(rsp.ret));
                return false;
            }

            // The stored opponent list is replaced in place with the server's list. The info is
            // then written back through GetArenaInfo, which also notifies the info listener or
            // opens the arena view, before the opponent views are told to reset.
            ArenaInfo info = ArenaProxy.instance.GetArenaInfo();            
            info.opponentList.Clear();
            info.opponentList.AddRange(rsp.opponentList);

            ArenaProxy.instance.GetArenaInfo(info);
            ArenaProxy.instance.ResetOpp();

            return true;
        }

        public bool LOBBY2CLIENT_CHANGE_FORMATION_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_ChangeFormation_Ret rsp = note.Body as LOBBY2CLIENT_ChangeFormation_Ret;
            // A body that is not a ChangeFormation reply throws, unlike the other handlers here.
            if (null == rsp)
            {
                throw new Exception("S2C: receive null message (challenge formation ret).");
            }
            if (rsp.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(rsp.ret));
                return false;
            }

            // The sortie type comes from the reply, so this handler updates any formation type.
            // The arena defence listener receives the formation read back from GameProxy for that
            // type.
            ESortieHeroType type = (ESortieHeroType)rsp.type;
            GameProxy.instance.SetFormation(rsp.formation, type);
            GameProxy.instance.SetSupportFormation(rsp.assistformation, type);

            ArenaProxy.instance.RefreshArenaDefence(GameProxy.instance.GetFormation(type));

            return true;
        }

        public bool LOBBY2CLIENT_ARENAFASTFIGHT_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENT_ArenaFastFight_Ret rsp = note.Body as LOBBY2CLIENT_ArenaFastFight_Ret;
            // Codes 43 and 9 both lead to a confirm that opens the recharge shop with its first
            // toggle on. Code 61 opens the same item buy tip as the challenge handler, and other
            // nonzero codes show their text.
            if (43 == rsp.ret || 9 == rsp.ret)
            {
                Alert.Confirm(string.Empty, Language.GetLanguageById(13360033), () =>
                {
                    var rechargeShopView = UIMgr.instance.Open<RechargeShopView>(RechargeShopView.PrefabPath);
                    rechargeShopView.m_toggleList[0].value = true;
                }
                );
                return false;
            }
            else if (61 == rsp.ret)
            {
                GameResData gameRes = new GameResData();
                gameRes.eGameResType = EGameResType.ITEM;
                gameRes.subId = 121000070;

                var open = UIMgr.instance.Open<BuyGameResTipsView>("ui/alert/buy_game_res_tips_view");
                string hint = Language.GetLanguageById(10170211);
                open.SetInfo(hint, gameRes);
                return false;
            }
            else if (0 != rsp.ret)
            {
                Alert.FlyWordErr(Language.GetLanguageById(rsp.ret));
                return false;
            }

            // The boss flag picks which continue-fight view shows the result.
            if (rsp.isboss)
            {
                var view = UIMgr.instance.Open<ArenaContinueBossFightView>("ui/arena/arena_continue_boss_fight_view");                
                view.SetFastFightResult(rsp);
            }
            else
            {
                var view = UIMgr.instance.Open<ArenaContinueFightView>("ui/arena/arena_continue_fight_view");
                view.SetFastFightResult(rsp);
            }

            // If the stored reward opened the win screen, a type 0 reset is sent; C2SResetArena
            // passes it on without cost checks.
            bool openWin = ArenaProxy.instance.OpenWinView();
            if (openWin)
            {
                C2SResetArena(0);
            }
            ShopController.instance.RefreshShopGoodsRestrict(FunctionType.ArenaShop);

            return true;
        }
    }
}
