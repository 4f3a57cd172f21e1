using Beldaria.Utility;

namespace SausageThrow
{
    public class TutorialState
    {
        /// <summary>
        /// True while a tutorial runs.
        /// </summary>
        public readonly Observable<bool> isActive = new Observable<bool>(false);
    }
}
