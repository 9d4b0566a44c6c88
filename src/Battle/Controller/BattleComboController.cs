/*
 * Decides when soldiers on each side fire their DaZhao or a combo skill, plays the effects for
 * them, and puts battle time back when they finish. At each stage start it splits each side into
 * combos (ComboSkillInfo groups of senders) and an except list of soldiers who fire alone. Update
 * polls anger every frame while the battle runs. A ready combo goes through PlayComboSkillList,
 * then an intro animation, an optional ComboSkillEff2 scene, and finally PlayComboSkillListReal.
 * The DaZhao counter, the combo flags and the combo cache are shared by all these steps.
 * Time.timeScale stays 0 until StopDaZhao and StopComboSkill restore it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenlavio.UI.Component;
using GameBase.Language;
using Zenlavio.Map.Model;
using Zenlavio.Helper;
using Zenlavio.UI;
using Zenlavio.Mgr;
using Zenlavio.Hero;
using Zenlavio.Hero.Model;
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Battle.View;
using Zenlavio.NewHand.Model;
using Zenlavio.NewHand.Controller;
using Zenlavio.Story.Controller;
using Zenlavio.Util;
using Zenlavio.Game.Model;
using Zenlavio.Game;

namespace Zenlavio.Battle.Controller
{
    /// <summary>
    /// Scene singleton that other battle code reaches through instance to call PlayStrongSkill,
    /// StopDaZhao, StopComboSkill and GetComboSkillInfo, and to subscribe to the play and stop
    /// callbacks.
    /// </summary>
    public class BattleComboController : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so it is null before the component wakes and
        /// after it is destroyed.
        /// </summary>
        public static BattleComboController instance;

        /// <summary>
        /// When false, Update checks only the enemy side, and player skills fire only through
        /// PlayStrongSkill.
        /// </summary>
        public bool autoReleaseMySkill = false;
        /// <summary>
        /// When false, PlayComboAni2 skips the ComboSkillEff2 scene and fires the cached combos at
        /// once.
        /// </summary>
        public bool showComboAni = true;

        /// <summary>
        /// Scratch count reused by CheckReleaseSkill for the length of whichever list it is
        /// scanning.
        /// </summary>
        private int _tmpInt;

        /// <summary>
        /// 正在播放大招的个数
        /// </summary>
        private int _daZhaoPlayingNum;

        /// <summary>
        /// 新手第一场战斗 赶紧放大招
        /// _firstNewHandDaZhaoSI为赶紧了，并处理完新手流程
        /// </summary>
        private SoldierInstance _firstNewHandDaZhaoSI;

        /// <summary>
        /// Invoked by FirstNewHandAfterDaZhaoStroyEnd once the second tutorial story finishes and
        /// all soldiers are unpaused.
        /// </summary>
        public Action firstNewHandAfterDaZhaoStroyEndAction;
        /// <summary>
        /// 正在播放连招
        /// </summary>
        private bool _isPlayingComboSkill;

        /// <summary>
        /// 正在播放连招动画
        /// </summary>
        private bool _isPlayingComboSkillAni;

        /// <summary>
        /// Holds at most two combos (PlayComboSkillList trims it) and is null when no combo is in
        /// progress. StopComboSkill removes entries as combos end.
        /// </summary>
        private List<ComboSkillInfo> _cacheComboSkillInfoList;//播放特效后再释放技能

        /// <summary>
        /// Intro UI for player combos, held only until its onEndAction fires. _comboEff2 is the
        /// instantiated combo scene, destroyed in PlayComboAni2End.
        /// </summary>
        private ComboSkillEff1 _comboEff1;
        private ComboSkillEff2 _comboEff2;

        //自己
        private List<ComboSkillInfo> _myComboSkillInfoList = new List<ComboSkillInfo>();
        /// <summary>
        /// Player soldiers who are in no combo and fire their DaZhao alone. KillSoldierHandler also
        /// moves surviving partners of a broken combo here.
        /// </summary>
        private List<SoldierInstance> _myComboSkillInfoExceptList = new List<SoldierInstance>();

        //敌方
        private List<ComboSkillInfo> _enemyComboSkillInfoList = new List<ComboSkillInfo>();
        /// <summary>
        /// The enemy counterpart of the player except list, filled in StageStartHandler according
        /// to the map sub type.
        /// </summary>
        private List<SoldierInstance> _enemyComboSkillInfoExceptList = new List<SoldierInstance>();

        //这次判断的队伍
        private List<ComboSkillInfo> _currentComboSkillInfoList = new List<ComboSkillInfo>();
        /// <summary>
        /// These only alias the player or enemy lists above. CheckReleaseSkill and
        /// KillSoldierHandler reassign them on every call, so they carry no state between calls.
        /// </summary>
        private List<SoldierInstance> _currentComboSkillInfoExceptList = new List<SoldierInstance>();

        /// <summary>
        /// Hooks for views. playComboSkillActoin fires when a combo begins. stopComboSkillActoin
        /// fires when the combo scene ends and again when the last cached combo stops. The DaZhao
        /// pair fire per soldier.
        /// </summary>
        public delegate void PlayComboSkillActoin(bool isEnemy);
        public delegate void PlayDaZhaoAction(SoldierInstance si);
        public delegate void StopComboSkillActoin();
        public delegate void StopDaZhaoAction(SoldierInstance si);
        /// <summary>
        /// Each callback is null-checked before it is invoked, so leaving one unassigned is
        /// allowed.
        /// </summary>
        public PlayComboSkillActoin playComboSkillActoin;
        public StopComboSkillActoin stopComboSkillActoin;
        public PlayDaZhaoAction playDaZhaoAction;
        public StopDaZhaoAction stopDaZhaoAction;

        /// <summary>
        /// Only one controller may exist per scene. A second Awake throws before it can overwrite
        /// instance.
        /// </summary>
        private void Awake()
        {
            if (instance != null)
            {
                throw new Exception("BattleComboController must be singleton");
            }
            instance = this;
        }

        /// <summary>
        /// BattleProxy.instance must exist by Start, because RegisterEvent dereferences it without
        /// a check.
        /// </summary>
        void Start()
        {
            RegisterEvent();
        }

        /// <summary>
        /// UnRegisterEvent tolerates a BattleProxy that was destroyed first.
        /// </summary>
        void OnDestroy()
        {
            UnRegisterEvent();
            instance = null;
        }

        /// <summary>
        /// Polls once per frame. It does nothing while a combo or its animation is running or while
        /// any DaZhao is in progress, so a second skill cannot start over one that is still
        /// playing.
        /// </summary>
        void Update()
        {
            if (_isPlayingComboSkill ||
                _isPlayingComboSkillAni ||
                _daZhaoPlayingNum > 0)
            {
                return;
            }

            // Nothing fires outside the fighting state, even if anger is full.
            if (!BattleProxy.instance.IsFighting)
            {
                return;
            }

            // Player side first. If it starts a combo, _isPlayingComboSkill is set, and the enemy
            // check on the next line returns at once until the next free frame.
            if (autoReleaseMySkill)
            {
                CheckReleaseSkill(false);
            }
            CheckReleaseSkill(true);

            // In Team battles each player soldier can also fire its DaZhao when
            // TeamBattleSkillIndexCanDaZhao says so, even without full anger. PlayDaZhao still
            // applies its own guards.
            if (BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.Team)
            {
                for (int i = 0, imax = BattleProxy.instance.MySoldierList.Count; i < imax; i++)
                {
                    SoldierInstance si = BattleProxy.instance.MySoldierList[i];
                    if (si.TeamBattleSkillIndexCanDaZhao)
                    {
                        PlayDaZhao(si, false);
                    }
                }
            }
            
        }

        /// <summary>
        /// Scans one side for skills that are ready. An except-list soldier fires its DaZhao once
        /// its anger reaches angerMax. A combo is ready only if every sender has full anger and
        /// none has a nonzero restrictUI buff result. For example, with angerMax 100 and senders at
        /// 100 and 80, the combo waits. All ready combos are handed to PlayComboSkillList together.
        /// </summary>
        private void CheckReleaseSkill(bool isEnemy)
        {
            if (_isPlayingComboSkill)
            {
                return;
            }

            // Point the shared current lists at the chosen side so the loops below read that side.
            if (isEnemy)
            {
                _currentComboSkillInfoList = _enemyComboSkillInfoList;
                _currentComboSkillInfoExceptList = _enemyComboSkillInfoExceptList;
            }
            else
            {
                _currentComboSkillInfoList = _myComboSkillInfoList;
                _currentComboSkillInfoExceptList = _myComboSkillInfoExceptList;
            }

            // Several except-list soldiers can fire in the same frame, since PlayDaZhao does not
            // check _daZhaoPlayingNum.
            _tmpInt = _currentComboSkillInfoExceptList.Count;
            if (_tmpInt > 0)
            {
                SoldierInstance si;
                for (int i = 0; i < _tmpInt; i++)
                {
                    si = _currentComboSkillInfoExceptList[i];
                    if (si.BattleSoldierInfo.Anger >= GameData.GetGameData().angerMax)
                    {
                        PlayDaZhao(si, isEnemy);
                    }
                }
            }

            // isPlaying below is true when a sender is not ready. It stops that combo's sender
            // scan early.
            _tmpInt = _currentComboSkillInfoList.Count;
            if (_tmpInt > 0)
            {
                ComboSkillInfo comboSkillInfo;
                SoldierInstance si;
                // Built fresh each call so that only the ready combos reach PlayComboSkillList.
                // The stored lists are left unchanged.
                List<ComboSkillInfo> tmpComboSkillInfoList = new List<ComboSkillInfo>();
                for (int i = 0; i < _tmpInt; i++)
                {
                    comboSkillInfo = _currentComboSkillInfoList[i];
                    bool isPlaying = false;
                    // A single sender that is short of anger or restricted is enough to hold the
                    // whole combo back.
                    for (int j = 0, jmax = comboSkillInfo.senderSoldierList.Count; j < jmax; j++)
                    {
                        si = comboSkillInfo.senderSoldierList[j];
                        if (si.BattleSoldierInfo.Anger < GameData.GetGameData().angerMax 
                            || si.BuffEffect.GetBuffResultByType(EBuffResultType.restrictUI) != 0)
                        {
                            isPlaying = true;
                            break;
                        }
                    }

                    if (!isPlaying)
                    {
                        tmpComboSkillInfoList.Add(comboSkillInfo);
                    }
                    
                }

                // Skip the call when nothing is ready, because PlayComboSkillList would freeze
                // time and start the animation even for an empty list.
                if (tmpComboSkillInfoList.Count > 0)
                {
                    PlayComboSkillList(tmpComboSkillInfoList, isEnemy);
                }
            }
            
        }

        #region 战斗事件

        /// <summary>
        /// All three battle events are subscribed once in Start and removed in OnDestroy, so the
        /// handlers run for each stage and each death.
        /// </summary>
        private void RegisterEvent()
        {
            BattleProxy.instance.stageStartHandler += StageStartHandler;
            BattleProxy.instance.stageEndHandler += StageEndHandler;
            BattleProxy.instance.killSoldierHandler += KillSoldierHandler;
        }

        /// <summary>
        /// Guarded because BattleProxy may already be destroyed when this component is torn down.
        /// </summary>
        private void UnRegisterEvent()
        {
            if (BattleProxy.instance != null)
            {
                BattleProxy.instance.stageStartHandler -= StageStartHandler;
                BattleProxy.instance.stageEndHandler -= StageEndHandler;
                BattleProxy.instance.killSoldierHandler -= KillSoldierHandler;
            }
        }

        /// <summary>
        /// Rebuilds both sides' combo and except lists for the new stage. For the player,
        /// HeroUtil.CalComboSkillHero groups xmlIds into combos and returns the ids left
        /// uncombined. Each combo's level becomes the lowest level any sender has for the combo's
        /// skillID. Enemy setup depends on the map sub type: either a configured monster combo
        /// matched by formation position, or the same calculation the player side uses.
        /// </summary>
        private void StageStartHandler(int stageIndex, int totalNum)
        {
            //卡组信息
            _myComboSkillInfoExceptList.Clear();
            _myComboSkillInfoList.Clear();
            // xmlIds double as keys for mapping CalComboSkillHero's id results back to live
            // SoldierInstances.
            List<uint> tmpXmlIdList = new List<uint>();
            Dictionary<uint, SoldierInstance> tmpXmlId2SoldierInstanceDic = new Dictionary<uint, SoldierInstance>();
            for (int i = 0, imax = BattleProxy.instance.MySoldierList.Count; i < imax; ++i)
            {
                SoldierInstance soldier = BattleProxy.instance.MySoldierList[i];
                tmpXmlIdList.Add(soldier.BattleSoldierInfo.xmlId);

                // Dictionary.Add throws on a duplicate key, so two player soldiers with the same
                // xmlId would abort stage setup.
                tmpXmlId2SoldierInstanceDic.Add(soldier.BattleSoldierInfo.xmlId, soldier);
            }

            List<ComboSkillData> resultComboSkillDataList;
            List<uint> usedHeroIdList;
            List<uint> unComboedHeroIdList;
            // Every player soldier is passed in, whatever its anger, because this builds the fixed
            // pairings for the stage and does not check whether anything is ready now.
            HeroUtil.CalComboSkillHero(tmpXmlIdList, byte.MaxValue, out resultComboSkillDataList, out usedHeroIdList, out unComboedHeroIdList);
            int length1 = resultComboSkillDataList.Count;
            for (int i = 0; i < length1; i++)
            {
                ComboSkillInfo comboSkillInfo = new ComboSkillInfo();
                comboSkillInfo.data = resultComboSkillDataList[i];

                // heroArr lists the xmlIds of the combo's members. The indexer below throws if the
                // combo names a hero that is not on this side.
                int length2 = comboSkillInfo.data.heroArr.Length;
                ushort tmpLevel;
                for (int j = 0; j < length2; j++)
                {
                    SoldierInstance tmpSi = tmpXmlId2SoldierInstanceDic[comboSkillInfo.data.heroArr[j]];
                    comboSkillInfo.senderSoldierList.Add(tmpSi);

                    tmpLevel = tmpSi.BattleSoldierInfo.GetLevelBySkillId(comboSkillInfo.data.skillID);
                    // The combo fires at the weakest member's level. For example, sender levels 5
                    // and 3 give level 3.
                    if (tmpLevel < comboSkillInfo.level)
                    {
                        comboSkillInfo.level = tmpLevel;
                    }
                }

                _myComboSkillInfoList.Add(comboSkillInfo);
            }

            // Soldiers left uncombined become solo DaZhao candidates.
            int tmpLength = unComboedHeroIdList.Count;
            for (int i = 0; i < tmpLength; i++)
            {
                _myComboSkillInfoExceptList.Add(tmpXmlId2SoldierInstanceDic[unComboedHeroIdList[i]]);
            }

            //怪物信息
            _enemyComboSkillInfoList.Clear();
            _enemyComboSkillInfoExceptList.Clear();
            ComboSkillInfo tmpComboSkillInfo;
            // PvE-style sub types read a single configured monster combo for the stage. Every
            // other sub type, including default, treats enemies like a player team.
            switch (BattleProxy.instance.BattleStartInfo.eMapSubType)
            {
                case EMapSubType.Novice:
                case EMapSubType.Tower:
                case EMapSubType.WorldBoss:
                case EMapSubType.Explore:
                case EMapSubType.Tutorial:
                case EMapSubType.TowerTeamP1:
                case EMapSubType.Normal:
                case EMapSubType.Hard:
                case EMapSubType.Activity:
                case EMapSubType.Epic:
                case EMapSubType.GodChallenge:
                case EMapSubType.SearchDragonBoss:
                case EMapSubType.TowerDoubleP1:
                case EMapSubType.TowerDoubleP2:
                    // CurrentStageIndex is zero-based here, while the map data is looked up with
                    // the index plus one and cast to byte.
                    MonsterComboSkillData monsterComboSkillData = BattleProxy.instance.BattleStartInfo.mapData.GetMonsterComboSkillDataByStageIndex((byte)(BattleProxy.instance.CurrentStageIndex + 1));
                    if (monsterComboSkillData != null)
                    {
                        tmpComboSkillInfo = new ComboSkillInfo();
                        tmpComboSkillInfo.data = ComboSkillData.GetComboSkillData(monsterComboSkillData.comboSkillId);
                        tmpComboSkillInfo.level = monsterComboSkillData.skillLevel;

                        // Monster combos name their members by formation position, so enemies are
                        // keyed by formulaIndex. Two enemies sharing a formulaIndex make Add
                        // throw.
                        Dictionary<byte, SoldierInstance> formulaIndex2SoldierInstanceDic = new Dictionary<byte, SoldierInstance>();
                        int length = BattleProxy.instance.EnemySoldierList.Count;
                        for (int i = 0; i < length; i++)
                        {
                            SoldierInstance si = BattleProxy.instance.EnemySoldierList[i];
                            formulaIndex2SoldierInstanceDic.Add((byte)si.BattleSoldierInfo.formulaIndex, si);
                        }

                        //组装tmpComboSkillInfo
                        length = 0;
                        // length is reused as the loop index over monsterPosArr, and length1 as
                        // its bound.
                        length1 = monsterComboSkillData.monsterPosArr.Length;
                        for (; length < length1; length++)
                        {
                            byte pos = monsterComboSkillData.monsterPosArr[length];

                            if (formulaIndex2SoldierInstanceDic.ContainsKey(pos))
                            {
                                tmpComboSkillInfo.senderSoldierList.Add(formulaIndex2SoldierInstanceDic[pos]);
                            }
                            else
                            {
                                // If any configured position has no enemy, for example because it
                                // is empty this stage, the whole combo is dropped. The fallback
                                // branch below then lists every enemy that has a DaZhao.
                                tmpComboSkillInfo = null;
                                break;
                            }
                        }

                        // With the combo intact, every other enemy that has a nonzero daZhaoId
                        // fires solo. Combo members never fire solo.
                        if (tmpComboSkillInfo != null)
                        {
                            _enemyComboSkillInfoList.Add(tmpComboSkillInfo);

                            SoldierInstance soldierInstance;
                            for (int i = 0, imax = BattleProxy.instance.EnemySoldierList.Count; i < imax; ++i)
                            {
                                soldierInstance = BattleProxy.instance.EnemySoldierList[i];

                                if (!tmpComboSkillInfo.senderSoldierList.Contains(soldierInstance) && 
                                    soldierInstance.BattleSoldierInfo.daZhaoId != 0)
                                {
                                    _enemyComboSkillInfoExceptList.Add(soldierInstance);
                                }
                            }
                        }
                        else
                        {
                            
                            // The combo was dropped, so every enemy with a DaZhao is a solo
                            // candidate.
                            SoldierInstance soldierInstance;
                            for (int i = 0, imax = BattleProxy.instance.EnemySoldierList.Count; i < imax; ++i)
                            {
                                soldierInstance = BattleProxy.instance.EnemySoldierList[i];

                                if (soldierInstance.BattleSoldierInfo.daZhaoId != 0)
                                {
                                    _enemyComboSkillInfoExceptList.Add(soldierInstance);
                                }
                            }
                            
                        }
                    }
                    else
                    {
                        
                        // No combo is configured for this stage, so every enemy with a DaZhao is a
                        // solo candidate.
                        SoldierInstance soldierInstance;
                        for (int i = 0, imax = BattleProxy.instance.EnemySoldierList.Count; i < imax; ++i)
                        {
                            soldierInstance = BattleProxy.instance.EnemySoldierList[i];

                            if (soldierInstance.BattleSoldierInfo.daZhaoId != 0)
                            {
                                _enemyComboSkillInfoExceptList.Add(soldierInstance);
                            }
                        }

                    }

                    break;

                case EMapSubType.Team:
                case EMapSubType.Pvp3:
                case EMapSubType.Arena:
                case EMapSubType.ArenaTeamP1:
                case EMapSubType.ArenaDoubleP1:
                case EMapSubType.ArenaDoubleP2:
                case EMapSubType.Match:
                case EMapSubType.Uncharted:
                // PvP-like sub types and any unlisted sub type build enemy combos with the same
                // CalComboSkillHero pass as the player side.
                default:

                    // New containers are created so the player mapping built above is not mixed
                    // with enemy ids.
                    tmpXmlIdList = new List<uint>();

                    tmpXmlId2SoldierInstanceDic = new Dictionary<uint, SoldierInstance>();
                    for (int i = 0, imax = BattleProxy.instance.EnemySoldierList.Count; i < imax; ++i)
                    {
                        tmpXmlIdList.Add(BattleProxy.instance.EnemySoldierList[i].BattleSoldierInfo.xmlId);
                        SoldierInstance soldier = BattleProxy.instance.EnemySoldierList[i];
                        tmpXmlId2SoldierInstanceDic.Add(soldier.BattleSoldierInfo.xmlId, soldier);
                    }

                    // Here the enemy except list is taken from unComboedHeroIdList directly,
                    // without filtering on daZhaoId. PlayDaZhao later ignores soldiers whose
                    // daZhaoId is 0.
                    HeroUtil.CalComboSkillHero(tmpXmlIdList, byte.MaxValue, out resultComboSkillDataList, out usedHeroIdList, out unComboedHeroIdList);
                    length1 = resultComboSkillDataList.Count;
                    for (int i = 0; i < length1; i++)
                    {
                        ComboSkillInfo comboSkillInfo = new ComboSkillInfo();
                        comboSkillInfo.data = resultComboSkillDataList[i];

                        int length2 = comboSkillInfo.data.heroArr.Length;
                        ushort tmpLevel;
                        for (int j = 0; j < length2; j++)
                        {
                            SoldierInstance tmpSi = tmpXmlId2SoldierInstanceDic[comboSkillInfo.data.heroArr[j]];
                            comboSkillInfo.senderSoldierList.Add(tmpSi);

                            tmpLevel = tmpSi.BattleSoldierInfo.GetLevelBySkillId(comboSkillInfo.data.skillID);
                            if (tmpLevel < comboSkillInfo.level)
                            {
                                comboSkillInfo.level = tmpLevel;
                            }
                        }

                        _enemyComboSkillInfoList.Add(comboSkillInfo);
                    }

                    tmpLength = unComboedHeroIdList.Count;
                    for (int i = 0; i < tmpLength; i++)
                    {
                        _enemyComboSkillInfoExceptList.Add(tmpXmlId2SoldierInstanceDic[unComboedHeroIdList[i]]);
                    }
                    break;
            }
        }

        /// <summary>
        /// Clears three of the four lists. StageStartHandler clears and rebuilds all four, so every
        /// list is current once the next stage starts.
        /// </summary>
        private void StageEndHandler(int stageIndex)
        {
            _myComboSkillInfoExceptList.Clear();
            _enemyComboSkillInfoList.Clear();
            _enemyComboSkillInfoExceptList.Clear();
        }

        /// <summary>
        /// Keeps the lists in step with deaths. A dead solo soldier is simply removed. When a combo
        /// member dies, every combo containing it is removed and the surviving partners move to the
        /// except list so they can still fire alone. For example, if A dies in combo [A, B], B
        /// joins the except list and the combo is gone.
        /// </summary>
        private void KillSoldierHandler(SoldierInstance si)
        {
            if (!si.BattleSoldierInfo.isEnemy)
            {
                _currentComboSkillInfoExceptList = _myComboSkillInfoExceptList;
                _currentComboSkillInfoList = _myComboSkillInfoList;
            }
            else
            {
                _currentComboSkillInfoExceptList = _enemyComboSkillInfoExceptList;
                _currentComboSkillInfoList = _enemyComboSkillInfoList;
            }

            // A soldier is either a solo candidate or a combo sender, so one of the two branches
            // handles it.
            if (_currentComboSkillInfoExceptList.Contains(si))
            {
                _currentComboSkillInfoExceptList.Remove(si);
            }
            else
            {
                // A while loop with manual indexing because RemoveAt shifts later items. i
                // advances only when nothing was removed.
                int i = 0;
                while (i < _currentComboSkillInfoList.Count)
                {
                    ComboSkillInfo comboSkillInfo = _currentComboSkillInfoList[i];
                    if (comboSkillInfo.senderSoldierList.Contains(si))
                    {
                        for (int j = 0, jmax = comboSkillInfo.senderSoldierList.Count; j < jmax; j++)
                        {
                            SoldierInstance tmpSi = comboSkillInfo.senderSoldierList[j];
                            // The Contains check keeps a soldier from being added twice when it
                            // was in more than one broken combo.
                            if (tmpSi != si && !_currentComboSkillInfoExceptList.Contains(tmpSi))
                            {
                                _currentComboSkillInfoExceptList.Add(tmpSi);
                            }
                        }

                        _currentComboSkillInfoList.RemoveAt(i);
                    }
                    else
                    {
                        i++;
                    }
                }
            }
            
        }

        #endregion

        /// <summary>
        /// Returns the first player soldier with this xmlId, but only when that soldier has full
        /// anger, is alive and has no restrictUI buff result. Otherwise it returns null without
        /// looking at later soldiers with the same id. Enemies are never searched.
        /// </summary>
        private SoldierInstance GetCanSkillSoldierInstance(uint soldierXmlId)
        {
            List<SoldierInstance> siList = BattleProxy.instance.MySoldierList;
            SoldierInstance si;
            float anger = GameData.GetGameData().angerMax;
            for (int i = 0, imax = siList.Count; i < imax; ++i)
            {
                si = siList[i];

                if (si == null)
                {
                    continue;
                }

                // Null soldiers and other ids are skipped. The first matching id decides the
                // result.
                if (si.BattleSoldierInfo.xmlId != soldierXmlId)
                {
                    continue;
                }

                if (si.BattleSoldierInfo == null)
                {
                    return null;
                }

                // Anger is compared with angerMax. For example, with angerMax 100 an anger of 99
                // yields null.
                if (si.BattleSoldierInfo.Anger < anger)
                {
                    return null;
                }

                if (si.BattleSoldierInfo.Hp <= 0)
                {
                    return null;
                }

                if (si.BuffEffect.GetBuffResultByType(EBuffResultType.restrictUI) != 0)
                {
                    return null;
                }

                // Every check passed, so this soldier can fire a skill now.
                return si;
            }

            return null;
        }

        /// <summary>
        /// 手动释放大招和组合技
        /// </summary>
        /// <param name="battleSoldierInfo"></param>
        public void PlayStrongSkill(List<BattleSoldierInfo> battleSoldierInfo)
        {
            if (!BattleProxy.instance.IsFighting)
            {
                return;
            }

            // In the tutorial step that requires a combo, a single-hero request is ignored.
            if (NewHandProxy.instance.newHandMustComboSkill && battleSoldierInfo.Count < 2)
            {
                return;
            }

            float anger = GameData.GetGameData().angerMax;
            List<uint> xmlIdList = new List<uint>();
            BattleSoldierInfo tmpBattleSoldierInfo;
            for (int i = 0, imax = battleSoldierInfo.Count; i < imax; ++i)
            {
                tmpBattleSoldierInfo = battleSoldierInfo[i];
                // Only living, full-anger soldiers are considered. The rest are dropped before
                // grouping.
                if (tmpBattleSoldierInfo == null || tmpBattleSoldierInfo.Hp <= 0 || tmpBattleSoldierInfo.Anger < anger)
                {
                    continue;
                }

                xmlIdList.Add(tmpBattleSoldierInfo.xmlId);
            }

            List<ComboSkillData> comboSkillDataList;
            List<uint> usedHeroIdList;
            List<uint> unComboedHeroIdList;
            // The grouping call is given 2 here, while stage setup passes byte.MaxValue. The
            // resulting combos are rebuilt below with fresh readiness checks.
            HeroUtil.CalComboSkillHero(xmlIdList, 2, out comboSkillDataList, out usedHeroIdList, out unComboedHeroIdList);

            // Heroes left out of any combo fire their DaZhao individually. Solo DaZhaos are
            // started before any combo.
            if (unComboedHeroIdList.Count > 0)
            {
                PlayDaZhaoList(unComboedHeroIdList);
            }

            if (comboSkillDataList.Count > 0)
            {
                List<ComboSkillInfo> comboSkillInfoList = new List<ComboSkillInfo>();
                ComboSkillInfo tmpComboSkillInfo;
                int length1;
                int length2;
                ushort tmpLevel;
                SoldierInstance tmpSI;
                bool isCanSkill;
                for (int i = 0, imax = comboSkillDataList.Count; i < imax; ++i)
                {
                    tmpComboSkillInfo = new ComboSkillInfo();
                    tmpComboSkillInfo.data = comboSkillDataList[i];

                    // Starting at ushort.MaxValue lets the minimum below settle on the weakest
                    // sender's level.
                    tmpComboSkillInfo.level = ushort.MaxValue;

                    length1 = tmpComboSkillInfo.data.heroArr.Length;
                    length2 = 0;
                    isCanSkill = true;
                    for (; length2 < length1; length2++)
                    {
                        // Each member is checked again through GetCanSkillSoldierInstance. One
                        // unready member discards the whole combo, including the senders already
                        // collected.
                        tmpSI = GetCanSkillSoldierInstance(tmpComboSkillInfo.data.heroArr[length2]);
                        if (tmpSI == null)
                        {
                            isCanSkill = false;
                            break;
                        }

                        tmpComboSkillInfo.senderSoldierList.Add(tmpSI);

                        tmpLevel = tmpSI.BattleSoldierInfo.GetLevelBySkillId(tmpComboSkillInfo.data.skillID);
                        if (tmpLevel < tmpComboSkillInfo.level)
                        {
                            tmpComboSkillInfo.level = tmpLevel;
                        }

                    }

                    if (isCanSkill)
                    {
                        comboSkillInfoList.Add(tmpComboSkillInfo);
                    }
                    
                }

                // Manual combos always go down the player animation path (isEnemy false).
                if (comboSkillInfoList.Count > 0)
                {
                    PlayComboSkillList(comboSkillInfoList, false);
                }
            }
        }

        /// <summary>
        /// 播放大招
        /// </summary>
        /// <param name="unComboedHeroIdList"></param>
        private void PlayDaZhaoList(List<uint> unComboedHeroIdList)
        {
            // While the combo intro animation runs, manual DaZhao requests are dropped.
            if (_isPlayingComboSkillAni)
            {
                return;
            }

            // A null from GetCanSkillSoldierInstance is fine here, because PlayDaZhao returns
            // early on null.
            for (int i = 0, imax = unComboedHeroIdList.Count; i < imax; ++i)
            {
                SoldierInstance instance = GetCanSkillSoldierInstance(unComboedHeroIdList[i]);
                PlayDaZhao(instance, false);
            }
        }

        /// <summary>
        /// Callback for the first tutorial story. It refills anger, unpauses everyone and replays
        /// the DaZhao that was held back. Because _firstNewHandDaZhaoSI is still set during the
        /// replay, PlayDaZhao takes its else branch and fires normally.
        /// </summary>
        private void FirstNewHandBeforeDaZhaoStroyEnd()
        {
            NewHandController.instance.ShowMask(true);
            NewHandController.instance.SetMaskAlpha(0.01f);
            // PlayDaZhao zeroed this soldier's anger when it held the skill back, so anger is
            // restored before firing.
            _firstNewHandDaZhaoSI.BattleSoldierInfo.Anger = GameData.GetGameData().angerMax;
            PauseAllHeroAndEnemy(false);
            // The field is cleared only after the call, because PlayDaZhao relies on it being
            // non-null to skip the story branch this time.
            PlayDaZhao(_firstNewHandDaZhaoSI, true);
            _firstNewHandDaZhaoSI = null;

        }

        /// <summary>
        /// Callback for the second tutorial story, started from StopDaZhao. It resumes the battle
        /// and then notifies the subscriber.
        /// </summary>
        private void FirstNewHandAfterDaZhaoStroyEnd()
        {
            PauseAllHeroAndEnemy(false);
            if (firstNewHandAfterDaZhaoStroyEndAction != null)
            {
                firstNewHandAfterDaZhaoStroyEndAction();
            }
        }

        /// <summary>
        /// Sets IsPause on every soldier on both sides. This is separate from Time.timeScale, which
        /// other code drives.
        /// </summary>
        public void PauseAllHeroAndEnemy(bool pause)
        {
            SoldierInstance tmpSi;
            for (int i = 0, imax = BattleProxy.instance.MySoldierList.Count; i < imax; ++i)
            {
                tmpSi = BattleProxy.instance.MySoldierList[i];
                tmpSi.IsPause = pause;
            }

            for (int i = 0, imax = BattleProxy.instance.EnemySoldierList.Count; i < imax; ++i)
            {

                tmpSi = BattleProxy.instance.EnemySoldierList[i];
                tmpSi.IsPause = pause;
            }
        }

        /// <summary>
        /// Starts one soldier's DaZhao. Time freezes at scale 0, the soldier's anger is spent, and
        /// _daZhaoPlayingNum goes up, and StopDaZhao must bring it back down. Restricted soldiers,
        /// soldiers already in a strong skill and soldiers without a daZhaoId are ignored.
        /// </summary>
        private void PlayDaZhao(SoldierInstance soldierInstance, bool isEnemy)
        {
            if (soldierInstance == null)
            {
                return;
            }

            // A nonzero restrictUI buff result blocks the DaZhao. The soldier keeps its anger and
            // can try again in a later frame.
            if (soldierInstance.BuffEffect.GetBuffResultByType(EBuffResultType.restrictUI) != 0)
            {
                return;
            }

            // A soldier already playing any strong skill cannot start another.
            if (soldierInstance.EStrongSkillType != EStrongSkillType.Null)
            {
                return;
            }

            if (soldierInstance.BattleSoldierInfo.daZhaoId == 0)
            {
                return;
            }

            // Tutorial special case for one specific soldier id in the first tutorial battle. The
            // first trigger plays a story instead of the skill.
            if (NewHandProxy.instance.isFirstNewHandBattle && soldierInstance.BattleSoldierInfo.xmlId == 700000006u)
            {//播放指引剧情帮助新手放大招
                // First trigger: anger is zeroed so Update does not fire again, everything is
                // paused, and the story's end callback replays the skill.
                if (_firstNewHandDaZhaoSI == null)
                {
                    _firstNewHandDaZhaoSI = soldierInstance;
                    _firstNewHandDaZhaoSI.BattleSoldierInfo.Anger = 0;
                    PauseAllHeroAndEnemy(true);
                    StoryController.instance.PlayStory(70000006u, FirstNewHandBeforeDaZhaoStroyEnd);

                    return;
                }
                else
                {
                    // Second pass, coming from FirstNewHandBeforeDaZhaoStroyEnd: the hold is
                    // cleared and the DaZhao proceeds as normal.
                    _firstNewHandDaZhaoSI = null;
                }
            }

            // Counted before the skill starts so Update stays idle from this frame onward.
            _daZhaoPlayingNum++;

            //播放标记
            SkillData skillData = SkillData.GetSkillData(soldierInstance.BattleSoldierInfo.daZhaoId);
            soldierInstance.SoldierHeadView.FlyDaZhaoSkill(Language.GetLanguageById(skillData.nameWordsId));

            // ChangeAnger with the negated current anger spends all of it. For example, anger 100
            // becomes 0.
            soldierInstance.ChangeAnger(-soldierInstance.BattleSoldierInfo.Anger);
            // Battle time stops while the DaZhao plays. StopDaZhao restores it when the last one
            // ends.
            Time.timeScale = 0f;
            soldierInstance.PlayStrongSkill(soldierInstance.BattleSoldierInfo.daZhaoId, soldierInstance.BattleSoldierInfo.GetLevelBySkillId(soldierInstance.BattleSoldierInfo.daZhaoId), EStrongSkillType.DaZhao);

            SoundMgr.PlayEff(soldierInstance.gameObject, soldierInstance.BattleSoldierInfo.soundEx);

            // Notifies views after the skill has started.
            if (playDaZhaoAction != null)
            {
                playDaZhaoAction(soldierInstance);
            }
        }

        /// <summary>
        /// Ends a DaZhao. Calls for soldiers not in a DaZhao are ignored, which keeps
        /// _daZhaoPlayingNum balanced with PlayDaZhao. When the count reaches zero, the camera
        /// effects and time scale are restored, and any cached combo is fired from its first
        /// sender.
        /// </summary>
        public void StopDaZhao(SoldierInstance soldierInstance)
        {
            if (soldierInstance.EStrongSkillType != EStrongSkillType.DaZhao)
            {
                return;
            }

            soldierInstance.StopStrongSkill();
            // The count is clamped at zero below so it cannot go negative.
            _daZhaoPlayingNum--;
            if (_daZhaoPlayingNum <= 0)
            {
                _daZhaoPlayingNum = 0;
                BattleCameraController.instance.BlackCamera(false);
                BattleCameraController.instance.HighLightTransfrom(BattleProxy.instance.enemySoldierRoot, false);
                BattleCameraController.instance.HighLightTransfrom(BattleProxy.instance.mySoldierRoot, false);
                // A battle paused by BattleProxy keeps its frozen time scale. Otherwise the battle
                // speed is restored.
                if (!BattleProxy.instance.Pause)
                {
                    Time.timeScale = BattleProxy.instance.CurrentSpeed;
                }
                // Combos cached while this DaZhao ran fire now from senderSoldierList[0], at the
                // stored level.
                if (_cacheComboSkillInfoList != null)
                {
                    for (int i = 0, imax = _cacheComboSkillInfoList.Count; i < imax; ++i)
                    {
                        ComboSkillInfo comboSkillInfo = _cacheComboSkillInfoList[i];

                        comboSkillInfo.senderSoldierList[0].PlayStrongSkill(comboSkillInfo.data.skillID, comboSkillInfo.level, EStrongSkillType.Combo);
                    }
                }
                
            }

            if (stopDaZhaoAction != null)
            {
                stopDaZhaoAction(soldierInstance);
            }

            // Tutorial follow-up for the same soldier id: pause everyone, hide the mask and play
            // the second story. FirstNewHandAfterDaZhaoStroyEnd resumes the battle.
            if (NewHandProxy.instance.isFirstNewHandBattle && soldierInstance.BattleSoldierInfo.xmlId == 700000006u)
            {
                PauseAllHeroAndEnemy(true);
                NewHandController.instance.ShowMask(false);
                NewHandController.instance.SetMaskAlphaDefault();
                StoryController.instance.PlayStory(70000007u, FirstNewHandAfterDaZhaoStroyEnd);
            }
        }

        /// <summary>
        /// Entry point for every combo release, automatic or manual. It freezes time, sets both
        /// combo flags, caches at most two combos and pauses soldiers currently in a DaZhao. It
        /// then starts the player or enemy intro. Calls made while a combo is in progress are
        /// ignored.
        /// </summary>
        private void PlayComboSkillList(List<ComboSkillInfo> comboSkillInfoList, bool isEnemy)
        {
            if (_isPlayingComboSkill)
            {
                return;
            }

            if (playComboSkillActoin != null)
            {
                playComboSkillActoin(isEnemy);
            }

            // Time stays at scale 0 until StopComboSkill or StopDaZhao restores it.
            Time.timeScale = 0f;
            _isPlayingComboSkill = true;
            _isPlayingComboSkillAni = true;
            // The list is copied so later trimming and StopComboSkill removals do not change the
            // caller's list.
            _cacheComboSkillInfoList = new List<ComboSkillInfo>(comboSkillInfoList);
            // Only the first two combos are kept, matching the one- and two-slot layouts in
            // PlayComboAni2. For example, three ready combos leave two.
            while (_cacheComboSkillInfoList.Count > 2)
            {
                _cacheComboSkillInfoList.RemoveAt(_cacheComboSkillInfoList.Count - 1);
            }
            // A DaZhao already in progress is paused so the combo plays over it. StopComboSkill
            // unpauses it.
            SoldierInstance si;
            for (int i = 0, imax = BattleProxy.instance.MySoldierList.Count; i < imax; i++)
            {
                si = BattleProxy.instance.MySoldierList[i];
                if (si.EStrongSkillType == EStrongSkillType.DaZhao)
                {
                    si.IsPause = true;
                }
            }

            for (int i = 0, imax = BattleProxy.instance.EnemySoldierList.Count; i < imax; i++)
            {
                si = BattleProxy.instance.EnemySoldierList[i];
                if (si.EStrongSkillType == EStrongSkillType.DaZhao)
                {
                    si.IsPause = true;
                }
            }

            // Player combos open the ComboSkillEff1 UI. Enemy combos show head-text only.
            if (!isEnemy)
            {
                PlayComboAni1();
            }
            else
            {
                PlayComboAni1ForMonster();
            }
        }

        /// <summary>
        /// Enemy intro: each sender shows the combo name above its head, and its animator switches
        /// to unscaled time so it keeps animating at time scale 0. After 1.1 seconds the end
        /// callback goes on to the combo scene.
        /// </summary>
        private void PlayComboAni1ForMonster()
        {

            ComboSkillInfo comboSkillInfo;
            SoldierInstance si;

            for (int i = 0, imax = _cacheComboSkillInfoList.Count; i < imax; ++i)
            {
                comboSkillInfo = _cacheComboSkillInfoList[i];

                for (int j = 0, jmax = comboSkillInfo.senderSoldierList.Count; j < jmax; ++j)
                {
                    si = comboSkillInfo.senderSoldierList[j];

                    si.SoldierHeadView.FlyComboSkill(Language.GetLanguageById(10310201, Language.GetLanguageById(comboSkillInfo.data.nameWordID)));

                    // Undone in PlayComboAni1ForMonsterEnd.
                    si.SetAnimatorUpdateMode(AnimatorUpdateMode.UnscaledTime);
                }
            }

            // The delayed call runs on this component's gameObject.
            DelayDoSomething.Begin(1.1f, gameObject, PlayComboAni1ForMonsterEnd);

        }

        /// <summary>
        /// Restores normal animator timing, turns off highlighting on both soldier roots and moves
        /// on to PlayComboAni2.
        /// </summary>
        private void PlayComboAni1ForMonsterEnd(object param)
        {
            ComboSkillInfo comboSkillInfo;
            SoldierInstance si;
            for (int i = 0, imax = _cacheComboSkillInfoList.Count; i < imax; ++i)
            {
                comboSkillInfo = _cacheComboSkillInfoList[i];

                for (int j = 0, jmax = comboSkillInfo.senderSoldierList.Count; j < jmax; ++j)
                {
                    si = comboSkillInfo.senderSoldierList[j];

                    si.SetAnimatorUpdateMode(AnimatorUpdateMode.Normal);
                }
            }
            BattleCameraController.instance.HighLightTransfrom(BattleProxy.instance.enemySoldierRoot, false);
            BattleCameraController.instance.HighLightTransfrom(BattleProxy.instance.mySoldierRoot, false);
            // Enemy combos share the same scene and firing path as player combos from here on.
            PlayComboAni2();
        }

        /// <summary>
        /// Player intro: opens ComboSkillEff1 with the cached combos and continues when it reports
        /// the end. It does nothing if the combo was stopped first.
        /// </summary>
        private void PlayComboAni1()
        {
            if (!_isPlayingComboSkill)
            {
                return;
            }

            _comboEff1 = UIMgr.instance.Open<ComboSkillEff1>(ComboSkillEff1.PrefabPath);
            _comboEff1.PlayComboSkill(_cacheComboSkillInfoList);
            // Unsubscribed in PlayComboAni1End so a reused UI instance does not call back twice.
            _comboEff1.onEndAction += PlayComboAni1End;
        }

        /// <summary>
        /// Drops the UI reference and goes on to the combo scene.
        /// </summary>
        private void PlayComboAni1End()
        {
            _comboEff1.onEndAction -= PlayComboAni1End;
            _comboEff1 = null;
            PlayComboAni2();
        }

        /// <summary>
        /// Builds the combo scene: instantiates ComboSkillEff2 under the effect root, clears its
        /// slots and places each combo's effect and display models. It waits for the scene's
        /// FxEventDispatcher end event. With showComboAni off, the combos fire at once and
        /// _isPlayingComboSkillAni stays set until StopComboSkill clears it.
        /// </summary>
        private void PlayComboAni2()
        {
            if (!_isPlayingComboSkill)
            {
                return;
            }

            // ComboNum tells the scene whether to use the single-combo or the two-combo layout.
            if (showComboAni)
            {
                GameObject tmpRes2 = GameBase.ResMgr.ResMgr.instance.Load<GameObject>(ComboSkillEff2.PrefabPath);
                GameObject resultObj = (GameObject)Instantiate(tmpRes2);
                resultObj.transform.SetParent(BattleProxy.instance.effectRoot, false);
                _comboEff2 = resultObj.GetComponent<ComboSkillEff2>();

                int comboNum = _cacheComboSkillInfoList.Count;
                _comboEff2.ComboNum = comboNum;

                // Children of every slot are destroyed first so no models or effects remain from a
                // previous combo.
                BattleResMgr.instance.DestroyChildren(_comboEff2.heroModelParent1_1);
                BattleResMgr.instance.DestroyChildren(_comboEff2.heroModelParent2_1);
                BattleResMgr.instance.DestroyChildren(_comboEff2.heroModelParent2_2);

                BattleResMgr.instance.DestroyChildren(_comboEff2.configEffParent1_1);
                BattleResMgr.instance.DestroyChildren(_comboEff2.configEffParent2_1);
                BattleResMgr.instance.DestroyChildren(_comboEff2.configEffParent2_2);

                Transform heroModelTransform;
                Transform configEffTransform;

                for (int i = 0; i < comboNum; i++)
                {
                    ComboSkillInfo comboSkillInfo = _cacheComboSkillInfoList[i];
                    int heroNum = comboSkillInfo.senderSoldierList.Count;
                    // Centres the senders two units apart. For example, 2 heroes sit at x = -1 and
                    // 1, and 3 heroes at -2, 0 and 2.
                    float positionX = -(heroNum - 1) * 1f;

                    // One combo uses the _1_1 slots, and two combos use _2_1 and _2_2. The last
                    // else falls back to _1_1 for any index beyond 1, which the two-entry cap in
                    // PlayComboSkillList normally prevents.
                    if (comboNum == 1)
                    {
                        heroModelTransform = _comboEff2.heroModelParent1_1;
                        configEffTransform = _comboEff2.configEffParent1_1;
                    }
                    else if (i == 0)
                    {
                        heroModelTransform = _comboEff2.heroModelParent2_1;
                        configEffTransform = _comboEff2.configEffParent2_1;
                    }
                    else if (i == 1)
                    {
                        heroModelTransform = _comboEff2.heroModelParent2_2;
                        configEffTransform = _comboEff2.configEffParent2_2;
                    }
                    else
                    {
                        heroModelTransform = _comboEff2.heroModelParent1_1;
                        configEffTransform = _comboEff2.configEffParent1_1;
                    }

                    // The effect is loaded from the "eff/" folder by the combo's effectRes. If it
                    // is missing, only the hero models are shown.
                    GameObject particlePrefab = BattleResMgr.instance.GetResource("eff/" + comboSkillInfo.data.effectRes);
                    if (particlePrefab != null)
                    {
                        particlePrefab.transform.SetParent(configEffTransform, false);
                        // OnEnable is called by hand on the slot's ignore-time-scale components
                        // after the effect is attached. The whole slot subtree is then moved onto
                        // the slot's layer.
                        configEffTransform.GetComponent<AnimatorIgnoreTimeScale>().OnEnable();
                        configEffTransform.GetComponent<ParticleSystemIngoreTimeScale>().OnEnable();
                        TransformUtil.SetLayerRecursion(configEffTransform, configEffTransform.gameObject.layer);
                    }

                    SoldierInstance soldierInstance;
                    SoldierInstance showSI;
                    for (int k = 0; k < heroNum; k++)
                    {
                        soldierInstance = comboSkillInfo.senderSoldierList[k];
                        // Display-only copies of the senders built from their BattleSoldierInfo.
                        // The real soldiers stay where they are.
                        showSI = SoldierInstance.CreateSoldierInstance(soldierInstance.BattleSoldierInfo, "simple_hero");
                        showSI.SoldierHeadView.ShowHpBar(false, soldierInstance.BattleSoldierInfo.isEnemy, soldierInstance.BattleSoldierInfo.monsterData != null && soldierInstance.BattleSoldierInfo.monsterData.isBoss);
                        showSI.SoldierHeadView.ShowNameLabel(false);
                        showSI.transform.SetParent(heroModelTransform, false);
                        TransformUtil.SetLayerRecursion(showSI.transform, heroModelTransform.gameObject.layer);
                        // Each copy is offset by 2 * k from the centred start computed above.
                        showSI.transform.localPosition = new Vector3(positionX + 2 * k, 0, 0);
                        // Time is frozen at scale 0, so the copies must ignore time scale for
                        // "combo_skill" to animate.
                        showSI.IgnoreTimeScale = true;
                        showSI.PlayAni("combo_skill");
                        SoundMgr.PlayEff(soldierInstance.gameObject, soldierInstance.BattleSoldierInfo.soundEx);
                    }
                }

                // The scene's end event drives PlayComboAni2End.
                FxEventDispatcher groupComboSkillDispatcher = _comboEff2.GetComponentInChildren<FxEventDispatcher>();
                groupComboSkillDispatcher.onFxEndAction += PlayComboAni2End;
            }
            else
            {
                // With the scene turned off, the cached combos fire straight away.
                PlayComboSkillListReal();
            }
        }

        /// <summary>
        /// Scene finished: notifies views, clears the animation flag, unsubscribes, destroys the
        /// scene and fires the combos. _isPlayingComboSkill stays set until StopComboSkill empties
        /// the cache.
        /// </summary>
        private void PlayComboAni2End(FxEventDispatcher fxEventDispatcher)
        {
            if (stopComboSkillActoin != null)
            {
                stopComboSkillActoin();
            }
            // Clearing this lets PlayDaZhaoList accept manual DaZhao requests again while the
            // combo skills themselves play.
            _isPlayingComboSkillAni = false;
            fxEventDispatcher.onFxEndAction -= PlayComboAni2End;
            // Only the scene object is destroyed here. The cached combo list stays for firing.
            Destroy(_comboEff2.gameObject);
            PlayComboSkillListReal();
        }

        /// <summary>
        /// Fires each cached combo. Every sender's anger is spent, and the first sender still alive
        /// plays the combo skill. If all senders are dead, StopComboSkill is called with the last
        /// one, which removes that combo and may end the whole sequence.
        /// </summary>
        private void PlayComboSkillListReal()
        {
            if (_cacheComboSkillInfoList != null)
            {
                // Iterates over a copy because StopComboSkill can remove entries from
                // _cacheComboSkillInfoList during the loop.
                List<ComboSkillInfo> tmpComboSkillInfoList = new List<ComboSkillInfo>(_cacheComboSkillInfoList);
                ComboSkillInfo comboSkillInfo;
                SoldierInstance si = null;
                bool isDaZhao;
                for (int i = 0, imax = tmpComboSkillInfoList.Count; i < imax; ++i)
                {
                    comboSkillInfo = tmpComboSkillInfoList[i];
                    si = null;
                    isDaZhao = false;
                    for (int j = 0, jmax = comboSkillInfo.senderSoldierList.Count; j < jmax; ++j)
                    {
                        si = comboSkillInfo.senderSoldierList[j];
                        // Anger is spent for every sender, including dead ones, before choosing
                        // who fires.
                        si.ChangeAnger(-si.BattleSoldierInfo.Anger);
                        // isDaZhao here only marks that one sender has already fired. For senders
                        // [dead A, B, C], B fires and C does not.
                        if (!isDaZhao && !si.Dead)
                        {
                            isDaZhao = true;
                            si.PlayStrongSkill(comboSkillInfo.data.skillID, comboSkillInfo.level, EStrongSkillType.Combo);
                        }
                        
                    }

                    // Nobody could fire, so the combo is closed now. Otherwise it would never
                    // reach StopComboSkill.
                    if (!isDaZhao)
                    {
                        StopComboSkill(si);
                    }
                    
                }
            }
        }


        /// <summary>
        /// Looks up a cached combo by skill id. It returns the first match, or null when nothing is
        /// cached or no combo matches.
        /// </summary>
        public ComboSkillInfo GetComboSkillInfo(uint skillId)
        {
            if (_cacheComboSkillInfoList != null)
            {
                ComboSkillInfo comboSkillInfo;
                for (int i = 0, imax = _cacheComboSkillInfoList.Count; i < imax; ++i)
                {
                    comboSkillInfo = _cacheComboSkillInfoList[i];
                    if (comboSkillInfo.data.skillID == skillId)
                    {
                        return comboSkillInfo;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Ends the first cached combo that contains this soldier. All its senders lose their anger
        /// and stop their strong skill, and the combo is removed. Once the cache is empty, the
        /// whole combo sequence is wound down.
        /// </summary>
        public void StopComboSkill(SoldierInstance soldierInstance)
        {
            if (!_isPlayingComboSkill || _cacheComboSkillInfoList == null)
            {
                return;
            }

            ComboSkillInfo comboSkillInfo;
            for (int i = 0, imax = _cacheComboSkillInfoList.Count; i < imax; ++i)
            {
                comboSkillInfo = _cacheComboSkillInfoList[i];
                // Only the first combo containing the soldier is handled. The loop breaks right
                // after the removal, so the changed list is not indexed again.
                if (!comboSkillInfo.senderSoldierList.Contains(soldierInstance))
                {
                    continue;
                }

                SoldierInstance si;
                for (int j = 0, jmax = comboSkillInfo.senderSoldierList.Count; j < jmax; ++j)
                {
                    si = comboSkillInfo.senderSoldierList[j];
                    si.ChangeAnger(-si.BattleSoldierInfo.Anger);
                    si.StopStrongSkill();
                }

                // If the soldier is in no cached combo, nothing is removed, but the empty-cache
                // check below still runs.
                _cacheComboSkillInfoList.RemoveAt(i);
                break;
            }

            // Wind-down after the last combo: the cache is dropped, the time scale is restored
            // unless the battle is paused, both flags are cleared and DaZhao soldiers paused by
            // PlayComboSkillList are resumed.
            if (_cacheComboSkillInfoList.Count == 0)
            {
                _cacheComboSkillInfoList = null;
                // As in StopDaZhao, a paused battle keeps its frozen time scale.
                if (!BattleProxy.instance.Pause)
                {
                    Time.timeScale = BattleProxy.instance.CurrentSpeed;
                }
                _isPlayingComboSkill = false;
                _isPlayingComboSkillAni = false;

                SoldierInstance si;
                // daZhaoPause becomes true if any soldier on either side is still in a DaZhao. In
                // that case the camera reset is left to StopDaZhao.
                bool daZhaoPause = false;
                for (int i = 0, imax = BattleProxy.instance.MySoldierList.Count; i < imax; i++)
                {
                    si = BattleProxy.instance.MySoldierList[i];
                    if (si.EStrongSkillType == EStrongSkillType.DaZhao)
                    {
                        if (!daZhaoPause)
                        {
                            daZhaoPause = true;
                        }
                        si.IsPause = false;
                    }
                }

                for (int i = 0, imax = BattleProxy.instance.EnemySoldierList.Count; i < imax; i++)
                {
                    si = BattleProxy.instance.EnemySoldierList[i];
                    if (si.EStrongSkillType == EStrongSkillType.DaZhao)
                    {
                        if (!daZhaoPause)
                        {
                            daZhaoPause = true;
                        }
                        si.IsPause = false;
                    }
                }

                // The camera is reset here only when no DaZhao remains to reset it later.
                if (!daZhaoPause)
                {
                    BattleCameraController.instance.BlackCamera(false);
                    BattleCameraController.instance.HighLightTransfrom(BattleProxy.instance.enemySoldierRoot, false);
                    BattleCameraController.instance.HighLightTransfrom(BattleProxy.instance.mySoldierRoot, false);
                }

                // The second stop notification. PlayComboAni2End also sends one when the scene
                // ends.
                if (stopComboSkillActoin != null)
                {
                    stopComboSkillActoin();
                }
            }
        }
        
    }
}
