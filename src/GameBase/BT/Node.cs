/*
 * Base of every behaviour-tree node. Update drives a small state machine: a Waitting node calls
 * OnStart, a Running node calls OnUpdate, and a node at Success or Failure just returns its stored
 * status until Reset sets it back to Waitting. Subclasses supply the three abstract hooks and may
 * keep children in the shared list. Setting Context pushes the same value down the whole subtree,
 * and ToString prints the tree one node per line with reflected field values.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace GameBase.BT
{
    public abstract class Node<T>
    {
        /// <summary>
        /// Left null here. Subclasses that take children must create the list, or AddChild fails.
        /// </summary>
        protected List<Node<T>> _children;
        private ENodeStatus _currentStatus = ENodeStatus.Waitting;
        private T _context = default(T);
        public ENodeStatus Update(float deltaTime)
        {
            // Success and Failure have no case, so a finished node does no further work.
            switch (_currentStatus)
            {
                case ENodeStatus.Waitting:
                {
                    _currentStatus = OnStart();
                    break;
                }
                case ENodeStatus.Running:
                {
                    _currentStatus = OnUpdate(deltaTime);
                    break;
                }
            }
            // Hooks must report Running, Success or Failure. A stored Waitting would make the next
            // Update run OnStart again, so it is rejected with an exception.
            if (_currentStatus == ENodeStatus.Waitting)
                throw new Exception("you can not return a waitting status!!!");
            return _currentStatus;
        }

        protected abstract ENodeStatus OnStart();
        protected abstract ENodeStatus OnUpdate(float deltaTime);
        public void Reset()
        {
            // Reset clears only this node's status. Going down into children is left to OnReset,
            // as Decorator does.
            _currentStatus = ENodeStatus.Waitting;
            OnReset();
        }
        protected abstract void OnReset();

        public virtual void AddChild(Node<T> node)
        {
            _children.Add(node);
        }

        public T Context
        {
            set
            {
                _context = value;
                // Leaf nodes without a child list end the recursion here.
                if (_children != null)
                {
                    for (int i = 0, t = _children.Count; i < t; ++i)
                    {
                        _children[i].Context = _context;
                    }
                }

            }
            get
            {
                return _context;
            }
        }

        public override string ToString()
        {
            return ToString("-");
        }

        string ToString(string prefix)
        {
            StringBuilder sb = new StringBuilder();

            if (!String.IsNullOrEmpty(prefix))
            {
                sb.Append(prefix);
            }

            const BindingFlags bindingFlags
            = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty;

            // Fields are read from the runtime type, so subclass settings such as a repeater's
            // loop count appear in the dump.
            FieldInfo[] infos = this.GetType().GetFields(bindingFlags);
            if (infos.Length > 0)
            {
                sb.Append(" [");
                for (int i = 0, t = infos.Length, last = t - 1; i < t; ++i)
                {
                    FieldInfo info = infos[i];
                    sb.Append(info.Name);
                    sb.Append(":");
                    object value = info.GetValue(this);
                    sb.Append(value != null ? value.ToString() : "null");
                    if (i < last)
                    {
                        sb.Append(",");
                    }
                }

                sb.Append("]");
            }

            // Each node ends its own line. Children follow with one more dash, so depth reads as
            // "-", "--", "---".
            sb.Append("\n");

            if (_children != null)
            {
                if (!String.IsNullOrEmpty(prefix))
                {
                    prefix = prefix + "-";
                }

                for (int i = 0, t = _children.Count; i < t; ++i)
                {
                    sb.Append(_children[i].ToString(prefix));
                }
            }

            return sb.ToString();
        }
    }
}
