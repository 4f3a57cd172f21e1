using Beldaria;
using UnityEngine;

namespace SausageThrow.Saves
{
    /// <summary>
    /// Counts the seconds played into the save, and writes the save when the game pauses or quits.
    /// </summary>
    public class SaveKeeper : UnityManager<SaveKeeper>
    {
        void Update()
        {
            D.saveState.secondsPlayed += Time.unscaledDeltaTime;
        }

        void OnApplicationPause(bool paused)
        {
            if (paused)
            {
                Write();
            }
        }

        void OnApplicationQuit()
        {
            Write();
        }

        void Write()
        {
            D.saveStorage.WriteSave(D.saveState, null);
        }
    }
}
