/*
 * Sends the world boss requests and handles their replies through observers keyed by packet
 * number. A boss list reply is filtered against the boss table, stored in WorldBossProxy and shown
 * in the main view. A start reply becomes a BattleStartInfo with the boss at its server health,
 * handed to GameController. An end reply refreshes leaderboard values, the current boss and the
 * battle rewards. Level-ups feed a tip request whose reply turns the boss reminder on or off.
 * Every error reply shows its localized message, except the tip reply, whose errors are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameBase.Language;
using GameBase.Protocol;
using Observers;
using Observers.Interfaces;
using Zenlavio.Battle;
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Map.Model;
using Zenlavio.Protocol;
using Zenlavio.UI;
using Zenlavio.Util;
using Zenlavio.WorldBoss.Model;
using Zenlavio.WorldBoss.View;

namespace Zenlavio.WorldBoss.Controller
{
    /// <summary>
    /// Sends the world boss requests (boss list, attack start and end, share, tip) and turns the
    /// replies into proxy state, the boss hub and the battle setup.
    /// </summary>
    public class WorldBossController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, where a second instance throws, and cleared in OnDestroy.
        /// </summary>
        public static WorldBossController instance;

        // The last attack, repeated by the result screen's "again" button.
        private uint _attackType;
        /// <summary>
        /// Sent as ownerUserId. Both fields stay 0 until the first start request, so "again" before
        /// any attack sends attack type 0 and id 0.
        /// </summary>
        private ulong _attackBossId;

        void Awake()
        {
            if (instance != null)
            {
                throw new Exception("WorldBossController must be singleton");
            }
            instance = this;
        }

        /// <summary>
        /// Each observer is keyed by its packet number as a string, and the same keys are removed
        /// in OnDestroy.
        /// </summary>
        void Start()
        {
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_RET).ToString(), LOBBY2CLIENT_REBEL_ARMY_BOSS_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET).ToString(), LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET).ToString(), LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET).ToString(), LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET_Handler);
            Facade.Instance.RegisterObserver(((int)PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET).ToString(), LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET_Handler);
            GameProxy.instance.setBaseResHandler += Proc_PlayerLvUp;
        }

        /// <summary>
        /// Each shared object is null-checked before unsubscribing, so teardown does not throw when
        /// it is already gone.
        /// </summary>
        void OnDestroy()
        {
            if (Facade.Instance != null)
            {
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_RET).ToString(), LOBBY2CLIENT_REBEL_ARMY_BOSS_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET).ToString(), LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET).ToString(), LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET).ToString(), LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET_Handler);
                Facade.Instance.RemoveObserver(((int)PacketDef.LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET).ToString(), LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET_Handler);
            }
            if (GameProxy.instance != null)
            {
                GameProxy.instance.setBaseResHandler -= Proc_PlayerLvUp;
            }
            instance = null;
        }

        /// <summary>
        /// The reply is what opens the boss main view.
        /// </summary>
        public void SendMsg_GetArmyBossList()
        {
            ProtocolProxy.Instance.SendProtocol(new CLIENT2LOBBYRebelArmyBossReq());
        }

        /// <summary>
        /// attackType 0 is the normal attack, 1 the full-force attack.
        /// </summary>
        public void SendMsg_ArmyBossBattleStart(uint attackType, ulong bossId)
        {
            _attackType = attackType;
            _attackBossId = bossId;
            CLIENT2LOBBYRebelArmyBattleStartReq req = new CLIENT2LOBBYRebelArmyBattleStartReq();
            req.attackType = attackType;
            req.ownerUserId = bossId;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        public void SendMsg_ArmyBossBattleStartAgain()
        {
            SendMsg_ArmyBossBattleStart(_attackType, _attackBossId);
        }

        /// <summary>
        /// lastHurt is the health the boss has left, harm the damage dealt in this battle.
        /// </summary>
        public void SendMsg_ArmyBossBattleEnd(bool isWin, ulong lastHurt, ulong harm, ulong bossId)
        {
            CLIENT2LOBBYRebelArmyBattleEndReq req = new CLIENT2LOBBYRebelArmyBattleEndReq();
            req.isWin = isWin;
            req.lastHurt = lastHurt;
            req.harm = harm;
            req.ownerUserId = bossId;
            ProtocolProxy.Instance.SendProtocol(req);
        }

        public void SendMsg_RebelArmyBossShare()
        {
            ProtocolProxy.Instance.SendProtocol(new CLIENT2LOBBYRebelArmyBossShareReq());
        }

        /// <summary>
        /// Asks whether bosses are alive once the player's level opens the boss function.
        /// </summary>
        public void Proc_PlayerLvUp(EBaseResType eBaseResType, uint oldValue, uint newValue)
        {
            if (eBaseResType != EBaseResType.Level || newValue <= oldValue) return;
            if (!GameProxy.instance.FunctionIsOpen(FunctionType.RebelArmy)) return;
            ProtocolProxy.Instance.SendProtocol(new CLIENT2LOBBYRebelArmyBossTipReq());
        }

        /// <summary>
        /// Bosses with no row in the boss table have a null worldBossData and are dropped before
        /// they are stored or shown. The main view is opened on every successful reply.
        /// </summary>
        private bool LOBBY2CLIENT_REBEL_ARMY_BOSS_RET_Handler(INotification note)
        {
            LOBBY2CLIENTRebelArmyBossRet ret = note.Body as LOBBY2CLIENTRebelArmyBossRet;
            if (ret.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                return false;
            }
            List<WorldBossInfo> list = new List<WorldBossInfo>();
            for (int i = 0, count = ret.bossList.Count; i < count; i++)
            {
                WorldBossInfo info = new WorldBossInfo(ret.bossList[i]);
                if (info.worldBossData != null) list.Add(info);
            }
            WorldBossProxy.instance.SetWorldBossInfoList(list);
            WorldBossMainView view = UIMgr.instance.Open<WorldBossMainView>(WorldBossMainView.PREFAB_PATH);
            view.SetInfo(list);
            return true;
        }

        /// <summary>
        /// Builds the whole battle from the reply. It records the boss and resets harm for the new
        /// fight, seeds the battle at random and loads the boss's map. No reward is set here,
        /// because the end reply supplies it. The players come from ret.battle_player with the
        /// reply's attack type, and the single enemy is the boss monster.
        /// </summary>
        private bool LOBBY2CLIENT_REBEL_ARMY_BATTLE_START_RET_Handler(INotification note)
        {
            LOBBY2CLIENTRebelArmyBattleStartRet ret = note.Body as LOBBY2CLIENTRebelArmyBattleStartRet;
            if (ret.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                return false;
            }
            WorldBossInfo bossInfo = new WorldBossInfo(ret.boss);
            WorldBossProxy.instance.currentAttackWorldBossInfo = bossInfo;
            WorldBossProxy.instance.harm = 0;

            BattleStartInfo startInfo = new BattleStartInfo();
            startInfo.randomSeed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            startInfo.mapData = MapData.GetMapData(bossInfo.worldBossData.mapID);
            startInfo.mySoldierInfoList = new List<BattleSoldierInfo>();
            startInfo.rewardHeroExp = 0;
            startInfo.rewardGameResDataList = new List<GameResData>();
            startInfo.eMapSubType = EMapSubType.WorldBoss;
            // The attack type is the hurt type that fixes the heroes' attack (1 triples it).
            BattleUtil.ParseClientBattlePlayer(ret.battle_player, null, ref startInfo, EMapSubType.WorldBoss, ret.attackType);

            // The boss enters the battle with the health it has left on the server.
            BattleSoldierInfo boss = new BattleSoldierInfo(MonsterData.GetMonsterData(bossInfo.worldBossData.monsterID), null, null, 0, true);
            // Its dynamic maximum, which outlasts the rebuilds of the monster's stats in the fight.
            boss.DynamicHpMax = bossInfo.maxHealth;
            boss.Hp = bossInfo.curHealth;
            startInfo.enemySoldierInfoList = new List<BattleSoldierInfo>();
            startInfo.enemySoldierInfoList.Add(boss);
            startInfo.enemyFightingCapacity = 1;

            // The battle map asset is named after the map id under config/battle_map_data.
            startInfo.battleMapData = GameBase.ResMgr.ResMgr.instance.Load<BattleMapData>("config/battle_map_data/" + startInfo.mapData.mapID);
            GameController.instance.BattleStartInfo = startInfo;
            return true;
        }

        /// <summary>
        /// Leaderboard values are refreshed first. The current boss is replaced only when the reply
        /// carries one. Rewards reach the battle only while a BattleProxy exists, otherwise they
        /// are dropped.
        /// </summary>
        private bool LOBBY2CLIENT_REBEL_ARMY_BATTLE_END_RET_Handler(INotification note)
        {
            LOBBY2CLIENTRebelArmyBattleEndRet ret = note.Body as LOBBY2CLIENTRebelArmyBattleEndRet;
            if (ret.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                return false;
            }
            WorldBossLeaderboardProxy.instance.Refresh(ret.rebelarmy);
            if (ret.boss != null)
            {
                WorldBossProxy.instance.currentAttackWorldBossInfo = new WorldBossInfo(ret.boss);
            }
            if (BattleProxy.instance != null)
            {
                List<GameResData> rewardList = new List<GameResData>();
                for (int i = 0, count = ret.sources.Count; i < count; i++)
                {
                    rewardList.Add(new GameResData(ret.sources[i]));
                }
                BattleProxy.instance.SetRewardGameResDataList(rewardList);
            }
            return true;
        }

        private bool LOBBY2CLIENT_REBEL_ARMY_BOSS_SHARE_RET_Handler(INotification note)
        {
            LOBBY2CLIENTRebelArmyBossShareRet ret = note.Body as LOBBY2CLIENTRebelArmyBossShareRet;
            if (ret.ret != 0)
            {
                Alert.FlyWordErr(Language.GetLanguageById(ret.ret));
                return false;
            }
            WorldBossProxy.instance.SetMyBossShared();
            return true;
        }

        /// <summary>
        /// Error replies are skipped without an alert. Any positive num turns the reminder on, and
        /// zero turns it off.
        /// </summary>
        private bool LOBBY2CLIENT_REBEL_ARMY_BOSS_TIP_RET_Handler(INotification note)
        {
            LOBBY2CLIENTRebelArmyBossTipRet ret = note.Body as LOBBY2CLIENTRebelArmyBossTipRet;
            if (ret.ret == 0)
            {
                WorldBossProxy.instance.SetWorldBossReminder(ret.num > 0);
            }
            return true;
        }
    }
}
