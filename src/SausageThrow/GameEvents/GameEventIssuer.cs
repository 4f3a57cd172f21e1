/*
 * Central event hub. Each event has one Invoke method, since C# lets only the declaring class
 * raise an event, and each of these methods forwards through SafeInvoke.
 */
using Beldaria.Utility;

namespace SausageThrow.GameEvents
{
    // Issues events which other game objects will subscribe/ listen to
    public class GameEventIssuer
    {
        /// <summary>
        /// SlingshotControls.Fire raises playerAboutToFire before applying the launch forces and
        /// raises playerFired after them, by which point readyToFire is already false.
        /// </summary>
        public event System.Action playerAboutToFire;
        public event System.Action playerFired;
        public event System.Action playerStopped;
        public event System.Action gameStarted;
        public event System.Action gameOver;
        /// <summary>
        /// AdvertisementWrapper.Show raises adStarted with the type and reason before the SDK call,
        /// and raises adFinished from the result callback with the result added.
        /// </summary>
        public event System.Action<AdEventData> adStarted;
        public event System.Action<AdEventData> adFinished;
        public event System.Action scoreChanged;
        public event System.Action highscoreChanged;

        public void InvokePlayerFired()
        {
            playerFired.SafeInvoke();
        }
        
        public void InvokePlayerStopped()
        {
            playerStopped.SafeInvoke();
        }

        public void InvokePlayerAboutToFire()
        {
            playerAboutToFire.SafeInvoke();
        }
        
        public void InvokeGameOver()
        {
            gameOver.SafeInvoke();
        }
        
        public void InvokeGameStarted()
        {
            gameStarted.SafeInvoke();
        }

        public void InvokeAdStarted(AdEventData data)
        {
            adStarted.SafeInvoke(data);
        }
        
        public void InvokeAdFinished(AdEventData data)
        {
            adFinished.SafeInvoke(data);
        }

        public void InvokeScoreChanged()
        {
            scoreChanged.SafeInvoke();
        }

        public void InvokeHighscoreChanged()
        {
            highscoreChanged.SafeInvoke();
        }
    }
}
