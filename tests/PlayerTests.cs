/*
 * Holds the SceneTest base, which every test class in these files derives from, and tests player
 * walking, jumping, looking, touch controls and fire damage. Each test constructor redirects
 * Console output into Log, loads a scene and runs one idle frame before the test body starts.
 * Input is sent as text lines to Host.Run, and lines such as x60 are used to cover several frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene of the example and runs input lines through its host, as the example does.</summary>
public abstract class SceneTest
{
    /// <summary>
    /// Collects everything written to Console, so tests can search the game's log messages.
    /// </summary>
    protected readonly StringWriter Log = new();
    /// <summary>
    /// Time.time just after loading, before the first frame; wave timing is measured from it.
    /// </summary>
    protected readonly float Start;

    protected SceneTest(string scene = "Game")
    {
        // Output is redirected before the scene loads so that messages written during scene start
        // are captured too.
        Console.SetOut(Log);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Start = Time.time;
        Host.Run("");
    }

    protected static void Run(string line) => Host.Run(line);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static Transform At(string name) => Find(name).transform;

    /// <summary>
    /// Serves both the player and zombies through IDamageable, and fails if no object has that
    /// name.
    /// </summary>
    protected static float Health(string name) => Find(name).GetComponent<IDamageable>().Health;

    /// <summary>
    /// Counts only root objects with the zombie clone name.
    /// </summary>
    protected static int Zombies() => Engine.Roots().Count(o => o.name == "GirlScoutZombie(Clone)");

    /// <summary>Runs idle frames until the condition holds and returns the time.</summary>
    protected static float RunUntil(Func<bool> condition)
    {
        // The condition is checked before each frame, so one that already holds returns the
        // current time without running a frame; 6000 idle frames is the limit before failing.
        for (int i = 0; !condition(); i++) {
            Assert.True(i < 6000, "never happened");
            Run("");
        }
        return Time.time;
    }
}

public class PlayerTests : SceneTest
{
    [Fact]
    public void WalksForwardAtItsSpeedAndJumpsBackToTheGround()
    {
        // Sixty forward frames end at z=5. The jump rises above 0.3 within 10 frames, then lands
        // at y=0 with z unchanged.
        Run("x60 Vertical=1");
        Assert.Equal(5f, At("Player").position.z, 2);
        Run("Jump");
        Run("x10");
        Assert.True(At("Player").position.y > 0.3f);
        Run("x60");
        Assert.Equal(0f, At("Player").position.y);
        Assert.Equal(5f, At("Player").position.z, 2);
    }

    [Fact]
    public void MouseTurnsTheBodyAndTiltsTheCameraNoFurtherThanUp()
    {
        // Thirty frames of Mouse_X=0.6 turn the body to 30 degrees (forward.x 0.5). A large
        // Mouse_Y tilts only the camera, stopping at straight up.
        Run("x30 Mouse_X=0.6");
        Assert.Equal(0.5f, At("Player").forward.x, 2);
        Run("x60 Mouse_Y=60");
        Assert.Equal(1f, At("Camera").forward.y, 2);
        Assert.Equal(0f, At("Player").forward.y, 2);
    }

    [Fact]
    public void TouchMovesOnTheLeftTurnsOnTheRightAndNotOnTheMiddleLine()
    {
        // A touch starting at x=960 is expected neither to move nor to turn the player.
        Run("touch=1,Began,960,300");
        Run("x30 touch=1,Moved,960,600,30,30");
        Assert.Equal(Vector3.zero, At("Player").position);
        Assert.Equal(1f, At("Player").forward.z, 3);
        // A left-side drag 300 px to the right moves the player 5 units along x. A held stationary
        // touch does not move it, and dragging left brings it back below x=1.
        Run("touch=0,Began,400,300");
        Run("x60 touch=0,Moved,700,300");
        Run("touch=0,Ended,700,300");
        Assert.Equal(5f, At("Player").position.x, 2);
        Run("touch=2,Began,400,300");
        Run("x30 touch=2,Stationary,400,300");
        Assert.Equal(5f, At("Player").position.x, 2);
        Run("x60 touch=2,Moved,100,300");
        Assert.True(At("Player").position.x < 1);
        // A canceled touch is dropped. A right-side drag with delta (6,0) for 30 frames turns the
        // body to forward.x 0.5, matching the mouse test.
        Run("touch=5,Began,1500,300");
        Run("touch=5,Canceled,1500,300");
        Run("touch=3,Began,1500,300");
        Run("x30 touch=3,Moved,1500,300,6,0");
        Assert.Equal(0.5f, At("Player").forward.x, 2);
        Run("touch=2,Ended,100,300");
        // After jumping and landing, starting another left touch must keep the player on the
        // ground.
        Run("Jump touch=4,Began,400,300");
        Run("touch=4,Ended,400,300");
        Run("x120");
        Run("x10 touch=6,Began,400,300");
        Assert.Equal(0f, At("Player").position.y);
    }

    [Fact]
    public void TouchDraggedUpTiltsTheCameraUpToTheClamp()
    {
        // Six frames of vertical delta 60 tilt the camera to 60 degrees (forward.y = sin 60°), and
        // further dragging stops at straight up.
        Run("touch=0,Began,1500,300");
        Run("x6 touch=0,Moved,1500,300,0,60");
        Assert.Equal(MathF.Sin(MathF.PI / 3), At("Camera").forward.y, 2);
        Run("x60 touch=0,Moved,1500,300,0,60");
        Assert.Equal(1f, At("Camera").forward.y, 2);
    }

    [Fact]
    public void FireBurnsThePlayerAndZombieClonesEachFrame()
    {
        // Walking left for 120 frames puts the player where it burns 0.1 health per frame. A
        // zombie moved to x=-10 burns the same amount and is logged by name.
        Run("x120 Horizontal=-1");
        float health = Health("Player");
        Run("");
        Assert.Equal(health - 0.1f, Health("Player"), 3);
        RunUntil(() => Zombies() == 1);
        At("GirlScoutZombie(Clone)").position = new Vector3(-10, 0, 0);
        Run("");
        Assert.Equal(99.9f, Health("GirlScoutZombie(Clone)"), 3);
        Assert.Contains("Se esta quemando: GirlScoutZombie(Clone)", Log.ToString());
    }
}
