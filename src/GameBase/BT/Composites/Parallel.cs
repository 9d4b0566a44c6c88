/*
 * Composite that updates every child each tick and decides by counting successes and failures,
 * ending the tick early once a threshold is met.
 */
namespace GameBase.BT.Composites {
    public class Parallel<T> : Composite<T> {
        private readonly uint _needSuccessNum;
        private readonly uint _needFailureNum;

        /// <param name="needSuccessNum">0代表关闭此项判断</param>
        /// <param name="needFailureNum">0代表关闭此项判断</param>
        public Parallel(uint needSuccessNum, uint needFailureNum) {
            // Zero becomes uint.MaxValue, a count no tick can reach, so that threshold never
            // fires.
            _needSuccessNum = needSuccessNum == 0 ? uint.MaxValue : needSuccessNum;
            _needFailureNum = needFailureNum == 0 ? uint.MaxValue : needFailureNum;
        }

        protected override ENodeStatus OnStart() {
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime) {
            uint successNum = 0;
            uint failureNum = 0;
            bool isRunning = false;

            for (int i = 0, count = _children.Count; i < count; i++) {
                switch (_children[i].Update(deltaTime)) {
                    case ENodeStatus.Running:
                        isRunning = true;
                        break;

                    case ENodeStatus.Success:
                        // Children after the one that meets a threshold are not updated this tick.
                        // Example with needSuccessNum 2: children returning Success, Running,
                        // Success give Success at the third child.
                        if (++successNum >= _needSuccessNum) {
                            return ENodeStatus.Success;
                        }
                        break;

                    default:
                        if (++failureNum >= _needFailureNum) {
                            return ENodeStatus.Failure;
                        }
                        break;
                }
            }

            // With no child Running and no threshold met, including the case of no children, the
            // node succeeds even if some children failed.
            if (!isRunning) {
                return ENodeStatus.Success;
            }

            return ENodeStatus.Running;
        }
    }
}
