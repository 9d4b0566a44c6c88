/*
 * A behaviour-tree action that moves a home-scene soldier to a free spot when it has stopped on
 * top of another soldier near the NPC position it was heading for. OnStart records the offset from
 * that NPC position to the soldier. FindAdjustPos turns this offset around the vertical axis in
 * steps of _moveAngel degrees, so each candidate point keeps the same distance from the NPC.
 * OnUpdate walks the soldier toward the candidate and snaps onto it once the distance starts to
 * grow; if it still overlaps, it searches again. Context.isAdjustingPos stays true while the
 * soldier moves, and IsIntersect skips soldiers with that flag set.
 */
using GameBase.BT.Actions;
using Zenlavio.Battle.Model;
using Zenlavio.Home.Model;
using UnityEngine;
using GameBase.BT;
using Zenlavio.Game.Model;
using Zenlavio.Home;

namespace Zenlavio.Battle.Soldier.AI.Home
{
    public class AdjustPosHome : Action<SoldierInstance>
    {
        public enum EAdjustStatus
        {
            Waiting,
            Adjusting
        }

        /// <summary>
        /// Static, so every instance shares it. It is the distance below which two soldiers count
        /// as overlapping. It shrinks by 0.7 each time both search directions run out (1 → 0.7 →
        /// 0.49), and OnReset does not restore it.
        /// </summary>
        static private float BODY_SIZE = 1f;

        /// <summary>
        /// This is the step limit. With -3 degrees per step the largest turn tried is 34 × 3 = 102
        /// degrees before the direction flips.
        /// </summary>
        private const int _findAdjustPosTimeMax = 35;

        private Zenlavio.Home.HomeSoldierInstance _homeSI;
        private bool _moveAngelChanged;

        private Vector3 _speed = Vector3.zero;
        private Vector3 _adjustPos;
        private Vector3 _directionV3;
        private float _lastDistance = float.MaxValue;
        /// <summary>
        /// Starts at 1, so the first candidate is already turned by one step.
        /// </summary>
        private int _findAdjustPosTime = 1;
        /// <summary>
        /// Stays NaN until OnStart sets it to -3. OnReset puts NaN back.
        /// </summary>
        private float _moveAngel = float.NaN;

        protected override ENodeStatus OnStart()
        {
            _homeSI = Context.transform.GetComponent<Zenlavio.Home.HomeSoldierInstance>();
            // A zero moveToTargetNpcPos means there is no target, so there is nothing to adjust.
            if (_homeSI == null || _homeSI.moveToTargetNpcPos == Vector3.zero)
            {
                return ENodeStatus.Success;
            }

            // The soldier only adjusts when its current spot overlaps another soldier.
            if (!IsIntersect(Context.transform.localPosition))// 目标位置防止重叠，避免重叠 
            {
                return ENodeStatus.Success;
            }

            Vector3 targetNpcV3 = _homeSI.moveToTargetNpcPos;
            Vector3 localPosition = Context.transform.localPosition;
            _directionV3 = localPosition - targetNpcV3;
            _moveAngel = -3.0f;//自己定义的调整角度
            // The flag is set before the search so that other soldiers' overlap checks ignore this
            // one while it moves.
            Context.isAdjustingPos = true;
            _adjustPos = FindAdjustPos();
            _speed = (_adjustPos - Context.transform.localPosition).normalized * GameData.GetGameData().battleSoldierMoveSpeed;

            // Runs the first update at once with zero delta. This records the starting distance in
            // _lastDistance.
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            // If the target is cleared while the soldier is moving, it gives up and clears the
            // flag.
            if (_homeSI.moveToTargetNpcPos == Vector3.zero)
            {
                Context.isAdjustingPos = false;
                return ENodeStatus.Success;
            }

            float distance = Vector3.Distance(Context.transform.localPosition, _adjustPos);
            // A growing distance means the soldier has passed the point. For example, 0.05 last
            // frame and 0.08 now leads to a snap onto _adjustPos.
            if (distance > _lastDistance)
            {
                Context.transform.localPosition = _adjustPos;

                // The snapped spot still overlaps, so the soldier takes the next candidate and
                // keeps running.
                if (IsIntersect(Context.transform.localPosition))
                {
                    _adjustPos = FindAdjustPos();
                    _speed = (_adjustPos - Context.transform.localPosition).normalized * GameData.GetGameData().battleSoldierMoveSpeed;
                    return ENodeStatus.Running;
                }
                // Guards LookRotation against a zero vector when standing exactly on the NPC
                // position.
                if (_homeSI.moveToTargetNpcPos != Context.transform.localPosition)
                {
                    Context.transform.localRotation = Quaternion.LookRotation(_homeSI.moveToTargetNpcPos - Context.transform.localPosition);
                }

                Context.PlayAni("idle_attack");
                Context.isAdjustingPos = false;
                return ENodeStatus.Success;
            }

            _lastDistance = distance;

            Context.transform.localPosition = Context.transform.localPosition + deltaTime * _speed;

            if (_adjustPos != Context.transform.localPosition)
            {
                Context.transform.localRotation = Quaternion.LookRotation(_adjustPos - Context.transform.localPosition);
            }
            return ENodeStatus.Running;
        }

        private Vector3 FindAdjustPos()
        {
            // Turns the stored offset by angle × step. At step 3 that is -9 degrees; after one
            // flip it is +9.
            Vector3 newDirectionV3 = Quaternion.Euler(0, _moveAngel * _findAdjustPosTime, 0) * _directionV3;
            _findAdjustPosTime++;
            Vector3 resultPos = _homeSI.moveToTargetNpcPos + newDirectionV3;
            NavMeshHit navMeshHit;
            // Once the direction has flipped, the point is taken without a NavMesh test. Otherwise
            // it must sample within 0.1 on area mask 1.
            if (_moveAngelChanged || NavMesh.SamplePosition(resultPos, out navMeshHit, 0.1f, 1))
            {
                return resultPos;
            }

            // Flips the direction once and retries. The retry accepts without testing, so the
            // recursion goes at most one level deep.
            _moveAngel = -_moveAngel;
            _moveAngelChanged = true;
            return FindAdjustPos();
        }

        private bool IsIntersect(Vector3 pos)
        {
            // When the step limit is reached, this reports an overlap so the caller searches again
            // in the other direction, starting from step 1.
            if (_findAdjustPosTime >= _findAdjustPosTimeMax)
            {
                if (_moveAngelChanged)
                {
                    // Both directions were tried, so the overlap distance shrinks to make a spot
                    // easier to find.
                    BODY_SIZE *= 0.7f;
                }

                _moveAngel = -_moveAngel;
                _moveAngelChanged = true;
                _findAdjustPosTime = 1;
                return true;
            }

            foreach (var data in HomeProxy.instance.PlayerDic)
            {
                SoldierInstance otherSoldier = data.Value.SoldierInstance;
                if (otherSoldier == Context)
                    continue;

                if (otherSoldier.isAdjustingPos)
                    continue;

                if (Vector3.Distance(otherSoldier.transform.localPosition, pos) < BODY_SIZE)
                {
                    return true;
                }
            }


            return false;
        }

        protected override void OnReset()
        {
            _speed = Vector3.zero;
            _lastDistance = float.MaxValue;
            _moveAngel = float.NaN;
            _findAdjustPosTime = 1;
            _moveAngelChanged = false;
            _moveAngel = float.NaN;
        }
    }
}
