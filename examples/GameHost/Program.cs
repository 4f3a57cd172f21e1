// The game's start on the Unity stand-in. It does Unity's part and no more: it describes the game
// scene as the scene file holds it, loads it, runs frames and takes commands on stdin, one a line:
//   wait S       runs S seconds of frames
//   scene        loads the game scene again
//   down X Y     presses the pointer at screen position X Y, then runs a frame
//   move X Y     moves the held pointer, then runs a frame
//   up           releases the pointer, then runs a frame
// After each command it prints what a player would see. At the end of the input it quits.
using System;
using System.Globalization;
using SausageThrow;
using SausageThrow.Ads;
using SausageThrow.Initialization;
using SausageThrow.Player;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The game scene, as the scene file holds it, and its start button.</summary>
public static class GameScene
{
    public const string name = "Game";

    public static void Register()
    {
        Screen.width = 1080;
        Screen.height = 1920;
        UnityHost.scenes[name] = Build;
    }

    public static void Load()
    {
        SceneManager.LoadScene(name);
        SlingshotControls.instance.EnableSlingshot();
    }

    static void Build()
    {
        var game = new GameObject("Game");
        game.AddComponent<DependencyInitializer>();
        game.AddComponent<TimedAdStarter>();

        // Built inactive and woken once wired, as a scene's objects are.
        var slingshot = new GameObject("Slingshot");
        slingshot.SetActive(false);
        var path = slingshot.AddComponent<LineRenderer>();
        var notifier = slingshot.AddComponent<MouseEventNotifier>();
        var dragLine = new GameObject("DragIndicator").AddComponent<LineRenderer>();
        dragLine.transform.parent = slingshot.transform;
        var dragIndicator = dragLine.gameObject.AddComponent<DragIndicator>().Wire("_line", dragLine);
        Rigidbody Body(string bodyName, Vector3 position, float mass)
        {
            var body = new GameObject(bodyName).AddComponent<Rigidbody>();
            body.transform.parent = slingshot.transform;
            body.position = position;
            body.mass = mass;
            return body;
        }
        var sausage = Body("Sausage", new Vector3(0, 1, 0), 1);
        sausage.gameObject.AddComponent<SlingshotControls>()
            .Wire("_indicator", path).Wire("_mouseEventNotifier", notifier).Wire("_dragIndicator", dragIndicator)
            .Wire("_leftMostJoint", Body("LeftJoint", new Vector3(-0.5f, 1, 0), 0.1f))
            .Wire("_rightMostJoint", Body("RightJoint", new Vector3(0.5f, 1, 0), 0.1f))
            .Wire("_forceMultiplier", 2500f).Wire("_angularForceMult", 0.1f);
        slingshot.SetActive(true);
    }
}

static class Program
{
    static void Main()
    {
        Application.platform = RuntimePlatform.Android;
        GameScene.Register();
        GameScene.Load();
        Console.WriteLine($"Save folder: {Application.persistentDataPath}; seconds played: {D.saveState.secondsPlayed:F2}");

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length > 0 ? words[0] : "")
            {
                case "wait":
                    UnityHost.RunSeconds(Number(words[1]));
                    break;
                case "scene":
                    GameScene.Load();
                    break;
                case "down":
                case "move":
                case "up":
                    if (words[0] != "up")
                        UnityHost.SetPointer(new Vector2(Number(words[1]), Number(words[2])), true);
                    else
                        UnityHost.SetPointer(Input.mousePosition, false);
                    UnityHost.RunFrame();
                    break;
                default:
                    Console.WriteLine($"Unknown command: {line}");
                    continue;
            }
            var controls = SlingshotControls.instance;
            var path = controls.transform.parent.GetComponent<LineRenderer>();
            string shownPath = path.enabled
                ? $"predicted path: {path.positionCount} points, ending at {path.GetPosition(path.positionCount - 1)}; "
                : "";
            Console.WriteLine($"> {line}: {shownPath}sausage at {controls.transform.position}, " +
                              $"velocity {controls.GetComponent<Rigidbody>().velocity}; seconds played: {D.saveState.secondsPlayed:F2}");
        }
        Application.Quit();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
}
