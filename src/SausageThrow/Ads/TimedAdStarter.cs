/*
 * Checks on every scene load whether to show a static ad. It shows one only when an ad is ready,
 * more than two minutes have been played, 25 real seconds have passed since startup, and more than
 * two played minutes have passed since the last ad.
 */
using Beldaria.Logging;
using SausageThrow.Initialization;
using SausageThrow.Settings;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace SausageThrow.Ads
{
    public class TimedAdStarter : DependentMonoBehaviour
    {
        const float SECONDS_PLAYED_BEFORE_ADS = 2 * 60;
        const float SECONDS_SINCE_STARTUP_BEFORE_ADS = 25;
        // The time between ads.
        const float SECONDS_BETWEEN_ADS = 2 * 60;
        
        bool playedEnough => D.saveState.secondsPlayed > SECONDS_PLAYED_BEFORE_ADS;
        bool enoughTimePassedSinceStartup => Time.realtimeSinceStartup > SECONDS_SINCE_STARTUP_BEFORE_ADS;
        /// <summary>
        /// Example: a lastAdTime of 300 means the next timed ad needs more than 420 played seconds.
        /// </summary>
        bool enoughTimePassedSinceLastAd => D.saveState.secondsPlayed > LocalSettings.lastAdTime + SECONDS_BETWEEN_ADS;

        protected override void DelayedAwake()
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
        }

        /// <summary>
        /// Removes the handler added in DelayedAwake; the base class calls this only after its
        /// delayed callbacks have run.
        /// </summary>
        protected override void OnDestroyedAfterAwake()
        {
            SceneManager.sceneLoaded -= OnSceneLoaded;
        }

        void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            OnLoadedGameScene();
        }

        void OnLoadedGameScene()
        {
            if (!D.ads.IsReady(AdType.Static))
            {
                Log.Info("[TimedAdStarter] No ad ready for timed ad");
                return;
            }
            
            // Show when we have played enough, enough time has passed since startup, and we haven't showed an ad recently.
            if (playedEnough && enoughTimePassedSinceStartup && enoughTimePassedSinceLastAd)
            {
                Log.Info("[TimedAdStarter] Showing timed ad");
                D.ads.Show(AdType.Static, reason:"timed");
            }
        }
    }
}
