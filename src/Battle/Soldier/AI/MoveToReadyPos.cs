/*
 * A behaviour-tree action that walks a battle soldier in a straight line at its own move speed to
 * targetMTransform. Once there, it takes that transform's position and rotation and calls
 * BattleProxy.OneSoldierReadyForFight. Soldiers whose EStrongSkillType is not Null skip it and
 * succeed without reporting ready. Arrival is detected when the distance stops shrinking, as in
 * the other movement actions.
 */
using GameBase.BT.Actions;
using UnityEngine;
using Zenlavio.Game.Model;
using Zenlavio.Battle.Model;
using GameBase.BT;
using Zenlavio.Mgr;
using Zenlavio.Hero.Model;
using GameBase.Language;

namespace Zenlavio.Battle.Soldier.AI
{
    public class MoveToReadyPos : Action<SoldierInstance>
    {
        private Vector3 _speed;
        /// <summary>
        /// Starts at MaxValue so the first comparison always counts as getting closer.
        /// </summary>
        private float _lastDistance = float.MaxValue;

        /// <summary>
        /// The walker only faces left or right: these rotations are picked by the sign of the x
        /// speed.
        /// </summary>
        Quaternion quaternionR = Quaternion.Euler(new Vector3(0, 90, 0));
        Quaternion quaternionL = Quaternion.Euler(new Vector3(0, -90, 0));

        protected override ENodeStatus OnStart()
        {
            if (Context.EStrongSkillType != EStrongSkillType.Null)
            {
                return ENodeStatus.Success;
            }

            // Already at the target, so the soldier aligns x and reports ready without walking.
            if (Mathf.Approximately(Vector3.Distance(Context.transform.localPosition, Context.targetMTransform.position), 0f))
            {
                Vector3 v3 = Context.transform.localPosition;
                v3.x = Context.targetMTransform.position.x;
                Context.transform.localPosition = v3;
                BattleProxy.instance.OneSoldierReadyForFight();
                return ENodeStatus.Success;
            }

            Context.PlayAni("run");
            _speed = (Context.targetMTransform.position - Context.transform.localPosition).normalized * Context.BattleSoldierInfo.moveSpeed;
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            float distance = Vector3.Distance(Context.transform.localPosition, Context.targetMTransform.position);
            // A rising distance means the last step overshot. The soldier snaps onto the target
            // transform and reports ready.
            if (distance > _lastDistance)
            {
                Vector3 v3 = Context.targetMTransform.position;
                Context.transform.localPosition = v3;

                Context.transform.localRotation = Context.targetMTransform.rotation;
                Context.PlayAni("idle_attack");
                BattleProxy.instance.OneSoldierReadyForFight();
                return ENodeStatus.Success;
            }

            _lastDistance = distance;
            Context.transform.localPosition = Context.transform.localPosition + deltaTime * _speed;

            // Only x decides the facing. A zero or negative x speed faces left.
            Context.transform.localRotation = (_speed.x > 0) ? quaternionR : quaternionL;

            return ENodeStatus.Running;
        }

        protected override void OnReset()
        {
            _speed = Vector3.zero;
            _lastDistance = float.MaxValue;
        }
    }
}
