/*
 * Routes the end of a battle to the server request for its kind of map. The component is a scene
 * singleton. Awake claims the static instance, Start subscribes BattleEndHandler to BattleProxy's
 * battleEndHandler event, and OnDestroy unsubscribes and clears the instance. When the event
 * fires, the handler refreshes the player list and stops early for the first tutorial battle.
 * Otherwise it turns the star count into a win flag and passes it to the matching controller or
 * protocol, along with data for that mode read from BattleProxy and other controllers. It also
 * offers a sound helper that stops every effect sound except the hero voice clips.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.Battle.Soldier;
using Zenlavio.Protocol;
using GameBase.Protocol;
using Zenlavio.Map.Controller;
using Zenlavio.Game.Model;
using Zenlavio.Battle.Model;
using Zenlavio.Crusade.Controller;
using Zenlavio.Crusade.Model;
using Zenlavio.WorldBoss.Model;
using Zenlavio.WorldBoss.Controller;
using Zenlavio.SearchDragonGetGold.Controller;
using Zenlavio.Guild.Controller;
using Zenlavio.Treasure.Controller;
using Zenlavio.NewHand.Model;
using Zenlavio.Game;
using Zenlavio.Mgr;
using Zenlavio.ServerWar.Controller;
using Zenlavio.Uncharted.Controller;

namespace Zenlavio.Battle.Controller
{
    public class BattleController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and reset to null in OnDestroy, so a later controller can take its place
        /// once this one is destroyed.
        /// </summary>
        public static BattleController instance;
        /// <summary>
        /// Names of the hero voice clips that ClearBattleSoundForStringSkill keeps playing. The
        /// list is built on the first call and reused after that.
        /// </summary>
        private List<string> _clickHeroSoundList;

        public BattleController()
        {
        }

        void Awake()
        {
            // A second controller created while one is alive is rejected with an exception rather
            // than replacing the first.
            if (instance != null)
            {
                throw new Exception("BattleController must be singleton");
            }
            instance = this;
        }

        void Start()
        {
            // BattleProxy.instance is used directly when subscribing, so the proxy must already
            // exist by the time Start runs.
            RegisterProtocol();
        }

        void OnDestroy()
        {
            // Unsubscribing before the instance is cleared stops the proxy from calling into a
            // destroyed component.
            UnregisterProtocol();
            instance = null;
        }

        /// <summary>
        /// 添加协议监听
        /// </summary>
        private void RegisterProtocol()
        {
            BattleProxy.instance.battleEndHandler += BattleEndHandler;
        }

        /// <summary>
        /// 移除协议监听
        /// </summary>
        private void UnregisterProtocol()
        {
            // The proxy may already be gone when this object is destroyed, so the unsubscribe is
            // guarded.
            if (BattleProxy.instance != null)
            {
                BattleProxy.instance.battleEndHandler -= BattleEndHandler;
            }
        }

        /// <summary>
        /// 清除除英雄说话音效以外的所有音效
        /// </summary>
        public void ClearBattleSoundForStringSkill()
        {
            // The list reflects soundUIhero only at the first call. If that prefix changes later,
            // the cached names are not rebuilt.
            if (_clickHeroSoundList == null)
            {
                _clickHeroSoundList = new List<string>(5);
                for (int i = 1; i <= 5; i++)
                {
                    // Each name is the prefix followed by a number from 1 to 5, which gives
                    // exactly five entries.
                    _clickHeroSoundList.Add(GameData.GetGameData().soundUIhero + i);
                }
            }

            SoundMgr.ClearAllEffExcept(_clickHeroSoundList);
        }

        /// <summary>
        /// handler about battle end.
        /// </summary>
        /// <param name="eBattleEndType"></param>
        /// <param name="starNum"></param>
        private void BattleEndHandler(EBattleEndType eBattleEndType, byte starNum)
        {
            // Runs before the tutorial check, so the player list is refreshed after every battle,
            // including the first tutorial one.
            GameController.instance.RequestPlayerList();
            //引导关特殊处理
            if (NewHandProxy.instance.isFirstNewHandBattle)
            {
                // The first tutorial battle sends no result request of any kind.
                return;
            }
            // Every branch treats starNum > 0 as a win. There is no default case, so map subtypes
            // not listed end without any request from here.
            switch (BattleProxy.instance.BattleStartInfo.eMapSubType)
            {
                case EMapSubType.Arena://竞技场
                    {
                        CLIENT2LOBBY_ChallengeArenaResult sendProtocol = new CLIENT2LOBBY_ChallengeArenaResult();
                        sendProtocol.bWin = starNum > 0;
                        // The skip flag comes from the end type stored on BattleProxy, not from
                        // the eBattleEndType argument. 1 means skipped and 0 means played out.
                        sendProtocol.isSkip = BattleProxy.instance.EBattleEndType == EBattleEndType.Skip ? (uint)1 : 0;
                        ProtocolProxy.Instance.SendProtocol(sendProtocol);
                    }
                    break;
                case EMapSubType.Normal://主线
                case EMapSubType.Hard://困难
                case EMapSubType.Activity://活动
                case EMapSubType.Epic://探险
                case EMapSubType.GodChallenge://仙境
                    {
                        CLIENT2LOBBY_ChallengeResult sendProtocol = new CLIENT2LOBBY_ChallengeResult();
                        sendProtocol.isWin = starNum <= 0 ? (uint)0 : 1;
                        sendProtocol.evaluation = starNum;
                        // The star count is stored on MapController as well as sent. For example,
                        // 3 stars gives isWin 1 and evaluation 3, while 0 stars gives isWin 0 and
                        // evaluation 0.
                        MapController.instance._Star = starNum;
                        ProtocolProxy.Instance.SendProtocol(sendProtocol);
                    }
                    break;
                case EMapSubType.WorldBoss:
                    {
                        //国家boss
                        // step.1 获取战斗中BOSS的HP
                        float curHP = 0;
                        // Remaining boss HP is the sum of HP over every soldier in the enemy list,
                        // accumulated as a float.
                        for (int i = 0, count = BattleProxy.instance.EnemySoldierList.Count; i < count; i++)
                        {
                            SoldierInstance item = BattleProxy.instance.EnemySoldierList[i];
                            curHP += item.BattleSoldierInfo.Hp;
                        }
                        // The cast drops the fractional part, so for example 250.7 becomes 250.
                        ulong lastHurt = (ulong)curHP;
						
                        bool isWin = starNum > 0;
                        if (isWin)
                        {
                            // A win reports zero remaining HP, whatever the soldiers' HP summed
                            // to.
                            lastHurt = 0;
                        }
                        // Damage dealt is the recorded curHealth minus the remaining HP. For
                        // example, curHealth 1000 with 250 remaining gives harm 750, and a win
                        // gives harm 1000.
                        WorldBossProxy.instance.harm = WorldBossProxy.instance.currentAttackWorldBossInfo.curHealth - lastHurt;

                        ulong bossID = WorldBossProxy.instance.currentAttackWorldBossInfo.ownerUserId;
                        WorldBossController.instance.SendMsg_ArmyBossBattleEnd(isWin, lastHurt, WorldBossProxy.instance.harm, bossID);
                    }
                    break;
                case EMapSubType.Expedition://征战
                    {
                        bool isWin = starNum <= 0 ? false : true;
                        // The third argument is fixed at false. The fourth tells whether the
                        // battle was skipped, read from BattleProxy.
                        CrusadeController.instance.DoCrusadeResult(CrusadeProxy.instance.CurrLevelIndex, isWin,false,BattleProxy.instance.EBattleEndType==EBattleEndType.Skip);
                    }
                    break;
                case EMapSubType.SearchDragonPlayer://搜寻宝龙
                case EMapSubType.SearchDragonBoss:
                    {
                        bool isWin = starNum <= 0 ? false : true;
                        // Both search-dragon subtypes report the same way, with a fixed first
                        // argument of 1.
                        SearchDragonGetGoldController.instance.DoGetSearchEventDone(1, isWin);
                    }
                    break;
                case EMapSubType.Guild://公会战斗
                    {
                        // Sends the map ID, the enemy soldier list itself and the monster count of
                        // the first stage, so battleStageDataList must hold at least one stage.
                        GuildController.instance.SendEndBattleRequest((starNum <= 0 ? false : true),
                            BattleProxy.instance.BattleStartInfo.mapData.mapID,
                            BattleProxy.instance.EnemySoldierList,
                            BattleProxy.instance.BattleStartInfo.battleMapData.battleStageDataList[0].battleMonsterDataList.Count);
                    }
                    break;
                case EMapSubType.Guild_Territory://争夺版块
                    GuildController.instance.SendEndTerritoryBattleRequest((starNum <= 0 ? false : true), GuildController.instance.CurrentTerritoryID);
                    break;
                case EMapSubType.Guild_War:
                    GuildController.instance.SendGuildWarResultRequest((starNum <= 0 ? false : true));
                    break;
                case EMapSubType.Treasure:
                    {
                        eTreasureResult tmp = starNum <= 0 ? eTreasureResult.lose : eTreasureResult.win;
                        // Reports a single attempt (eTreasureTimes.One) along with the win or loss
                        // and the skip flag from BattleProxy.
                        TreasureController.instance.RequestBattleEnd(eTreasureTimes.One, tmp, BattleProxy.instance.EBattleEndType == EBattleEndType.Skip);
                    }
                    break;
                case EMapSubType.ServerJiFenWar://全服积分战斗 
                case EMapSubType.ServerZhengbaWar://全服积分战斗 
                    ServerWarController.instance.DoAttackServerWarPlayerEnd((starNum <= 0 ? false : true), BattleProxy.instance.EBattleEndType == EBattleEndType.Skip);
                    break;
                case EMapSubType.Uncharted:
                    UnchartedController.instance.TryEndBattle((starNum <= 0 ? false : true));
                    break;
            }
        }
    }
}
