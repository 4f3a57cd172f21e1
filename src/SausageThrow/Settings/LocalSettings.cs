using UnityEngine;

namespace SausageThrow.Settings
{
    /// <summary>
    /// Settings of this device, kept in PlayerPrefs.
    /// </summary>
    public static class LocalSettings
    {
        /// <summary>
        /// The seconds played when the last ad was shown.
        /// </summary>
        public static float lastAdTime
        {
            get => PlayerPrefs.GetFloat("lastAdTime");
            set => PlayerPrefs.SetFloat("lastAdTime", value);
        }
    }
}
