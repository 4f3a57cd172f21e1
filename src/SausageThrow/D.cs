using System;
using Beldaria.Initialization;
using SausageThrow.Ads;
using SausageThrow.GameEvents;
using SausageThrow.Saves;

namespace SausageThrow
{
    /// <summary>
    /// The game's dependencies, made once by Initialize. didInit turns true once the save is loaded.
    /// </summary>
    public static class D
    {
        static InitializationState _initialization;

        public static GameEventIssuer gameEvents { get; private set; }
        public static AdvertisementWrapper ads { get; private set; }
        public static ISaveStorage saveStorage { get; private set; }
        public static SaveState saveState { get; private set; }
        public static TutorialState tutorialState { get; private set; }

        public static bool didInit => _initialization != null && _initialization.didInit;

        /// <summary>
        /// Does nothing when called again.
        /// </summary>
        public static void Initialize()
        {
            if (_initialization != null)
                return;
            _initialization = new InitializationState();
            gameEvents = new GameEventIssuer();
            ads = new AdvertisementWrapper();
            tutorialState = new TutorialState();
            saveStorage = new FileSaveStorage();
            saveStorage.initializedObservable.changed += OnStorageInitialized;
            OnStorageInitialized(saveStorage.initializedObservable.value);
        }

        public static void InvokeWhenInitialized(Action action)
        {
            _initialization.InvokeWhenInitialized(action);
        }

        static void OnStorageInitialized(bool initialized)
        {
            if (!initialized)
                return;
            saveStorage.initializedObservable.changed -= OnStorageInitialized;
            saveStorage.LoadSave(save =>
            {
                saveState = save;
                // Counts seconds played from now on, and writes the save on pause and quit.
                _ = SaveKeeper.instance;
                _initialization.Complete();
            });
        }
    }
}
