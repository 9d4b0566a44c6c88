/*
 * Turns a child's Failure into Success and passes every other status through unchanged. The parent
 * can therefore never see this subtree fail.
 */
namespace GameBase.BT.Decorators
{
    public class ReturnSuccess<T> : Decorator<T>
    {
        public ReturnSuccess()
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
                case ENodeStatus.Failure:
                    {
                        return ENodeStatus.Success;
                    }
            }
            return childStauts;
        }
        #endregion

    }
}
