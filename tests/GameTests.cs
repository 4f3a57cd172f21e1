using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Beldaria.Initialization;
using SausageThrow;
using SausageThrow.Ads;
using SausageThrow.GameEvents;
using SausageThrow.Initialization;
using SausageThrow.Saves;
using SausageThrow.Settings;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class GameTests : HostTest
    {
        class Recorder : DependentMonoBehaviour
        {
            public readonly List<string> calls = new List<string>();
            protected override void NormalAwake() => calls.Add("NormalAwake " + D.didInit);
            protected override void NormalOnEnable() => calls.Add("NormalOnEnable");
            protected override void NormalStart() => calls.Add("NormalStart");
            protected override void NormalOnDestroy() => calls.Add("NormalOnDestroy");
            protected override void DelayedAwake() => calls.Add("DelayedAwake " + D.didInit);
            protected override void DelayedStart() => calls.Add("DelayedStart");
            protected override void DelayedUpdate() => calls.Add("DelayedUpdate");
            protected override void DelayedLateUpdate() => calls.Add("DelayedLateUpdate");
            protected override void DelayedOnEnable() => calls.Add("DelayedOnEnable");
            protected override void DelayedOnEndOfFirstUpdate() => calls.Add("DelayedOnEndOfFirstUpdate");
            protected override void OnDestroyedAfterAwake() => calls.Add("OnDestroyedAfterAwake");
        }

        [Fact]
        public void StartUp_InitializesDOnceThenRunsDelayedMessagesInUnityOrder()
        {
            var gameObject = new GameObject();
            var recorder = gameObject.AddComponent<Recorder>();
            var gameEvents = D.gameEvents;
            gameObject.AddComponent<DependencyInitializer>();
            Assert.Same(gameEvents, D.gameEvents);
            Assert.NotNull(D.saveState);
            UnityHost.RunFrame();
            UnityHost.RunFrame();
            UnityEngine.Object.Destroy(gameObject);
            UnityHost.RunFrame();
            Assert.Equal(new[]
            {
                "NormalAwake False", "DelayedAwake True", "NormalOnEnable", "DelayedOnEnable", "NormalStart",
                "DelayedStart", "DelayedUpdate", "DelayedLateUpdate", "DelayedOnEndOfFirstUpdate",
                "DelayedUpdate", "DelayedLateUpdate", "DelayedUpdate", "DelayedLateUpdate", "NormalOnDestroy",
                "OnDestroyedAfterAwake",
            }, recorder.calls);
        }

        [Fact]
        public void StartUp_ReEnableRunsOnEnableAndEndOfFirstUpdateAgain()
        {
            var gameObject = new GameObject();
            var recorder = gameObject.AddComponent<Recorder>();
            UnityHost.RunFrame();
            gameObject.SetActive(false);
            recorder.calls.Clear();
            gameObject.SetActive(true);
            UnityHost.RunFrame();
            Assert.Equal(new[] { "NormalOnEnable", "DelayedOnEnable", "DelayedUpdate", "DelayedLateUpdate", "DelayedOnEndOfFirstUpdate" }, recorder.calls);
        }

        [Fact]
        public void InitializationState_RunsQueuedActionsOnceOnCompletion()
        {
            var state = new InitializationState();
            var ran = new List<int>();
            state.InvokeWhenInitialized(() => ran.Add(1));
            state.InvokeWhenInitialized(() => ran.Add(2));
            Assert.Empty(ran);
            state.Complete();
            state.InvokeWhenInitialized(() => ran.Add(3));
            state.Complete();
            Assert.True(state.didInit);
            Assert.Equal(new[] { 1, 2, 3 }, ran);
        }

        static double SavedSecondsPlayed()
        {
            double seconds = -1;
            new FileSaveStorage().LoadSave(save => seconds = save.secondsPlayed);
            return seconds;
        }

        [Fact]
        public void Save_CountsSecondsPlayedWritesOnPauseAndQuitAndCarriesOver()
        {
            new GameObject().AddComponent<DependencyInitializer>();
            Time.timeScale = 0;
            UnityHost.RunSeconds(1f);
            Assert.Equal(1, D.saveState.secondsPlayed, 3);
            UnityHost.Pause(false);
            Assert.Equal(0, SavedSecondsPlayed());
            UnityHost.Pause(true);
            Assert.Equal(1, SavedSecondsPlayed(), 3);
            UnityHost.RunSeconds(1f);
            Application.Quit();
            Assert.Equal(2, SavedSecondsPlayed(), 3);

            StartNewRun();
            new GameObject().AddComponent<DependencyInitializer>();
            Assert.Equal(2, D.saveState.secondsPlayed, 3);
        }

        [Fact]
        public void FileSaveStorage_ReportsAFailedWrite()
        {
            Directory.CreateDirectory(Path.Combine(saveFolder, "save.json"));
            bool? written = null;
            new FileSaveStorage().WriteSave(new SaveState(), success => written = success);
            Assert.False(written);
        }

        [Fact]
        public void GameEventIssuer_RaisesEachEventToItsSubscribers()
        {
            var issuer = new GameEventIssuer();
            issuer.InvokePlayerFired();
            var raised = new List<string>();
            System.Action Note(string name) => () => raised.Add(name);
            issuer.playerAboutToFire += Note("playerAboutToFire");
            issuer.playerFired += Note("playerFired");
            issuer.playerStopped += Note("playerStopped");
            issuer.gameStarted += Note("gameStarted");
            issuer.gameOver += Note("gameOver");
            issuer.adStarted += data => raised.Add("adStarted " + data.reason);
            issuer.adFinished += data => raised.Add("adFinished " + data.reason);
            issuer.scoreChanged += Note("scoreChanged");
            issuer.highscoreChanged += Note("highscoreChanged");
            issuer.InvokePlayerAboutToFire();
            issuer.InvokePlayerFired();
            issuer.InvokePlayerStopped();
            issuer.InvokeGameStarted();
            issuer.InvokeGameOver();
            issuer.InvokeAdStarted(new AdEventData { reason = "a" });
            issuer.InvokeAdFinished(new AdEventData { reason = "b" });
            issuer.InvokeScoreChanged();
            issuer.InvokeHighscoreChanged();
            Assert.Equal("playerAboutToFire playerFired playerStopped gameStarted gameOver adStarted a adFinished b scoreChanged highscoreChanged",
                string.Join(" ", raised));
        }

        [Fact]
        public void Ads_ShowRecordsTimeRaisesStartedThenFinishedAndCallsBackEvenOnFailure()
        {
            Application.platform = RuntimePlatform.Android;
            new GameObject().AddComponent<DependencyInitializer>();
            D.saveState.secondsPlayed = 50;
            var raised = new List<string>();
            D.gameEvents.adStarted += data => raised.Add($"started {data.type} {data.reason} {data.result}");
            D.gameEvents.adFinished += data => raised.Add($"finished {data.type} {data.reason} {data.result}");
            Assert.True(D.ads.IsReady(AdType.Static));
            D.ads.Show(AdType.Static, "test", result => raised.Add("callback " + result));
            Assert.Equal(50, LocalSettings.lastAdTime);
            Assert.False(D.ads.IsReady((AdType)99));
            D.ads.Show((AdType)99, "unmapped", result => raised.Add("callback " + result));
            Assert.Equal(new[]
            {
                "started Static test ", "finished Static test Finished", "callback Finished",
                "started 99 unmapped ", "finished 99 unmapped Failed", "callback Failed",
            }, raised);
        }

        bool AdShownOnSceneLoad(double secondsPlayed, float secondsSinceStartup, float lastAdTime)
        {
            StartNewRun();
            Application.platform = RuntimePlatform.Android;
            UnityHost.scenes["Game"] = () => new GameObject().AddComponent<TimedAdStarter>();
            SceneManager.LoadScene("Game");
            UnityHost.RunSeconds(secondsSinceStartup);
            D.saveState.secondsPlayed = secondsPlayed;
            LocalSettings.lastAdTime = lastAdTime;
            bool shown = false;
            D.gameEvents.adStarted += data => shown = data.type == AdType.Static && data.reason == "timed";
            SceneManager.LoadScene("Game");
            return shown;
        }

        [Fact]
        public void TimedAdStarter_ShowsAnAdOnSceneLoadOnlyWhenAllThreeGatesPass()
        {
            Assert.True(AdShownOnSceneLoad(300, 26, 100));
            Assert.False(AdShownOnSceneLoad(119, 26, -10));
            Assert.False(AdShownOnSceneLoad(300, 24, 100));
            Assert.False(AdShownOnSceneLoad(300, 26, 181));
        }

        [Fact]
        public void TimedAdStarter_DestroyedStarterNoLongerAnswersSceneLoads()
        {
            UnityHost.scenes["Game"] = () => new GameObject().AddComponent<TimedAdStarter>();
            SceneManager.LoadScene("Game");
            SceneManager.LoadScene("Game");
            var output = new StringWriter();
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                SceneManager.LoadScene("Game");
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Equal(new[] { "[TimedAdStarter] No ad ready for timed ad" }, output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
        }
    }
}
