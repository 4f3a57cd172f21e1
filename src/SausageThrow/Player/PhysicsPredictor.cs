using System.Collections.Generic;
using UnityEngine;

namespace SausageThrow.Player
{
    public static class PhysicsPredictor
    {
        /// <summary>
        /// The ballistic path under Physics.gravity, a point every timeStep seconds from start. It
        /// ends once the path has run lengthAfterTop past its highest point, or at cap seconds.
        /// </summary>
        public static IEnumerable<Vector3> PredictPath(Vector3 start, Vector3 velocity, float timeStep, float lengthAfterTop, float cap)
        {
            Vector3 previous = start;
            float lengthPastTop = 0;
            for (int step = 0; step * timeStep <= cap; step++)
            {
                float t = step * timeStep;
                Vector3 point = start + velocity * t + Physics.gravity * (t * t / 2);
                if (velocity.y + Physics.gravity.y * t < 0)
                {
                    lengthPastTop += Vector3.Distance(previous, point);
                }
                previous = point;
                yield return point;
                if (lengthPastTop >= lengthAfterTop)
                {
                    yield break;
                }
            }
        }
    }
}
