/*
 * Runs one of two branches based on a test. Child 0 is the test, child 1 runs on Success, and
 * child 2 runs on Failure or any other status. The test child is asked for its status on every
 * update, and the node returns whatever the selected branch returns. While the test reports
 * Running, the previously selected branch keeps running. When the choice changes, the branch being
 * left is reset before the new one takes over.
 */
using GameBase;

namespace GameBase.BT.Conditions
{
    public class ConditionPerUpdate<T> : Condition<T>
    {
        public ConditionPerUpdate()
            : base()
        {

        }

        #region implemented abstract members of Node
        protected override ENodeStatus OnStart()
        {
            // Start is the same as a first update with zero elapsed time.
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            // Needs at least three children, because indexing a shorter list throws. Node.Update
            // runs the test's logic only while it is Waitting or Running. Once the test has
            // finished, it keeps returning the same stored status until it is reset.
            ENodeStatus ifStatus = _children[0].Update(deltaTime);
            switch (ifStatus)
            {
                // Any unexpected status falls through to the failure branch.
                default:
                case ENodeStatus.Failure:
                    {
                        if (_selectedNode != _children[2])
                        {
                            // The branch being left is reset so it starts from OnStart if it is
                            // chosen again later.
                            if (_selectedNode != null) _selectedNode.Reset();
                            _selectedNode = _children[2];
                        }
                        break;
                    }
                case ENodeStatus.Running:
                    {
                        //do nothing
                        break;
                    }
                case ENodeStatus.Success:
                    {
                        if (_selectedNode != _children[1])
                        {
                            if (_selectedNode != null) _selectedNode.Reset();
                            _selectedNode = _children[1];
                        }
                        break;
                    }
            }
            if (_selectedNode != null)
            {
                return _selectedNode.Update(deltaTime);
            }
            // This is reached only while the test is still Running and no branch has been chosen
            // yet.
            return ENodeStatus.Running;
        }
        #endregion
    }
}
