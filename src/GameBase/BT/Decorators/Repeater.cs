/*
 * Restarts its child after each success until the configured number of successes is reached. Loop
 * 0 repeats forever, and a Failure is returned at once.
 */
namespace GameBase.BT.Decorators
{
    public class Repeater<T> : Decorator<T>
    {
        readonly uint _loop;
        uint _currentCount;
        public Repeater(uint loop)
            :base()
        {
            _loop = loop;
        }

        #region implemented abstract members of Node
        protected override ENodeStatus OnStart()
        {
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            ENodeStatus childStauts = Child.Update(deltaTime);
            if (childStauts == ENodeStatus.Success)
            {
                // Example with loop 3: the first and second successes raise the count to 1 and 2
                // and restart the child. The third raises it to 3, and Success is returned. With
                // loop 0 the check short-circuits, so nothing is counted.
                if (_loop == 0 || ++_currentCount < _loop)
                {
                    childStauts = ENodeStatus.Running;
                    // Reset puts the child back to Waitting, so the following Update runs its
                    // OnStart. That result is discarded here and read from the child's stored
                    // status on the next tick.
                    Child.Reset();
                    Child.Update(deltaTime);
                }
            }
            return childStauts;
        }
        #endregion

        protected override void OnReset()
        {
            // Clears the count so that a repeater reused after a reset counts from zero again.
            _currentCount = 0;
            base.OnReset();
        }
    }
}
