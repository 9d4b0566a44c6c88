/*
 * Runs the client side of the server war. Most Do* methods check local conditions, register a
 * one-shot observer on Facade for the matching lobby reply, and send the request through
 * ProtocolProxy. Each reply handler removes its own observer and shows a non-zero error code
 * through Alert. On success it writes the results into ServerWarProxy, whose setters notify
 * subscribers. A few fields carry state from a request to its reply: the chosen country, the
 * attack's map subtype and in-flight flag, and when rank data was last fetched. An attack takes
 * two calls in order: DoAttackServerWarPlayerStart builds the battle start info from its reply,
 * and DoAttackServerWarPlayerEnd later reports the outcome and passes the rewards to BattleProxy.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.ServerWar.Model;
using Zenlavio.Util;
using Observers;
using Observers.Interfaces;
using Zenlavio.Protocol;
using Zenlavio.Battle.Model;
using Zenlavio.ResSystemTips;
using Zenlavio.Refresh.Model;
using Zenlavio.Vip.Model;
using Zenlavio.Task.Model;
using Zenlavio.Map.Model;
using Zenlavio.Battle;
using GameBase.Protocol;
using GameBase.Language;
using EServerWarStatus = Zenlavio.Game.EServerWarStatus;

namespace Zenlavio.ServerWar.Controller
{
    public class ServerWarController : MonoBehaviour
    {
	    #region singleton
	    /// <summary>
	    /// Assigned in Awake; callers reach the controller through this static field.
	    /// </summary>
	    public static ServerWarController instance;
	    #endregion

	    #region singleton logic
	    private void Awake()
        {
            // A second component throws here instead of replacing the first, so only one
            // ServerWarController may exist at a time.
            if (instance != null) { throw new System.Exception("ServerWarController must be singleton"); }
            instance = this;
        }
	    #endregion

	    #region select country

        /// <summary>
        /// Country from the latest DoSelectCountry call. The reply handler reads it from here
        /// rather than from the reply, so a second call before the reply arrives overwrites the
        /// value that will be applied.
        /// </summary>
        ECountry _protocolCacheECountry;

        public void DoSelectCountry(ECountry eCountry)
        {
            _protocolCacheECountry = eCountry;

            // The observer is registered before the request is sent, so the reply cannot arrive
            // unobserved. Because the handler removes it, each request pairs with one
            // registration.
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARSETCOUNTRY_RET).ToString(), LOBBY2CLIENT_ServerWarSetCountry_Ret_Handler);

            CLIENT2LOBBY_ServerWarSetCountry_Req Req = new CLIENT2LOBBY_ServerWarSetCountry_Req();
            Req.country = (uint)eCountry;

            ProtocolProxy.Instance.SendProtocol(Req);
        }

        bool LOBBY2CLIENT_ServerWarSetCountry_Ret_Handler(INotification note)
        {
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARSETCOUNTRY_RET).ToString(), LOBBY2CLIENT_ServerWarSetCountry_Ret_Handler);

            LOBBY2CLIENT_ServerWarSetCountry_Ret Ret = note.Body as LOBBY2CLIENT_ServerWarSetCountry_Ret;

            emLobby2ClientErr eRet = (emLobby2ClientErr)Ret.ret;
            switch (eRet)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    // The proxy's country changes only on success; its setter then fires
                    // selectedCountryHandler.
                    ServerWarProxy.instance.ECountry = _protocolCacheECountry;
                    Alert.FlyWordErr(Language.GetLanguageById(14810025, GameUtil.GetCountryName(_protocolCacheECountry)));
                    break;
                default:
                    // The server error code doubles as the language id of the message shown.
                    Alert.FlyWordErr(Language.GetLanguageById(Ret.ret));
                    break;
            }

            return true;
        }

	    #endregion

        #region request refresh jifen enemies

        public void DoRefreshJifenOpponent()
        {
            // Refreshing is refused locally unless the jifen phase is running.
            if (ServerWarUtil.ServerWarStatus.eServerWarStatus != EServerWarStatus.JifenRunning)
            {
                Alert.FlyWordErr(Language.GetLanguageById(14810060));
                return;
            }

            VipData vipData = VipData.GetVipData(GameProxy.instance.GetBaseRes(EBaseResType.VipLevel));

            // Free refreshes left are the VIP level's allowance minus the free refreshes already
            // used. For example, an allowance of 3 with 1 used leaves 2; with 3 or more used the
            // result is 0 or negative.
            int restValidRefreshTimes = (int)(vipData.ServerWarJifenRefreshCount - GameProxy.instance.GetRefreshCount(ERefershType.JifenFreeRefreshTimes));
            // The request is blocked only when no free refresh remains and the diamonds are below
            // the configured refresh cost. While free refreshes remain, the diamond balance is not
            // checked at all.
            if (restValidRefreshTimes <= 0 
                && GameProxy.instance.GetBaseRes(EBaseResType.Diamond) < GameData.GetGameData().jifenRefreshOpponentCost)
            {
                Alert.FlyWordErr(Language.GetLanguageById(14810061));
                return;
            }

            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARREFRESHENEMY_RET).ToString(), LOBBY2CLIENT_ServerWarRefreshEnemy_Ret_Handler);

            CLIENT2LOBBY_ServerWarRefreshEnemy_Req Req = new CLIENT2LOBBY_ServerWarRefreshEnemy_Req();

            ProtocolProxy.Instance.SendProtocol(Req);
        }

        bool LOBBY2CLIENT_ServerWarRefreshEnemy_Ret_Handler(INotification note)
        {
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARREFRESHENEMY_RET).ToString(), LOBBY2CLIENT_ServerWarRefreshEnemy_Ret_Handler);

            LOBBY2CLIENT_ServerWarRefreshEnemy_Ret Ret = note.Body as LOBBY2CLIENT_ServerWarRefreshEnemy_Ret;

            emLobby2ClientErr eRet = (emLobby2ClientErr)Ret.ret;
            switch (eRet)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    // The setter sorts the received list in place by power and then fires
                    // updateJifenOpponentsHandler.
                    ServerWarProxy.instance.JifenOpponentList = Ret.enemy;
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(Ret.ret));
                    break;
            }

            return true;
        }

        #endregion

        #region request buy challenge count for jifen

        public void DoBuyChallengeCount()
        {
            if (GameProxy.instance.ShowVip() == false)
            {
                Alert.FlyWordErr(Language.GetLanguageById(10610025));
            }

            // The price is read from the refresh table row for jifen challenge times, indexed by
            // how many times the player has bought so far. After 2 purchases it reads the entry at
            // index 2.
            uint diamond = RefreshData.GetRefreshData((uint)ERefershType.JifenChallengeTimes)
                .GetrefreshValueArrByIndex(GameProxy.instance.GetBuyTimes(ERefershType.JifenChallengeTimes));

            // A price above the diamond balance shows the resource-shortage tip and sends nothing.
            if (diamond > GameProxy.instance.PlayerInfo.GetBaseRes(EBaseResType.Diamond))
            {
                ResSystemTips.ResSystemTips.ShowResTips(EGameResType.RES, 104, ResTipsType.Lack);
                return;
            }

            string msg = Language.GetLanguageById(14810140, diamond);

            // The purchase is sent only if the player confirms the dialog, through
            // DoBuyChallengeCountReal.
            Alert.ConfirmWithClose(string.Empty, msg, DoBuyChallengeCountReal);
        }

        void DoBuyChallengeCountReal()
        {
            // The purchase goes through GameController's generic stage-times request with the
            // jifen war map subtype; no reply is handled in this class.
            GameController.instance.SendBuyStageTimesRequest(EMapSubType.ServerJiFenWar);
        }

        #endregion

        #region request attact server war opponent

        /// <summary>
        /// True from sending an attack request until its reply arrives. While true, further attack
        /// requests are dropped.
        /// </summary>
        bool _isKilling = false;
        /// <summary>
        /// Map subtype of the pending attack, kept for the reply handler, which copies it into the
        /// battle start info and passes it to the parser.
        /// </summary>
        EMapSubType _eMapSubType;
        
        public void DoAttackServerWarPlayerStart(ClientServerWarPlayer cswp, EMapSubType eMapSubType)
        {
            // A pending attack or a null target makes the call a silent no-op.
            if (_isKilling) return;
            if (cswp == null) return;
            // Attacking yourself is refused locally by comparing character ids.
            if (cswp.battle_player.charId == GameProxy.instance.PlayerInfo.charId)
            {
                Alert.FlyWordErr(Language.GetLanguageById(14810144));
                return;
            }

            _eMapSubType = eMapSubType;
            _isKilling = true;
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARATTACK_RET).ToString(), LOBBY2CLIENT_ServerWarAttack_Ret_Handler);
            CLIENT2LOBBY_ServerWarAttack_Req Req = new CLIENT2LOBBY_ServerWarAttack_Req();
            Req.enemy_charid = cswp.battle_player.charId;

            ProtocolProxy.Instance.SendProtocol(Req);
        }

        public bool LOBBY2CLIENT_ServerWarAttack_Ret_Handler(INotification note)
        {
            // The flag is cleared before the result is checked, so a failed attack also allows a
            // new one.
            _isKilling = false;
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARATTACK_RET).ToString(), LOBBY2CLIENT_ServerWarAttack_Ret_Handler);

            LOBBY2CLIENT_ServerWarAttack_Ret Ret = note.Body as LOBBY2CLIENT_ServerWarAttack_Ret;

            // On failure no battle is prepared and the method returns false.
            if (Ret.ret != (uint)emLobby2ClientErr.L2C_SUCCESS)
            {
                Alert.FlyWordErr(Language.GetLanguageById(Ret.ret));
                return false;
            }

            // 战斗开始
            BattleStartInfo battleStartInfo = new BattleStartInfo();
            // Unity's integer Random.Range excludes its upper bound, so the seed falls between
            // int.MinValue and int.MaxValue - 1.
            battleStartInfo.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            battleStartInfo.mapData = MapData.GetMapData(GameData.GetGameData().pkMapID);
            battleStartInfo.mySoldierInfoList = new System.Collections.Generic.List<BattleSoldierInfo>();

            // Hero experience and the reward list start at zero and empty; rewards for this mode
            // arrive later in the attack-result reply.
            battleStartInfo.rewardHeroExp = 0;
            battleStartInfo.rewardGameResDataList = new System.Collections.Generic.List<GameResData>();
            battleStartInfo.eMapSubType = _eMapSubType;
        
            // Both countries are stored on the proxy for use during the battle. They come from the
            // reply, not from the local country.
            ServerWarProxy.instance.myCountryInBattle = (Zenlavio.Game.ECountry)Ret.self.country;
            ServerWarProxy.instance.enemyCountryInBattle = (Zenlavio.Game.ECountry)Ret.enemy.country;

            // 解析战斗准备信息
            BattleUtil.ParseClientBattlePlayer(Ret.self.battle_player, Ret.enemy.battle_player, ref battleStartInfo, _eMapSubType);

            // The battle map config is loaded by the map's id; for example, mapID 7 loads
            // "config/battle_map_data/7".
            battleStartInfo.battleMapData = GameBase.ResMgr.ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + battleStartInfo.mapData.mapID);
            GameController.instance.BattleStartInfo = battleStartInfo;

            return true;
        }

        #endregion

        #region request attact result server war opponent

        /// <summary>
        /// Sent after a battle started through DoAttackServerWarPlayerStart. Unlike the start call,
        /// it has no in-flight guard.
        /// </summary>
        public void DoAttackServerWarPlayerEnd(bool isWin, bool isSkip)
        {
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARATTACKRESULT_RET).ToString(), LOBBY2CLIENT_ServerWarAttackResult_Ret_Handler);

            CLIENT2LOBBY_ServerWarAttackResult_Req Req = new CLIENT2LOBBY_ServerWarAttackResult_Req();

            Req.iswin = isWin;
            // The protocol carries the skip flag as 1 or 0 rather than as a bool.
            Req.isSkip = (uint)(isSkip ? 1 : 0);

            ProtocolProxy.Instance.SendProtocol(Req);
        }

        bool LOBBY2CLIENT_ServerWarAttackResult_Ret_Handler(INotification note)
        {
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARATTACKRESULT_RET).ToString(), LOBBY2CLIENT_ServerWarAttackResult_Ret_Handler);

            LOBBY2CLIENT_ServerWarAttackResult_Ret Ret = note.Body as LOBBY2CLIENT_ServerWarAttackResult_Ret;

            if (Ret.ret != (uint)emLobby2ClientErr.L2C_SUCCESS)
            {
                // A failed result opens a confirm dialog whose callback reloads the game, instead
                // of showing only a short message.
                Alert.Confirm(string.Empty, Language.GetLanguageById(Ret.ret), GameController.instance.ReLoadGame);
                return false;
            }

            // Rewards reach the battle only if a BattleProxy exists. Without one the successful
            // reply changes nothing.
            if (BattleProxy.instance != null)
            {
                List<GameResData> rewardGameResDataList = new List<GameResData>();
                for (int i = 0, imax = Ret.sources.Count; i < imax; i++)
                {
                    rewardGameResDataList.Add(new GameResData(Ret.sources[i]));
                }
                
                // A non-zero isSkip in the reply is passed on as true, together with the win flag
                // the server echoed back.
                BattleProxy.instance.SetRewardGameResDataList(rewardGameResDataList, Ret.isSkip != 0, Ret.iswin);
            }

            return true;
        }

        #endregion

        #region request jifen rank info

        public void DoRequestJifenInfo()
        {
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARGETSCOREINFO_RET).ToString(), LOBBY2CLIENT_ServerWarGetInfo_Ret_Handler);

            CLIENT2LOBBY_ServerWarGetScoreInfo_Req Req = new CLIENT2LOBBY_ServerWarGetScoreInfo_Req();

            ProtocolProxy.Instance.SendProtocol(Req);
        }

        bool LOBBY2CLIENT_ServerWarGetInfo_Ret_Handler(INotification note)
        {
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARGETSCOREINFO_RET).ToString(), LOBBY2CLIENT_ServerWarGetInfo_Ret_Handler);

            LOBBY2CLIENT_ServerWarGetScoreInfo_Ret Ret = note.Body as LOBBY2CLIENT_ServerWarGetScoreInfo_Ret;

            if (Ret.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(Ret.ret));
                return false;
            }

            // Any non-zero status counts as open. Each assignment fires updateIsOpening, even if
            // the value has not changed.
            ServerWarProxy.instance.IsOpening = (Ret.status != 0);
            ServerWarProxy.instance.JifenRank = Ret.myrank;
            // Without a self entry, the previously stored score and country are kept.
            if (Ret.self != null)
            {
                ServerWarProxy.instance.Score = Ret.self.score;
                ServerWarProxy.instance.ECountry = (ECountry)Ret.self.country;
            }
            // This replaces and re-sorts the same opponent list that the refresh request updates.
            ServerWarProxy.instance.JifenOpponentList = Ret.enemy;
            ServerWarProxy.instance.ServerWarTimes = Ret.times;
            // Each top entry is filed under its country. If two entries share a country the later
            // one wins, and entries for any other country value are ignored.
            for (int i = 0, imax = Ret.top1.Count; i < imax; i++)
            {
                ClientServerWarPlayer cswp = Ret.top1[i];
                switch ((ECountry)cswp.country)
                {
                    case ECountry.Wei:
                        ServerWarProxy.instance.JifenTopPlayerInfoWei = cswp;
                        break;
                    case ECountry.Shu:
                        ServerWarProxy.instance.JifenTopPlayerInfoShu = cswp;
                        break;
                    case ECountry.Wu:
                        ServerWarProxy.instance.JifenTopPlayerInfoWu = cswp;
                        break;
                    case ECountry.QunXiong:
                        ServerWarProxy.instance.JifenTopPlayerInfoQunxiong = cswp;
                        break;
                }
            }

            return true;
        }

        #endregion

        #region request zhengba rank info

        public void DoRequestZhengbaInfo()
        {
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTINFO_RET).ToString(), LOBBY2CLIENT_ServerWarGetFightInfo_Ret_Handler);

            CLIENT2LOBBY_ServerWarGetFightInfo_Req Req = new CLIENT2LOBBY_ServerWarGetFightInfo_Req();

            ProtocolProxy.Instance.SendProtocol(Req);
        }

        bool LOBBY2CLIENT_ServerWarGetFightInfo_Ret_Handler(INotification note)
        {
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTINFO_RET).ToString(), LOBBY2CLIENT_ServerWarGetFightInfo_Ret_Handler);

            LOBBY2CLIENT_ServerWarGetFightInfo_Ret Ret = note.Body as LOBBY2CLIENT_ServerWarGetFightInfo_Ret;

            if (Ret.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(Ret.ret));
                return false;
            }

            ServerWarProxy.instance.ZhengbaRank = Ret.myrank;
            ServerWarProxy.instance.ZhengbaOpponentList = Ret.enemy;
            ServerWarProxy.instance.ServerWarTimes = Ret.times;

            return true;
        }

        #endregion

        #region request jifen rank data

        float _jifenRankDataTime = 0.0f;

        public bool DoRequestJifenRankData()
        {
            // Cached data is reused while it is younger than the configured lifetime. With a
            // 60-second lifetime and a fetch at t=100, a call at t=130 returns true at once, while
            // a call at t=170 sends a new request.
            if (ServerWarProxy.instance.JifenRankData != null
                && Time.realtimeSinceStartup - _jifenRankDataTime < GameData.GetGameData().jifenRankDataValidSecond)
            {
                return true;
            }

            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARGETSCORERANK_RET).ToString(), LOBBY2CLIENT_ServerWarGetScoreRank_Ret_Handler);

            CLIENT2LOBBY_ServerWarGetScoreRank_Req Req = new CLIENT2LOBBY_ServerWarGetScoreRank_Req();

            ProtocolProxy.Instance.SendProtocol(Req);
            // False means the data is not ready yet; it arrives through the JifenRankData setter
            // and updateJifenRankDataHandler.
            return false;
        }

        bool LOBBY2CLIENT_ServerWarGetScoreRank_Ret_Handler(INotification note)
        {
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARGETSCORERANK_RET).ToString(), LOBBY2CLIENT_ServerWarGetScoreRank_Ret_Handler);

            LOBBY2CLIENT_ServerWarGetScoreRank_Ret Ret = note.Body as LOBBY2CLIENT_ServerWarGetScoreRank_Ret;

            if (Ret.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(Ret.ret));
                return false;
            }

            // The timestamp is updated only on success, so after a failed reply the next call asks
            // the server again.
            _jifenRankDataTime = Time.realtimeSinceStartup;
            ServerWarProxy.instance.JifenRankData = Ret;

            return true;
        }

        #endregion

        #region request zhengba rank data

        float _zhengbaRankDataTime = 0.0f;

        public bool DoRequestZhengbaRankData()
        {
            // Same cache rule as the jifen rank data, with its own timestamp and configured
            // lifetime.
            if (ServerWarProxy.instance.ZhengbaRankData != null && Time.realtimeSinceStartup - _zhengbaRankDataTime < GameData.GetGameData().zhengbaRankDataValidSecond)
            {
                return true;
            }

            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTRANK_RET).ToString(), LOBBY2CLIENT_ServerWarGetFightRank_Ret_Handler);

            CLIENT2LOBBY_ServerWarGetFightRank_Req Req = new CLIENT2LOBBY_ServerWarGetFightRank_Req();

            ProtocolProxy.Instance.SendProtocol(Req);
            // As with jifen rank data, false means the result arrives later through
            // updateZhengbaRankDataHandler.
            return false;
        }

        bool LOBBY2CLIENT_ServerWarGetFightRank_Ret_Handler(INotification note)
        {
            Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_SERVERWARGETFIGHTRANK_RET).ToString(), LOBBY2CLIENT_ServerWarGetFightRank_Ret_Handler);

            LOBBY2CLIENT_ServerWarGetFightRank_Ret Ret = note.Body as LOBBY2CLIENT_ServerWarGetFightRank_Ret;

            if (Ret.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(Ret.ret));
                return false;
            }

            _zhengbaRankDataTime = Time.realtimeSinceStartup;
            ServerWarProxy.instance.ZhengbaRankData = Ret;

            return true;
        }

        #endregion

        #region commit jifen require

        public void DoGetJifenWarReward(TaskInfo taskInfo)
        {
            // Tasks that are missing, incomplete or already claimed send nothing.
            if (taskInfo == null) return;
            if (taskInfo.isComplete == false || taskInfo.isGet) return;

            CLIENT2LOBBY_CommitQuestReq Req = new CLIENT2LOBBY_CommitQuestReq();
            Req.questid = taskInfo.uiId;

            // No observer is registered here; this method only sends the commit request.
            ProtocolProxy.Instance.SendProtocol(Req);
        }

        public bool LOBBY2CLIENT_QUEST_OBJ_NTF_Handler(ClientQuest quest)
        {
            // The TaskInfo is built from the quest id, and its data is null when that id has no
            // task definition, in which case nothing is updated.
            TaskInfo tempTaskInfo = new TaskInfo(quest.questid);
            if (tempTaskInfo.data == null) return false;

            // Wire fields are integers; any non-zero value becomes true.
            tempTaskInfo.isComplete = (quest.complete != 0 ? true : false);
            tempTaskInfo.isGet = (quest.isGet != 0 ? true : false);
            tempTaskInfo.curCount = quest.targetValue;
            tempTaskInfo.isShow = (quest.isShow != 0 ? true : false);

            // The proxy replaces an entry only if this quest id is already in JifenRewardList;
            // other quest ids are ignored there.
            ServerWarProxy.instance.UpdateRewardStatus(tempTaskInfo);

            return true;
        }

        public bool LOBBY2CLIENT_COMMIT_QUEST_RET_Handler(uint questId)
        {
            List<TaskInfo> dailyTaskList = ServerWarProxy.instance.JifenRewardList;
            TaskInfo taskInfo;
            // The method searches for the first task with the committed id, marks it claimed and
            // pushes it through UpdateRewardStatus so the listeners hear of it.
            for (int i = 0, imax = dailyTaskList.Count; i < imax; i++)
            {
                taskInfo = dailyTaskList[i];
                if (taskInfo.uiId != questId) continue;

                taskInfo.isGet = true;

                ServerWarProxy.instance.UpdateRewardStatus(taskInfo);
                return true;
            }

            // False means the committed quest is not one of the jifen reward tasks.
            return false;
        }

	    #endregion
    }

}
