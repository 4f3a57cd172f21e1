/*
 * Pairs an array of collision GameObjects with a center position for a screenshot.
 */
using UnityEngine;

namespace SausageThrow.ScreenshotSharing
{
    public struct ScreenshotMetaData
    {
        public GameObject[] collisions;

        public Vector3 center;
    }
}
