/*
 * Base for if/then/else nodes: child 0 is the test, child 1 runs on Success and child 2 otherwise,
 * with _selectedNode holding the chosen branch.
 */
using System.Collections.Generic;

namespace GameBase.BT.Conditions {
    public abstract class Condition<T> : Node<T> {
        protected Node<T> _selectedNode;

        public Condition() {
            _children = new List<Node<T>>(3);
        }

        public sealed override void AddChild(Node<T> node) {
            if (_children.Count > 3) { //最多有三个子节点:if,then,else
                return;
            }
            base.AddChild(node);
        }

        protected override void OnReset() {
            // Clearing the branch makes the next run evaluate the test again.
            _selectedNode = null;
            //清除所有子节点状态，递归清除
            for (int i = 0, count = _children.Count; i < count; i++) {
                _children[i].Reset();
            }
        }
    }
}
