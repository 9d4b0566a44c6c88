/*
 * A behaviour-tree condition that returns Success when BattleProxy reports every enemy killed and
 * Failure otherwise. It checks this on start and again on each update.
 */
using GameBase.BT.Actions;
using Zenlavio.Battle.Model;
using GameBase.BT;


namespace Zenlavio.Battle.Soldier.AI
{
    public class KilledAllEnemy : Action<SoldierInstance>
    {
        protected override ENodeStatus OnStart()
        {
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            if (BattleProxy.instance.KilledAllEnemy)
            {
                return ENodeStatus.Success;
            }
            return ENodeStatus.Failure;
        }

        protected override void OnReset()
        {
        }
    }
}
