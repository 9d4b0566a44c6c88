/*
 * Three behaviour-tree actions drive a soldier through one attack cycle: BattleReady waits for the
 * battle to start, Find picks the next skill and its receivers, and Attack plays that skill out
 * over time. Find stores the chosen receivers on the skill instance, and Attack later reads
 * Context.SkillInstance for its skill data and receiver list. Attack runs one frame-by-frame
 * timeline whose events (release effect, sounds, camera shakes, hits, end of the black-screen
 * span) each fire once when the elapsed time reaches their configured delay. Attack also calls
 * Find's static helpers to choose which soldiers to highlight during a black-screen skill.
 */
using GameBase.BT;
using GameBase.BT.Actions;
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.Model;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Mgr;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Battle.Soldier.AI
{
    // class Attack ****************************************************************************************************************
    public class Attack : Action<SoldierInstance>
    {
        #region private
        /// <summary>
        /// Skill being played, copied from the context's skill instance in OnStart; a null value
        /// makes OnUpdate fail.
        /// </summary>
        SkillData _skillData;
        /// <summary>
        /// Seconds elapsed since OnStart, summed from the deltaTime values passed to OnUpdate.
        /// </summary>
        float _time;
        bool _releasedEff;
        /// <summary>
        /// Count of camera shakes already played, which is also the pair index into
        /// shakeDelayTimeArr; byte.MaxValue marks that all shakes are done.
        /// </summary>
        byte _shakedCameraNum;
        /// <summary>
        /// Index of the next entry in delayTimeHitReceiverArr; byte.MaxValue marks that all hits
        /// are done.
        /// </summary>
        byte _hitedReceiverNum;
        bool _playedSkillSound;
        /// <summary>
        /// Time at which the black-screen span of a big or combination skill ends; zero means no
        /// span is pending, and the action cannot succeed while it is non-zero.
        /// </summary>
        float _strongSkillAniTime;
        /// <summary>
        /// Minimum run time of the action in seconds, from the soldier's base interval and attack
        /// speed.
        /// </summary>
        float _atkInterval;
        #endregion

        #region constructor
        public Attack()
        {
        }
        #endregion

        #region override
        protected override ENodeStatus OnStart()
        {
            // A non-zero restrictAtk buff result stops the attack before any state is touched or
            // any animation starts.
            if (Context.BuffEffect.GetBuffResultByType(EBuffResultType.restrictAtk) != 0)
                return ENodeStatus.Failure;

            _time = 0;
            _releasedEff = false;
            _shakedCameraNum = 0;
            _hitedReceiverNum = 0;

            _skillData = Context.SkillInstance.skillData;

            // The speed is cast to uint before BattleUtil.CalAtkInterval combines it with the base
            // interval.
            _atkInterval = BattleUtil.CalAtkInterval(Context.BattleSoldierInfo.baseAtkInterval,
                (uint) Context.BattleSoldierInfo.propertyData.baseAtkSpeed);

            // Turning toward a target only happens when there is at least one receiver; otherwise
            // the soldier keeps its current facing.
            if (Context.SkillInstance.ReceiverList != null && Context.SkillInstance.ReceiverList.Count > 0)
            {
                SoldierInstance receiver = Context.SkillInstance.ReceiverList[0];

                // True when the first receiver is on the opposite side to the attacker, for
                // example a friendly soldier attacking an enemy.
                if (receiver.BattleSoldierInfo.isEnemy && !Context.BattleSoldierInfo.isEnemy
                    || !receiver.BattleSoldierInfo.isEnemy && Context.BattleSoldierInfo.isEnemy)
                {
                    // GetMinDistance writes a soldier from the receiver list into receiver through
                    // its out parameter, and the attacker then faces that soldier rather than
                    // simply the first entry.
                    BattleUtil.GetMinDistance(Context, Context.SkillInstance.ReceiverList, out receiver);

                    Context.transform.LookAt(receiver.transform);
                }
                else if (Context.BuffEffect.GetBuffResultByType(EBuffResultType.reverseFriendEnemy) != 0 &&
                    Context.SkillInstance.skillData.eSkillReceiverFilter1 == ESkillReceiverFilter1.Enemy)
                {
                    BattleUtil.GetMinDistance(Context, Context.SkillInstance.ReceiverList, out receiver);

                    Context.transform.LookAt(receiver.transform);
                }
            }

            // Non-null only for skill types that darken the screen; the list holds the soldiers
            // who cast the skill and who must stay highlighted.
            List<SoldierInstance> blackSoldierList = null;

            switch (Context.SkillInstance.skillData.eSkillType)
            {
                case ESkillType.Combination:
                    blackSoldierList = new List<SoldierInstance>();
                    // For a combination skill all of its senders are highlighted; when no combo
                    // info is found, the list stays empty but the screen still darkens.
                    ComboSkillInfo comboSkillInfo = BattleComboController.instance.GetComboSkillInfo(Context.SkillInstance.skillData.id);
                    if (comboSkillInfo != null)
                        blackSoldierList.AddRange(comboSkillInfo.senderSoldierList);
                    break;
                case ESkillType.DaZhao:
                    blackSoldierList = new List<SoldierInstance>();
                    blackSoldierList.Add(Context);
                    break;
            }

            if (blackSoldierList != null)
            {
                BattleCameraController.instance.BlackCamera(true);

                // A copy is filtered because FilterReceiverBySkillRange clears and appends to the
                // list it is given, and the skill instance's own receiver list must stay as Find
                // chose it.
                List<SoldierInstance> receiverList = new List<SoldierInstance>(Context.SkillInstance.ReceiverList);
                Find.FilterReceiverBySkillRange(Context, Context.SkillInstance.skillData, receiverList);

                // A set is used so a soldier that is both a receiver and a sender or buff target
                // is highlighted only once.
                HashSet<SoldierInstance> highLightSoldierSet = new HashSet<SoldierInstance>();
                for (int i = 0, imax = receiverList.Count; i < imax; i++)
                {
                    highLightSoldierSet.Add(receiverList[i]);
                }
                for (int i = 0, imax = blackSoldierList.Count; i < imax; i++)
                {
                    highLightSoldierSet.Add(blackSoldierList[i]);
                }
                // Buff targets are added so that soldiers affected by the skill's buffs also stay
                // lit; sender and receiver targets add nothing here because those soldiers come
                // from the other two lists.
                if (Context.SkillInstance.skillData.skillBuffConfArr != null)
                {
                    List<SoldierInstance> buffTargetList = new List<SoldierInstance>();
                    for (int n = 0, nmax = _skillData.skillBuffConfArr.Length; n < nmax; n++)
                    {
                        SkillData.SkillBuffConf config = _skillData.skillBuffConfArr[n];

                        switch (config.eBuffTargetType)
                        {
                            case EBuffTargetType.sender:
                                break;
                            case EBuffTargetType.allPartner:
                                buffTargetList.AddRange(BattleProxy.instance.GetPartnerSoldierList(Context));
                                break;
                            case EBuffTargetType.allOpponent:
                                buffTargetList.AddRange(BattleProxy.instance.GetOpponentSoldierList(Context));
                                break;
                            case EBuffTargetType.receiver:
                                break;
                            default:
                                break;
                        }
                    }
                    for (int k = 0, kmax = buffTargetList.Count; k < kmax; k++)
                    {
                        highLightSoldierSet.Add(buffTargetList[k]);
                    }
                }

                foreach (var soldier in highLightSoldierSet)
                {
                    BattleCameraController.instance.HighLightTransfrom(soldier.transform, true);
                }
            }

            // Combination skills do not start the sender's animation here; every other skill type
            // plays its animation at once.
            if (_skillData.eSkillType != ESkillType.Combination)
            {
                Context.PlayAni(_skillData.aniName);
            }
            Context.SkillInstance.PlayChantEff();

            // Both black-screen skill types pass the negative of the current anger to ChangeAnger
            // and arm the black-screen end time; other skill types leave _strongSkillAniTime as it
            // was.
            switch (_skillData.eSkillType)
            {
                case ESkillType.DaZhao:
                    Context.ChangeAnger(-Context.BattleSoldierInfo.Anger, false, false);
                    _strongSkillAniTime = _skillData.spanTimeBalckScreen;
                    break;
                case ESkillType.Combination:
                    Context.ChangeAnger(-Context.BattleSoldierInfo.Anger, false, false);
                    _strongSkillAniTime = _skillData.spanTimeBalckScreen;
                    break;
            }

            // Running one zero-length update lets events whose delay is zero fire on the same
            // frame the attack starts.
            return OnUpdate(0);
        }
        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            // _time is NaN after OnReset until OnStart sets it to zero; while it is NaN every time
            // comparison below is false.
            _time += deltaTime;

            // A soldier that dies mid-attack ends the action with Failure, so no later hits or
            // sounds from this attack are played.
            if (Context.Dead || _skillData == null)
                return ENodeStatus.Failure;

            // The release effect plays once; the attack sound then plays with a chance of
            // randomSndAtk percent, since Next(0, 100) yields 0 to 99.
            if (!_releasedEff && _time >= _skillData.delayTimeReleaseEff)
            {
                _releasedEff = true;
                Context.SkillInstance.PlayReleaseEff();

                if (BattleProxy.instance.Random.Next(0, 100) < GameData.GetGameData().randomSndAtk)
                {
                    SoundMgr.PlayEff(Context.gameObject, Context.BattleSoldierInfo.soundAtk);
                }
            }

            // The skill sound is gated the same way, once per attack, with a chance of
            // randomSndSkill percent.
            if (!_playedSkillSound && _time >= _skillData.delayTimeSkillSound)
            {
                _playedSkillSound = true;

                if (BattleProxy.instance.Random.Next(0, 100) < GameData.GetGameData().randomSndSkill)
                {
                    SoundMgr.PlayEff(Context.gameObject, _skillData.soundSkill);
                }
            }

            // camera shake update
            if (_skillData.shakeDelayTimeArr != null && _shakedCameraNum != byte.MaxValue && _shakedCameraNum * 2 + 1 < _skillData.shakeDelayTimeArr.Length && _time >= _skillData.shakeDelayTimeArr[_shakedCameraNum * 2])
            {
                // The array holds pairs of delay and a value passed to ShakeCamera. With four
                // entries [0.2, a, 0.5, b], shake a fires at 0.2s and the count becomes 1, shake b
                // fires at 0.5s and the count becomes 2, and since 2*2 >= 4 the count is set to
                // byte.MaxValue. A trailing unpaired entry is never used.
                BattleCameraController.instance.ShakeCamera(_skillData.shakeDelayTimeArr[_shakedCameraNum * 2 + 1]);
                _shakedCameraNum++;
                if (_shakedCameraNum * 2 >= _skillData.shakeDelayTimeArr.Length)
                    _shakedCameraNum = byte.MaxValue;
            }

            // skill hit update
            if (_skillData.delayTimeHitReceiverArr != null && _hitedReceiverNum != byte.MaxValue && _time >= _skillData.delayTimeHitReceiverArr[_hitedReceiverNum])
            {
                // Trace-type skills do not call Hit from this action, but the hit counter still
                // advances through their delays.
                switch (_skillData.eSkillShowType)
                {
                    case ESkillShowType.TraceLinear:
                    case ESkillShowType.TraceParabolic:
                        break;
                    default:
                        Context.SkillInstance.Hit();
                        break;
                }
                _hitedReceiverNum++;
                // Only one hit is processed per update, so two delays reached in the same frame
                // fire on consecutive frames.
                if (_hitedReceiverNum >= _skillData.delayTimeHitReceiverArr.Length)
                    _hitedReceiverNum = byte.MaxValue;
            }

            if (_strongSkillAniTime > 0 && _time >= _strongSkillAniTime)
            {
                _strongSkillAniTime = 0;
                // The black-screen span ends once; clearing the time both prevents a repeat call
                // and unblocks the Success check below.
                Context.TryStopStrongSkill();
            }

            // The action lasts at least the attack interval, then finishes when the skill instance
            // can be disposed or has no receivers left, provided no black-screen span is still
            // pending.
            if (_time >= _atkInterval)
            {
                if (Context.SkillInstance.CanDispose || Context.SkillInstance.ReceiverList.Count <= 0)
                {
                    if (_strongSkillAniTime == 0)
                        return ENodeStatus.Success;
                }
            }

            return ENodeStatus.Running;
        }
        /// <summary>
        /// NaN for _time and _atkInterval makes every time comparison fail until OnStart sets real
        /// values, and a null skill makes any update before OnStart return Failure.
        /// </summary>
        protected override void OnReset()
        {
            _atkInterval = float.NaN;
            _skillData = null;
            _time = float.NaN;

            _releasedEff = false;
            _shakedCameraNum = 0;
            _hitedReceiverNum = 0;
            _playedSkillSound = false;
            _strongSkillAniTime = 0;
        }
        #endregion
    };
    // class BattleReady ****************************************************************************************************************
    public class BattleReady : Action<SoldierInstance>
    {
        #region private
        /// <summary>
        /// NaN means the countdown has not started; it is set on the first update after the battle
        /// is ready for the fight and then keeps counting down across updates until OnReset.
        /// </summary>
        private float _readyCountDownTime = float.NaN;
        #endregion
        #region constructor
        public BattleReady()
        {
        }
        #endregion
        #region override
        protected override ENodeStatus OnStart()
        {
            return OnUpdate(0.0f);
        }
        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            // A soldier with an active strong skill type skips the wait and succeeds at once.
            if(Context.EStrongSkillType != EStrongSkillType.Null)
            {
                return ENodeStatus.Success;
            }

            if (BattleProxy.instance.ReadyForFight)
            {
                // Starting the countdown lazily means it begins only when the battle becomes
                // ready, not when this node first runs.
                if (float.IsNaN(_readyCountDownTime))
                {
                    _readyCountDownTime = GameData.GetGameData().battleSoldierReadyDelayTime;
                }

                // With a delay of 1.5 and updates of 0.5s the countdown goes 1.0, 0.5, 0.0 and the
                // action succeeds on the third update; a delay of zero succeeds on the first.
                _readyCountDownTime -= deltaTime;

                if (_readyCountDownTime <= 0)
                {
                    return ENodeStatus.Success;
                }

                return ENodeStatus.Running;
            }
            else
            {
                // Until the battle is ready the node keeps running without touching the countdown.
                return ENodeStatus.Running;
            }
        }
        protected override void OnReset()
        {
            _readyCountDownTime = float.NaN;
        }
        #endregion
    };
    // class Find ****************************************************************************************************************
    public class Find : Action<SoldierInstance>
    {
        #region constructor
        public Find()
        {
        }
        #endregion
        #region override
        protected override ENodeStatus OnStart()
        {
            return OnUpdate(0);
        }
        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            // A new skill is taken on every update, and its receivers are worked out from that
            // skill's data.
            SkillInstance skillInstance = Context.PlayNextSkill();

            List<SoldierInstance> receivers = CalReceiverList(Context, skillInstance.skillData);
            if (receivers.Count > 0)
            {
                // Receivers are stored on the skill instance before Success is returned, which is
                // where Attack reads them.
                skillInstance.ReceiverList = receivers;
                // In team maps a successful find also advances the soldier's team skill index, so
                // a failed find leaves that index unchanged.
                if (BattleProxy.instance.BattleStartInfo.eMapSubType == EMapSubType.Team)
                    Context.TeamBattleSkillIndexNext();
                return ENodeStatus.Success;
            }
            else
            {
                // With no valid receivers any running strong skill is stopped and the node fails.
                Context.TryStopStrongSkill();

                return ENodeStatus.Failure;
            }
        }
        protected override void OnReset()
        {
        }

        /// <summary>
        /// Picks the receivers of a skill: it first chooses the side (partners or opponents,
        /// swapped by the reverseFriendEnemy buff), then applies eSkillReceiverFilter2 to that
        /// side's soldiers. The result is a new list that is empty when the chosen side has no
        /// soldiers or the filter value has no case below.
        /// </summary>
        public static List<SoldierInstance> CalReceiverList(SoldierInstance sender, SkillData skillData)
        {
            List<SoldierInstance> ret = new List<SoldierInstance>();

            List<SoldierInstance> workList = null;

            if (sender.BuffEffect.GetBuffResultByType(EBuffResultType.reverseFriendEnemy) != 0)
            {
                // Under the reverse buff an enemy-targeting skill hits the sender's own partners;
                // the list is copied so that removing the sender does not change the list
                // BattleProxy returned.
                if (skillData.eSkillReceiverFilter1 == ESkillReceiverFilter1.Enemy)
                {
                    workList = new List<SoldierInstance>(BattleProxy.instance.GetPartnerSoldierList(sender));
                    workList.Remove(sender);
                }
                else
                    workList = BattleProxy.instance.GetOpponentSoldierList(sender);
            }
            else if (skillData.eSkillReceiverFilter1 == ESkillReceiverFilter1.Enemy)
                workList = BattleProxy.instance.GetOpponentSoldierList(sender);
            else
                workList = BattleProxy.instance.GetPartnerSoldierList(sender);


            // Returning early here keeps every case below from indexing [0] or [Count - 1] on an
            // empty list.
            if (workList.Count == 0)
            {
                return ret;
            }

            // evaluate near
            for (int i = 0, imax = workList.Count; i < imax; i++)
            {
                SoldierInstance receiver = workList[i];
                // The distances are written onto the candidate soldiers themselves, so they hold
                // values for this sender until another call overwrites them. With the sender at
                // x=2, z=5, a receiver at x=-1, z=3 and a weight of 0.5, compareZ is 2 and
                // compareX is 1.5.
                receiver.compareZ = Mathf.Abs(sender.transform.localPosition.z - receiver.transform.localPosition.z);
                receiver.compareX = Mathf.Abs(sender.transform.localPosition.x - receiver.transform.localPosition.x) * GameData.GetGameData().BattleFindWeightX;
            }

            switch (skillData.eSkillReceiverFilter2)
            {
                case ESkillReceiverFilter2.All:
                    ret.AddRange(workList);
                    break;
                case ESkillReceiverFilter2.AngerMax:
                    // Every Max case takes the first element after sorting and the matching Min
                    // case takes the last, so one comparer serves both ends of each stat.
                    workList.Sort(BattleUtil.SoldierCompareAnger);
                    ret.Add(workList[0]);
                    break;
                case ESkillReceiverFilter2.AngerMin:
                    workList.Sort(BattleUtil.SoldierCompareAnger);
                    ret.Add(workList[workList.Count - 1]);
                    break;
                case ESkillReceiverFilter2.Back1:
                    // Back cases sort by position like the Front cases and then reverse, so they
                    // take the same ranking from the other end; Mathf.Min caps the count when
                    // fewer soldiers exist, so Back3 with two candidates returns both.
                    workList.Sort(BattleUtil.SoldierComparePos);
                    workList.Reverse();
                    for (int i = 0, imax = Mathf.Min(1, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.Back2:
                    workList.Sort(BattleUtil.SoldierComparePos);
                    workList.Reverse();
                    for (int i = 0, imax = Mathf.Min(2, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.Back3:
                    workList.Sort(BattleUtil.SoldierComparePos);
                    workList.Reverse();
                    for (int i = 0, imax = Mathf.Min(3, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.Back4:
                    workList.Sort(BattleUtil.SoldierComparePos);
                    workList.Reverse();
                    for (int i = 0, imax = Mathf.Min(4, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.Default:
                    // A default friendly skill targets only its sender; a default enemy skill
                    // takes the first soldier after the position sort.
                    if (skillData.eSkillReceiverFilter1 == ESkillReceiverFilter1.Friend)
                    {
                        ret.Add(sender);
                    }
                    else
                    {
                        workList.Sort(BattleUtil.SoldierComparePos);
                        for (int i = 0, imax = Mathf.Min(1, workList.Count); i < imax; i += 1)
                            ret.Add(workList[i]);
                    }
                    break;
                case ESkillReceiverFilter2.Front1:
                    workList.Sort(BattleUtil.SoldierComparePos);
                    for (int i = 0, imax = Mathf.Min(1, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.Front2:
                    workList.Sort(BattleUtil.SoldierComparePos);
                    for (int i = 0, imax = Mathf.Min(2, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.Front3:
                    workList.Sort(BattleUtil.SoldierComparePos);
                    for (int i = 0, imax = Mathf.Min(3, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.Front4:
                    workList.Sort(BattleUtil.SoldierComparePos);
                    for (int i = 0, imax = Mathf.Min(4, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.HpMax:
                    workList.Sort(BattleUtil.SoldierCompareHp);
                    ret.Add(workList[0]);
                    break;
                case ESkillReceiverFilter2.HpMin:
                    // Only soldiers below their maximum HP are candidates, so a heal does not pick
                    // a soldier who is already full. If everyone is at full HP, the whole side is
                    // ranked instead so a receiver is still returned.
                    List<SoldierInstance> validSoldiers = new List<SoldierInstance>();
                    for (int i = 0, imax = workList.Count; i < imax; i += 1)
                    {
                        SoldierInstance receiver = workList[i];
                        if (receiver.BattleSoldierInfo.Hp >= receiver.BattleSoldierInfo.propertyData.hpMax)
                            continue;
                        validSoldiers.Add(receiver);
                    }
                    if (validSoldiers.Count > 0)
                    {
                        validSoldiers.Sort(BattleUtil.SoldierCompareHp);
                        ret.Add(validSoldiers[validSoldiers.Count - 1]);
                    }
                    else
                    {
                        workList.Sort(BattleUtil.SoldierCompareHp);
                        ret.Add(workList[workList.Count - 1]);
                    }
                    validSoldiers.Clear();
                    validSoldiers = null;
                    break;
                case ESkillReceiverFilter2.HpPercentMin:
                    workList.Sort(BattleUtil.SoldierCompareHpPercent);
                    ret.Add(workList[workList.Count - 1]);
                    break;
                case ESkillReceiverFilter2.MagAtkMax:
                    // Units have one attack stat, basePhyAtk, which CalMagHurt also scales from,
                    // so both MagAtk cases sort with SoldierComparePhyAtk.
                    workList.Sort(BattleUtil.SoldierComparePhyAtk);
                    ret.Add(workList[0]);
                    break;
                case ESkillReceiverFilter2.MagAtkMin:
                    workList.Sort(BattleUtil.SoldierComparePhyAtk);
                    ret.Add(workList[workList.Count - 1]);
                    break;
                case ESkillReceiverFilter2.MagDefMax:
                    workList.Sort(BattleUtil.SoldierCompareMagDef);
                    ret.Add(workList[0]);
                    break;
                case ESkillReceiverFilter2.MagDefMin:
                    workList.Sort(BattleUtil.SoldierCompareMagDef);
                    ret.Add(workList[workList.Count - 1]);
                    break;
                case ESkillReceiverFilter2.PhyAtkMax:
                    workList.Sort(BattleUtil.SoldierComparePhyAtk);
                    ret.Add(workList[0]);
                    break;
                case ESkillReceiverFilter2.PhyAtkMin:
                    workList.Sort(BattleUtil.SoldierComparePhyAtk);
                    ret.Add(workList[workList.Count - 1]);
                    break;
                case ESkillReceiverFilter2.PhyDefMax:
                    workList.Sort(BattleUtil.SoldierComparePhyDef);
                    ret.Add(workList[0]);
                    break;
                case ESkillReceiverFilter2.PhyDefMin:
                    workList.Sort(BattleUtil.SoldierComparePhyDef);
                    ret.Add(workList[workList.Count - 1]);
                    break;
                case ESkillReceiverFilter2.Random1:
                    // Random2 and Random3 take the first entries after a random-order sort and add
                    // the second and third only when that many soldiers exist.
                    workList.Sort(BattleUtil.SoldierCompareRandom);
                    ret.Add(workList[0]);
                    break;
                case ESkillReceiverFilter2.Random2:
                    workList.Sort(BattleUtil.SoldierCompareRandom);
                    ret.Add(workList[0]);
                    if (workList.Count > 1)
                        ret.Add(workList[1]);
                    break;
                case ESkillReceiverFilter2.Random3:
                    workList.Sort(BattleUtil.SoldierCompareRandom);
                    ret.Add(workList[0]);
                    if (workList.Count > 1)
                        ret.Add(workList[1]);
                    if (workList.Count > 2)
                        ret.Add(workList[2]);
                    break;
                case ESkillReceiverFilter2.FormationForeword1:
                    // Formation cases rank by formation index; Foreword takes the front of that
                    // order and Backword reverses it first.
                    workList.Sort(BattleUtil.SoldierCompareFormulaIndex);
                    for (int i = 0, imax = Mathf.Min(1, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.FormationBackword1:
                    workList.Sort(BattleUtil.SoldierCompareFormulaIndex);
                    workList.Reverse();
                    for (int i = 0, imax = Mathf.Min(1, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.FormationForeword2:
                    workList.Sort(BattleUtil.SoldierCompareFormulaIndex);
                    for (int i = 0, imax = Mathf.Min(2, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.FormationBackword2:
                    workList.Sort(BattleUtil.SoldierCompareFormulaIndex);
                    workList.Reverse();
                    for (int i = 0, imax = Mathf.Min(2, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.FormationForeword3:
                    workList.Sort(BattleUtil.SoldierCompareFormulaIndex);
                    for (int i = 0, imax = Mathf.Min(3, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.FormationBackword3:
                    workList.Sort(BattleUtil.SoldierCompareFormulaIndex);
                    workList.Reverse();
                    for (int i = 0, imax = Mathf.Min(3, workList.Count); i < imax; i += 1)
                        ret.Add(workList[i]);
                    break;
                case ESkillReceiverFilter2.FormationForeword3Random1:
                    workList.Sort(BattleUtil.SoldierCompareFormulaIndex);
                    // Random here is UnityEngine.Random, whose integer Range excludes the upper
                    // bound; with two soldiers it returns 0 or 1, so the pick is one of the first
                    // up to three soldiers.
                    int randomIndex = Random.Range(0, Mathf.Min(3, workList.Count));
                    ret.Add(workList[randomIndex]);
                    break;
                case ESkillReceiverFilter2.FormationBackword3Random1:
                    workList.Sort(BattleUtil.SoldierCompareFormulaIndex);
                    workList.Reverse();
                    int randomIndex2 = Random.Range(0, Mathf.Min(3, workList.Count));
                    ret.Add(workList[randomIndex2]);
                    break;
            }

            return ret;
        }

        /// <summary>
        /// Widens receiverList in place to every soldier of the targeted side whose x/z position
        /// lies inside the skill's sector or sectors. With a radius of zero or less the list is
        /// left as given.
        /// </summary>
        public static void FilterReceiverBySkillRange(SoldierInstance sender, SkillData skillData, List<SoldierInstance> receiverList)
        {
            if (skillData.skillRange.radius > 0f)
            {
                List<Sector> sectorArr = new List<Sector>();
                // Show types not listed here build no sectors and keep the list, so nothing is
                // added for them.
                switch (skillData.eSkillShowType)
                {
                    case ESkillShowType.DirectReceiver:
                    case ESkillShowType.TraceLinear:
                    case ESkillShowType.TraceParabolic:
                        for (int i = 0, imax = receiverList.Count; i < imax; i++)
                        {
                            SoldierInstance receiver = receiverList[i];
                            // The yaw is turned into radians, and (sin, cos) gives its x/z
                            // direction: a yaw of 0 faces +z as (0, 1), and 90 degrees faces +x as
                            // (1, 0). Each receiver gets a sector around itself pointing where it
                            // faces.
                            float dirRad = receiver.transform.rotation.eulerAngles.y * Mathf.PI / 180f;
                            Sector sector = new Sector(receiver.transform.localPosition.x, receiver.transform.localPosition.z,
                                Mathf.Sin(dirRad), Mathf.Cos(dirRad), skillData.skillRange.radius, skillData.skillRange.angleDegree);
                            sectorArr.Add(sector);
                        }
                        break;
                    case ESkillShowType.DirectSender:
                        float dirRad2 = sender.transform.rotation.eulerAngles.y * Mathf.PI / 180f;
                        sectorArr.Add(new Sector(sender.transform.localPosition.x, sender.transform.localPosition.z,
                            Mathf.Sin(dirRad2), Mathf.Cos(dirRad2), skillData.skillRange.radius, skillData.skillRange.angleDegree));
                        // For sender-centred skills the list is cleared, so only soldiers inside
                        // the sender's sector remain afterwards.
                        receiverList.Clear();
                        break;
                    case ESkillShowType.DirectReceiverCenter:
                        Vector3 center = BattleUtil.GetSoldierCenterPos(receiverList);
                        sectorArr.Add(new Sector(center.x, center.z, 1f, 1f, skillData.skillRange.radius, skillData.skillRange.angleDegree));
                        // The centre is taken before the list is cleared, so the original
                        // receivers decide where the single sector lies.
                        receiverList.Clear();
                        break;
                }

                List<SoldierInstance> receiversToCheck;
                // The side to test is chosen from eSkillReceiverFilter1 alone; the
                // reverseFriendEnemy buff is not consulted here.
                if (skillData.eSkillReceiverFilter1 == ESkillReceiverFilter1.Enemy)
                    receiversToCheck = BattleProxy.instance.GetOpponentSoldierList(sender);
                else
                    receiversToCheck = BattleProxy.instance.GetPartnerSoldierList(sender);

                for (int i = 0, imax = receiversToCheck.Count; i < imax; i++)
                {
                    SoldierInstance receiver = receiversToCheck[i];
                    // Soldiers already in the list are skipped, so none is added twice.
                    if (receiverList.Contains(receiver))
                        continue;
                    Point point = new Point(receiver.transform.localPosition.x, receiver.transform.localPosition.z);
                    for (int j = 0, jmax = sectorArr.Count; j < jmax; j++)
                    {
                        // A soldier is added on the first sector that contains it, and the
                        // remaining sectors are not tested.
                        if (BattleUtil.IsPointInSector(sectorArr[j], point))
                        {
                            receiverList.Add(receiver);
                            break;
                        }
                    }
                }
            }
        }
        #endregion
    };
};
