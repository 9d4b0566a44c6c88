/*
 * Selector that shuffles its children when it starts; each update then walks that fixed order from
 * the start, and the first Running or Success child decides the result.
 */
using UnityEngine;

namespace GameBase.BT.Composites {
    public class RandomSelector<T> : Composite<T> {
        public RandomSelector() {
        }

        protected override ENodeStatus OnStart() {
            for (int i = 0, count = _children.Count; i < count; i++) {
                // Fisher–Yates shuffle: the int overload of Random.Range excludes its upper bound,
                // so slot i receives one of the children at positions i to count-1.
                int swapIndex = Random.Range(i, count);
                Node<T> node = _children[swapIndex];
                _children[swapIndex] = _children[i];
                _children[i] = node;
            }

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
