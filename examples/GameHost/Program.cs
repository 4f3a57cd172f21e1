// The game's start on the Unity stand-in. It does Unity's part and no more: it describes the game
// scene as the scene file holds it, loads it, runs frames and takes commands on stdin, one a line:
//   wait S    runs S seconds of frames
//   scene     loads the game scene again
// At the end of the input it quits the application.
using System;
using System.Globalization;
using SausageThrow;
using SausageThrow.Ads;
using SausageThrow.Initialization;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    const string GameScene = "Game";

    static void Main()
    {
        Application.platform = RuntimePlatform.Android;
        UnityHost.scenes[GameScene] = () =>
        {
            var game = new GameObject("Game");
            game.AddComponent<DependencyInitializer>();
            game.AddComponent<TimedAdStarter>();
        };
        SceneManager.LoadScene(GameScene);
        Console.WriteLine($"Save folder: {Application.persistentDataPath}; seconds played: {D.saveState.secondsPlayed:F2}");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length > 0 ? words[0] : "")
            {
                case "wait":
                    UnityHost.RunSeconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "scene":
                    SceneManager.LoadScene(GameScene);
                    break;
                default:
                    Console.WriteLine($"Unknown command: {line}");
                    continue;
            }
            Console.WriteLine($"> {line}: seconds played: {D.saveState.secondsPlayed:F2}");
        }
        Application.Quit();
    }
}
