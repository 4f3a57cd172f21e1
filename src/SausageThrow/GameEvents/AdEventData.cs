/*
 * Event payload pairing an ad type with an optional show result and a reason string.
 */
using SausageThrow.Ads;
using UnityEngine;
using UnityEngine.Advertisements;

namespace SausageThrow.GameEvents
{
    public struct AdEventData
    {
        public AdType type;
        public ShowResult? result;
        public string reason;
    }
}
