/*
 * Plays levels to their end through Play's typed commands and reads the results after each step:
 * sixteen kills move level one to two and level two to three, a meter left to drain ends the game,
 * and the final scene's timed monologues lead back to scene 0.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelTests
{
    /// <summary>
    /// _npcs[1..] skips only "NPC", which the level-two test has already struck.
    /// </summary>
    private static readonly string[] _npcs = { "NPC", "NPC1.2", "NPC2", "NPC2.2", "NPC3", "NPC3.2", "NPC4", "NPC4.2" };

    [Fact]
    public void KillingAllEightTwiceLoadsLevelTwo()
    {
        var play = new Play(1, ThroughTheDoor);
        foreach (var npc in _npcs) play.Run(Strike(npc));
        Assert.Equal(1, Engine.Scene);
        foreach (var npc in _npcs) play.Run(Strike(npc));
        Assert.Equal(2, Engine.Scene);
    }

    [Fact]
    public void DrainedMeterEndsTheGame()
    {
        // 58 s after the door the meter is still above zero; 1.5 s more empties it, hides Player2D
        // and shows the fade, the black eye and DeadPlayer.
        var play = new Play(1, ThroughTheDoor).Run("wait 58");
        Assert.True(Value("Minde") > 0f);
        Assert.True(Shown("Player2D"));
        Assert.False(Shown("FadeController"));

        play.Run("wait 1.5");
        Assert.Equal(0f, Value("Minde"));
        Assert.True(Shown("FadeController"));
        Assert.True(Shown("BlackEye2D"));
        Assert.False(Shown("Player2D"));
        Assert.True(Shown("DeadPlayer"));
        play.Run("wait 1");
        Assert.InRange(Alpha("BlackEye2D"), 0.4f, 1f);
    }

    [Fact]
    public void LevelTwoKillsRaiseTheMeterLowerHpAndSixteenLoadTheFinal()
    {
        var play = new Play(2, "wait 33.5", "enter Player3D ExitDoor", "wait 0.1").Run(Strike("NPC"));
        Assert.Equal(300f, Value("HP"));
        Assert.InRange(Value("Minde"), 25f, 30f);
        Assert.False(Shown("FadeController"));

        // Seven more kills plus a second round of eight make sixteen, which load scene 3.
        foreach (var npc in _npcs[1..]) play.Run(Strike(npc));
        foreach (var npc in _npcs) play.Run(Strike(npc));
        Assert.Equal(3, Engine.Scene);
    }

    [Fact]
    public void FinalSceneFadesSpeaksAndReturnsToTheMenu()
    {
        var play = new Play(3, "wait 1");
        Assert.InRange(Alpha("BlackScreen"), 0.45f, 0.55f);
        Assert.Equal(new[] { 1 }, ShownOf("Monolog", 5));
        // Waits add up: monologue 2 shows at 6 s, 3 at 12 s and 4 at 16 s, none shows at 20 s, 5
        // shows at 30 s, and scene 0 loads by 36 s.
        var checks = new (string Wait, int Monolog)[] { ("wait 5", 2), ("wait 6", 3), ("wait 4", 4) };
        foreach (var (wait, monolog) in checks)
        {
            play.Run(wait);
            Assert.Equal(new[] { monolog }, ShownOf("Monolog", 5));
        }

        play.Run("wait 4");
        Assert.Empty(ShownOf("Monolog", 5));
        Assert.Equal(0f, Alpha("BlackScreen"));
        Assert.InRange(Alpha("FadeIn"), 0.3f, 0.5f);
        var eye = Position("WhiteEye");
        Assert.NotEqual(new Vector3(1f, 2f, 0f), eye);
        Assert.InRange(eye.x, 0.92f, 1.08f);
        Assert.InRange(eye.y, 1.92f, 2.08f);

        play.Run("wait 10");
        Assert.Equal(new[] { 5 }, ShownOf("Monolog", 5));
        play.Run("wait 6");
        Assert.Equal(0, Engine.Scene);
    }
}
