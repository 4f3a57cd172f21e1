/*
 * Each test drives the loaded game scene by setting the pointer and stepping frames through the
 * host, then checks the slingshot's line renderers, the sausage's rigidbody, the audio source, and
 * the event names the constructor records. The helpers pair every pointer change with one frame,
 * so a drag is a press, a move and a release on three frames.
 */
using System.Collections.Generic;
using System.Linq;
using SausageThrow;
using SausageThrow.Player;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class SlingshotTests : HostTest
    {
        /// <summary>
        /// Event names are appended in the order they are raised, so tests can assert both which
        /// events fired and their sequence.
        /// </summary>
        readonly List<string> _raised = new List<string>();

        /// <summary>
        /// These are expression-bodied, so each access looks the objects up again; after the scene
        /// is reloaded they resolve to the new instances.
        /// </summary>
        SlingshotControls controls => SlingshotControls.instance;
        LineRenderer path => controls.transform.parent.GetComponent<LineRenderer>();
        Rigidbody sausage => controls.GetComponent<Rigidbody>();

        public SlingshotTests()
        {
            GameScene.Register();
            GameScene.Load();
            D.gameEvents.playerAboutToFire += () => _raised.Add("playerAboutToFire");
            D.gameEvents.playerFired += () => _raised.Add("playerFired");
        }

        /// <summary>
        /// A pointer change takes effect only on the frame run right after it; leaving out the flag
        /// means the pointer is held down.
        /// </summary>
        static void Pointer(float x, float y, bool pressed = true)
        {
            UnityHost.SetPointer(new Vector2(x, y), pressed);
            UnityHost.RunFrame();
        }

        /// <summary>
        /// The release on the third frame is the step the firing tests depend on.
        /// </summary>
        static void Drag(float fromX, float fromY, float toX, float toY)
        {
            Pointer(fromX, fromY);
            Pointer(toX, toY);
            Pointer(toX, toY, false);
        }

        [Fact]
        public void Aim_DragShowsDragIndicatorAndPredictedPath()
        {
            Pointer(540, 960);
            Assert.False(path.enabled);
            Pointer(400, 700);
            // Single also asserts that exactly one drag indicator exists.
            var dragLine = UnityHost.Components<DragIndicator>().Single().GetComponent<LineRenderer>();
            Assert.True(dragLine.enabled);
            Assert.Equal(new Vector3(540, 960, 0), dragLine.GetPosition(0));
            Assert.Equal(new Vector3(400, 700, 0), dragLine.GetPosition(1));
            Assert.True(path.enabled);
            Assert.Equal(sausage.position, path.GetPosition(0));
            // The drag moves by (-140, -260), so a path that rises to the right runs opposite to
            // the drag.
            Assert.True(path.GetPosition(1).x > path.GetPosition(0).x && path.GetPosition(1).y > path.GetPosition(0).y);
            Pointer(400, 700, false);
            Assert.False(path.enabled);
            Assert.False(dragLine.enabled);
        }

        [Fact]
        public void Fire_ReleaseLaunchesOppositeToTheDragOncePerPlaythrough()
        {
            Drag(540, 960, 400, 700);
            Vector3 velocity = sausage.velocity;
            // (140, 260, 0) is the drag's start minus its end, and the launch must be within 0.1
            // degree of it.
            Assert.InRange(Vector3.Angle(velocity, new Vector3(140, 260, 0)), 0, 0.1f);
            Assert.Equal(new[] { "playerAboutToFire", "playerFired" }, _raised);
            var sound = UnityHost.Components<AudioSource>().Single();
            Assert.True(sound.isPlaying);
            // The drag length is √(140² + 260²) ≈ 295.3, so the expected volume is about 0.1969,
            // compared to 4 decimals.
            Assert.Equal(new Vector3(140, 260, 0).magnitude / 1500, sound.volume, 4);

            // Repeating the same drag must leave the velocity unchanged and raise no new events.
            Drag(540, 960, 400, 700);
            Assert.Equal(velocity, sausage.velocity);
            Assert.Equal(2, _raised.Count);
        }

        [Fact]
        public void Fire_NotBeforeEnableSlingshotNorDuringATutorial()
        {
            // After a fresh load, the slingshot is not yet enabled, so the first drag must show no
            // path.
            SceneManager.LoadScene(GameScene.name);
            Drag(540, 960, 400, 700);
            Assert.False(path.enabled);
            controls.EnableSlingshot();
            D.tutorialState.isActive.value = true;
            Drag(540, 960, 400, 700);
            Assert.Empty(_raised);
            Assert.Equal(Vector3.zero, sausage.velocity);
            // With a tutorial active, the release fires nothing and the slingshot stays ready.
            Assert.True(controls.readyToFire);
        }

        [Fact]
        public void Fire_UpwardDragStillLaunchesUpward()
        {
            // This drag moves by (-240, +240), so the launch is up and to the right rather than
            // straight opposite the drag.
            Drag(540, 960, 300, 1200);
            Assert.True(sausage.velocity.y > 0 && sausage.velocity.x > 0);
        }

        [Fact]
        public void PhysicsPredictor_EndsPastTheTopOrAtTheCap()
        {
            // Up at 9.81 m/s: the top is 4.905 m at 1 s; a fall of 1 m after it ends the path.
            var path = PhysicsPredictor.PredictPath(Vector3.zero, new Vector3(0, 9.81f, 0), 0.01f, 1, 4).ToList();
            Assert.Equal(4.905f, path.Max(point => point.y), 2);
            // A 1 m fall from 4.905 reaches 3.905, so the last point lies at most one step below
            // that.
            Assert.InRange(path.Last().y, 3.85f, 3.905f);
            // At 100 m/s the path is still climbing when this call's limit stops it at five
            // points.
            Assert.Equal(5, PhysicsPredictor.PredictPath(Vector3.zero, new Vector3(0, 100, 0), 0.25f, 1, 1).Count());
        }

        [Fact]
        public void RelativeVelocity_IsWorldSpeedWithoutSupportAndNearZeroOnAMovingSupport()
        {
            foreach (var body in controls.transform.parent.GetComponentsInChildren<Rigidbody>())
                body.velocity = new Vector3(3, 0, 0);
            Assert.Equal(3, controls.CalculateRelativeVelocity(), 3);
            UnityHost.RunFrame();
            Assert.Equal(3, controls.CalculateRelativeVelocity(), 3);

            var support = new GameObject("Support");
            support.AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
            support.transform.position = sausage.position - new Vector3(0, 1, 0);
            support.AddComponent<Rigidbody>().velocity = new Vector3(3, 0, 0);
            // The support 1 m below matches the sausage's speed, but it only counts after a frame
            // has run.
            Assert.Equal(3, controls.CalculateRelativeVelocity(), 3);
            UnityHost.RunFrame();
            Assert.Equal(0, controls.CalculateRelativeVelocity(), 3);
        }
    }
}
