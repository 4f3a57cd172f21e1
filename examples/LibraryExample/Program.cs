// The library's short example: calls each Beldaria and RenveVex class once on the Unity stand-in,
// running frames through UnityHost where a class needs time.
using System;
using Beldaria;
using Beldaria.PropertyAttributes;
using Beldaria.Tweening;
using Beldaria.Utility;
using RenveVex.Tweening;
using UnityEngine;

class Settings : GenericSingleton<Settings>
{
    Settings() { }
}

class Manager : UnityManager<Manager> { }

static class Program
{
    static void Main(string[] args)
    {
        // The first command-line argument, when given, replaces "abc" as the text hashed by
        // CreateMD5 near the end.
        string text = args.Length > 0 ? args[0] : "abc";
        Console.WriteLine($"GenericSingleton: same instance: {ReferenceEquals(Settings.Instance, Settings.Instance)}");

        var hover = new GameObject("Hover").AddComponent<HoverBehaviour>()
            .Wire("_magnitude", 1f).Wire("_frequence", 2f).Wire("_axis", new Vector3(0, 1, 0));
        UnityHost.RunSeconds(0.5f);
        Console.WriteLine($"HoverBehaviour: position after 0.5 s: {hover.transform.localPosition}");

        Console.WriteLine($"EnumAsStringAttribute: {new EnumAsStringAttribute(typeof(RuntimePlatform)).EnumType.Name}");
        // Only an InvalidOperationException is caught; any other exception from the constructor
        // would end Main.
        try { new EnumAsStringAttribute(typeof(int)); }
        catch (InvalidOperationException e) { Console.WriteLine($"EnumAsStringAttribute(int): {e.Message}"); }

        Console.WriteLine($"UnityManager: {Manager.instance.name}, same instance: {Manager.instance == Manager.instance}");

        Application.platform = RuntimePlatform.Android;
        Console.WriteLine($"ApplicationUtil.IsMobile() on {Application.platform}: {ApplicationUtil.IsMobile()}");

        // Read before any frame of the waits below runs, so the printed delay counts from here.
        float startTime = Time.unscaledTime;
        CoroutineRunner.RunAfter(() => Console.WriteLine($"CoroutineRunner.RunAfter(1 s): ran after {Time.unscaledTime - startTime:F2} s"), 1f);
        var stopped = CoroutineRunner.RunAfter(() => Console.WriteLine("CoroutineRunner.Stop: the stopped coroutine ran"), 0.5f);
        CoroutineRunner.Stop(stopped);
        var wrapper = new CoroutineWrapper(CoroutineRunner.RunAfter(null, 0.5f));
        // 1.1 s passes both the 1 s delay and the two 0.5 s delays started above.
        UnityHost.RunSeconds(1.1f);
        Console.WriteLine($"CoroutineWrapper: finished: {wrapper.isFinished}");

        Console.WriteLine($"Cryptography.CreateMD5(\"{text}\"): {Cryptography.CreateMD5(text)}");

        float shown = 0;
        // BaseTween's default easing, Mathf.Lerp, clamps t to 0..1, so shown is the tween's
        // progress itself.
        var tween = new BackAndForthTween(new BaseTween(1f, value => shown = value));
        tween.RunForward();
        UnityHost.RunSeconds(0.5f);
        Console.Write($"BackAndForthTween: forward 0.5 s: {shown:F2}");
        // No frame runs between RunBackwards and this print, so it shows the value right after the
        // switch.
        tween.RunBackwards();
        Console.Write($", backwards at once: {shown:F2}");
        UnityHost.RunSeconds(0.3f);
        Console.Write($", after 0.3 s more: {shown:F2}");
        tween.SnapToEnd();
        Console.WriteLine($", snapped to end: {shown:F2}");
    }
}
