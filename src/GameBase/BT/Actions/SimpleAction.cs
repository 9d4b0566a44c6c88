/*
 * Placeholder leaf that logs its description when started and reports Running on that call, then
 * Success on the next update.
 */
namespace GameBase.BT.Actions {
    public class SimpleAction<T> : Action<T> {
        private readonly string _desc;

        public SimpleAction(string desc) {
            _desc = desc;
        }

        protected override ENodeStatus OnStart() {
            MDebug.Log("Running:" + _desc);
            return ENodeStatus.Running;
        }

        protected override ENodeStatus OnUpdate(float deltaTime) {
            return ENodeStatus.Success;
        }

        protected override void OnReset() {
        }
    }
}
