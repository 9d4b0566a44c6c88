/*
 * A behaviour-tree action that holds the soldier in "idle_attack" and stays Running until
 * targetMTransform is assigned, then succeeds. MoveToReadyPos reads that transform, so it must
 * come after this node.
 */
using GameBase.BT;
using GameBase.BT.Actions;
using Zenlavio.Battle.Model;

namespace Zenlavio.Battle.Soldier.AI
{
    public class WaitingMove : Action<SoldierInstance>
    {
        protected override ENodeStatus OnStart()
        {
            Context.PlayAni("idle_attack");
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            if (Context.targetMTransform == null)
            {
                return ENodeStatus.Running;
            }

            return ENodeStatus.Success;
        }

        protected override void OnReset()
        {
        }
    }
}
