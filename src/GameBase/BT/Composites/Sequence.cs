/*
 * Each update runs the children in order, and the first child that returns Running or any
 * non-Success status decides the result. The node succeeds only when every child succeeds,
 * including when there are no children.
 */
namespace GameBase.BT.Composites {
    public class Sequence<T> : Composite<T> {
        public Sequence() {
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
                        break;

                    default:
                        return ENodeStatus.Failure;
                }
            }

            return ENodeStatus.Success;
        }
    }
}
