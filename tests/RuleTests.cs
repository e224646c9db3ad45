/*
 * Checks the individual branches the job tests depend on. Each test sets one input, position or
 * contact on a freshly loaded scene, plays a known number of 0.02 s frames and reads what the
 * scripts left behind. The theories run one branch per data row, with the expected sign or speed
 * given beside it.
 */
using UnityEngine;
using Xunit;

/// <summary>The branches and rules the jobs rest on.</summary>
public class RuleTests : SceneTest
{
    [Theory]
    [InlineData(KeyCode.D, -1, "LeftEarEngine", "RightEarEngine")]
    [InlineData(KeyCode.A, 1, "RightEarEngine", "LeftEarEngine")]
    public void TiltTurnsWithTheOppositeEar(KeyCode key, int sign, string firing, string idle)
    {
        Hold(key);
        Play(1);
        // For D (sign -1): torque 10 × 0.02 s × 49 fixed steps gives -9.8 degrees a second, since
        // the key is first read in the first frame's Update.
        Assert.Equal(sign * 10 * 0.02f * 49, Find<Rigidbody2D>("Ship").angularVelocity, 3);
        Assert.True(Find<ParticleSystem>(firing).isPlaying);
        Assert.False(Find<ParticleSystem>(idle).isPlaying);
        // RightEarEngine's sound is expected for A and for D alike, unlike its particles.
        Assert.True(Find<AudioSource>("RightEarEngine").isPlaying);
    }

    [Fact]
    public void LettingGoStopsEveryEngine()
    {
        Hold(KeyCode.D, KeyCode.W);
        Play(0.5f);
        // One frame after release lets the scripts stop the engines. After that the spin must stay
        // constant for 0.5 s, so no torque acts without a key held.
        Hold();
        Play(0.02f);
        float spin = Find<Rigidbody2D>("Ship").angularVelocity;
        Play(0.5f);
        Assert.Equal(spin, Find<Rigidbody2D>("Ship").angularVelocity);
        foreach (string engine in SampleScene.Engines)
        {
            Assert.False(Find<ParticleSystem>(engine).isPlaying);
            Assert.False(Find<AudioSource>(engine).isPlaying);
        }
    }

    [Fact]
    public void RestartKeyReloads()
    {
        Play(1);
        int loads = Engine.Loads;
        Hold(KeyCode.Escape);
        Play(0.02f);
        Assert.Equal(loads + 1, Engine.Loads);
    }

    [Theory]
    [InlineData(-1, 1000)]
    [InlineData(0.1f, 0)]
    public void WheelStopsInsideTheDeadZone(float x, float speed)
    {
        // At x = -1 left of the robot the motor runs at +1000; at 0.1 the wheel is inside the dead
        // zone and the speed is 0.
        Find("Wheel").transform.position = new Vector3(x, 0, 0);
        Play(0.02f);
        Assert.Equal(speed, Find<WheelJoint2D>("Wheel").motor.motorSpeed);
    }

    [Fact]
    public void LaunchPadWaitsOutItsCooldownThenRepeatsOnStay()
    {
        Play(0.02f);
        Enter("LaunchTrigger", "Ship");
        Play(4);
        // A second entry about 4 s after the first is ignored, and the particles stay off. At
        // about 5.1 s a stay contact fires the pad again.
        Enter("LaunchTrigger", "Ship");
        Play(0.5f);
        Assert.False(Find<ParticleSystem>("LaunchTrigger").isPlaying);
        Play(0.6f);
        Engine.Contact(Find("LaunchTrigger"), Find("Ship"), true);
        Play(0.02f);
        Assert.True(Find<ParticleSystem>("LaunchTrigger").isPlaying);
    }

    [Fact]
    public void BombOutThroughTheKillboxBlowsSafely()
    {
        Play(3);
        int loads = Engine.Loads;
        Enter("Killbox", "Bomb1");
        // The first 0.6 s must shake, but by no more than 1.1 a frame; the following 0.5 s stays
        // under 0.3.
        Assert.InRange(MaxCameraJump(0.6f), 0.01f, 1.1f);
        Assert.True(MaxCameraJump(0.5f) < 0.3f, "the small shake is over");
        Assert.True(Find("Bomb1").transform.Find("ExplodeSound").GetComponent<AudioSource>().isPlaying);
        // Bomb1 is still there about 2.9 s after the contact and gone by about 3.1 s, with no
        // reload.
        Play(1.8f);
        Assert.NotNull(Find("Bomb1"));
        Play(0.2f);
        Assert.Null(Find("Bomb1"));
        Assert.Equal(loads, Engine.Loads);
    }

    [Fact]
    public void EndScreenOnceTheLastBombIsOut()
    {
        // Fetched while inactive; Transform.Find also returns inactive children.
        Transform endscreen = Find("Main Camera").transform.Find("Endscreen");
        Enter("Killbox", "Bomb1");
        Play(0.1f);
        Assert.False(endscreen.gameObject.activeSelf);
        Enter("Killbox", "Bomb2");
        Play(0.1f);
        Assert.True(endscreen.gameObject.activeSelf);
        // Reaching the end also stops the camera's sound and writes "Big Win" through Debug.Log
        // into the captured log.
        Assert.False(Find<AudioSource>("Main Camera").isPlaying);
        Assert.Contains("Big Win", log.ToString());
    }
}
