/*
 * True only on Android and iPhone players; the editor and other platforms give false.
 */
using UnityEngine;

namespace Beldaria.Utility
{
    public static class ApplicationUtil
    {
        public static bool IsMobile()
        {
            var platform = Application.platform;
            return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
        }
    }
}
