/*
 * Checks the 2D world that each test reaches through the exit door: movement and its halt on
 * attack, the enemy patrol, the camera's follow and clamp, and how strikes, heals and spells kill
 * creatures. The meter rises by 6.25 per kill, reading 16.25 after one and 22.5 after two.
 */
using UnityEngine;
using Xunit;
using static Play;

public class WorldTests
{
    [Fact]
    public void AxesMovePlayerAtItsSpeedUnlessPaused()
    {
        var play = new Play(1, ThroughTheDoor).Run("axis Horizontal 1", "axis Vertical 1", "wait 1");
        var body = Find("Player2D").GetComponent<Rigidbody2D>();
        // Both axes at 1 still give speed 5, not 5√2 ≈ 7.07.
        Assert.Equal(5f, body.velocity.magnitude, 3);
        Assert.InRange(Position("Player2D").x, 15.4f, 15.6f);
        Assert.InRange(Position("Player2D").y, 13.4f, 13.6f);
        Assert.True(Bool("Player2D", "Run"));

        // click 0 halts the body and clears Run within 0.1 s while both axes are still held, and
        // the body stays at rest once they are released.
        play.Run("click 0", "wait 0.1");
        Assert.Equal(0f, body.velocity.magnitude);
        Assert.False(Bool("Player2D", "Run"));
        play.Run("wait 1", "axis Horizontal 0", "axis Vertical 0", "wait 0.1");
        Assert.Equal(0f, body.velocity.magnitude);
        Assert.False(Bool("Player2D", "Run"));
    }

    [Fact]
    public void EnemyPatrolsAndTurnsBackOnABump()
    {
        var play = new Play(1, ThroughTheDoor);
        var start = Position("NPC").x;
        // The patrol covers 3 units rightward in a second; a bump with the player sends it back
        // the same 3 and flips the sprite.
        play.Run("wait 1");
        Assert.Equal(start + 3f, Position("NPC").x, 1);
        Assert.False(Find("NPC sprite").GetComponent<SpriteRenderer>().flipX);

        play.Run("bump NPC Player2D", "wait 1");
        Assert.Equal(start, Position("NPC").x, 1);
        Assert.True(Find("NPC sprite").GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void CameraFollowsPlayerWithinTheLevelsLimits()
    {
        var play = new Play(1, ThroughTheDoor).Run("axis Horizontal 1", "wait 0.4");
        Assert.Equal(Position("Player2D").x, Position("Camera2D").x);
        Assert.Equal(-10f, Position("Camera2D").z);

        play.Run("axis Horizontal -1", "wait 3");
        Assert.True(Position("Player2D").x < 0f);
        // The camera stops at x = -0.801 + 5 × 16 / 9 ≈ 8.088 while the player goes below 0, and
        // at y = 25.384 - 5 = 20.384 going up.
        Assert.Equal(-0.801f + 5f * 16f / 9f, Position("Camera2D").x, 3);
        play.Run("axis Horizontal 0", "axis Vertical 1", "wait 4");
        Assert.Equal(25.384f - 5f, Position("Camera2D").y, 3);
    }

    [Fact]
    public void TwoStrikesKillAndTheNpcRespawnsOnce()
    {
        var play = new Play(1, ThroughTheDoor).Run("enter Player2D NPC", "click 0", "wait 1.1", "click 0", "wait 0.4");
        Assert.True(Shown("NPC"));
        // The kill lands between 0.4 and 0.6 s after the second click; the NPC returns by 1.3 s at
        // Spawn5's height and at most 0.5 to its right.
        play.Run("wait 0.2");
        Assert.False(Shown("NPC"));
        Assert.Equal(16.25f, Value("Minde"));

        play.Run("wait 0.7");
        Assert.True(Shown("NPC"));
        Assert.Equal(Position("Spawn5").y, Position("NPC").y);
        Assert.InRange(Position("NPC").x - Position("Spawn5").x, 0f, 0.5f);

        play.Run(Strike("NPC")).Run("wait 1");
        Assert.False(Shown("NPC"));
        // A second kill adds 6.25 again, from 16.25 to 22.5, and this time the NPC is still hidden
        // 2.5 s after its last click.
        Assert.Equal(22.5f, Value("Minde"));
    }

    [Fact]
    public void HealSpendsEnergyAndKillsOnce()
    {
        var play = new Play(1, ThroughTheDoor).Run("enter Player2D NPC", "click 1");
        Assert.Equal(50f, Value("Energy"));
        play.Run("wait 0.6");
        Assert.False(Shown("NPC"));
        // The heal's kill flags stay up until 1 s; the NPC leaves the trigger as it hides.
        play.Run("wait 0.5");
        Assert.Equal(16.25f, Value("Minde"));

        // A later heal away from every creature raises no kill.
        play.Run("click 1", "wait 0.6");
        Assert.False(Find("Player2D").GetComponent<AttackController>()._NPCDead);
        play.Run("wait 0.5");
        var energy = Value("Energy");
        Assert.True(energy < 50f);
        // With energy below 50, a further click 1 starts no effect and energy keeps rising, about
        // 10.1 over the next 2 s.
        play.Run("click 1");
        Assert.False(Bool("Player2D", "AttackWithEffect"));
        Assert.True(Value("Energy") > energy);
        play.Run("wait 2");
        Assert.Equal(energy + 10.1f, Value("Energy"), 1);
    }

    [Fact]
    public void SpellSpendsEnergyMovesAndKills()
    {
        var play = new Play(1, ThroughTheDoor).Run("enter SpellArea NPC", "click 2");
        Assert.Equal(25f, Value("Energy"));
        Assert.True(Bool("Player2D", "Cast"));
        // The spell waits at SpellStart until 0.8 s, is at SpellAttack by 1 s, kills between 1.4
        // and 1.6 s, and is back with both flags down by 2.1 s; a later click 2 does not set Cast
        // again.
        play.Run("wait 0.8");
        Assert.Equal(Position("SpellStart"), Position("Spell"));
        play.Run("wait 0.2");
        Assert.Equal(Position("SpellAttack"), Position("Spell"));
        Assert.True(Bool("Spell", "Spell"));
        play.Run("wait 0.4");
        Assert.True(Shown("NPC"));
        play.Run("wait 0.2");
        Assert.False(Shown("NPC"));
        Assert.Equal(16.25f, Value("Minde"));

        play.Run("wait 0.5");
        Assert.Equal(Position("SpellStart"), Position("Spell"));
        Assert.False(Bool("Player2D", "Cast"));
        Assert.False(Bool("Spell", "Spell"));
        play.Run("click 2");
        Assert.False(Bool("Player2D", "Cast"));
    }

    [Fact]
    public void StrikingTwoOverlappingNpcsKillsBothAndTheyReturnTogether()
    {
        var play = new Play(1, ThroughTheDoor).Run("enter Player2D NPC", "enter Player2D NPC1.2", "click 0", "wait 1.1", "click 0", "wait 0.6");
        Assert.False(Shown("NPC"));
        Assert.False(Shown("NPC1.2"));
        // 22.5 is two kills of 6.25 each, one per NPC.
        Assert.Equal(22.5f, Value("Minde"));
        play.Run("wait 0.7");
        Assert.True(Shown("NPC"));
        Assert.True(Shown("NPC1.2"));
        Assert.Equal(Position("Spawn6").y, Position("NPC1.2").y);
    }

    [Fact]
    public void StrikesOnAnNpcCountAcrossVisits()
    {
        var play = new Play(1, ThroughTheDoor).Run("enter Player2D NPC", "click 0", "exit Player2D NPC", "wait 1.1");
        // The first strike still counts after the player leaves and re-enters, so one more click
        // kills.
        play.Run("enter Player2D NPC", "click 0", "wait 0.6");
        Assert.False(Shown("NPC"));
    }
}
