using System.Collections;
using Beldaria.Tweening;
using Beldaria.Utility;
using UnityEngine;

namespace RenveVex.Tweening
{
    /// <summary>
    ///  The BackAndForthTween is a variation of the base Beldaria tween, which
    /// doesn't just play forwards.
    /// Instead, it allows for reversing directions without jumps.
    /// The original Ibase tween still needs to do the heavy lifting and decide how long a tween takes
    /// and what the animated values are.
    ///
    /// They BackAndForthTween then wraps this tween, and has its own t (current).
    /// It now adds it's own easing, which will be used to interpolate the cuve of the tween itself.
    /// In essence, this allows for animating the tween with a different curve:
    /// 
    /// tween.easing should be linear easing to basically get a noop-easing which doesn't affect anything else.
    ///
    /// Use:
    /// ```
    /// var tween = Instance.lowDelay.CreateTween(...)
    /// var backAndForthTween = new BackAndForthTween(tween);
    /// while (condition)
    ///     yield return backAndForthTween.RunForward();
    /// backAndForthTween.RunBackwards();
    /// ```
    /// </summary>
    public class BackAndForthTween
    {
        readonly IBaseTween _tween;
        float _currentT = 0;
        readonly MonoBehaviour _coroutineRunner;
        Coroutine _currentCoroutine = null;
        bool _easingWasReversed = false;
        
        /// <summary>
        /// Wraps a linear tween with its own t and easing so direction can reverse mid-run without
        /// a visible jump.
        /// </summary>
        public bool isTowardsEnd => !isTowardsStart;

        public bool isTowardsStart
        {
            get
            {
                if (_currentCoroutine is null)
                {
                    return _easingWasReversed || Mathf.Approximately(_currentT, 0);
                }

                // While running, direction comes from the last run call. While idle, a stop after
                // running backwards still reads as towards the start, as does t at 0; a stop midway
                // through a forward run reads as towards the end.
                return _easingWasReversed;
            }
        }

        public BackAndForthTween(IBaseTween tween, MonoBehaviour coroutineRunner = null)
        {
            _tween = tween;
            _coroutineRunner = coroutineRunner;
        }

        public void Stop()
        {
            StopCurrentCoroutine();
        }

        public void SnapToStart()
        {
            StopCurrentCoroutine();
            _currentT = 0;
            _easingWasReversed = false;
            _tween.Update(_currentT);
        }
        
        public void SnapToEnd()
        {
            StopCurrentCoroutine();
            _currentT = 1;
            _easingWasReversed = false;
            _tween.Update(_currentT);
        }

        public Coroutine RunForward()
        {
            // Running forward again while already heading to the end returns the current coroutine
            // and does not restart it.
            if (isTowardsEnd)
                return _currentCoroutine;
            _currentT = GetNewCurrentT(false);
            _easingWasReversed = false;
            StopCurrentCoroutine();
            StartCoroutine();
            return _currentCoroutine;
        }
        
        public Coroutine RunBackwards()
        {
            if (isTowardsStart)
                return _currentCoroutine;
            _currentT = GetNewCurrentT(true);
            _easingWasReversed = true;
            StopCurrentCoroutine();
            StartCoroutine();
            return _currentCoroutine;
        }

        /// <summary>
        /// Finds the t whose eased value under the new direction best matches the currently shown
        /// value, so switching direction shows no jump. Accuracy is limited to the 0.01 sample
        /// step, about 101 samples.
        /// </summary>
        float GetNewCurrentT(bool reverseEasing)
        {
            float currentVal = _easingWasReversed
                ? _tween.easing(1, 0, _currentT)
                : _tween.easing(0, 1, _currentT);

            float bestTSoFar = 0;
            float bestDifSoFar = float.PositiveInfinity;
            for (float t = 0; t <= 1; t += 0.01f)
            {
                float dif = Mathf.Abs((reverseEasing
                    ? _tween.easing(1, 0, t)
                    : _tween.easing(0, 1, t)) - currentVal);
                if (dif < bestDifSoFar)
                {
                    bestDifSoFar = dif;
                    bestTSoFar = t;
                }
            }

            return bestTSoFar;
        }

        void StartCoroutine()
        {
            if (_coroutineRunner != null)
            {
                _currentCoroutine = _coroutineRunner.StartCoroutine(RunCoroutine());
            }
            else
            {
                _currentCoroutine = CoroutineRunner.Start(RunCoroutine());
            }
        }

        void StopCurrentCoroutine()
        {
            if (_currentCoroutine is null)
                return;
            if (_coroutineRunner != null)
            {
                _coroutineRunner.StopCoroutine(_currentCoroutine);
            }
            else
            {
                CoroutineRunner.Stop(_currentCoroutine);
            }

            _currentCoroutine = null;
        }

        IEnumerator RunCoroutine()
        {
            do
            {
                // Capped at 1/30 s so a frame hitch cannot skip most of the tween.
                float deltaTime = _tween.usingTimeScale ? Time.deltaTime : Time.unscaledDeltaTime;
                if (_tween.capDeltaTime)
                {
                    deltaTime = Mathf.Min(deltaTime, 1f / 30f);
                }
                deltaTime /= _tween.duration;
                
                // Both directions count t up to 1. Reversal comes from swapping the easing's from
                // and to values, not from running t down.
                if (_currentT < 1)
                {
                    _currentT = Mathf.Min(_currentT + deltaTime, 1);
                }
                else
                {
                    _currentT = Mathf.Max(_currentT - deltaTime, 1);
                }

                if (_easingWasReversed)
                {
                    _tween.Update(_tween.easing(1, 0, _currentT));
                }
                else
                {
                    _tween.Update(_tween.easing(0, 1, _currentT));
                }
                yield return null;
            } while (!Mathf.Approximately(_currentT, 1));
        }
    }
}
