/*
 * Base for leaf nodes: AddChild is sealed and ignores any child passed in.
 */
namespace GameBase.BT.Actions {
    public abstract class Action<T> : Node<T> {
        public Action() {
        }

        public sealed override void AddChild(Node<T> node) {
        }
    }
}
