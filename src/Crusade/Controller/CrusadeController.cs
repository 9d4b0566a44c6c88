/*
 * Handles the expedition mode's traffic with the lobby. It sends battle-player, result, reset and
 * robot-effect requests, and turns the replies into CrusadeProxy updates or a prepared battle.
 * Starting a battle checks the maze formation, may ask for confirmation, and then requests the
 * battle players. That reply is matched to its chapter and built into a BattleStartInfo, which is
 * handed to GameController. Reply handlers are registered on the facade by packet id in Start and
 * removed in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Observers;
using Observers.Interfaces;
using GameBase.Protocol;
using Zenlavio.Arena;
using Zenlavio.Protocol;
using Zenlavio.Battle.Model;
using Zenlavio.Battle;
using Zenlavio.Map.Model;
using Zenlavio.Game.Model;
using Zenlavio.Game;
using Zenlavio.Crusade.Model;
using Zenlavio.Mgr;
using Zenlavio.Platform;
using Zenlavio.Util;
using Zenlavio.UI;

namespace Zenlavio.Crusade.Controller {
    public class CrusadeController : MonoBehaviour {
        public static CrusadeController instance;

        /// <summary>
        /// Only the first CrusadeController sets the static instance; any later one throws.
        /// </summary>
        void Awake() {
            if (instance != null) {
                throw new System.Exception("CrusadeController must be singleton");
            }
            instance = this;
        }

        void Start() {
            RegisterProtocol();
        }

        void OnDestroy() {
            UnregisterProtocol();
        }

        private void RegisterProtocol() {
            Facade.Instance.RegisterObserver(
                ((int)PacketDef.LOBBY2CLIENT_RESET_EXPEDITION_RET).ToString(), LOBBY2CLIENT_RESET_EXPEDITION_RET_Handler);
            Facade.Instance.RegisterObserver((
                (int)PacketDef.LOBBY2CLIENT_EXPEDITIONRESULT_RET).ToString(), LOBBY2CLIENT_EXPEDITIONRESULT_RET_Handler);
            Facade.Instance.RegisterObserver(
                ((int)PacketDef.LOBBY2CLIENT_GetRobotEffect_RET).ToString(), LOBBY2CLIENT_GetRobotEffect_RET_Handler);
            Facade.Instance.RegisterObserver(
                 ((int)PacketDef.LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET).ToString(), LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET_Handler);
        }

        private void UnregisterProtocol() {
            if (Facade.Instance != null) {
                Facade.Instance.RemoveObserver(
                    ((int)PacketDef.LOBBY2CLIENT_RESET_EXPEDITION_RET).ToString(), LOBBY2CLIENT_RESET_EXPEDITION_RET_Handler);
                Facade.Instance.RemoveObserver(
                    ((int)PacketDef.LOBBY2CLIENT_EXPEDITIONRESULT_RET).ToString(), LOBBY2CLIENT_EXPEDITIONRESULT_RET_Handler);
                Facade.Instance.RemoveObserver(
                    ((int)PacketDef.LOBBY2CLIENT_GetRobotEffect_RET).ToString(), LOBBY2CLIENT_GetRobotEffect_RET_Handler);
                Facade.Instance.RemoveObserver(
                    ((int)PacketDef.LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET).ToString(), LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET_Handler);
            }
        }

        public void StartCrusadeBattle() {
            SoundMgr.PlayEff(UIMgr.instance.gameObject, GameData.GetGameData().soundUIfightxuezhan);
            // A missing maze formation stops with an error; one with fewer than six heroes asks
            // for confirmation and goes on only if the player confirms.
            List<uint> result = GameProxy.instance.GetFormation(ESortieHeroType.maze);

            if (result == null) {
               Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(10170055, 1));
                return;
            }

            if (GameProxy.instance.GetFormation(ESortieHeroType.maze).Count < 6) {
                Alert.Confirm(string.Empty, GameBase.Language.Language.GetLanguageById(10510030), 
                              GameBase.Language.Language.GetLanguageById(10010001),
                              GameBase.Language.Language.GetLanguageById(10010002),
                              StartCrusadeBattleReal, null);
            } else {
                StartCrusadeBattleReal();
            }
            
        }

        private void StartCrusadeBattleReal() {
            Alert.ShowMaskView();
            ProtocolProxy.Instance.SendProtocol(new CLIENT2LOBBY_GetExpeditionBattlePlayer_Req());
        }


        private bool LOBBY2CLIENT_RESET_EXPEDITION_RET_Handler(INotification note) {
            LOBBY2CLIENT_ResetExpedition_Ret o = note.Body as LOBBY2CLIENT_ResetExpedition_Ret;
            emLobby2ClientErr ret = (emLobby2ClientErr)o.ret;
            // On success the stored expedition info is reset with the server's refresh count; any
            // other code is shown as an error. The handler returns true either way.
            switch (ret) {
            case emLobby2ClientErr.L2C_SUCCESS:
                CrusadeProxy.instance.ResetCrusadeInfo(o.refreshTimes);
                break;
            default:
                Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(o.ret));
                break;
            }

            return true;
        }

        private bool LOBBY2CLIENT_EXPEDITIONRESULT_RET_Handler(INotification note) {
            LOBBY2CLIENT_ExpeditionResult_Ret o = note.Body as LOBBY2CLIENT_ExpeditionResult_Ret;
            // A nonzero ret means failure. A failed sweep clears the fail state and shows the
            // error, while a failed battle shows a dialog that reloads the game on confirm.
            if (o.ret != 0) {
                if (o.bSweep) {
                    CrusadeProxy.instance.ClearFail();
                    Alert.FlyWordErr(GameBase.Language.Language.GetLanguageById(o.ret));
                } else {
                    Alert.Confirm(string.Empty, GameBase.Language.Language.GetLanguageById(o.ret), GameController.instance.ReLoadGame);
                }

                return false;
            }
            // The sources array is copied into a new list before it is passed on.
            CrusadeProxy.instance.FightResult(o.chapterId, o.bSweep, new List<ClientSource>(o.sources), o.iswin);


            if (BattleProxy.instance != null) {
                // A nonzero isSkip becomes true; the reward list is parsed from nulls, and this
                // step is skipped when no BattleProxy exists.
                BattleProxy.instance.SetRewardGameResDataList(GameResUtil.ParseGameResDataList(null,null), o.isSkip != 0, o.iswin, (byte)255);
            }

            return true;
        }

        private bool LOBBY2CLIENT_GetRobotEffect_RET_Handler(INotification note) {
            LOBBY2CLIENT_GetRobotEffect_Ret o = note.Body as LOBBY2CLIENT_GetRobotEffect_Ret;
            CrusadeProxy.instance.SetRobotFightEffect(o.item);
            return true;
        }


        private bool LOBBY2CLIENT_GETEXPEDITIONBATTLEPLAYER_RET_Handler(INotification note) {
            LOBBY2CLIENT_GetExpeditionBattlePlayer_Ret o = note.Body as LOBBY2CLIENT_GetExpeditionBattlePlayer_Ret;
            // An unknown chapter returns false and builds no battle.
            CrusadeInfo crusadeInfo = CrusadeProxy.instance.GetCrusadeInfo(o.chapterId);
            if (crusadeInfo == null) {
                return false;
            }
            BattleStartInfo battleStartInfo = new BattleStartInfo();
            battleStartInfo.canSkipControlledByServer = o.isSkip != 0; 
            // Unity's integer Random.Range excludes its upper bound, so the seed can be any int
            // except int.MaxValue.
            battleStartInfo.randomSeed = Random.Range(int.MinValue, int.MaxValue);
            battleStartInfo.mapData = MapData.GetMapData(crusadeInfo.Data.mapID);
            battleStartInfo.mySoldierInfoList = new List<BattleSoldierInfo>();

            battleStartInfo.rewardHeroExp = 0;
            battleStartInfo.rewardGameResDataList = new List<GameResData>();
            battleStartInfo.eMapSubType = EMapSubType.Expedition;

            // Fills both sides' battle data into battleStartInfo from the reply's player and enemy
            // entries.
            BattleUtil.ParseClientBattlePlayer(o.battle_player, o.enemy_player, ref battleStartInfo, EMapSubType.Expedition, null);
            // The battle map asset is loaded by the chapter's map id; for example, map 12 loads
            // config/battle_map_data/12.
            battleStartInfo.battleMapData = GameBase.ResMgr.ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + battleStartInfo.mapData.mapID);

            // Handing the info to GameController is the last step, so every field above must be
            // filled first.
            GameController.instance.BattleStartInfo = battleStartInfo;

            return true;
        }

        /// <summary>
        /// Reports a finished expedition battle or sweep; the reply arrives in
        /// LOBBY2CLIENT_EXPEDITIONRESULT_RET_Handler.
        /// </summary>
        public void DoCrusadeResult(uint chapterID, bool isWin, bool isSweep,bool isSkip) {
            CLIENT2LOBBY_ExpeditionResult req = new CLIENT2LOBBY_ExpeditionResult();
            req.chapterId = chapterID;
            req.bWin = isWin;
            // The skip flag is sent as 1 or 0.
            req.isSkip = (uint)(isSkip?1:0);
            req.bSweep = isSweep;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        public void DoResetCrusadeInfo() {
            CLIENT2LOBBY_ResetExpedition_Req req = new CLIENT2LOBBY_ResetExpedition_Req();
            ProtocolProxy.Instance.SendProtocol(req);
        }

        public void DoGetRobotListEffect(List<uint> robotIDList) {
            CLIENT2LOBBY_GetRobotEffect_Req req = new CLIENT2LOBBY_GetRobotEffect_Req();
            // The reply, LOBBY2CLIENT_GetRobotEffect_Ret, is handled by passing its items to
            // CrusadeProxy.SetRobotFightEffect.
            req.robotid.AddRange(robotIDList);
            ProtocolProxy.Instance.SendProtocol(req);
        }
    }
}
