// Stand-in of the Unity engine: plain coroutines and yield instructions, not Unity itself.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        readonly IEnumerator _routine;
        object _wait;
        int _frame;
        double _until;
        internal bool _isDone;

        internal Coroutine(IEnumerator routine)
        {
            _routine = routine;
        }

        /// <summary>Runs the routine to its next yield and keeps what it waits for.</summary>
        internal void Step()
        {
            if (!_routine.MoveNext())
            {
                _isDone = true;
                return;
            }
            _wait = _routine.Current;
            _frame = UnityHost.frameCount;
            if (_wait is WaitForSeconds wait) _until = Time.time + wait._seconds;
        }

        internal bool ready => UnityHost.frameCount > _frame && _wait switch
        {
            WaitForSeconds _ => Time.time >= _until,
            Coroutine coroutine => coroutine._isDone,
            CustomYieldInstruction instruction => !instruction.keepWaiting,
            _ => true,
        };
    }

    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float _seconds;
        public WaitForSeconds(float seconds) => _seconds = seconds;
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        readonly double _until;
        public WaitForSecondsRealtime(float seconds) => _until = Time.unscaledTime + seconds;
        public override bool keepWaiting => Time.unscaledTime < _until;
    }
}
