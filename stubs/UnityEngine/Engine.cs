// Stand-in of the Unity engine: plain replacements of its static services, not Unity itself.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup => unscaledTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
    }

    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; }
        public static bool isPlaying { get; set; } = true;
        public static bool isEditor => false;

        static string _persistentDataPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create),
            Assembly.GetEntryAssembly()?.GetName().Name ?? "Unity");

        /// <summary>A folder of this machine, created when missing; the host can set it.</summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(_persistentDataPath).FullName;
            set => _persistentDataPath = value;
        }

        /// <summary>Sends OnApplicationQuit, as Unity does before the player closes.</summary>
        public static void Quit() => UnityHost.Send("OnApplicationQuit");
    }

    /// <summary>Kept in memory for this run only.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        public static float GetFloat(string key, float defaultValue = 0) => _floats.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetFloat(string key, float value) => _floats[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();
        /// <summary>
        /// NextDouble is below 1, so this never returns max, while Unity's float Range can return
        /// max as well.
        /// </summary>
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
    }

    /// <summary>Set by the host.</summary>
    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
    }

    /// <summary>The pointer, which the host sets through UnityHost.SetPointer; button 0 is the primary one.</summary>
    public static class Input
    {
        internal static bool _pressed, _wasPressed;
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is ever reported here; Unity also reports the secondary and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && _pressed;
        public static bool GetMouseButtonDown(int button) => button == 0 && _pressed && !_wasPressed;
        public static bool GetMouseButtonUp(int button) => button == 0 && !_pressed && _wasPressed;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : PropertyAttribute
    {
        public TooltipAttribute(string tooltip) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }
}
