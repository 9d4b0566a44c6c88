/*
 * Keeps the client state of the search-tomb mode and starts its battles. The controller hands each
 * successful info notification to Init, which forwards it to UpdateInfo. UpdateInfo stores the
 * chapter id, step, progress, events and both battle players, passes rewards to BattleProxy in
 * some cases, and then calls updateProgressHandler. PlayerBattle uses the stored players on the pk
 * map, while BossBattle takes the player, rewards and map from its caller. Both finish by setting
 * GameController's BattleStartInfo.
 */
using GameBase.Language;
using GameBase.ResMgr;
using Zenlavio.Battle;
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Map;
using Zenlavio.Map.Model;
using Zenlavio.Protocol;
using Zenlavio.SearchDragonGetGold.Model;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Zenlavio.SearchDragonGetGold.View
{
    public class SearchDragonGetGoldProxy : MonoBehaviour
    {
        #region Delegate Define
        /// <summary>
        /// Subscribers receive the parsed resource list and the go flag from the latest
        /// notification.
        /// </summary>
        public delegate void UpdateProgressHandler(List<GameResData> resList, bool isGo);
        #endregion

        #region Static Property Method
        /// <summary>
        /// Set by Awake; a second proxy throws there, so this stays the first instance.
        /// </summary>
        public static SearchDragonGetGoldProxy instance;
        #endregion

        #region Public Property
        /// <summary>
        /// Starts at 1 until the first notification replaces it.
        /// </summary>
        private uint _currSearchDragonID = 1;
        public uint CurrSearchDragonID
        {
            get
            {
                return _currSearchDragonID;
            }
        }

        private uint _currSearchDragonStep;
        public uint CurrSearchDragonStep
        {
            get
            {
                return _currSearchDragonStep;
            }
        }

        private uint _currSearchDragonProgress;
        public uint CurrSearchDragonProgress
        {
            get
            {
                return _currSearchDragonProgress;
            }
        }
        private uint _currEvent;
        public uint CurrEvent
        {
            get
            {
                return _currEvent;
            }
        }
        private ClientBattlePlayer _enemy;
        public ClientBattlePlayer Enemy
        {
            get
            {
                return _enemy;
            }
        }
        private ClientBattlePlayer _my;
        public ClientBattlePlayer My
        {
            get
            {
                return _my;
            }
        }        
        /// <summary>
        /// Event id that is looked up in XunLongEventData to decide whether rewards go to
        /// BattleProxy.
        /// </summary>
        private uint _doneEvent;
        public uint DoneEvent
        {
            get
            {
                return _doneEvent;
            }
        }
        #endregion
        #region Public Method
        /// <summary>
        /// Single public delegate field; assigning a handler with = replaces any earlier
        /// subscriber.
        /// </summary>
        public UpdateProgressHandler updateProgressHandler;
        #endregion
        #region Unity Method
        private void Awake()
        {
            if (instance != null)
            {
                throw new Exception("SearchDragonGetGoldProxy must be singleton");
            }
            instance = this;
        }
      

        #endregion
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="xunLongID">寻龙ID</param>
        /// <param name="step">当前环节</param>
        /// <param name="progress">走了几格</param>
        /// <param name="eventId">当前事件</param>
        /// <param name="doneEvent">完成事件</param>
        /// <param name="my">玩家信息</param>
        /// <param name="enemy">怪物信息</param>
        /// <param name="resource">资源信息</param>
        public void Init(uint xunLongID, uint step, uint progress, uint eventId, uint doneEvent, ClientBattlePlayer my, ClientBattlePlayer enemy, List<ClientSource> resource,bool isWin,bool isNext)
        {
          // Only forwards; Init and UpdateInfo take the same arguments.
          UpdateInfo(xunLongID, step, progress, eventId, doneEvent, my, enemy, resource,isWin,isNext);
        }

        public void UpdateInfo(uint xunLongID, uint step, uint progress, uint eventId, uint doneEvent, ClientBattlePlayer my, ClientBattlePlayer enemy, List<ClientSource> resource,bool isWin,bool isNext)
        {
            this._currSearchDragonID = xunLongID;
            this._currSearchDragonStep = step;
            this._currSearchDragonProgress = progress;
            this._currEvent = eventId;
            this._enemy = enemy;
            this._my = my;
            this._doneEvent = doneEvent;
            // Null when the done event id is not in the table; in that case only the zero check
            // below can pass rewards on.
            XunLongEventData eventData = XunLongEventData.GetXunLongEventData(_doneEvent);
             // A done event of 0 passes the rewards to BattleProxy, with false and the win flag,
             // when a battle proxy exists.
             if(_doneEvent == 0&&BattleProxy.instance!=null)
             {
                 BattleProxy.instance.SetRewardGameResDataList(GameResUtil.ParseGameResDataList(resource), false, isWin); 
             }
            if (eventData != null)
            {
                // Only Player events act here, by setting BattleProxy rewards; Null, Trap and
                // Resourse events change nothing.
                switch (eventData.eventType)
                {
                    case ESearchDragonEventType.Null:
                        {

                        }
                        break;
                    case ESearchDragonEventType.Player:
                        {
                            if (BattleProxy.instance != null)
                            {
                                BattleProxy.instance.SetRewardGameResDataList(GameResUtil.ParseGameResDataList(resource), false, isWin);
                            }
                        }
                        break;
                    case ESearchDragonEventType.Trap:
                        {

                        }
                        break;
                    case ESearchDragonEventType.Resourse:
                        {
                        }
                        break;
                    default:
                        break;
                }
            }
            // All state fields are set before this call, so a subscriber reading the properties
            // sees the new values.
            if (updateProgressHandler != null)
            {
                // The resource list is parsed again here, so the subscriber gets a list separate
                // from the one given to BattleProxy.
                updateProgressHandler(GameResUtil.ParseGameResDataList(resource), isNext);
            }
        }
        /// <summary>
        /// 玩家战斗
        /// </summary>
        public void PlayerBattle()
        {
            
            // Builds the battle from _my and _enemy as stored by the last UpdateInfo; both are
            // null before any notification.
            BattleStartInfo info = new BattleStartInfo();
            info.canSkipControlledByServer = false;
            // The seed is drawn from the int range; Random.Range excludes int.MaxValue.
            info.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            //试练地图
            info.mapData = MapData.GetMapData(Game.Model.GameData.GetGameData().pkMapID);
            info.mySoldierInfoList = new List<BattleSoldierInfo>();
            info.rewardHeroExp =0;
            info.rewardGameResDataList = null;
            info.eMapSubType = EMapSubType.SearchDragonPlayer;
            // The players' data is written into info through ref after the map and rewards are
            // set.
            BattleUtil.ParseClientBattlePlayer(_my, _enemy, ref info, EMapSubType.SearchDragonPlayer);
            // Depends on mapData being set above, because the path uses its mapID.
            info.battleMapData = ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + info.mapData.mapID);
            // Assigned last so that the info is complete when GameController receives it.
            Game.GameController.instance.BattleStartInfo = info;
        }
        /// <summary>
        /// boss战
        /// </summary>
        public void BossBattle(ClientBattlePlayer my,List<GameResData> resList,bool isSkip,uint mapId)
        {
            Debug.LogWarning(mapId + " mapid ");
            // Unlike PlayerBattle, the map, the player and the rewards all come from the caller.
            BattleStartInfo info = new BattleStartInfo();
           info.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            //试练地图
            info.mapData = MapData.GetMapData(mapId);
            info.mySoldierInfoList = new List<BattleSoldierInfo>();
            info.rewardHeroExp =0;
            info.rewardGameResDataList = resList;
            info.eMapSubType = EMapSubType.SearchDragonBoss;
            // The enemy strength is taken from the map's recommended fighting capacity.
            info.enemyFightingCapacity = info.mapData.recommendFightCapacity;
            info.battleMapData = ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + info.mapData.mapID);
            // No enemy player is passed, so the enemy side comes from the map data rather than
            // from a stored player.
            BattleUtil.ParseClientBattlePlayer(my, null, ref info, info.eMapSubType);
            Game.GameController.instance.BattleStartInfo = info;
        }
    }
}
