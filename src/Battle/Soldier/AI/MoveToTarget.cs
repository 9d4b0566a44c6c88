/*
 * A behaviour-tree action that brings a soldier within release range of its current skill. For
 * skills aimed at enemies, it moves each frame toward the nearest opponent and stores it in
 * Context.moveTarget on success. For other skills it does not move: it succeeds if partners exist,
 * and otherwise stops the strong skill and fails. It also stops the strong skill and fails when no
 * opponents remain or a restrictMove buff is active.
 */
using System.Collections.Generic;
using GameBase.BT.Actions;
using UnityEngine;
using Zenlavio.Game;
using Zenlavio.Game.Model;
using Zenlavio.Battle.Model;
using Zenlavio.Hero.Model;
using Zenlavio.Mgr;
using GameBase.BT;
using GameBase.Language;

namespace Zenlavio.Battle.Soldier.AI
{
    public class MoveToTarget : Action<SoldierInstance>
    {
        /// <summary>
        /// Fetched once in OnStart. Its count is checked on every update.
        /// </summary>
        private List<SoldierInstance> _receiverList;
        private bool _isRunning;
        private Vector3 _speed = Vector3.zero;

        protected override ENodeStatus OnStart()
        {
            Context.moveTarget = null;
            SkillData data = Context.SkillInstance.skillData;
            if (data.eSkillReceiverFilter1 == ESkillReceiverFilter1.Enemy)
            {
                // The first update runs with zero delta, so a target already in range succeeds on
                // the same tick.
                _receiverList = BattleProxy.instance.GetOpponentSoldierList(Context);
                return OnUpdate(0);
            }
            var partnerList = BattleProxy.instance.GetPartnerSoldierList(Context);
            if (partnerList.Count <= 0)
            {
                Context.TryStopStrongSkill();
                return ENodeStatus.Failure;
            }

            return ENodeStatus.Success;
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            if (_receiverList.Count <= 0)
            {
                Context.moveTarget = null;
                Context.TryStopStrongSkill();
                return ENodeStatus.Failure;
            }
            SoldierInstance moveTarget;
            // Returns the smallest distance and sets moveTarget to that soldier.
            float distance = BattleUtil.GetMinDistance(Context, _receiverList, out moveTarget);
            float maxDistance = Context.SkillInstance.skillData.releaseMaxDistance;
            // For example, with releaseMaxDistance 2 and the nearest enemy at 1.5, the soldier
            // stops and succeeds.
            if (distance <= maxDistance)
            {
                _isRunning = false;
                Context.PlayAni("idle_attack");
                Context.moveTarget = moveTarget;
                return ENodeStatus.Success;
            }

            // Any nonzero restrictMove result blocks movement and ends the skill attempt.
            if (Context.BuffEffect.GetBuffResultByType(EBuffResultType.restrictMove) != 0)
            {
                _isRunning = false;
                Context.PlayAni("idle_attack");

                Context.moveTarget = null;
                Context.TryStopStrongSkill();
                return ENodeStatus.Failure;
            }

            // "run" is started only on the change from standing, so it is not restarted every
            // frame.
            if (!_isRunning)
            {
                _isRunning = true;
                Context.PlayAni("run");
            }

            // Direction is recomputed every frame because the target can move.
            _speed = (moveTarget.transform.localPosition - Context.transform.localPosition).normalized * Context.BattleSoldierInfo.moveSpeed;
            Context.transform.localPosition += deltaTime * _speed;
            if (moveTarget.transform.localPosition != Context.transform.localPosition)
            {
                Context.transform.localRotation = Quaternion.LookRotation(moveTarget.transform.localPosition - Context.transform.localPosition);
            }

            return ENodeStatus.Running;
        }

        protected override void OnReset()
        {
            _receiverList = null;
            _isRunning = false;
            _speed = Vector3.zero;
        }
    }
}
