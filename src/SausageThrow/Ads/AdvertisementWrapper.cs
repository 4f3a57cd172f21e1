/*
 * Wraps Unity Ads so callers pick an AdType instead of a placement string. The constructor
 * initializes the SDK with a game ID chosen by platform. IsReady and Show map the type to a
 * placement ID. Show raises adStarted before the SDK call and raises adFinished from the SDK's
 * result callback.
 */
using System;
using Beldaria.Logging;
using Beldaria.Utility;
using SausageThrow.GameEvents;
using UnityEngine;
using UnityEngine.Advertisements;

namespace SausageThrow.Ads
{
    // NOTE: This wrapper class is needed to A) dispatch ad events and B) Don't bother
    // with the placementIds, instead set it based on App type
    public class AdvertisementWrapper
    {
        public AdvertisementWrapper()
        {
            var platform = Application.platform;
            if (platform == RuntimePlatform.Android)
            {
                Advertisement.Initialize("YOUR_ANDROID_GAME_ID");
            }
            else if (platform == RuntimePlatform.IPhonePlayer)
            {
                Advertisement.Initialize("YOUR_IOS_GAME_ID");
            }
            else if (Application.isEditor)
            {
                Advertisement.Initialize("YOUR_IOS_GAME_ID");
            }
        }

        public bool IsReady(AdType type)
        {
            return Advertisement.isInitialized && Advertisement.IsReady(TypeToPlacementId(type));
        }

        public void Show(AdType type, string reason, Action<ShowResult> callback = null)
        {
            // Records the current played seconds as LocalSettings.lastAdTime; TimedAdStarter waits
            // SECONDS_BETWEEN_ADS past this value before the next timed ad.
            Settings.LocalSettings.lastAdTime = (float) D.saveState.secondsPlayed;
            D.gameEvents.InvokeAdStarted(new AdEventData {type = type, reason = reason});
            Log.Info("Showing ad of type: " + type);
            
            ShowOptions showOptions = new ShowOptions
            {
                resultCallback = result =>
                {
                    // A failed show is only logged; adFinished and the caller's callback still run
                    // and carry the Failed result.
                    if (result == ShowResult.Failed)
                    {
                        Log.Error("Failed to show ad of type: " + type);
                    }
                    
                    AdEventData eventData = new AdEventData {result = result, type = type, reason = reason};
                    D.gameEvents.InvokeAdFinished(eventData);
                    callback.SafeInvoke(result);
                }
            };

            Advertisement.Show(TypeToPlacementId(type), showOptions);
        }

        string TypeToPlacementId(AdType type)
        {
            switch (type)
            {
                case AdType.SkippableVideo:
                    return "skippableVideo";
                case AdType.Video:
                    return "video";
                case AdType.Static:
                    return "static";
                // Any other type maps to a null placement ID.
                default:
                    return null;
            }
        }
    }
}
