// Stand-in of Unity's physics engine: a plain replacement, not Unity itself. Bodies move by their
// velocity each fixed step; there is no gravity on bodies, no collision and no joint.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public float mass { get; set; } = 1;
        public Vector3 velocity { get; set; }

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        /// <summary>A force over one fixed step.</summary>
        public void AddForce(Vector3 force)
        {
            velocity += force / mass * Time.fixedDeltaTime;
        }
    }

    public class Collider : Component { }

    /// <summary>An axis-aligned box of its size, centred on its position.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class LayerMask
    {
        static readonly string[] _layers = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        public static int GetMask(params string[] layerNames) =>
            layerNames.Select(name => Array.IndexOf(_layers, name)).Where(i => i >= 0).Aggregate(0, (mask, i) => mask | 1 << i);
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        /// <summary>Every box on the mask's layers that the ray enters within maxDistance, never one it starts in.</summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            direction = direction.normalized;
            return UnityHost.Components<BoxCollider>()
                .Where(box => (layerMask & 1 << box.gameObject.layer) != 0)
                .Select(box => new RaycastHit { collider = box, distance = Enter(box, origin, direction) })
                .Where(hit => hit.distance > 0 && hit.distance <= maxDistance)
                .ToArray();
        }

        /// <summary>How far along the ray it enters the box; not above zero when it misses or starts inside.</summary>
        static float Enter(BoxCollider box, Vector3 origin, Vector3 direction)
        {
            float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
            Vector3 c = box.transform.position;
            float[] low = { c.x - box.size.x / 2, c.y - box.size.y / 2, c.z - box.size.z / 2 };
            float[] high = { c.x + box.size.x / 2, c.y + box.size.y / 2, c.z + box.size.z / 2 };
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (o[i] < low[i] || o[i] > high[i]) return -1;
                    continue;
                }
                float a = (low[i] - o[i]) / d[i], b = (high[i] - o[i]) / d[i];
                enter = Math.Max(enter, Math.Min(a, b));
                exit = Math.Min(exit, Math.Max(a, b));
            }
            return enter <= exit ? enter : -1;
        }
    }
}
