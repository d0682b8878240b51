/*
 * Loads the level through Play and checks three hazards as frames pass: the clock trap's State
 * stepping through 1, 2 and back to 0, the enemy firing only at a near and living player, and the
 * falling platform dropping and then being removed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HazardTests
{
    [Fact]
    public void ClockTrapCyclesItsStatesOneDelayApart()
    {
        Play.Level();
        Animator anim = Play.Get<Animator>("ClockTrap");
        // At frame 49 no delay has run out yet, and each later 50-frame wait must show the next
        // state.
        Play.Run("wait 49");
        Assert.Equal(0, anim.GetInteger("State"));
        foreach (int state in new[] { 1, 2, 0 })
        {
            Play.Run("wait 50");
            Assert.Equal(state, anim.GetInteger("State"));
        }
    }

    /// <summary>
    /// Copies are counted by the name Instantiate gives them: the source's name plus (Clone).
    /// </summary>
    private static int Bullets() => Engine.Objects.Count(o => o.name == "Bullet(Clone)");

    [Fact]
    public void EnemyShootsAtThePlayerOnlyInRangeAndAlive()
    {
        Play.Level();
        Play.Run("wait 100");
        Assert.Equal(0, Bullets());

        Play.Place("Player", Play.At("Enemy") + new Vector3(4, 0, 0));
        Play.Run("wait 50");
        GameObject bullet = Play.Find("Bullet(Clone)");
        Vector3 toPlayer = Play.At("Player") - bullet.transform.position;
        // Height is dropped, so only the turn about the vertical counts for the aim.
        toPlayer.y = 0;
        Assert.True(Vector3.Angle(bullet.transform.forward, toPlayer) < 1f);

        // Dead, it shoots no more.
        int shots = Bullets();
        Play.Get<HealthController>("Enemy").TakeDmg(Vector3.zero, 1);
        Play.Run("wait 200");
        Assert.Equal(shots, Bullets());
    }

    [Fact]
    public void FallingPlatformWaitsThenFallsUnderGravityAndGoes()
    {
        Play.Level();
        Transform platform = Play.Find("FallingPlatform").transform;
        // Tilted, it still falls straight down.
        platform.rotation = Quaternion.Euler(0, 0, 20);
        Play.Place("Player", platform.position + new Vector3(0, 0.2f, 0));
        Play.Run("wait 45");
        // After 45 frames the platform still holds its height with the player parented to it, and
        // within 5 more frames it lets the player go.
        Assert.Equal(1f, platform.position.y, 3);
        Assert.Equal(platform, Play.Find("Player").transform.parent);

        Play.Run("wait 5");
        Assert.Null(Play.Find("Player").transform.parent);
        Play.Run("wait 50");
        Assert.InRange(1f - platform.position.y, 4f, 6f);
        Assert.Equal(-30f, platform.position.x, 3);
        Play.Run("wait 199");
        Assert.NotNull(Play.Find("FallingPlatform"));
        Play.Run("wait 2");
        Assert.Null(Play.Find("FallingPlatform"));
    }
}
