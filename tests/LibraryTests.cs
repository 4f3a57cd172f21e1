using System;
using System.Collections.Generic;
using System.Linq;
using Beldaria;
using Beldaria.PropertyAttributes;
using Beldaria.Tweening;
using Beldaria.Utility;
using RenveVex.Tweening;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LibraryTests : HostTest
    {
        class Lazy : GenericSingleton<Lazy>
        {
            public static int built;
            Lazy() { built++; }
        }

        class PublicConstructor : GenericSingleton<PublicConstructor>
        {
            PublicConstructor() { }
            public PublicConstructor(int value) { }
        }

        class NoParameterlessConstructor : GenericSingleton<NoParameterlessConstructor>
        {
            NoParameterlessConstructor(int value) { }
        }

        class Manager : UnityManager<Manager> { }

        [Fact]
        public void GenericSingleton_BuildsOneInstanceOnFirstUse()
        {
            Assert.Equal(0, Lazy.built);
            Assert.Same(Lazy.Instance, Lazy.Instance);
            Assert.Equal(1, Lazy.built);
        }

        [Fact]
        public void GenericSingleton_ThrowsForPublicOrMissingConstructor()
        {
            var e = Assert.Throws<InvalidOperationException>(() => PublicConstructor.Instance);
            Assert.Contains("public constructor", e.Message);
            e = Assert.Throws<InvalidOperationException>(() => NoParameterlessConstructor.Instance);
            Assert.Contains("could not find non-public constructor", e.Message);
        }

        [Fact]
        public void HoverBehaviour_BobsAlongAxisByMagnitude()
        {
            var hover = new GameObject().AddComponent<HoverBehaviour>()
                .Wire("_magnitude", 2f).Wire("_frequence", Mathf.PI).Wire("_axis", new Vector3(0, 1, 0));
            hover.transform.localPosition = new Vector3(5, 1, 0);
            var heights = new List<float>();
            for (int i = 0; i < 100; i++)
            {
                UnityHost.RunFrame();
                Assert.Equal(5, hover.transform.localPosition.x);
                heights.Add(hover.transform.localPosition.y);
            }
            Assert.InRange(heights.Max(), 2.95f, 3f);
            Assert.InRange(heights.Min(), -1f, -0.95f);
        }

        [Fact]
        public void HoverBehaviour_FollowsScaledOrUnscaledTime()
        {
            var scaled = new GameObject().AddComponent<HoverBehaviour>()
                .Wire("_magnitude", 1f).Wire("_frequence", 1f).Wire("_axis", new Vector3(1, 0, 0)).Wire("_useTimeScale", true);
            var unscaled = new GameObject().AddComponent<HoverBehaviour>()
                .Wire("_magnitude", 1f).Wire("_frequence", 1f).Wire("_axis", new Vector3(1, 0, 0));
            Time.timeScale = 0;
            UnityHost.RunFrame();
            var scaledAt = scaled.transform.localPosition.x;
            var unscaledAt = unscaled.transform.localPosition.x;
            UnityHost.RunSeconds(0.5f);
            Assert.Equal(scaledAt, scaled.transform.localPosition.x);
            Assert.NotEqual(unscaledAt, unscaled.transform.localPosition.x);
        }

        enum Colour { Red }

        [Fact]
        public void EnumAsStringAttribute_TakesOnlyEnums()
        {
            Assert.Equal(typeof(Colour), new EnumAsStringAttribute(typeof(Colour)).EnumType);
            Assert.Throws<InvalidOperationException>(() => new EnumAsStringAttribute(typeof(int)));
            Assert.Throws<InvalidOperationException>(() => new EnumAsStringAttribute(typeof(Enum)));
        }

        [Fact]
        public void UnityManager_MakesOneHiddenObjectOnFirstUse()
        {
            var manager = Manager.instance;
            Assert.Same(manager, Manager.instance);
            Assert.Equal("Manager", manager.gameObject.name);
            UnityHost.scenes["Empty"] = () => { };
            UnityEngine.SceneManagement.SceneManager.LoadScene("Empty");
            Assert.Same(manager, Manager.instance);
        }

        [Fact]
        public void ApplicationUtil_IsMobileOnAndroidAndIPhoneOnly()
        {
            Assert.False(ApplicationUtil.IsMobile());
            Application.platform = RuntimePlatform.Android;
            Assert.True(ApplicationUtil.IsMobile());
            Application.platform = RuntimePlatform.IPhonePlayer;
            Assert.True(ApplicationUtil.IsMobile());
        }

        [Fact]
        public void CoroutineRunner_RunAfterWaitsRealOrScaledTime()
        {
            bool real = false, scaled = false, stopped = false;
            Time.timeScale = 0.5f;
            CoroutineRunner.RunAfter(() => real = true, 1f);
            CoroutineRunner.RunAfter(() => scaled = true, 1f, useTimeScale: true);
            CoroutineRunner.Stop(CoroutineRunner.RunAfter(() => stopped = true, 0.5f));
            UnityHost.RunSeconds(0.98f);
            Assert.False(real);
            UnityHost.RunSeconds(0.04f);
            Assert.True(real);
            Assert.False(scaled);
            UnityHost.RunSeconds(1f);
            Assert.True(scaled);
            Assert.False(stopped);
        }

        [Fact]
        public void CoroutineRunner_ThrowsOutsidePlayMode()
        {
            Application.isPlaying = false;
            Assert.Throws<Exception>(() => CoroutineRunner.RunAfter(() => { }, 1f));
        }

        [Fact]
        public void CoroutineWrapper_FinishesWhenItsCoroutineEnds()
        {
            var wrapper = new CoroutineWrapper(CoroutineRunner.RunAfter(null, 0.5f));
            UnityHost.RunSeconds(0.4f);
            Assert.True(wrapper.keepWaiting);
            UnityHost.RunSeconds(0.2f);
            Assert.True(wrapper.isFinished);
            Assert.False(wrapper.keepWaiting);
        }

        [Fact]
        public void Cryptography_CreatesUppercaseHexMD5()
        {
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Cryptography.CreateMD5("abc"));
            Assert.Equal("D41D8CD98F00B204E9800998ECF8427E", Cryptography.CreateMD5(""));
        }

        [Fact]
        public void BackAndForthTween_RunsForwardOverItsDuration()
        {
            float shown = -1;
            var tween = new BackAndForthTween(new BaseTween(1f, value => shown = value));
            tween.RunForward();
            UnityHost.RunSeconds(0.5f);
            Assert.InRange(shown, 0.45f, 0.55f);
            UnityHost.RunSeconds(0.6f);
            Assert.Equal(1f, shown, 0.0001f);
            Assert.True(tween.isTowardsEnd);
        }

        [Fact]
        public void BackAndForthTween_ReversesMidwayWithoutAJump()
        {
            float shown = -1;
            var tween = new BackAndForthTween(new BaseTween(1f, value => shown = value) { easing = (from, to, t) => from + (to - from) * t * t });
            tween.RunForward();
            UnityHost.RunSeconds(0.6f);
            float before = shown;
            tween.RunBackwards();
            Assert.True(tween.isTowardsStart);
            Assert.InRange(shown, before - 0.05f, before);
            UnityHost.RunSeconds(1f);
            Assert.Equal(0f, shown, 0.0001f);
            tween.Stop();
            tween.RunForward();
            UnityHost.RunSeconds(1.1f);
            Assert.Equal(1f, shown, 0.0001f);
            tween.RunBackwards();
            UnityHost.RunSeconds(0.3f);
            tween.Stop();
            tween.RunForward();
            UnityHost.RunSeconds(1.1f);
            Assert.Equal(1f, shown, 0.0001f);
        }

        [Fact]
        public void BackAndForthTween_SnapsAndStops()
        {
            float shown = -1;
            var tween = new BackAndForthTween(new BaseTween(1f, value => shown = value));
            tween.SnapToEnd();
            Assert.Equal(1f, shown);
            tween.SnapToStart();
            Assert.Equal(0f, shown);
            tween.RunForward();
            UnityHost.RunSeconds(0.3f);
            tween.Stop();
            float stoppedAt = shown;
            UnityHost.RunSeconds(0.3f);
            Assert.Equal(stoppedAt, shown);
        }
    }
}
