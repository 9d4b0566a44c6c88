/*
 * Turns a child's Success into Failure and passes every other status through unchanged. The parent
 * can therefore never see this subtree succeed.
 */
namespace GameBase.BT.Decorators
{
    public class ReturnFailure<T> : Decorator<T>
    {
        public ReturnFailure()
            :base()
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
                case ENodeStatus.Success:
                {
                    return ENodeStatus.Failure;
                }
            }
            return childStauts;
        }
        #endregion

    }
}
