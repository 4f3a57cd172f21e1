// Stand-in of Unity's rendering, audio and asset loading: plain replacements that draw and play
// nothing, not Unity itself.
namespace UnityEngine
{
    public class LineRenderer : Component
    {
        Vector3[] _positions = new Vector3[0];

        public bool enabled { get; set; } = true;

        public int positionCount
        {
            get => _positions.Length;
            set => System.Array.Resize(ref _positions, value);
        }

        public void SetPositions(Vector3[] positions) => positions.CopyTo(_positions, 0);
        public Vector3 GetPosition(int index) => _positions[index];
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
    }

    /// <summary>The stand-in has no asset store: every load is a blank asset of the path's name.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }
}
