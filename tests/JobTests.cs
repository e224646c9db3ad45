/*
 * Plays SampleScene through the engine's frame loop and checks the effect each script leaves in
 * the scene. SceneTest's constructor resets the engine's static state before every test: it
 * captures Debug.Log in a writer, releases all keys and reloads the scene, so Frames starts at 0.
 * The assembly attribute stops tests from running in parallel over that shared state. Helpers hold
 * keys, queue trigger contacts, play whole seconds, or step one frame at a time to measure the
 * camera's largest jump. Expected values are worked out from counts of 0.02 s frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using TMPro;
using Xunit;

// The engine stand-in's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads SampleScene as Program does and plays it through the stand-in's frame loop.</summary>
public abstract class SceneTest
{
    /// <summary>
    /// Set as Engine.Log in the constructor, so anything written through Debug.Log during a test
    /// can be searched afterwards.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();

    protected SceneTest()
    {
        Engine.Log = log;
        // Keys is a static set, so a key held by an earlier test would otherwise stay down.
        Engine.Keys.Clear();
        SampleScene.Load();
    }

    protected static void Play(float seconds) => Engine.Play(seconds);

    /// <summary>
    /// Hold replaces the whole set; Hold() with no keys releases everything.
    /// </summary>
    protected static void Hold(params KeyCode[] keys)
    {
        Engine.Keys.Clear();
        Engine.Keys.UnionWith(keys);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>
    /// The contact is only queued and reaches the target's scripts during the next frame, so a Play
    /// must follow.
    /// </summary>
    protected static void Enter(string target, string other) => Engine.Contact(Find(target), Find(other), false);

    /// <summary>The largest step the camera takes in one frame, in x or y.</summary>
    protected static float MaxCameraJump(float seconds)
    {
        float max = 0;
        // This steps through Frame instead of Play so the camera can be sampled around each frame.
        // The camera is found again each time because a reload replaces it.
        for (int i = Engine.FramesIn(seconds); i > 0; i--)
        {
            Vector3 before = Find("Main Camera").transform.position;
            Engine.Frame();
            Vector3 step = Find("Main Camera").transform.position - before;
            // The larger axis counts, so a step of (0.3, -1.2) gives 1.2.
            max = Math.Max(max, Math.Max(Math.Abs(step.x), Math.Abs(step.y)));
        }
        return max;
    }
}

/// <summary>One test a job of shared/jobs.md.</summary>
public class JobTests : SceneTest
{
    [Fact]
    public void ThrustPushesAlongTheShipsUp()
    {
        Hold(KeyCode.W);
        Play(1);
        // Update reads the key in the first frame, so 49 fixed steps push.
        Assert.Equal(20 * 0.02f * 49, Find<Rigidbody2D>("Ship").velocity.y, 3);
        Assert.True(Find<ParticleSystem>("FartEngine").isPlaying);
        Assert.True(Find<AudioSource>("FartEngine").isPlaying);
    }

    [Fact]
    public void WheelDrivesTowardTheBody()
    {
        // A single frame is enough: with the wheel at x = 1, right of the robot at x = 0, the
        // motor is expected at -1000 with torque 20.
        Play(0.02f);
        JointMotor2D motor = Find<WheelJoint2D>("Wheel").motor;
        Assert.Equal(-1000, motor.motorSpeed);
        Assert.Equal(20, motor.maxMotorTorque);
    }

    [Fact]
    public void LaunchPadFiresThenTheLauncherPushes()
    {
        Play(0.02f);
        Enter("LaunchTrigger", "Ship");
        Play(0.02f);
        Assert.True(Find<AudioSource>("LaunchTrigger").isPlaying);
        Assert.True(Find<ParticleSystem>("LaunchTrigger").isPlaying);
        Assert.Equal(0, Find<AreaEffector2D>("Launcher").forceMagnitude);
        // Counted from the contact frame, the force is 100 after about 2.1 s, the particles are
        // off by 3.1 s, and the force is back to 0 by 5.1 s.
        Play(2.1f);
        Assert.Equal(100, Find<AreaEffector2D>("Launcher").forceMagnitude);
        Play(1);
        Assert.False(Find<ParticleSystem>("LaunchTrigger").isPlaying);
        Play(2);
        Assert.Equal(0, Find<AreaEffector2D>("Launcher").forceMagnitude);
    }

    [Fact]
    public void KillboxReloadsForThePlayer()
    {
        Play(0.02f);
        int loads = Engine.Loads;
        Enter("Killbox", "Ship");
        Play(0.02f);
        Assert.Equal(loads + 1, Engine.Loads);
        // Frames back at 0 shows that the reload happened at the end of that same frame.
        Assert.Equal(0, Engine.Frames);
    }

    [Fact]
    public void TimeBombBlowsInsideTheShipAtFourMinutes()
    {
        // This leaves 1.1 s to four minutes, so the 1.6 s window covers the blast while the scene
        // is still the same one.
        Play(238.9f);
        int loads = Engine.Loads;
        // More than 1.5 in one frame marks the big shake, compared with at most 1.1 for a bomb
        // blown through the killbox.
        Assert.True(MaxCameraJump(1.6f) > 1.5f, "big shake");
        Assert.Contains(GameObject.FindGameObjectsWithTag("Bomb"), b => b.transform.Find("ExplodeSound").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(loads, Engine.Loads);
        Play(2);
        Assert.Equal(loads + 1, Engine.Loads);
    }

    [Fact]
    public void CameraZoomsInAndGlidesToTheNearestPoint()
    {
        Play(0.5f);
        Assert.Equal(30, Find<Camera>("Main Camera").orthographicSize, 1);
        Play(0.6f);
        Assert.Equal(20, Find<Camera>("Main Camera").orthographicSize);
        Assert.InRange(Find("Main Camera").transform.position.y, 4, 5);
        Find("Ship").transform.position = new Vector3(40, 0, 0);
        Play(1);
        Assert.InRange(Find("Main Camera").transform.position.x, 10, 40);
    }

    [Fact]
    public void CountdownShowsWhatIsLeftAndStopsAtZero()
    {
        Enter("Killbox", "Bomb1");
        Enter("Killbox", "Bomb2");
        Play(0.5f);
        // After 0.5 s the text reads 03:59, so part seconds round down. At 235.5 s it reads 00:04,
        // and at 245.5 s it holds at 00:00 instead of going below zero.
        Assert.Equal("03:59", Find<TextMeshProUGUI>("Instructions").text);
        Play(235);
        Assert.Equal("00:04", Find<TextMeshProUGUI>("Instructions").text);
        Play(10);
        Assert.Equal("00:00", Find<TextMeshProUGUI>("Instructions").text);
    }

    [Fact]
    public void LightStaysAtPointEightAndDipsRarely()
    {
        int dips = 0;
        // 2000 frames is 40 s. Every frame must be exactly 0.8 or fall between 0.3 and 0.6, with 1
        // to 60 dips in all.
        for (int i = 0; i < 2000; i++)
        {
            Engine.Frame();
            float intensity = Find<Light2D>("Light").intensity;
            if (intensity != 0.8f)
            {
                Assert.InRange(intensity, 0.3f, 0.6f);
                dips++;
            }
        }
        Assert.InRange(dips, 1, 60);
    }

    [Fact]
    public void BeaconTurnsAboutX()
    {
        Play(1);
        // One second turns the beacon by 100 degrees about x.
        Assert.Equal(100, Find("Beacon").transform.eulerAngles.x, 2);
    }

    [Fact]
    public void ScreenShowsOneOfTheFirstThreeSprites()
    {
        // Select is lazy: the 100 frames play only when Distinct enumerates the query inside the
        // assert.
        var seen = Enumerable.Range(0, 100).Select(i =>
        {
            Engine.Frame();
            return Find<SpriteRenderer>("Screen").sprite.name;
        });
        // Sorting makes the order of appearance irrelevant, but all three sprites must show up
        // within 100 frames.
        Assert.Equal(new[] { "screen1", "screen2", "screen3" }, seen.Distinct().OrderBy(n => n));
    }

    [Fact]
    public void DrawGizmosIsAttachedAndRuns()
    {
        // One frame runs the script's Start, FixedUpdate and Update, so the test also fails if any
        // of those calls throws.
        Play(0.02f);
        Assert.NotNull(Find<DrawGizmos>("Gizmos"));
    }
}
