/*
 * Saved data, written as JSON; it holds only the seconds played.
 */
namespace SausageThrow.Saves
{
    public class SaveState
    {
        public double secondsPlayed;
    }
}
