/*
 * Updates the test child until it stops running, then keeps the chosen branch and updates only
 * that branch on later ticks until reset.
 */
namespace GameBase.BT.Conditions {
    public class ConditionOnce<T> : Condition<T> {
        public ConditionOnce() {
        }

        protected override ENodeStatus OnStart() {
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime) {
            // While the test is Running no branch is chosen and the node reports Running.
            if (_selectedNode == null) {
                var ret = _children[0].Update(deltaTime);
                switch (ret) {
                    case ENodeStatus.Running:
                        break;
                    case ENodeStatus.Success:
                        _selectedNode = _children[1];
                        break;
                    default:
                        // Any status other than Running or Success picks child 2, so the node
                        // needs all three children to take either branch.
                        _selectedNode = _children[2];
                        break;
                }
            }

            if (_selectedNode != null) {
                // The chosen branch runs in the same tick the test finishes.
                return _selectedNode.Update(deltaTime);
            }

            return ENodeStatus.Running;
        }
    }
}
