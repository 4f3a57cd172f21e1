using System.Collections;
using UnityEngine;

namespace Beldaria.Utility
{
    /// <summary>
    ///  Implements a custom yield instruction that can wait for a Unity
    /// coroutine to finish.
    /// This is useful because unity coroutine references should not be
    /// subscribed to unreliably if they have their own logic (other than Kill()),
    /// so this avoids unforeseen errors by subscribing to the coroutine itself.
    /// </summary>
    public class CoroutineWrapper : CustomYieldInstruction
    {
        /// <summary>
        /// A yield instruction that can be polled or yielded on by several waiters, tracking a
        /// coroutine through the shared runner.
        /// </summary>
        readonly Coroutine _coroutine;
        
        public override bool keepWaiting => !isFinished;
        public bool isFinished { get; private set; }

        /// <summary>
        /// Creates a new CoroutineWrapper that keeps track of the provided
        /// Coroutine.
        /// </summary>
        /// <param name="coroutine">The Coroutine to keep track of.</param>
        public CoroutineWrapper(Coroutine coroutine)
        {
            _coroutine = coroutine;
            CoroutineRunner.Start(WaitForCoroutine());
        }

        IEnumerator WaitForCoroutine()
        {
            yield return _coroutine;
            isFinished = true;
        }
    }
}
