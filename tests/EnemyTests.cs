/*
 * Drives the Game scene frame by frame to check zombie shooting and biting, guard patrol and
 * chase, and the wave spawner. Each test starts from a freshly loaded scene set up by the
 * SceneTest constructor. Tests move the player by writing its transform directly, advance time
 * with Run and RunUntil, and read health through the IDamageable lookup, so the expected numbers
 * depend on the scene's layout and frame timing.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class EnemyTests : SceneTest
{
    [Fact]
    public void EachShotTakesTheGunsDamageUntilTheZombieDiesAndGoes()
    {
        // With the player at x=30 the first shot hits something the log names a wall, checked
        // before any zombie exists.
        At("Player").position = new Vector3(30, 0, 0);
        Run("Fire1");
        Assert.Contains("Wall", Log.ToString());
        At("Player").position = Vector3.zero;
        RunUntil(() => Zombies() == 1);
        Run("Fire1");
        // Health 75 after these eleven frames means one 25-point hit landed, not one per frame;
        // the three later presses take 25 each and end at exactly 0.
        Run("x10 Fire1");
        Assert.Equal(75f, Health("GirlScoutZombie(Clone)"));
        // Idle frames between the presses keep each Fire1 a separate press.
        foreach (var line in new[] { "", "Fire1", "", "Fire1", "", "Fire1" }) Run(line);
        var zombie = Find("GirlScoutZombie(Clone)");
        Assert.Equal(0f, Health("GirlScoutZombie(Clone)"));
        // A dead zombie loses its agent and collider at once but stays in the scene until the
        // frame counts below run out.
        Assert.Null(zombie.GetComponent<NavMeshAgent>());
        Assert.Null(zombie.GetComponent<CapsuleCollider>());
        Run("x290");
        Assert.NotNull(Find("GirlScoutZombie(Clone)"));
        Run("x20");
        Assert.Null(Find("GirlScoutZombie(Clone)"));
    }

    [Fact]
    public void ZombieRunsAtThePlayerAndBitesEverySwing()
    {
        // Each time is Time.time at the first frame the condition holds: a bite lands about 1.9 s
        // after the logged swing message and takes 10 health, and the next bite follows about 2.38
        // s later.
        float swing = RunUntil(() => Log.ToString().Contains("Te estoy atacando"));
        float bite = RunUntil(() => Health("Player") < 100);
        Assert.Equal(1.9f, bite - swing, 1);
        Assert.Equal(90f, Health("Player"));
        Assert.Equal(2.38f, RunUntil(() => Health("Player") < 90) - bite, 1);
    }

    [Fact]
    public void BiteLandsOnlyWithinReachOfALivingZombie()
    {
        RunUntil(() => Log.ToString().Contains("Te estoy atacando"));
        // Moving the player 10 units back after the first swing message must keep that bite from
        // landing.
        At("Player").position = new Vector3(0, 0, -10);
        Run("x120");
        Assert.Equal(100f, Health("Player"));
        RunUntil(() => Log.ToString().Split("Te estoy atacando").Length == 3);
        // Killing the zombie with 100 damage right after its second swing must cancel that bite
        // too.
        Find("GirlScoutZombie(Clone)").GetComponent<Zombie>().Damage(100);
        Run("x120");
        Assert.Equal(100f, Health("Player"));
    }

    [Fact]
    public void GuardPatrolsItsWaypointsAndChasesASeenPlayerToTenUnits()
    {
        RunUntil(() => At("Guardia").position.z > 4.9f);
        RunUntil(() => At("Guardia").position.z < -4.9f);
        // Once the player at x=15 is seen, the guard stops 10 units away facing it, so the dot
        // product of its forward and the direction to the player is near 1.
        At("Player").position = new Vector3(15, 0, 0);
        Run("x300");
        var guard = At("Guardia");
        Assert.Equal(10f, Vector3.Distance(guard.position, At("Player").position), 1);
        Assert.Equal(1f, Vector3.Dot(guard.forward, (At("Player").position - guard.position).normalized), 2);
        Assert.Equal(0.606f, At("Weapon").localPosition.x);
    }

    [Fact]
    public void GuardPatrolsWhenThePlayerIsBehindTheWallOrFar()
    {
        // From here the guard logs that it cannot see the player and keeps its z within the patrol
        // range of ±5; after chasing toward x=15 and losing the player at x=-30, it is expected at
        // x=30.
        At("Player").position = new Vector3(30, 0, 22);
        Run("x600");
        Assert.Contains("No veo al Player", Log.ToString());
        Assert.InRange(At("Guardia").position.z, -5f, 5f);
        At("Player").position = new Vector3(15, 0, 0);
        Run("x120");
        At("Player").position = new Vector3(-30, 0, 0);
        Run("x600");
        Assert.Equal(30f, At("Guardia").position.x, 2);
    }

    [Fact]
    public void WavesSpawnAZombieAtASpawnPointEveryTenSecondsAndHaltWhilePaused()
    {
        // The first zombie comes about 5 s after load at z 30 or 40. 1200 paused frames spawn
        // nothing, and the second zombie comes about 10 s after the first because paused frames do
        // not advance Time.time.
        float first = RunUntil(() => Zombies() == 1);
        Assert.Equal(5f, first - Start, 1);
        Assert.Contains(At("GirlScoutZombie(Clone)").position.z, new[] { 30f, 40f });
        Run("Cancel");
        Run("x1200");
        Assert.Equal(1, Zombies());
        Run("click=GameManager.ReanudarButton");
        Assert.Equal(10f, RunUntil(() => Zombies() == 2) - first, 1);
    }
}
