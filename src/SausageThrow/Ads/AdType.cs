/*
 * The three ad kinds the game names: skippable video, video and static.
 */
namespace SausageThrow.Ads
{
    public enum AdType
    {
        SkippableVideo,
        Video,
        Static
    }
}
