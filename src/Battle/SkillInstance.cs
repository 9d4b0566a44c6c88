/*
 * Runs one cast of a skill by a soldier: it looks up the skill's table row, plays the chant and
 * release effects, and resolves each hit on the receivers. A caller assigns ReceiverList, then
 * calls PlayChantEff and PlayReleaseEff. For the bullet show types, each bullet is given this
 * instance, and HitFromBullet narrows the receivers to one target before running Hit. Hit grants
 * the sender's cast anger once, filters the receivers, applies buffs on the first hit only, and
 * rolls damage, healing or anger per receiver. It then pays out kill anger and life steal. Every
 * spawned effect object is kept in one list, so IsPause and ClearEffGo can act on all of them
 * together.
 */
using GameBase;
using Zenlavio.Battle.Bullet;
using Zenlavio.Battle.Controller;
using Zenlavio.Battle.Model;
using Zenlavio.Battle.Soldier;
using Zenlavio.Battle.Soldier.AI;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Helper;
using Zenlavio.Mgr;
using System.Collections.Generic;
using UnityEngine;

namespace Zenlavio.Battle
{
    
    //释放技能 = 播放技能动画 + 播放技能特效 + 对技能享用者释放技能效果
    //技能实例
    public class SkillInstance : System.IDisposable
    {
        //发送者
        SoldierInstance _sender;
        //接收者
        List<SoldierInstance> _receiverList;
        //接受者的目标坐标（群攻用的）
        Vector3 _recvPos;

        //对应技能表中的一行
        public readonly SkillData skillData;
        //技能等级
        public readonly ushort skillLevel;

        //因为子弹的时间是不会改变的，所以子弹技能要忽略缩放时间
        bool _ignoreTimeScale;

        /// <summary>
        /// Effect and bullet objects spawned by this instance. Entries may later read as null,
        /// which IsPause skips. ClearEffGo is the only place that empties the list.
        /// </summary>
        List<GameObject> _effGOList = new List<GameObject>();

        /// <summary>
        /// Copies the sender's ignore-time-scale flag once, so a later change on the sender does
        /// not reach this instance. The receiver list is not created here: ReceiverList must be
        /// assigned before PlayReleaseEff or Hit, because both read _receiverList.Count directly.
        /// </summary>
        public SkillInstance(uint skillId, ushort skillLv, SoldierInstance sender)
        {
            this.skillData = SkillData.GetSkillData(skillId);
            this.skillLevel = skillLv;
            this._sender = sender;
            
            _ignoreTimeScale = _sender.IgnoreTimeScale;

        }

        //删除尸体
        void DelDeadReceivers()
        {
            // i only advances when nothing is removed, so the element that shifts into slot i is
            // checked too. Example: [alive, dead, dead, alive] gives [alive, alive]. The list is
            // pruned in place, so the caller's list passed to the setter shrinks as well.
            for (int i = 0; i < _receiverList.Count; )
            {
                if (_receiverList[i].Dead)
                {
                    _receiverList.RemoveAt(i);
                    continue;
                }
                i++;
            }
        }

        //选择目标
        public List<SoldierInstance> ReceiverList
        {
            // Reading this property has a side effect: it removes dead soldiers from the stored
            // list first.
            get
            {
                DelDeadReceivers();
                return _receiverList;
            }
            set
            {
                this._receiverList = value;
            }
        }

        //播放吟唱特效
        public void PlayChantEff()
        {

            // The chant effect is attached at the sender's chantDummy transform and lasts
            // spanTimeChantEffect. Nothing is played when no resource is configured.
            if (!string.IsNullOrEmpty(this.skillData.chantEffectRes))
            {
                _effGOList.Add(EffMgr.PlayEff(this.skillData.chantEffectRes, _sender.GetTransformByPos(this.skillData.chantDummy), this.skillData.spanTimeChantEffect, _sender.BattleSoldierInfo.isEnemy, this._ignoreTimeScale));
            }
        }

        bool _isPause = false;

        /// <summary>
        /// Setting this updates only the effects already in the list; effects spawned afterwards
        /// keep their default state. Each optional component is switched to the opposite of the
        /// pause flag.
        /// </summary>
        public bool IsPause
        {
            get
            {
                return _isPause;
            }
            set
            {
                _isPause = value;

                GameObject goTmp;
                for (int i = 0, len = this._effGOList.Count; i < len; i++)
                {
                    goTmp = this._effGOList[i];
                    if (null == goTmp)
                    {
                        continue;
                    }

                    AnimatorIgnoreTimeScale ca = goTmp.GetComponent<AnimatorIgnoreTimeScale>();
                    ParticleSystemIngoreTimeScale pc = goTmp.GetComponent<ParticleSystemIngoreTimeScale>();
                    DelayDestroy dd = goTmp.GetComponent<DelayDestroy>();

                    if (null != ca)
                    {
                        ca.MEnable = !_isPause;
                    }
                    if (null != pc)
                    {
                        pc.MEnable = !_isPause;
                    }
                    if (null != dd)
                    {
                        dd.ignoreTimeScale = !_isPause;
                    }
                    
                }
            }
        }

        //播放放技能的特效
        public void PlayReleaseEff()
        {
            // Both guards return before any show type is handled, so even DirectSender and
            // DirectReceiverCenter play nothing when there are no receivers.
            if (string.IsNullOrEmpty(this.skillData.releaseEffectRes))
            {
                return;
            }

            if (this._receiverList.Count == 0)
            {
                return;
            }

            switch (this.skillData.eSkillShowType)
            {
                //没有效果
                case ESkillShowType.Null:

                    break;
                //直接作用于接受者身上
                case ESkillShowType.DirectReceiver:
                    // Uses the field rather than the property, so dead receivers are not pruned
                    // here. One effect is attached at each receiver's releaseDummy.
                    for (int i = 0, len = _receiverList.Count; i < len; i++)
                    {
                        var receiverInfo = _receiverList[i];
                        _effGOList.Add(EffMgr.PlayEff(this.skillData.releaseEffectRes, receiverInfo.GetTransformByPos(this.skillData.releaseDummy), this.skillData.spanTimeReleaseEff, this._sender.BattleSoldierInfo.isEnemy, this._ignoreTimeScale));
                    }
                    break;
                //直接作用于发送者身上
                case ESkillShowType.DirectSender:
                    _effGOList.Add(EffMgr.PlayEff(this.skillData.releaseEffectRes, _sender.GetTransformByPos(this.skillData.releaseDummy), this.skillData.spanTimeReleaseEff, this._sender.BattleSoldierInfo.isEnemy, this._ignoreTimeScale));

                    break;
                //直接作用于接受者群体的中心
                case ESkillShowType.DirectReceiverCenter:
                    {
                        Vector3 pos;
                        // The centre is taken over the sender's whole side, not over the receiver
                        // list. A Friend filter uses the partner list; every other filter value
                        // uses the opponent list.
                        switch (this.skillData.eSkillReceiverFilter1)
                        {
                            case ESkillReceiverFilter1.Friend:
                                pos = BattleUtil.GetSoldierCenterPos(BattleProxy.instance.GetPartnerSoldierList(this._sender));
                                break;

                            default:
                                pos = BattleUtil.GetSoldierCenterPos(BattleProxy.instance.GetOpponentSoldierList(this._sender));
                                break;
                        }

                        // This PlayEff call takes a world position rather than a transform, so the
                        // effect does not follow any soldier.
                        _effGOList.Add(EffMgr.PlayEff(this.skillData.releaseEffectRes, pos, this.skillData.spanTimeReleaseEff, this._sender.BattleSoldierInfo.isEnemy, this._ignoreTimeScale));
                    }
                    break;

                //直接追踪线性子弹
                case ESkillShowType.TraceLinear:
                    // One straight bullet per living receiver. The bullet's GameObject is stored
                    // so it is paused and destroyed along with the other effects.
                    for (int i = 0, len = _receiverList.Count; i < len; i++)
                    {
                        if (_receiverList[i].Dead)
                        {
                            continue;
                        }

                        _effGOList.Add(EffMgr.PlayBullet<LinearBullet>(this.skillData.releaseEffectRes, this._sender, this._receiverList[i], this, this._ignoreTimeScale).gameObject);
                    }
                    break;
                //追踪抛物线子弹
                case ESkillShowType.TraceParabolic:
                    // Same as the linear case, but spawns a ParabolicBullet for each living
                    // receiver.
                    for (int i = 0, len = _receiverList.Count; i < len; i++)
                    {
                        if (_receiverList[i].Dead)
                        {
                            continue;
                        }

                        _effGOList.Add(EffMgr.PlayBullet<ParabolicBullet>(this.skillData.releaseEffectRes, this._sender, this._receiverList[i], this, this._ignoreTimeScale).gameObject);
                    }
                    break;
            }
        }

        //是否可以进行时候移除
        bool _canDispose = false;
        /// <summary>
        /// Becomes true either through Dispose or at the end of the first Hit that passes the
        /// fighting check.
        /// </summary>
        public bool CanDispose
        {
            get
            {
                return _canDispose;
            }
        }

        /// <summary>
        /// Only raises the flag; effect objects stay alive until ClearEffGo runs. Because Hit uses
        /// the same flag to detect its first call, disposing before any hit also suppresses the
        /// sender's cast anger.
        /// </summary>
        public void Dispose()
        {
            _canDispose = true;
        }

        public void ClearEffGo()
        {
            // Each stored object is handed to BattleResMgr for destruction, and then the list is
            // cleared, so a second call does nothing.
            for (int i = 0, len = _effGOList.Count; i < len; i++)
            {
                BattleResMgr.instance.DestroyRescource(_effGOList[i]);
            }
            _effGOList.Clear();
        }



        //是否是第一次受击
        bool _isFirstHit = true;


        /// <summary>
        /// Empties the shared receiver list and refills it with only the bullet's target. With a
        /// null target the list stays empty, but Hit still runs the sender anger, the sender and
        /// partner buffs, and the all-opponent buffs.
        /// </summary>
        public void HitFromBullet(SoldierInstance targetSoldier)
        {
            _receiverList.Clear();
            if (null != targetSoldier)
            {
                _receiverList.Add(targetSoldier);
            }

            this.Hit();
        }

        //技能命中接收者
        public void Hit()
        {

            //战斗结束后不会再有受击效果
            if (!BattleProxy.instance.IsFighting)
            {
                // Returning here also leaves _isFirstHit set, so buffs can still apply on a later
                // hit if fighting resumes.
                return;
            }

            float addAnger;
            //为第一发炮增加怒气
            if (!_canDispose)
            {
                // Cast anger is granted only once per instance. Example: releaseAngerRecover 10
                // for an enemy on a map with angerParam 0.5 gives 5; with baseAngerAdd 20, that
                // becomes 5 × 1.2 = 6.
                switch (this.skillData.eSkillType)
                {
                    //大招和合体技能不增加怒气
                    case ESkillType.DaZhao:
                        break;
                    case ESkillType.Combination:
                        break;
                    default:
                        addAnger = this.skillData.releaseAngerRecover;
                        if (this._sender.BattleSoldierInfo.isEnemy)
                        {
                            addAnger *= BattleProxy.instance.BattleStartInfo.mapData.angerParam;
                        }

                        //怒气恢复加成
                        addAnger *= (1 + _sender.BattleSoldierInfo.propertyData.baseAngerAdd * 0.01f);
                        this._sender.ChangeAnger(addAnger, false, false);

                        break;
                }
                // Set for every skill type, including the ones that gain no anger, so this block
                // never runs twice.
                this._canDispose = true;
            }

            // Dead receivers are removed before the range filter. On Team maps the range filter is
            // skipped, so every receiver is kept.
            this.DelDeadReceivers();

            //擂台赛开场时，只会攻击发生在定范围的怪
            //队伍攻击时，所有的子弹都会攻击到
            if (BattleProxy.instance.BattleStartInfo.eMapSubType != EMapSubType.Team)
            {
                Find.FilterReceiverBySkillRange(this._sender, this.skillData, this._receiverList);
            }

            #region 把BUFF挂给自己和队友
            int i1, i2;
            //第一源头打击时 BUFF 和 DEBUFF,只有第一次打击时，BUFF才会被检测
            if (this._isFirstHit && null != this.skillData.skillBuffConfArr)
            {

                // Only sender and allPartner entries produce targets here; receiver and
                // allOpponent entries leave the local list empty and are handled later. Each
                // candidate rolls on its own: Next(0, 100) returns 0–99, so a triggerRandom of 30
                // gives a 30% chance, 100 or more always succeeds, and 0 never does.
                for (i1 = 0, i2 = this.skillData.skillBuffConfArr.Length; i1 < i2; i1++)
                {
                    var buffConf = this.skillData.skillBuffConfArr[i1];

                    var receiverList = new List<SoldierInstance>();

                    switch (buffConf.eBuffTargetType)
                    {
                        case EBuffTargetType.sender:
                            // A combination skill gives its sender buff to every soldier in the
                            // combo's sender list. If no combo info is found, no one receives it.
                            if (this.skillData.eSkillType == ESkillType.Combination)
                            {
                                var comboSkillInfo = BattleComboController.instance.GetComboSkillInfo(this.skillData.id);
                                if (comboSkillInfo != null)
                                {
                                    receiverList.AddRange(comboSkillInfo.senderSoldierList);
                                }
                            }
                            else
                            {
                                receiverList.Add(this._sender);
                            }
                            break;
                        case EBuffTargetType.allPartner:
                            receiverList.AddRange(BattleProxy.instance.GetPartnerSoldierList(this._sender));
                            break;
                    }




                    //是否命中了
                    int i3,i4;
                    for (i3 = 0, i4 = receiverList.Count; i3 < i4; i3++)
                    {
                        if (BattleProxy.instance.Random.Next(0, 100) < buffConf.triggerRandom)
                        {
                            var receiver = receiverList[i3];
                            var bi = receiver.AddBuff(buffConf.buffId, this.skillLevel);
                            // The buff holder also serves as the receiver argument, while the
                            // changed HP is scaled by this skill's sender.
                            CalBuffChangeHpHpMinusHpPlus(bi, receiver, this._sender, receiver);
                        }
                    }
                }
            }
            #endregion

            //血量总共杀死的怪物数
            int killCount = 0;
            //吸血数，在本次打击结束后会加到发送者身上
            float hpSteal = 0;
            //闪避提示，有接收者闪避时播放发送者的闪避效果
            bool showSenderDodgeEff = false;

            //接收者接受伤害计算
            for (int i3 = 0, i4 = this._receiverList.Count; i3 < i4; i3++)
            {
                // Receivers already at zero HP or less are skipped entirely: no sound, no buffs
                // and no hit effect.
                var receiver = this._receiverList[i3];
                var oldHp = receiver.BattleSoldierInfo.Hp;
                //如果自己是死的，就什么都不用做了
                if (oldHp <= 0)
                {
                    continue;
                }

                #region 伤害 = 基础伤害 * 因子1 * 因子2 ……
                // resultHurt stays NaN for heals, anger skills, dodges and cancelled damage. Later
                // code uses NaN to skip kill counting and hit anger.
                var resultHurt = float.NaN;
                var isDodge = false;
                //击中音效
                if (BattleProxy.instance.Random.Next(0, 100) < GameData.GetGameData().randomSndHit)
                {
                    SoundMgr.PlayEff(receiver.gameObject, this.skillData.soundHit);
                }
                //受击者受伤音效
                if (BattleProxy.instance.Random.Next(0, 100) < GameData.GetGameData().randomSndHurt)
                {
                    SoundMgr.PlayEff(receiver.gameObject, receiver.BattleSoldierInfo.soundHurt, 1);
                }

                switch (this.skillData.eSkillEffType)
                {
                    //物理伤害
                    case ESkillEffType.PhyHurt:
                        // A dodge skips damage and also blocks the receiver-targeted buffs below.
                        // The sender's dodge effect is played once after the loop, however many
                        // receivers dodged.
                        isDodge = BattleProxy.instance.Random.Next(0, 100) < BattleUtil.CalDodge(_sender.BattleSoldierInfo, receiver.BattleSoldierInfo);
                        if (isDodge)
                        {
                            if (!showSenderDodgeEff)
                            {
                                showSenderDodgeEff = true;
                            }
                            receiver.DodgeReceiverEff();
                        }
                        else
                        {
                            // Damage applies if the skill's base value is final, or if the
                            // receiver has neither a phyHurtCancel nor a hurtCancel result.
                            // Otherwise nothing is dealt and resultHurt stays NaN, but the hit is
                            // not treated as a dodge, so receiver buffs still roll.
                            if (skillData.skillEffBaseValueIsFinal || (receiver.BuffEffect.GetBuffResultByType(EBuffResultType.phyHurtCancel) == 0 && receiver.BuffEffect.GetBuffResultByType(EBuffResultType.hurtCancel) == 0))
                            {
                                // Each flag is an independent percent roll against a BattleUtil
                                // chance. For physical hits, isMiss comes from CalPhyReduce and
                                // isPetr is always false; all five flags are passed to both the
                                // damage calculation and ChangeHp.
                                var isCrit = BattleProxy.instance.Random.Next(0, 100) < BattleUtil.CalCrit(_sender.BattleSoldierInfo, receiver.BattleSoldierInfo);
                                var isFatal = BattleProxy.instance.Random.Next(0, 100) < BattleUtil.CalFatal(_sender.BattleSoldierInfo, receiver.BattleSoldierInfo);
                                var isMiss = BattleProxy.instance.Random.Next(0, 100) < BattleUtil.CalPhyReduce(_sender.BattleSoldierInfo, receiver.BattleSoldierInfo);
                                var isPetr = false;
                                var isEquip = BattleProxy.instance.Random.Next(0, 100) < BattleUtil.CalTakeoffEquip(_sender.BattleSoldierInfo, receiver.BattleSoldierInfo);
                                resultHurt = BattleUtil.CalPhyHurt(this.skillData, this.skillLevel, this._sender.BattleSoldierInfo, receiver.BattleSoldierInfo, this._sender.BuffEffect, receiver.BuffEffect, isCrit, isFatal, isMiss, isPetr, isEquip);

                                // A nonzero defHurt2HP turns the damage into healing of resultHurt
                                // × (1 + hrval/100), clamped at no less than zero. Example: hrval
                                // −50 heals half the damage, and −150 heals nothing. This branch
                                // plays no hit animation and adds no life steal.
                                var hrval = receiver.BuffEffect.GetBuffResultByType(EBuffResultType.defHurt2HP);

                                if (hrval != 0)
                                {
                                    float rt = hrval * 0.01f + 1;
                                    if (rt < 0)
                                    {
                                        rt = 0;
                                    }
                                    receiver.ChangeHp(resultHurt * rt, true, isCrit, isFatal, isMiss, isPetr, isEquip);
                                }
                                else
                                {
                                    receiver.ChangeHp(-resultHurt, true, isCrit, isFatal, isMiss, isPetr, isEquip);
                                    receiver.PlayAni("hit", receiver.BattleSoldierInfo.Hp > 0);
                                    // Life steal is summed over all receivers and paid to the
                                    // sender once, after the loop.
                                    hpSteal += BattleUtil.CalHpSteal(resultHurt, this._sender.BattleSoldierInfo, this.skillData);
                                }

                                // Physical and general bounce results are added together. The
                                // sender then loses resultHurt × (1 + hrval/100). Example: a
                                // bounce of 20 on 100 damage costs the sender 120 HP.
                                hrval = receiver.BuffEffect.GetBuffResultByType(EBuffResultType.phyHurtBounce) + receiver.BuffEffect.GetBuffResultByType(EBuffResultType.hurtBounce);
                                if (hrval > 0)
                                {
                                    float rt = hrval * 0.01f + 1;
                                    if (rt > 0)
                                    {
                                        this._sender.ChangeHp(-resultHurt * rt, true, isCrit, isFatal, isMiss, isPetr, isEquip);
                                        this._sender.PlayAni("hit", receiver.BattleSoldierInfo.Hp > 0);
                                    }
                                }
                            }
                        }
                        break;

                    //魔法伤害
                    case ESkillEffType.MagHurt:
                        // Mirrors the physical branch, but isMiss is always false, isPetr comes
                        // from CalMagReduce, and nothing is added to hpSteal.
                        isDodge = BattleProxy.instance.Random.Next(0, 100) < BattleUtil.CalDodge(_sender.BattleSoldierInfo, receiver.BattleSoldierInfo);
                        if (isDodge)
                        {
                            if (!showSenderDodgeEff)
                            {
                                showSenderDodgeEff = true;
                            }
                            receiver.DodgeReceiverEff();
                        }
                        else
                        {
                            if (skillData.skillEffBaseValueIsFinal || (receiver.BuffEffect.GetBuffResultByType(EBuffResultType.magHurtCancel) == 0 && receiver.BuffEffect.GetBuffResultByType(EBuffResultType.hurtCancel) == 0))
                            {
                                var isCrit = BattleProxy.instance.Random.Next(0, 100) < BattleUtil.CalCrit(_sender.BattleSoldierInfo, receiver.BattleSoldierInfo);
                                var isFatal = BattleProxy.instance.Random.Next(0, 100) < BattleUtil.CalFatal(_sender.BattleSoldierInfo, receiver.BattleSoldierInfo);
                                var isMiss = false;
                                var isPetr = BattleProxy.instance.Random.Next(0, 100) < BattleUtil.CalMagReduce(_sender.BattleSoldierInfo, receiver.BattleSoldierInfo);
                                var isEquip = BattleProxy.instance.Random.Next(0, 100) < BattleUtil.CalTakeoffEquip(_sender.BattleSoldierInfo, receiver.BattleSoldierInfo);
                                resultHurt = BattleUtil.CalMagHurt(this.skillData, this.skillLevel, this._sender.BattleSoldierInfo, receiver.BattleSoldierInfo, this._sender.BuffEffect, receiver.BuffEffect, isCrit, isFatal, isMiss, isPetr, isEquip);
                                var hrval = receiver.BuffEffect.GetBuffResultByType(EBuffResultType.defHurt2HP);
                                if (hrval != 0)
                                {
                                    float rt = hrval * 0.01f + 1;
                                    if (rt < 0)
                                    {
                                        rt = 0;
                                    }
                                    receiver.ChangeHp(resultHurt * rt, true, isCrit, isFatal, isMiss, isPetr, isEquip);
                                }
                                else
                                {
                                    receiver.ChangeHp(-resultHurt, true, isCrit, isFatal, isMiss, isPetr, isEquip);
                                    receiver.PlayAni("hit", receiver.BattleSoldierInfo.Hp > 0);
                                }
                                hrval = receiver.BuffEffect.GetBuffResultByType(EBuffResultType.magHurtBounce) + receiver.BuffEffect.GetBuffResultByType(EBuffResultType.hurtBounce);
                                if (hrval > 0)
                                {
                                    float rt = hrval * 0.01f + 1;
                                    if (rt > 0)
                                    {
                                        this._sender.ChangeHp(-resultHurt * rt, true, isCrit, isFatal, isMiss, isPetr, isEquip);
                                        this._sender.PlayAni("hit", receiver.BattleSoldierInfo.Hp > 0);
                                    }
                                }
                            }
                        }
                        break;

                    //回复血量
                    case ESkillEffType.HpRecovery:
                        // Healing has no dodge roll and leaves resultHurt as NaN, so it neither
                        // counts kills nor gives hit anger.
                        var addHp = BattleUtil.CalHpRecovery(this.skillData, this.skillLevel, this._sender.BattleSoldierInfo, receiver.BattleSoldierInfo, receiver.BuffEffect);
                        receiver.ChangeHp(addHp, true, false);
                        break;

                    //回复怒气
                    case ESkillEffType.AngerRecovery:
                        // Grants anger to the receiver directly, with no dodge roll.
                        var addAngerEnemy = BattleUtil.CalAngerRecovery(this.skillData, this.skillLevel, this._sender.BattleSoldierInfo);
                        receiver.ChangeAnger(addAngerEnemy, false, false);
                        break;
                }
                #endregion

                //给接收者增加BUFF
                if (!isDodge && this._isFirstHit && null != this.skillData.skillBuffConfArr)
                {
                    // Only entries targeting the receiver are used here, and each living,
                    // non-dodging receiver rolls on its own.
                    for (int j = 0, len = this.skillData.skillBuffConfArr.Length; j < len; j++)
                    {
                        SkillData.SkillBuffConf skillBuffConf = this.skillData.skillBuffConfArr[j];
                        if (skillBuffConf.eBuffTargetType != EBuffTargetType.receiver)
                        {
                            continue;
                        }
                        if (BattleProxy.instance.Random.Next(0, 100) < skillBuffConf.triggerRandom)
                        {
                            var bi = receiver.AddBuff(skillBuffConf.buffId, this.skillLevel);
                            CalBuffChangeHpHpMinusHpPlus(bi, receiver, this._sender, receiver);
                        }
                    }
                }

                //检测死亡和增加怒气
                if (!float.IsNaN(resultHurt))
                {
                    // Hit anger comes from whole-percent steps of HP lost, truncated by the int
                    // casts. With hpMax 1000, 805 → 799 crosses from 80 to 79 and gives one step,
                    // while 799 → 791 stays at 79 and gives none. Each step is worth hitAddAnger.
                    var newHp = receiver.BattleSoldierInfo.Hp;
                    if (newHp <= 0)
                    {
                        killCount++;
                    }
                    //如果接收者掉血了
                    else if (oldHp > newHp)
                    {
                        //增加怒气
                        int oldPercent = (int)(oldHp / receiver.BattleSoldierInfo.propertyData.hpMax * 100);
                        int newPercent = (int)(newHp / receiver.BattleSoldierInfo.propertyData.hpMax * 100);
                        float hitAnger = (oldPercent - newPercent) * GameData.GetGameData().hitAddAnger;
                        receiver.ChangeAnger(hitAnger, false, false);
                    }
                }

                //受击特效
                if (!string.IsNullOrEmpty(skillData.hitEffectRes))
                {
                    // Played on every receiver processed this pass, including ones that dodged or
                    // whose damage was cancelled.
                    _effGOList.Add(EffMgr.PlayEff(skillData.hitEffectRes, receiver.GetTransformByPos(EModelPos.Body), GameData.GetGameData().battleSoldierHitSpanTime, this._sender.BattleSoldierInfo.isEnemy, this._ignoreTimeScale));
                }

            }//end for


            //给全体对手增加BUFF
            if (this._isFirstHit && null != this.skillData.skillBuffConfArr)
            {
                // All-opponent buffs roll for every soldier on the opposing side, whether or not
                // that soldier was a receiver or dodged.
                for (int i = 0, len = this.skillData.skillBuffConfArr.Length; i < len; i++)
                {
                    var buffConf = this.skillData.skillBuffConfArr[i];

                    //全体对手
                    if (buffConf.eBuffTargetType == EBuffTargetType.allOpponent)
                    {
                        var opList = BattleProxy.instance.GetOpponentSoldierList(this._sender);
                        {
                            SoldierInstance sc;
                            for (int j1 = 0, j2 = opList.Count; j1 < j2; j1++)
                            {
                                if (BattleProxy.instance.Random.Next(0, 100) < buffConf.triggerRandom)
                                {
                                    sc = opList[j1];
                                    var bi = sc.AddBuff(buffConf.buffId, this.skillLevel);
                                    CalBuffChangeHpHpMinusHpPlus(bi, sc, this._sender, sc);
                                }
                            }
                        }
                    }
                }
            }

            //播放发送者的闪避效果
            if (showSenderDodgeEff)
            {
                _sender.DodgeSenderEff();
            }
            //增加怒气
            switch (this.skillData.eSkillType)
            {
                // DaZhao skills pay kill anger and life steal to the sender only.
                case ESkillType.DaZhao:
                    if (killCount > 0)
                    {
                        this._sender.ChangeAnger(killCount * GameData.GetGameData().killAnger, true, killCount > 0);
                    }
                    if (hpSteal > 0)
                    {
                        this._sender.ChangeHp(hpSteal, true, false);
                    }
                    break;
                case ESkillType.Combination:
                    // A combination skill splits its rewards evenly across the combo senders.
                    // Example: 2 kills × killAnger 10 across 3 senders gives about 6.67 anger
                    // each, and an hpSteal of 90 gives 30 HP each. If no combo info is found,
                    // nothing is paid.
                    var comboSkillInfo = BattleComboController.instance.GetComboSkillInfo(this.skillData.id);
                    if (comboSkillInfo != null)
                    {
                        var len = comboSkillInfo.senderSoldierList.Count;
                        float hostKillAnger = 0;
                        float hostHpSteal = 0;
                        if (killCount > 0)
                        {
                            hostKillAnger = (killCount * GameData.GetGameData().killAnger) / (float)len;
                        }
                        hostHpSteal = hpSteal / len;

                        if (hostKillAnger > 0)
                        {
                            for (int i = 0; i < len; i++)
                            {
                                SoldierInstance oneSoldierInstance = comboSkillInfo.senderSoldierList[i];
                                oneSoldierInstance.ChangeAnger(hostKillAnger, true, killCount > 0);
                            }
                        }
                        if (hostHpSteal > 0)
                        {
                            for (int i = 0; i < len; i++)
                            {
                                SoldierInstance oneSoldierInstance = comboSkillInfo.senderSoldierList[i];
                                oneSoldierInstance.ChangeHp(hostHpSteal, true, false);
                            }
                        }
                    }
                    break;
                default:
                    if (killCount > 0)
                    {
                        this._sender.ChangeAnger(killCount * GameData.GetGameData().killAnger, true, true);
                    }
                    if (hpSteal > 0)
                    {
                        this._sender.ChangeHp(hpSteal, true, false);
                    }
                    break;
            }


            // Later hits from this instance, such as further bullets, still deal damage but apply
            // no buffs.
            if (this._isFirstHit)
            {
                _isFirstHit = false;
            }
        }

        /// <summary>
        /// Stores a per-tick HP amount on the buff, scaled by the sender's base physical attack. An
        /// hpMinus result takes precedence over hpPlus, and the method returns without change if
        /// both are zero or any argument is null. Example: basePhyAtk 200 with a value of 15 gives
        /// changedHp = (int)(200 × 15 × 0.01) = 30.
        /// </summary>
        void CalBuffChangeHpHpMinusHpPlus(BuffInstance bi, SoldierInstance buffSI, SoldierInstance sender, SoldierInstance receiver)
        {
            if (null == bi || null == buffSI || null == sender || null == receiver)
            {
                return;
            }

            var val = 0;
            //持续吸血
            val = bi.BuffEffect.GetBuffResultByType(EBuffResultType.hpMinus);
            if (val == 0)
            {
                val = bi.BuffEffect.GetBuffResultByType(EBuffResultType.hpPlus);
            }


            if (val == 0)
            {
                return;
            }
            //将吸血计算出来给 BUFF中的 changedHp 变量
            if (null != bi && bi.BuffEffect.GetBuffResultByType(EBuffResultType.hpMinus) != 0 || bi.BuffEffect.GetBuffResultByType(EBuffResultType.hpPlus) != 0)
            {
                bi.changedHp = (int)(sender.BattleSoldierInfo.propertyData.basePhyAtk * val * 0.01f);
            }
        }


    }
}
