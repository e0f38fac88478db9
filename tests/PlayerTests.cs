using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads a scene of the example and runs input lines through its host, as the example does.</summary>
public abstract class SceneTest
{
    protected SceneTest(string scene = "Game")
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Host.Run("");
    }

    protected static string Run(string line) => Host.Run(line);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static Vector3 Position(string name) => Find(name).transform.position;
}

public class PlayerTests : SceneTest
{
    [Fact]
    public void WalksForwardAtItsSpeedAndJumpsBackToTheGround()
    {
        Run("x60 Vertical=1");
        Assert.Equal(5f, Position("Player").z, 2);
        Run("Jump");
        Run("x10");
        Assert.True(Position("Player").y > 0.3f);
        Run("x60");
        Assert.Equal(0f, Position("Player").y);
        Assert.Equal(5f, Position("Player").z, 2);
    }
}
