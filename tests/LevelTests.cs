/*
 * Loads the level with Play.Level, then drives it through typed commands such as axis, hold,
 * release and wait, or through direct calls on components. It then checks the positions, animator
 * parameters and component fields of the player and the level objects. Movement is compared with
 * tolerances, often on the flat plane through Flat, because it builds up frame by frame.
 */
using UnityEngine;
using Xunit;

// Each job of the level, driven through the program's commands.
public class LevelTests
{
    private static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

    // How far the player goes in 25 frames of Vertical input.
    private static float Stride()
    {
        Vector3 start = Play.At("Player");
        Play.Run("axis Vertical 1", "wait 25", "axis Vertical 0");
        return Flat(Play.At("Player") - start).magnitude;
    }

    [Fact]
    public void PlayerWalksRunsCrouchesAndJumps()
    {
        Play.Level();
        Transform helper = Play.Find("DirectionalHelper").transform;
        Animator animator = Play.Get<Animator>("Player");
        CharacterController controller = Play.Get<CharacterController>("Player");
        foreach (string axis in new[] { "Vertical", "Horizontal" })
        {
            Vector3 start = Play.At("Player");
            // Vertical input should carry the player along the helper's forward and Horizontal
            // input along its right, each within 2 degrees on the flat plane.
            Vector3 along = axis == "Vertical" ? helper.forward : helper.right;
            Play.Run($"axis {axis} 1", "wait 25");
            Assert.InRange(animator.GetFloat("speed"), 0.9f, 1.1f);
            Play.Run($"axis {axis} 0", "wait 1");
            Assert.True(Vector3.Angle(Flat(Play.At("Player") - start), Flat(along)) < 2f);
        }
        float walk = Stride();
        // Holding Fire3 must give more than one and a half walking strides, and Crouch less than
        // half a stride, with the controller shrunk to height 1.
        Play.Run("hold Fire3");
        Assert.True(Stride() > walk * 1.5f);
        Play.Run("release Fire3", "hold Crouch");
        Assert.True(Stride() < walk * 0.5f);
        Assert.Equal(1f, controller.height);
        Assert.True(animator.GetBool("Crouch"));
        // Crouch is released and a frame passes before the jump; five frames of Jump must leave
        // the player in the air, and 40 more bring it down.
        Play.Run("release Crouch", "wait 1", "hold Jump", "wait 5", "release Jump");
        Assert.False(controller.isGrounded);
        Assert.False(animator.GetBool("isGrounded"));
        Play.Run("wait 40");
        Assert.True(controller.isGrounded);
        Assert.True(animator.GetBool("isGrounded"));
    }

    [Fact]
    public void FPSMovementAndStepForwardMoveThePlayer()
    {
        Play.Level();
        MovementControl movement = Play.Get<MovementControl>("Player");
        Transform player = Play.Find("Player").transform;
        Vector3 start = player.position;
        bool crouch = false;
        for (int i = 0; i < 10; i++)
            movement.FPSMovement(Vector3.right, Vector3.right, ref crouch, false, false, 1f);
        // Ten calls must add up to 0.8 along x, 0.08 each, and turn the player to face +x; the ten
        // StepForward(5f) calls below must then add up to 1, 0.1 each.
        Assert.Equal(0.8f, (player.position - start).x, 2);
        Assert.True(Vector3.Angle(player.forward, Vector3.right) < 1f);

        start = player.position;
        for (int i = 0; i < 10; i++)
            movement.StepForward(5f);
        Assert.Equal(1f, (player.position - start).x, 2);
    }

    [Fact]
    public void PlayerSlidesDownTheSlope()
    {
        Play.Level();
        // With no input, 30 frames on the slope must take the player more than 0.5 down and more
        // than 0.5 across.
        Play.Place("Player", Play.At("Slope") + new Vector3(0, 0.3f, 0));
        Vector3 start = Play.At("Player");
        Play.Run("wait 30");
        Assert.True(Play.At("Player").y < start.y - 0.5f);
        Assert.True(Flat(Play.At("Player") - start).magnitude > 0.5f);
    }

    [Fact]
    public void SpikesKnockThePlayerBackWhileInputIsIgnored()
    {
        Play.Level();
        Play.Run("axis Horizontal 1");
        // Horizontal input is held from before the hit, and being placed by the spikes costs the
        // player one point of health, 3 down to 2.
        Play.Place("Player", Play.At("Spikes") + new Vector3(1.2f, -0.25f, 0));
        Assert.Equal(2, Play.Get<HealthController>("Player").currentHealth);
        float x = Play.At("Player").x;
        Play.Run("wait 45");
        // For 45 frames the player drifts 0.7 to 1.1 along +x whatever the held input does; 20
        // frames later the input takes over and carries it more than 0.5 back along -x.
        Assert.InRange(Play.At("Player").x - x, 0.7f, 1.1f);
        x = Play.At("Player").x;
        Play.Run("wait 20", "axis Horizontal 0");
        Assert.True(Play.At("Player").x < x - 0.5f);
    }

    private static float CameraDistance() => Vector3.Distance(Play.At("Main Camera"), Play.At("Player") + new Vector3(0, 1.5f, 0));

    [Fact]
    public void CameraOrbitsAndPullsInBehindTheWall()
    {
        Play.Level();
        Assert.Equal(5f, CameraDistance(), 2);
        // Ten frames of Mouse X at 9 swing the camera past x = 2, where the wall must pull it in
        // to less than 3.
        Play.Run("axis Mouse X 9", "wait 10", "axis Mouse X 0", "wait 1");
        Assert.True(Play.At("Main Camera").x > 2f);
        Assert.True(CameraDistance() < 3f);

        Play.Run("axis Mouse X -9", "wait 10", "axis Mouse X 0", "wait 5");
        // Back in the open, the camera is only partway out after 5 frames and is back at 5 after
        // 100 more.
        Assert.InRange(CameraDistance(), 3f, 4.9f);
        Play.Run("wait 100");
        Assert.Equal(5f, CameraDistance(), 2);
    }

    [Fact]
    public void HealthTakesHitsHealsAndDies()
    {
        Play.Level();
        HealthController health = Play.Get<HealthController>("Player");
        int deaths = 0;
        health.Death += () => deaths++;
        health.TakeDmg(Vector3.zero, 1);
        // The second hit comes at once and is not counted, so health goes from 3 to 2; the
        // 26-frame wait lets the next hit count.
        health.TakeDmg(Vector3.zero, 1);
        Assert.Equal(2, health.currentHealth);
        Play.Run("wait 26");
        health.Heal(5);
        // Healing 5 is capped at 3; 2 damage then leaves 1, and after the wait the last point of
        // damage brings health to 0 and fires Death exactly once.
        Assert.Equal(3, health.currentHealth);
        health.TakeDmg(Vector3.zero, 2);
        Play.Run("wait 26");
        Assert.Equal(0, deaths);
        health.TakeDmg(Vector3.zero, 1);
        Assert.Equal(1, deaths);

        // Spikes hurt only the tags in CheckTags.
        Play.Level();
        Play.Find("Player").tag = "Untagged";
        Play.Place("Player", Play.At("Spikes"));
        Assert.Equal(3, Play.Get<HealthController>("Player").currentHealth);
    }

    [Fact]
    public void LeverAndTimerOpenTheirDoors()
    {
        Play.Level();
        Animator door1 = Play.Get<Animator>("Door1"), door2 = Play.Get<Animator>("Door2");
        Play.Place("Player", Play.At("Lever") + new Vector3(0, -0.5f, 1));
        Play.Run("hold Interact", "wait 1", "release Interact", "wait 1");
        Assert.True(door1.GetBool("State"));
        Play.Run("hold Interact", "wait 1", "release Interact", "wait 1");
        Assert.False(door1.GetBool("State"));

        Play.Place("Player", Play.At("Timer") + new Vector3(0, -0.5f, 1));
        Play.Run("hold Interact", "wait 1", "release Interact", "wait 100");
        Assert.True(door2.GetBool("State"));
        // After the first press the door is still open 100 frames later; after the second press it
        // stays open through 45 frames and is shut 5 frames after that.
        Play.Run("hold Interact", "wait 1", "release Interact", "wait 45");
        Assert.True(door2.GetBool("State"));
        Play.Run("wait 5");
        Assert.False(door2.GetBool("State"));
    }

    [Fact]
    public void MovingPlatformLoopsAndCarriesItsRider()
    {
        Play.Level();
        Transform platform = Play.Find("MovingPlatform").transform;
        Play.Run("wait 245");
        Assert.True(Vector3.Distance(platform.position, Play.At("Point2")) < 0.3f);
        Play.Run("wait 250");
        Assert.True(Vector3.Distance(platform.position, Play.At("Point1")) < 0.3f);

        // Placed 0.2 above the platform, the player becomes its child and keeps the same offset
        // while it moves; 40 frames of walking take the player off and clear the parent.
        Play.Place("Player", platform.position + new Vector3(0, 0.2f, 0));
        Transform player = Play.Find("Player").transform;
        Assert.Equal(platform, player.parent);
        Vector3 offset = player.position - platform.position;
        Play.Run("wait 50");
        Assert.True(platform.position.z > 1.5f);
        Assert.Equal(offset, player.position - platform.position);
        Play.Run("axis Horizontal 1", "wait 40", "axis Horizontal 0");
        Assert.Null(player.parent);

        // Turned and fast, it still reaches each point.
        Play.Level();
        platform = Play.Find("MovingPlatform").transform;
        platform.rotation = Quaternion.Euler(0, 90, 0);
        // Speed is set through Engine.Set; turned 90 degrees about y and moving at 14, the
        // platform must still reach each point within 35 frames.
        Engine.Set(platform.GetComponent<MovingPlatform>(), "speed", 14f);
        Play.Run("wait 35");
        Assert.True(Vector3.Distance(platform.position, Play.At("Point2")) < 0.3f);
        Play.Run("wait 35");
        Assert.True(Vector3.Distance(platform.position, Play.At("Point1")) < 0.3f);
    }

    [Fact]
    public void ClockSpikesFlipAndHurtOnlyWhileOn()
    {
        Play.Level();
        Collider spikes = Play.Get<Collider>("ClockSpikes");
        Animator animator = Play.Get<Animator>("ClockSpikes");
        HealthController health = Play.Get<HealthController>("Player");
        Play.Place("Player", Play.At("ClockSpikes") + new Vector3(0, -0.25f, 0));
        // The collider must be enabled only while State is on: off at 45 frames with health
        // untouched, on at 55 frames with one point lost, off again 51 frames later, and a second
        // point lost in the next on phase.
        Play.Run("wait 45");
        Assert.False(animator.GetBool("State") || spikes.enabled);
        Assert.Equal(3, health.currentHealth);
        Play.Run("wait 10");
        Assert.True(animator.GetBool("State") && spikes.enabled);
        Assert.Equal(2, health.currentHealth);
        Play.Run("wait 51");
        Assert.False(animator.GetBool("State") || spikes.enabled);
        Play.Run("wait 51");
        Assert.Equal(1, health.currentHealth);

        // Off and on again, the collider still follows the state.
        spikes.gameObject.SetActive(false);
        spikes.gameObject.SetActive(true);
        Assert.True(animator.GetBool("State") && spikes.enabled);
    }

    [Fact]
    public void TreasureWinsAndRidesAboveThePlayer()
    {
        Play.Level();
        // Standing half a unit below the treasure for one frame wins; walking afterwards must
        // leave the treasure's offset from the player unchanged.
        Play.Place("Player", Play.At("Treasure") + new Vector3(0, -0.5f, 0));
        Play.Run("wait 1");
        Assert.True(Play.Get<PlayerCharacter>("Player").youWin);
        Assert.True(Play.Get<Animator>("Player").GetBool("Win"));
        Vector3 offset = Play.At("Treasure") - Play.At("Player");
        Play.Run("axis Vertical 1", "wait 20", "axis Vertical 0");
        Assert.Equal(offset, Play.At("Treasure") - Play.At("Player"));
    }
}
