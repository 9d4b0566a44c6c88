/*
 * Keeps the player's side of a team battle matched to the team roster, and swaps the boss monster
 * when told to. On Start it subscribes to roster, dispose and monster-change events on
 * TeamBattleProxy and to an HP notification on Facade. It then reconciles the soldiers already on
 * the field with the roster, and OnDestroy removes the same subscriptions. _seatArr maps the six
 * formation slots to member char ids, with 0 meaning free, and the add and remove handlers keep it
 * in step with BattleProxy's soldiers. Update retires finished box-drop effects, and the HP
 * handler ends a round once the boss HP scale reaches zero.
 */
using Observers;
using Observers.Interfaces;
using Zenlavio.Battle;
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Battle.View;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.TeamBattle.Controller;
using Zenlavio.TeamBattle.Model;
using Zenlavio.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using GameBase;

namespace Zenlavio.TeamBattle
{
    /// <summary>
    /// 组队战斗，单例类
    /// </summary>
    public class TeamBattleInstance : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Notification name under which ChangeMonsterHP is registered in Start and removed in
        /// OnDestroy.
        /// </summary>
        public const string TEAM_BATTLE_MONSTER_CHANGE_HP = "TEAM_BATTLE_MONSTER_CHANGE_HP";

        /// <summary>
        /// 实例
        /// </summary>
        public static TeamBattleInstance instance;

        /// <summary>
        /// Seat table: the index is the slot passed to BattleProxy.AddSoldier and the value is the
        /// member's char id, with 0 marking a free slot. With six slots, a seventh member is not
        /// placed and only logs a warning.
        /// </summary>
        private ulong[] _seatArr = new ulong[6];

        private void Awake()
        {
            // A second instance throws before assigning, so the static reference keeps pointing at
            // the first one.
            if(instance != null)
            {
                throw new Exception("TeamBattleInstance must be singleton");
            }
            instance = this;
        }

        private void Start()
        {
            Facade.Instance.RegisterObserver(TEAM_BATTLE_MONSTER_CHANGE_HP, ChangeMonsterHP);

            TeamBattleProxy.instance.addTeamBattlePlayerInfoHandler += AddTeamBattlePlayerInfo;
            TeamBattleProxy.instance.removeTeamBattlePlayerInfoHandler += RemoveTeamBattlePlayerInfo;
            TeamBattleProxy.instance.disposeTeamBattleHandler += DisposeTeamBattle;
            TeamBattleProxy.instance.changeTeamBattleMonsterHandler += ChangeTeamBattleMonster;

            // Runs after the handler subscriptions and calls the add and remove methods directly,
            // so soldiers left from before this component existed are matched to the current
            // roster before the hero HP bar is added.
            InitCheckSoldierInstance();
            TeamBattleProxy.instance.AddHeroHpBar();

        }

        private void OnDestroy()
        {
            // Undoes every subscription made in Start, so the proxy and facade stop calling into
            // this destroyed component.
            Facade.Instance.RemoveObserver(TEAM_BATTLE_MONSTER_CHANGE_HP, ChangeMonsterHP);

            TeamBattleProxy.instance.addTeamBattlePlayerInfoHandler -= AddTeamBattlePlayerInfo;
            TeamBattleProxy.instance.removeTeamBattlePlayerInfoHandler -= RemoveTeamBattlePlayerInfo;
            TeamBattleProxy.instance.disposeTeamBattleHandler -= DisposeTeamBattle;
            TeamBattleProxy.instance.changeTeamBattleMonsterHandler -= ChangeTeamBattleMonster;

            BattleProxy.instance.ClearOpenBoxEffects();
        }

        private void Update()
        {
            List<UnityEngine.GameObject> openBoxEffects = BattleProxy.instance.BoxDownEffects;
            if (openBoxEffects != null)
            {
                // The list length is read on each pass, since RemoveBoxDownEffect may shrink the
                // list during the loop; i also advances after a removal, so the entry that slides into
                // the removed slot is not checked until the next frame.
                int i = 0;
                while (i < openBoxEffects.Count)
                {
                    UnityEngine.GameObject boxDown = openBoxEffects[i];
                    // When an effect's particle system has stopped, the effect is first taken out
                    // of the proxy's list and the box-open visual is shown at its transform. Only
                    // then is the object destroyed, so neither step touches a destroyed object.
                    UnityEngine.ParticleSystem ps = boxDown.GetComponentInChildren<UnityEngine.ParticleSystem>();
                    if (!ps.isPlaying)
                    {
                        BattleProxy.instance.RemoveBoxDownEffect(boxDown);
                        BattleProxy.instance.ShowBoxOpen(boxDown.transform);
                        BattleResMgr.instance.DestroyRescource(boxDown);
                    }
                    ++i;
                }
            }
        }

        /// <summary>
        /// 獲取一個空闲的座位
        /// </summary>
        /// <returns></returns>
        private int GetEmptySeat()
        {
            // Linear scan that returns the lowest free index. For example, seats {5,0,7,0,0,0}
            // give 1, and a table with no zero gives -1.
            int i = 0, count = _seatArr.Length;
            while (i < count)
            {
                if (_seatArr[i] == 0)
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// 检测单例类的各战士位置
        /// </summary>
        private void InitCheckSoldierInstance()
        {
            // Reconciles the field with the roster: soldiers whose playerCharId is absent from
            // TeamMemberDic are removed, and roster members with no soldier are added.
            Dictionary<ulong, TeamBattlePlayerInfo> playerInfoDic = TeamBattleProxy.instance.TeamMemberDic;

            List<SoldierInstance> soldierInstanceList = BattleProxy.instance.MySoldierList;
            List<ulong> removeCharIdList = new List<ulong>();
            List<ulong> existCharIdList = new List<ulong>();
            SoldierInstance soldierInstance;
            int i, count = soldierInstanceList.Count;
            for (i = 0; i < count; i++)
            {
                soldierInstance = soldierInstanceList[i];
                if (!playerInfoDic.ContainsKey(soldierInstance.BattleSoldierInfo.playerCharId))
                {
                    removeCharIdList.Add(soldierInstance.BattleSoldierInfo.playerCharId);
                }
                else
                {
                    // The slot recorded is the soldier's index in MySoldierList.
                    _seatArr[i] = soldierInstance.BattleSoldierInfo.playerCharId;
                    existCharIdList.Add(soldierInstance.BattleSoldierInfo.playerCharId);
                }
            }

            // Removals run only after the scan ends, so RemoveSoldier cannot alter MySoldierList
            // while it is being indexed with a cached count.
            for (i = 0, count = removeCharIdList.Count; i < count; i++)
            {
                RemoveTeamBattlePlayerInfo(removeCharIdList[i]);
            }
            removeCharIdList.Clear();
            removeCharIdList = null;

            // Each roster member not seen on the field takes the lowest free seat through
            // AddTeamBattlePlayerInfo.
            foreach (var item in playerInfoDic)
            {
                TeamBattlePlayerInfo tbpi = item.Value;
                if (!existCharIdList.Contains(tbpi.crti.charId))
                {
                    AddTeamBattlePlayerInfo(tbpi);            
                }
            }
        }

        /// <summary>
        /// 增加一个战士
        /// </summary>
        /// <param name="tbpi"></param>
        private void AddTeamBattlePlayerInfo(TeamBattlePlayerInfo tbpi)
        {
            int seat = GetEmptySeat();
            if(seat >= 0)
            {
                _seatArr[seat] = tbpi.crti.charId;
                HeroInfo heroInfo = new HeroInfo(tbpi);
                // The soldier is created with the chosen seat index, and its playerCharId is set
                // afterwards so that later roster checks can match it by char id.
                BattleSoldierInfo battleSoldierInfo = new BattleSoldierInfo(heroInfo, 
                                                                            null, 
                                                                            null, 
                                                                            null, 
                                                                            null, 
                                                                            seat, false);
                battleSoldierInfo.playerCharId = tbpi.crti.charId;
                BattleProxy.instance.AddSoldier(battleSoldierInfo, (sbyte)seat);
            }
            else
            {
                MDebug.LogWarning("TeamBattleInstance AddSoldierInstance warning because have not empty seat.charid=" + tbpi.crti.charId);
            }
        }

        /// <summary>
        /// 移除一个战士
        /// </summary>
        /// <param name="charId"></param>
        private void RemoveTeamBattlePlayerInfo(ulong charId)
        {
            // Clears only the first seat holding this id; if the id is not seated, _seatArr stays
            // unchanged.
            BattleProxy.instance.RemoveSoldier(charId);
            int i, count = _seatArr.Length;
            for (i = 0; i < count; i++)
            {
                if(_seatArr[i] == charId)
                {
                    _seatArr[i] = 0;
                    break;
                }
            }
        }

        /// <summary>
        /// 组队战斗结束
        /// </summary>
        private void DisposeTeamBattle()
        {
            // Destroy(this) destroys only this component, not its GameObject; its OnDestroy then
            // drops the event subscriptions.
            UIMgr.instance.CloseAll();
            Game.GameController.instance.LoadHome();
            Destroy(this);
        }

        /// <summary>
        /// 更换怪物模型
        /// </summary>
        /// <param name="monsterId"></param>
        /// <param name="monsterHp"></param>
        /// <param name="liveSecond"></param>
        /// <param name="monsterIndex"></param>
        private void ChangeTeamBattleMonster(uint monsterId, uint monsterHp, uint liveSecond, ushort monsterIndex)
        {
            // The first enemy's HP is driven to zero while hpMax is temporarily 0. The stored
            // maximum is then put back, so only the current HP and the head-view bar end at zero.
            if (BattleProxy.instance.EnemySoldierList.Count > 0)
            {
               
                SoldierInstance enemy = BattleProxy.instance.EnemySoldierList[0];
                float hpMax = 0;
                hpMax = enemy.BattleSoldierInfo.propertyData.hpMax;
                enemy.BattleSoldierInfo.propertyData.hpMax = 0;
                enemy.ChangeHp(0, false, false);
                enemy.SoldierHeadView.SoldierHp = 0;
                enemy.BattleSoldierInfo.propertyData.hpMax = hpMax;
            }

            // Coroutines started by name can be stopped by name. Stopping first means a second
            // change during the roughly 2.8 s sequence restarts it instead of running two
            // sequences at once.
            StopCoroutine("ChangeTeamBattleMonsterStep2");
            StartCoroutine("ChangeTeamBattleMonsterStep2", monsterId);
        }

        private IEnumerator ChangeTeamBattleMonsterStep2(uint monsterId)
        {
            // Pauses every player soldier: it stops its strong skill, resets its behaviour root
            // and marks it waiting until the new monster has appeared.
            for (int i = 0, count = BattleProxy.instance.MySoldierList.Count; i < count; i++)
            {
                SoldierInstance mySoliderInstance = BattleProxy.instance.MySoldierList[i];
                mySoliderInstance.TryStopStrongSkill();
                mySoliderInstance.ResetBtRoot();
                mySoliderInstance.IsWaiting = true;
            }
            yield return new UnityEngine.WaitForSeconds(2.01f);

            // After the 2.01 s pause, the HP bar is reset and the new monster is spawned. Only
            // monsterId is used to build it.
            TeamBattleProxy.instance.ResetHPBar();

            MonsterData monsterData = MonsterData.GetMonsterData(monsterId);
            BattleSoldierInfo battleSoldierInfo = new BattleSoldierInfo(monsterData, 
                                                                        null, 
                                                                       null, 
                                                                       0, true);
            // Random.Range with int arguments excludes the upper bound, so the slot is 0 to 5.
            BattleProxy.instance.AddSoldier(battleSoldierInfo, (sbyte)UnityEngine.Random.Range(0, 6));

            yield return new UnityEngine.WaitForSeconds(0.8f);

            // After a further 0.8 s the soldiers are released and the hero HP bar is added back,
            // closing the sequence opened by the loop above.
            for (int i = 0, count = BattleProxy.instance.MySoldierList.Count; i < count; i++)
            {
                SoldierInstance mySoliderInstance = BattleProxy.instance.MySoldierList[i];
                mySoliderInstance.IsWaiting = false;
            }

            TeamBattleProxy.instance.AddHeroHpBar();
        }

        /// <summary>
        /// 处理怪物血量
        /// </summary>
        /// <param name="note"></param>
        /// <returns></returns>
        private bool ChangeMonsterHP(INotification note)
        {
            // The boss is taken to be the first enemy; its head-view bar is set from the proxy's
            // HP scale.
            List<SoldierInstance> enemyList = BattleProxy.instance.EnemySoldierList;
            if (enemyList != null && enemyList.Count > 0)
            {
                float hpScale = TeamBattleProxy.instance.GetBossHpScale();
                enemyList[0].SoldierHeadView.SoldierHp = hpScale;
                UnityEngine.Transform ts = enemyList[0].transform;

                // At a scale of zero or less, the reward is recorded and the battle restarts. If
                // ShowBox is set, a box drop appears at the boss's transform, and Update later
                // finishes it.
                if (hpScale <= 0)
                {
                    TeamBattleController.instance.SetTeamBattleReward();
                    TeamBattleController.instance.BattleRestartReal();
                    if (TeamBattleProxy.instance.ShowBox)
                    {
                        BattleProxy.instance.ShowBoxDown(ts);
                    }
                }
            }

            return true;
        }
    }
}
