/*
 * Base for nodes with any number of ordered children; resetting it resets every child recursively.
 */
using System.Collections.Generic;

namespace GameBase.BT.Composites {
    public abstract class Composite<T> : Node<T> {
        public Composite() {
            _children = new List<Node<T>>();
        }

        public sealed override void AddChild(Node<T> node) {
            base.AddChild(node);
        }

        protected override void OnReset() {
            for (int i = 0, count = _children.Count; i < count; i++) {
                _children[i].Reset();
            }
        }
    }
}
