/*
 * Base for nodes with exactly one child. It ignores extra children and exposes the single child
 * through a cached property that subclasses use in their update logic.
 */
using System.Collections.Generic;
using GameBase;

namespace GameBase.BT.Decorators
{
    public abstract class Decorator<T> : Node<T>
    {
        public Decorator()
            : base()
        {
            _children = new List<Node<T>>();
        }

        public sealed override void AddChild(Node<T> node)
        {
            // Any child after the first is silently dropped.
            if (_children.Count > 0) return;
            base.AddChild(node);
        }

        protected override void OnReset()
        {
            // Resetting a decorator also resets its child, so the whole subtree returns to
            // Waitting.
            Child.Reset();
        }

        private Node<T> _child = null;
        public Node<T> Child
        {
            get
            {
                // The first read caches children[0]. A warning is logged if the count is not one,
                // and with zero children the indexing throws.
                if (_child != null)
                    return _child;

                if (_children.Count != 1)
                    MDebug.LogWarning("zero or more than one children in decorator node!!!");

                _child = _children[0];
                return _child;
            }
        }
    }
}
