/*
 * Sequence that shuffles its children when it starts; each update walks that order from the start,
 * and the first Running or non-Success child decides the result.
 */
using UnityEngine;

namespace GameBase.BT.Composites {
    public class RandomSequence<T> : Composite<T> {
        public RandomSequence() {
        }

        protected override ENodeStatus OnStart() {
            for (int i = 0, count = _children.Count; i < count; i++) {
                // Fisher–Yates shuffle: the int overload of Random.Range excludes count, so slot i
                // takes one of positions i to count-1.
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
                        break;

                    default:
                        return ENodeStatus.Failure;
                }
            }

            return ENodeStatus.Success;
        }
    }
}
