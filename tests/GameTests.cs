/*
 * Checks pausing, hit feedback, death and the guns menu by sending inputs and clicking named
 * buttons, then asserting which panels exist and the values of Time.timeScale and
 * Cursor.lockState. GunsMenuTests loads the Guns scene through the base constructor instead of
 * Game.
 */
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
    [Fact]
    public void CancelPausesAndTheResumeButtonResumes()
    {
        Run("Cancel");
        // Time.time is read after the pausing frame, so 60 more frames must leave it unchanged.
        float paused = Time.time;
        Run("x60");
        Assert.Equal(paused, Time.time);
        Assert.NotNull(Find("PausePanel"));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Run("click=GameManager.ReanudarButton");
        Assert.Null(Find("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
    }

    [Fact]
    public void HitsFlashUntilALethalOneEndsTheGameWhichRestartsAndExits()
    {
        var player = Find("Player").GetComponent<Player>();
        // A 30-point hit shows the hit panel for fewer than 20 frames. An 80-point hit then takes
        // the remaining 70 down to 0, not -10, with no flash, and the death panel appears only on
        // the next frame.
        player.Damage(30);
        Assert.NotNull(Find("HitPanel"));
        Run("x20");
        Assert.Null(Find("HitPanel"));
        player.Damage(80);
        Assert.Equal(0f, player.Health);
        Assert.Null(Find("HitPanel"));
        Run("");
        Assert.NotNull(Find("DeathPanel"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // Restart must bring time scale back to 1 and refill health to 100.
        Run("click=GameManager.Restart");
        Assert.Null(Find("DeathPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(100f, Health("Player"));
        Run("click=GameManager.ExitGame");
        Assert.True(Application.quitRequested);
    }
}

public class GunsMenuTests : SceneTest
{
    public GunsMenuTests() : base("Guns") { }

    [Fact]
    public void GunsCycleBothWaysAndAPressOffTheUIHidesTheButtons()
    {
        Assert.NotNull(Find("Pistol"));
        // Previous from the pistol gives the shotgun, and two Next presses pass the pistol to
        // reach the rifle, so the order is shotgun, pistol, rifle.
        Run("click=GunsMenu.PreviousGun");
        Assert.NotNull(Find("Shotgun"));
        Run("click=GunsMenu.NextGun");
        Run("click=GunsMenu.NextGun");
        Assert.NotNull(Find("Rifle"));
        Assert.Null(Find("Pistol"));
        // A mouse press over UI keeps the buttons. Two off-UI mouse frames hide them, an idle
        // frame shows them again, and a touch that begins hides them.
        Run("mouse ui");
        Assert.NotNull(Find("Buttons"));
        Run("");
        Run("mouse");
        Run("mouse");
        Assert.Null(Find("Buttons"));
        Run("");
        Assert.NotNull(Find("Buttons"));
        Run("touch=0,Began,100,100");
        Assert.Null(Find("Buttons"));
    }
}
