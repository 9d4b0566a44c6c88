/*
 * Wraps a parameterless boolean delegate as a leaf node. True maps to Success and false maps to
 * Failure, decided within a single call, so the node never reports Running.
 */
using System;

namespace GameBase.BT.Conditions
{
    public class FuncCondition<T> : Condition<T>
    {
        private Func<bool> _Bool;
        public FuncCondition(Func<bool> func)
            :base()
        {
            _Bool = func;
        }

        #region implemented abstract members of Node
        protected override ENodeStatus OnStart()
        {
            return OnUpdate(0);
        }

        protected override ENodeStatus OnUpdate(float deltaTime)
        {
            bool condition = true;
            // The delegate is invoked on each evaluation. A null delegate passed to the
            // constructor throws here.
            bool result = _Bool();
            if (!result)
                return ENodeStatus.Failure;
            else if (result == condition)
                return ENodeStatus.Success;
            else
                return ENodeStatus.Failure;

        }
        #endregion

    }
}
