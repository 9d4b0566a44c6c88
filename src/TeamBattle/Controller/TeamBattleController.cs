/*
 * Connects the team raid lobby protocol to the client. One scene-attached instance registers four
 * server reply handlers in Start and removes them when destroyed. It sends requests to fetch,
 * create or act on a raid team, and turns each team notification into calls on TeamBattleProxy
 * that update room state, timers and views. On a successful notification, an assist-type portrait
 * is first swapped for that player's position-0 hero, and then the notification type is
 * dispatched. Starting a fight builds a BattleStartInfo and hands it to GameController. A restart
 * notification is cached and only applied later, through BattleRestartReal and
 * SetTeamBattleReward.
 */
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Map.Model;
using Zenlavio.Hero.Model;
using GameBase;
using GameBase.Language;
using Zenlavio.Util;
using GameBase.Protocol;
using Zenlavio.Protocol;
using Zenlavio.Battle.Model;
using Zenlavio.Activity.Model;
using System.Collections.Generic;
using Zenlavio.Vip.Model;
using Zenlavio.TeamBattle.Model;
using Zenlavio.Battle.View;
using Zenlavio.UI;
using Zenlavio.TeamBattle.View;
using Zenlavio.Game;
using GameBase.ResMgr;

namespace Zenlavio.TeamBattle.Controller
{
    public class TeamBattleController : MonoBehaviour
    {

        /// <summary>
        /// Holds the live controller; AddMemberToRoom calls back through it to send the battle
        /// timer operation.
        /// </summary>
        public static TeamBattleController instance;
        /// <summary>
        /// Last RTN_BATTLE_RESTART notification; its team, boxes, sources and attackCount are read
        /// later by SetTeamBattleReward and BattleRestartReal.
        /// </summary>
        LOBBY2CLIENTRaidTeamNtf _battleRestartProtocolCache;
        /// <summary>
        /// Set on each restart notification and cleared by BattleRestartReal, so a cached restart
        /// is applied once; SetTeamBattleReward does not check it.
        /// </summary>
        bool _hasBattleRestartProtocolCache;

        private void Awake()
        {
            // A second controller throws here instead of replacing the first.
            if (TeamBattleController.instance != null)
            {
                throw new System.Exception("TeamTeamBattleController must be singleton");
            }
            TeamBattleController.instance = this;
        }
        void Start()
        {
            RegisterProtocol();
        }

        void OnDestroy()
        {
            DestroyProtocol();
        }

        void RegisterProtocol()
        {
            // Handlers are keyed by the protocol id as a string; DestroyProtocol must use the same
            // ids and delegates to remove them.
            Observers.Facade.Instance.RegisterObserver(210027.ToString(), LOBBY2CLIENT_GET_RAID_TEAM_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(210033.ToString(), LOBBY2CLIENT_CREATE_RAID_TEAM_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(210029.ToString(), LOBBY2CLIENT_OPT_RAID_TEAM_RET_Handler);
            Observers.Facade.Instance.RegisterObserver(210035.ToString(), LOBBY2CLIENT_RAID_TEAM_NTF_Handler);



        }

        void DestroyProtocol()
        {

            // The facade may already be gone during teardown, in which case removal is skipped.
            if (Observers.Facade.Instance != null)
            {
                Observers.Facade.Instance.RemoveObserver(210027.ToString(), LOBBY2CLIENT_GET_RAID_TEAM_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210033.ToString(), LOBBY2CLIENT_CREATE_RAID_TEAM_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210029.ToString(), LOBBY2CLIENT_OPT_RAID_TEAM_RET_Handler);
                Observers.Facade.Instance.RemoveObserver(210035.ToString(), LOBBY2CLIENT_RAID_TEAM_NTF_Handler);
            }

        }

        public void C2SGetRaidTeam()
        {
            // The reply is handled by LOBBY2CLIENT_GET_RAID_TEAM_RET_Handler.
            CLIENT2LOBBYGetRaidTeamReq req = new CLIENT2LOBBYGetRaidTeamReq();
            ProtocolProxy.Instance.SendProtocol(req);
        }

        /// <summary>
        /// 创建队伍
        /// </summary>
        public void C2SCreateRaidTeam(uint _mapId)
        {
            CLIENT2LOBBYCreateRaidTeamReq req = new CLIENT2LOBBYCreateRaidTeamReq();
            // The map id travels in the request's index field, the same field later read as
            // team.index to look up TeamBattleData.
            req.index = _mapId;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        public void C2SOptRaidTeam(RaidTeamOpt eOptType, ulong charid,ulong leaderid)
        {
            // Only RTO_ENTER is gated: if the team battle function is not open, nothing is sent;
            // every other operation is sent as given.
            switch (eOptType)
            {
                case RaidTeamOpt.RTO_ENTER:
                    if(!GameProxy.instance.FunctionIsOpen(FunctionType.TeamBattle, true))return;
                    break;
                default:
                    break;

            }
            CLIENT2LOBBYOptRaidTeamReq req = new CLIENT2LOBBYOptRaidTeamReq();
            req.opt = eOptType;
            req.leaderId = leaderid;
            req.charId = (uint)charid;
            ProtocolProxy.Instance.SendProtocol(req);
        }
        /// <summary>
        /// Sends the invite and returns true at once; any reply is not awaited here.
        /// </summary>
        public bool RequestFriendHelp(ulong friendid)
        {
            var request = new CLIENT2LOBBY_InviteFriendTeam_Req();
            request.friendid = friendid;
            ProtocolProxy.Instance.SendProtocol(request);
            return true;
        }

		bool LOBBY2CLIENT_GET_RAID_TEAM_RET_Handler(Observers.Interfaces.INotification note)
        {

            LOBBY2CLIENTGetRaidTeamRet p = note.Body as LOBBY2CLIENTGetRaidTeamRet;
            // Hands the returned teams to the proxy's room dictionary.
            TeamBattleProxy.instance.AddRoomToDic(p.team);
            return true;

        }

        bool LOBBY2CLIENT_OPT_RAID_TEAM_RET_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENTOptRaidTeamRet p = note.Body as LOBBY2CLIENTOptRaidTeamRet;
            // ret serves both as the error enum and, on failure, as the language id of the message
            // shown.
            emLobby2ClientErr eRet = (emLobby2ClientErr)p.ret;
            switch (eRet)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    switch (p.opt)
                    {
                        case (uint)RaidTeamOpt.RTO_ENTER:
                            // After a successful enter, a message is shown if the proxy still
                            // reports leader id 0.
                            if (TeamBattleProxy.instance.GetLeaderId()==(ulong)0)
                            {
                                Alert.FlyWordErr(Language.GetLanguageById(14500115));
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(p.ret));
                    break;
            }
            return true;


        }
    
        bool LOBBY2CLIENT_CREATE_RAID_TEAM_RET_Handler(Observers.Interfaces.INotification note)
        {

            LOBBY2CLIENTCreateRaidTeamRet p = note.Body as LOBBY2CLIENTCreateRaidTeamRet;
            emLobby2ClientErr eRet = (emLobby2ClientErr)p.ret;
            switch (eRet)
            {
                // Success needs no action here; only a failure shows the message text for ret.
                case emLobby2ClientErr.L2C_SUCCESS:

                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(p.ret));
                    break;
            }
            return true;
        }

        bool LOBBY2CLIENT_RAID_TEAM_NTF_Handler(Observers.Interfaces.INotification note)
        {
            LOBBY2CLIENTRaidTeamNtf p = note.Body as LOBBY2CLIENTRaidTeamNtf;
            // RoomId is taken before ret is checked, so a failed notification still updates it.
            TeamBattleProxy.instance.RoomId = p.team.index;
            emLobby2ClientErr eRet = (emLobby2ClientErr)p.ret;
            switch (eRet)
            {
                case emLobby2ClientErr.L2C_SUCCESS:
                    // For each player whose portrait hero is an assist type, the portrait becomes
                    // the index of that player's hero at position 0; if no hero is at position 0,
                    // the portrait stays. This runs before dispatch, so every branch below sees
                    // the replaced portrait.
                    for (int i = 0, imax = p.team.player.Count; i < imax; i++)
                    {
                        ClientRaidTeamInfo _raidInfo = p.team.player[i];
                        HeroData _heroData = HeroData.GetHeroData(_raidInfo.photo);
                        if (_heroData.heroType == EHeroType.Assist)
                        {
                            for (int j = 0, jmax= _raidInfo.hero.Count; j < jmax; j++)
                            {
                                if (_raidInfo.hero[j].position == 0)
                                {
                                    p.team.player[i].photo = _raidInfo.hero[j].heroIndex;
                                    break;
                                }
                            }

                        }
                    }
                    switch (p.opt)
                    {
                        case RaidTeamNtf.RTN_DATA:
                            TeamBattleProxy.instance.SetRoomHandler(p.team);
                            break;
                        // RTN_ENTER: if this client is the one entering, the whole player list is
                        // added and the room or battle is set up from the team status; otherwise
                        // only the newcomer is added and dropped from the pending requests.
                        case RaidTeamNtf.RTN_ENTER:
                            TeamBattleProxy.instance.SetMyTeamRoomInfo(p.team);
                            if (p.charId == GameProxy.instance.PlayerInfo.charId)
                            {
                                AddMemberListToRoom(p);
                                // Shows a message when the room view is closed and this client is
                                // not the leader.
                                if (!UIMgr.instance.HasOpenedUI(TeamBattleRoomView.PrefabPath) && p.team.leaderId!=GameProxy.instance.PlayerInfo.charId)
                                    {
                                    Alert.FlyWordErr(Language.GetLanguageById(14500216));
                                }


                                if (p.team.status == RaidTeamStatus.RTS_READY)
                                {
                                    TeamBattleProxy.instance.CreateMyTeamRoom();
                                }
                                else if(p.team.status == RaidTeamStatus.RTS_BATTLEING)
                                {
                                    TeamBattleProxy.instance.SetKillBossNT(p.team, false);
                                    TeamBattleProxy.instance.SetTempTime();
                                    BattleStart(p);
                                    MDebug.Log("进入挂机组队战斗");
                                }
                            }
                            else
                            {
                                TeamBattleProxy.instance.SetKillBossNT(p.team, true);
                                TeamBattleProxy.instance.SetTempTime();
                                // Finds the entering player by charId; if it is not in the list,
                                // nothing is added and the request stays pending.
                                for (int i = 0, imax = p.team.player.Count; i < imax; i++)
                                {
                                    if (p.team.player[i].charId == p.charId)
                                    {
                                        AddMemberToRoom(p.team.player[i], p);
                                        TeamBattleProxy.instance.RemoveRequesterToDic(p.charId);
                                        break;
                                    }
                                }
                            }
                            break;

                        case RaidTeamNtf.RTN_TEAM_CANCEL:
                            TeamBattleProxy.instance.BattleTimerStop();
                            TeamBattleProxy.instance.TeamCancel();
                            MDebug.Log("队伍解散");
                            break;
                        // RTN_PERSON_CANCEL: another player leaving is removed from the room; this
                        // client leaving cancels the whole team state. The battle timer stops in
                        // both cases.
                        case RaidTeamNtf.RTN_PERSON_CANCEL:
                            {
                                TeamBattleProxy.instance.SetKillBossNT(p.team, true);
                                TeamBattleProxy.instance.SetTempTime();
                                TeamBattleProxy.instance.SetMyTeamRoomInfo(p.team);
                                if (p.charId == TeamBattleProxy.instance.GetLeaderId())
                                {
                                    TeamBattleProxy.instance.SetMyTeamRoomInfo(p.team);
                                }
                                if (p.charId != GameProxy.instance.PlayerInfo.charId)
                                {
                                    TeamBattleProxy.instance.RemoveMemberFromRoom(p.charId);
                                }
                                else
                                {
                                    TeamBattleProxy.instance.TeamCancel();
                                }
                                TeamBattleProxy.instance.BattleTimerStop();
                                MDebug.Log("有人退出");

                            }
                            break;
                        case RaidTeamNtf.RTN_KICK_PERSON:
                            // A kicked member is removed from the room; if this client is the one
                            // kicked, its team state is cancelled and a message is shown.
                            if (p.dstCharId != GameProxy.instance.PlayerInfo.charId)
                            {
                                TeamBattleProxy.instance.RemoveMemberFromRoom(p.dstCharId);
                                TeamBattleProxy.instance.SetMyTeamRoomInfo(p.team);
                            }
                            else
                            {
                                TeamBattleProxy.instance.TeamCancel();
                                Alert.FlyWordErr(Language.GetLanguageById(14500214));
                            }
                            TeamBattleProxy.instance.BattleTimerStop();
                            MDebug.Log("踢人");
                            break;
                        case RaidTeamNtf.RTN_BATTLE_TIMER:
                            {
                                TeamBattleProxy.instance.SetMyTeamRoomInfo(p.team);
                                // Opens the countdown view, then passes the server timer to the
                                // proxy.
                                UIMgr.instance.Open<TeamBattleTimerView>(TeamBattleTimerView.PrefabPath);
                                TeamBattleProxy.instance.SetBattleStartNT(p.timer);
                                MDebug.Log("战斗倒计时");
                            }
                            break;
                        case RaidTeamNtf.RTN_BATTLE_START:
                            {
                                // All UI is closed before the battle room is built and the fight
                                // starts.
                                UIMgr.instance.CloseAll();
                                TeamBattleProxy.instance.SetMyTeamRoomInfo(p.team);
                                TeamBattleProxy.instance.CreateBattleRoom(p.team);
                                TeamBattleProxy.instance.SetKillBossNT(p.team, false);
                                TeamBattleProxy.instance.SetTempTime();
                                MDebug.Log("战斗开始");
                                BattleStart(p);
                               
                            }
                            break;
                        case RaidTeamNtf.RTN_BATTLE_RESTART:
                            // Only caches the notification and updates room info and kill-boss
                            // state; the battle reset waits for BattleRestartReal.
                            _battleRestartProtocolCache = p;
                            TeamBattleProxy.instance.SetMyTeamRoomInfo(_battleRestartProtocolCache.team);
                            TeamBattleProxy.instance.SetKillBossNT(_battleRestartProtocolCache.team, false);
                            _hasBattleRestartProtocolCache = true;
                            MDebug.Log("战斗继续");
                            break;
                        case RaidTeamNtf.RTN_REQUEST:
                            // Join requests are shown only to the leader.
                            if (GameProxy.instance.PlayerInfo.charId == TeamBattleProxy.instance.GetLeaderId())
                            {
                                TeamBattleProxy.instance.ShowAddRequest(p.team);                            
                            }
                            MDebug.Log("请求加入");
                            break;              
                        default:
                            break;
                    }
                    break;
                default:
                    Alert.FlyWordErr(Language.GetLanguageById(p.ret));
                    break;
            }
            return true;

        }

        /// <summary>
        /// Reads the cached restart notification, so RTN_BATTLE_RESTART must have arrived first.
        /// Boxes are shown only when the notification carries boxes and the proxy's box reward
        /// count is under 20. In that case each box is added to the reward list and removed from
        /// sources, so it is not rewarded twice. E.g. 2 boxes with a count of 19: show is true and
        /// sources loses those 2 entries. With a count of 20, the boxes stay in sources.
        /// </summary>
        public void SetTeamBattleReward()
        {
            int boxRewardNumber = TeamBattleProxy.instance.GetBoxRewardNumber();
            bool show = (_battleRestartProtocolCache.boxes.Count > 0 && boxRewardNumber < 20);
            TeamBattleProxy.instance.ShowBox = show;
            if (show)
            {
                TeamBattleProxy.instance.AddRewardToList(_battleRestartProtocolCache.boxes);
                foreach (ClientSource cs in _battleRestartProtocolCache.boxes)
                {
                    // List.Remove drops the first entry equal to cs; boxes not found in sources
                    // leave it unchanged.
                    _battleRestartProtocolCache.sources.Remove(cs);
                }
            }
            TeamBattleProxy.instance.SetTeamBattleReward(_battleRestartProtocolCache.sources, 14500302);
        }

        /// <summary>
        /// 战斗继续
        /// </summary>
        public void BattleRestartReal()
        {
            // Runs once per cached restart; later calls do nothing until the next restart
            // notification.
            if(!_hasBattleRestartProtocolCache)return;
            _hasBattleRestartProtocolCache = false;
            TeamBattleProxy.instance.SetTempTime();
            TeamBattleProxy.instance.ResetBattleData(_battleRestartProtocolCache.team);
            TeamBattleProxy.instance.RemoveHeroHpBar();

            // An attackCount of 0 shows the no-reward message.
            if (_battleRestartProtocolCache.attackCount == 0)
            {
                TeamBattleProxy.instance.ShowUnableToGetRewards();
            }
       }
        bool AddMemberListToRoom(LOBBY2CLIENTRaidTeamNtf p)
        {
            for (int i = 0, max = p.team.player.Count; i < max; i++)
            {
                AddMemberToRoom(p.team.player[i],  p);
            }
            return true;
        }

        bool AddMemberToRoom(ClientRaidTeamInfo raidInfo, LOBBY2CLIENTRaidTeamNtf p)
        {

            // TeamBattlePlayerInfo reads hero[0], so each player entry needs at least one hero.
            TeamBattlePlayerInfo _info = new TeamBattlePlayerInfo(raidInfo);
            TeamBattleProxy.instance.AddMemberToRoom(_info.crti.charId, _info);
            if (UIMgr.instance.HasOpenedUI(TeamBattleRoomView.PrefabPath))
            {
                ulong myid = GameProxy.instance.PlayerInfo.charId;
                // With the room view open, if this client leads and the notification's player
                // count equals the team size in the TeamBattleData row for team.index, the leader
                // sends the battle timer operation. E.g. with team 3 in config, the notification
                // listing a third player triggers it.
                if ((p.team.leaderId == myid) && (p.team.player.Count == TeamBattleData.GetTeamBattleDataByid(p.team.index).team))
                {
                    TeamBattleController.instance.C2SOptRaidTeam(RaidTeamOpt.RTO_BATTLE_TIMER, myid, p.team.leaderId);
                }

            }
            MDebug.Log("有人加入:" + p.charId + "myid:" + GameProxy.instance.PlayerInfo.charId);

            return true;



        }
        ClientRaidTeamInfo GetRaidTeamInfoByCharId(ulong charid, List<ClientRaidTeamInfo> raidTeamInfoList)
        {
            // Returns the first entry with that charId, or null if none matches.
            foreach(ClientRaidTeamInfo raidInfo in raidTeamInfoList)
            {
                if (raidInfo.charId == charid)
                {
                    return raidInfo;
                }
            }
            return null;

        }

        void BattleStart(LOBBY2CLIENTRaidTeamNtf p)
        {
            // Refuses to start while GameController still holds a BattleStartInfo, so a running
            // battle is not replaced.
            if (GameController.instance.BattleStartInfo != null)
            {
                MDebug.LogWarning("正在挂机战斗中。。。怎么会再次开始");
                return;
            }

            TeamBattleData teamCfg = TeamBattleData.GetTeamBattleDataByid(p.team.index);


            #region 组队战斗
            BattleStartInfo _info = new BattleStartInfo();
            _info.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            _info.mapData = MapData.GetMapData(teamCfg.mapId);
            _info.mySoldierInfoList = new List<BattleSoldierInfo>();
            _info.rewardHeroExp = 0;
            _info.rewardGameResDataList = new List<GameResData>();
            _info.eMapSubType = EMapSubType.Team;

            bool selfInsert = false;
            ulong myCharid = GameProxy.instance.PlayerInfo.charId;
            for (int i = 0, imax = p.team.player.Count; i < imax; i++)
            {
                TeamBattlePlayerInfo member=new TeamBattlePlayerInfo( p.team.player[i]);

                HeroInfo heroInfo = new HeroInfo(member);
                BattleSoldierInfo battleSoldierInfo = new BattleSoldierInfo(heroInfo, null, null, null, null, i, false);
                battleSoldierInfo.playerCharId = member.crti.charId;

                // This client's soldier goes first and the others keep team order after it, while
                // each soldier's index argument stays its team position i. E.g. players [A, me, B]
                // give [me, A, B].
                if (!selfInsert && member.crti.charId == myCharid)
                {
                    selfInsert = true;
                    _info.mySoldierInfoList.Insert(0, battleSoldierInfo);
                }
                else
                    _info.mySoldierInfoList.Add(battleSoldierInfo);
            }
            _info.myFightingCapacity = 1;
            _info.enemyFightingCapacity = 1;

            _info.enemySoldierInfoList = new List<BattleSoldierInfo>();
            // A single enemy, built from the team's monsterIndex.
            int enemyCount = 1;
            for (int i = 0; i < enemyCount; i++)
            {
                MonsterData monsterData = MonsterData.GetMonsterData(p.team.monsterIndex);
                BattleSoldierInfo battleSoldierInfo = new BattleSoldierInfo(monsterData, null, null, i, true);
                _info.enemySoldierInfoList.Add(battleSoldierInfo);
            }
            // The battle map layout is loaded by mapID, with a fixed fallback path when that load
            // returns null.
            _info.battleMapData = ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + _info.mapData.mapID);
            if (_info.battleMapData == null)
            {
                _info.battleMapData = ResMgr.instance.Load<BattleMapData>("config/battle_map_data/510010010");
            }
            // Assigning BattleStartInfo hands the battle to GameController; the guard at the top
            // of this method depends on it.
            GameController.instance.BattleStartInfo = _info;
            #endregion
        }
    }
}
