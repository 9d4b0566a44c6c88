/*
 * Swaps the child's outcome. Success becomes Failure, and Failure (or any other non-Running
 * status) becomes Success. Running passes through, so the inversion waits until the child
 * finishes.
 */
namespace GameBase.BT.Decorators
{
    public class Inverter<T> : Decorator<T>
    {
        public Inverter()
            : base()
        {

        }

        #region implemented abstract members of Node
        protected override ENodeStatus OnStart()
        {
            // Start performs the first update immediately, so a child that finishes on its first
            // call is inverted on the same tick.
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            ENodeStatus childStauts = Child.Update(deltaTime);
            switch (childStauts)
            {
                case ENodeStatus.Running:
                {
                    return ENodeStatus.Running;
                }
                case ENodeStatus.Success:
                {
                    return ENodeStatus.Failure;
                }
                default:
                {
                    return ENodeStatus.Success;
                }
            }
        }
        #endregion

    }
}
