using System;
using UnityEngine;

namespace Beldaria.Tweening
{
    public interface IBaseTween
    {
        /// <summary>
        /// Interpolates from, to at t; linear easing is Mathf.Lerp.
        /// </summary>
        Func<float, float, float, float> easing { get; set; }
        bool usingTimeScale { get; }
        bool capDeltaTime { get; }
        float duration { get; }

        /// <summary>
        /// Shows the tween at t, 0 being its start and 1 its end.
        /// </summary>
        void Update(float t);
    }

    /// <summary>
    /// A tween of a duration, which animates by calling its action with the eased value from 0 to 1.
    /// </summary>
    public class BaseTween : IBaseTween
    {
        readonly Action<float> _animate;

        public Func<float, float, float, float> easing { get; set; } = Mathf.Lerp;
        public bool usingTimeScale { get; set; } = true;
        public bool capDeltaTime { get; set; } = true;
        public float duration { get; set; }

        public BaseTween(float duration, Action<float> animate)
        {
            this.duration = duration;
            _animate = animate;
        }

        public void Update(float t)
        {
            _animate(easing(0, 1, t));
        }
    }
}
