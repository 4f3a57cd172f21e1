using UnityEngine;

namespace SausageThrow.Player
{
    /// <summary>
    /// Shows the drag on screen as a line from where it started to the pointer.
    /// </summary>
    public class DragIndicator : MonoBehaviour
    {
        [SerializeField] LineRenderer _line = null;

        Vector2 _start;

        public void OnStartDrag(Vector2 start)
        {
            _start = start;
            OnDrag(start);
        }

        public void OnDrag(Vector2 current)
        {
            _line.positionCount = 2;
            _line.SetPositions(new Vector3[] { _start, current });
            _line.enabled = true;
        }

        public void OnDragEnd()
        {
            _line.enabled = false;
        }
    }
}
