/*
 * Leaf node that reports Running until the summed delta times reach its duration, then Success.
 */
using UnityEngine;

namespace GameBase.BT.Actions {
    public class Pause<T> : Action<T> {
        private readonly float _time;
        private float _elapseTime;

        public Pause(float time) {
            _time = time;
        }

        public Pause(float timeMin, float timeMax) {
            // The random duration is picked once at construction, so every run of this instance
            // waits the same time.
            _time = Random.Range(timeMin, timeMax);
        }

        protected override ENodeStatus OnStart() {
            _elapseTime = 0;
            // A zero or negative duration succeeds on the start call itself.
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime) {
            _elapseTime += deltaTime;
            if (_elapseTime >= _time) {
                return ENodeStatus.Success;
            }
            return ENodeStatus.Running;
        }

        protected override void OnReset() {
            _elapseTime = 0;
        }
    }
}
