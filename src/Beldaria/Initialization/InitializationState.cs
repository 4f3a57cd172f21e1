using System;
using Beldaria.Utility;

namespace Beldaria.Initialization
{
    /// <summary>
    /// Whether something has finished initializing, and the actions that wait for it.
    /// </summary>
    public class InitializationState
    {
        Action _onInitialized;

        public bool didInit { get; private set; }

        /// <summary>
        /// Runs the action once initialization completes, or at once when it already has.
        /// </summary>
        public void InvokeWhenInitialized(Action action)
        {
            if (didInit)
            {
                action.SafeInvoke();
                return;
            }
            _onInitialized += action;
        }

        public void Complete()
        {
            didInit = true;
            var actions = _onInitialized;
            _onInitialized = null;
            actions.SafeInvoke();
        }
    }
}
