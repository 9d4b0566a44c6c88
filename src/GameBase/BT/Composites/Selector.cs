/*
 * Each update tries the children in order, and the first Running or Success child decides the
 * result. The node fails only when every child fails or when there are no children.
 */
namespace GameBase.BT.Composites {
    public class Selector<T> : Composite<T> {
        public Selector() {
        }

        protected override ENodeStatus OnStart() {
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime) {
            for (int i = 0, count = _children.Count; i < count; i++) {
                switch (_children[i].Update(deltaTime)) {
                    case ENodeStatus.Running:
                        return ENodeStatus.Running;

                    case ENodeStatus.Success:
                        return ENodeStatus.Success;
                }
            }

            return ENodeStatus.Failure;
        }
    }
}
