using System;
using Beldaria.Utility;
using UnityEngine;

namespace SausageThrow.Player
{
    /// <summary>
    /// Tells of the primary pointer button with the pointer's screen position: down when it goes
    /// down, update every frame while it is held (the down frame included), up on release.
    /// </summary>
    public class MouseEventNotifier : MonoBehaviour
    {
        public event Action<Vector2> down;
        public event Action<Vector2> update;
        public event Action<Vector2> up;

        void Update()
        {
            Vector2 position = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
            {
                down.SafeInvoke(position);
            }
            if (Input.GetMouseButton(0))
            {
                update.SafeInvoke(position);
            }
            if (Input.GetMouseButtonUp(0))
            {
                up.SafeInvoke(position);
            }
        }
    }
}
