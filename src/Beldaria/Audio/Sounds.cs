using UnityEngine;

namespace Beldaria.Audio
{
    /// <summary>
    /// A clip loaded from Resources on first play.
    /// </summary>
    public class Sound
    {
        readonly string _resourcePath;
        AudioClip _clip;

        public Sound(string resourcePath)
        {
            _resourcePath = resourcePath;
        }

        /// <summary>
        /// Plays the clip from a new AudioSource at the position, and returns the source.
        /// </summary>
        public AudioSource Play(Vector3 position)
        {
            if (_clip == null)
            {
                _clip = Resources.Load<AudioClip>(_resourcePath);
            }
            var source = new GameObject(_resourcePath).AddComponent<AudioSource>();
            source.transform.position = position;
            source.clip = _clip;
            source.Play();
            return source;
        }
    }

    public static class Sounds
    {
        public static readonly Sound Launch = new Sound("Sounds/Launch");
    }
}
