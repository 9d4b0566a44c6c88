/*
 * Top node of a tree. It forwards the child's Running and Success and maps every other status to
 * Failure, so callers see only these three outcomes.
 */
namespace GameBase.BT.Decorators
{
    public class Root<T> : Decorator<T>
    {
        public Root()
            : base()
        {

        }

        #region implemented abstract members of Node

        protected override ENodeStatus OnStart()
        {
            // Start is an update with zero elapsed time.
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
                        return ENodeStatus.Success;
                    }
                // Besides Failure, only Waitting could arrive here, and Node.Update never returns
                // it.
                default:
                    {
                        return ENodeStatus.Failure;
                    }
            }
        }
        #endregion
    }
}
