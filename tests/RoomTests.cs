/*
 * Drives the menu, the 3D room and the pause menu through Play's typed commands, then checks what
 * shows, what plays and where things turn. Each Play loads its scene on the shared static engine,
 * and times accumulate inside one Play, so every wait counts on from the checks before it.
 */
using System;
using UnityEngine;
using Xunit;
using static Play;

public class RoomTests
{
    [Fact]
    public void MainMenuPlaysMusicAndStartGameLoadsLevelOne()
    {
        var play = new Play(0, "wait 0.1");
        Assert.True(Find("Music").GetComponent<AudioSource>().isPlaying);
        Assert.Contains("Music playing: True", play.Output);

        play.Run("button StartGame");
        Assert.Equal(1, Engine.Scene);
        Assert.Contains("scene 1 loaded", play.Output);
    }

    [Fact]
    public void MistypedCommandsPrintAnErrorAndPlayGoesOn()
    {
        // Unknown commands and object names only print an error line; the later button still loads
        // scene 1.
        var play = new Play(0, "jump", "enter Nobody Music", "button StartGame");
        Assert.Contains("error: unknown command jump", play.Output);
        Assert.Contains("error: unknown object Nobody", play.Output);
        Assert.Equal(1, Engine.Scene);
    }

    [Fact]
    public void RoomFadesInAndMonologuesFollowEachOther()
    {
        var play = new Play(1, "wait 1");
        Assert.InRange(Alpha("BlackEye"), 0.45f, 0.55f);
        Assert.Equal(new[] { 1 }, ShownOf("Monolog", 3));
        // Times add up: the black eye is clear at 2.5 s, monologue 2 shows at 3.5 s, none shows at
        // 8.5 s, monologue 3 shows at 24.5 s and none at 28.5 s.
        play.Run("wait 1.5");
        Assert.Equal(0f, Alpha("BlackEye"));
        play.Run("wait 1");
        Assert.Equal(new[] { 2 }, ShownOf("Monolog", 3));
        play.Run("wait 5");
        Assert.Empty(ShownOf("Monolog", 3));
        play.Run("wait 16");
        Assert.Equal(new[] { 3 }, ShownOf("Monolog", 3));
        play.Run("wait 4");
        Assert.Empty(ShownOf("Monolog", 3));
    }

    [Fact]
    public void LevelTwoRoomAddsTheFourthMonologue()
    {
        var play = new Play(2, "wait 1.5");
        Assert.Equal(new[] { 1 }, ShownOf("Monolog", 4));
        play.Run("wait 1");
        Assert.Equal(new[] { 2 }, ShownOf("Monolog", 4));
        // In level two monologue 4 shows at 9.5 s, ahead of 3, which waits until 24.5 s after a
        // gap from 15.5 s.
        play.Run("wait 7");
        Assert.Equal(new[] { 4 }, ShownOf("Monolog", 4));
        play.Run("wait 6");
        Assert.Empty(ShownOf("Monolog", 4));
        play.Run("wait 9");
        Assert.Equal(new[] { 3 }, ShownOf("Monolog", 4));
    }

    [Theory]
    [InlineData(1, -90f)]
    [InlineData(2, 0f)]
    public void MouseLookStopsAtItsLimits(int scene, float cameraYaw)
    {
        var play = new Play(scene);
        Find("Player3D").transform.rotation = Quaternion.Euler(0f, 300f, 0f);
        play.Run("wait 0.1");
        // Angles are read through the stub's 0..360 wrap, so 300 stands for -60 and 280 for -80.
        Assert.Equal(300f, Angles("Player3D").y, 3);

        play.Run("axis Mouse X 10", "axis Mouse Y 10", "wait 1");
        // A second of positive mouse input stops the body yaw at 80 and the camera pitch at 320,
        // that is -40; the camera yaw adds the scene's offset, so scene 1 reads (80 - 90 + 360) %
        // 360 = 350.
        Assert.Equal(80f, Angles("Player3D").y, 3);
        Assert.Equal(320f, Angles("Camera3D").x, 3);
        Assert.Equal((80f + cameraYaw + 360f) % 360f, Angles("Camera3D").y, 3);

        play.Run("axis Mouse X -10", "axis Mouse Y -10", "wait 1");
        // Negative input stops at 280 (-80) and 40, so both limits sit evenly about zero.
        Assert.Equal(280f, Angles("Player3D").y, 3);
        Assert.Equal(40f, Angles("Camera3D").x, 3);
    }

    [Fact]
    public void RadioRisesAndCanBeSwitchedOff()
    {
        var play = new Play(1, "wait 10");
        Assert.InRange(Find("RadioSound").GetComponent<AudioSource>().volume, 0.2f, 0.22f);
        // Monologue 3 is still hidden at 23.5 s and shows at 24 s, when the radio volume is above
        // 0.5.
        play.Run("wait 13.5");
        Assert.False(Shown("Monolog3"));
        play.Run("wait 0.5");
        Assert.True(Find("RadioSound").GetComponent<AudioSource>().volume > 0.5f);
        Assert.True(Shown("Monolog3"));

        play.Run("enter Player3D Radio", "wait 0.1");
        Assert.True(Shown("RadioHint"));
        play.Run("click 0", "wait 0.1");
        Assert.False(Find("RadioSound").GetComponent<AudioSource>().isPlaying);
        Assert.False(Shown("RadioHint"));
        Assert.False(Shown("Radio"));

        // Four seconds after the radio is switched off the exit hint shows and the door stays
        // hidden; three seconds more and they swap.
        play.Run("wait 4");
        Assert.True(Shown("ExitHint"));
        Assert.False(Shown("ExitDoor"));
        play.Run("wait 3");
        Assert.False(Shown("ExitHint"));
        Assert.True(Shown("ExitDoor"));
    }

    [Fact]
    public void PauseMenuOpensClosesAndContinues()
    {
        var play = new Play(1, "wait 0.1", "key Escape");
        var move = Find("Player2D").GetComponent<Player2DMove>();
        Assert.True(Shown("PauseMenu"));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(move.IsPaused);
        play.Run("key Escape");
        Assert.False(Shown("PauseMenu"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(move.IsPaused);

        play.Run("key Escape", "button Continue");
        Assert.False(Shown("PauseMenu"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Past the door Escape no longer opens the pause menu, and the 2D player still moves.
        play.Run(ThroughTheDoor).Run("key Escape");
        Assert.False(Shown("PauseMenu"));
        play.Run("axis Horizontal 1", "wait 0.5");
        Assert.True(Position("Player2D").x > 14f);

        new Play(2, "key Escape", "button Continue");
        Assert.False(Find("Player2D").GetComponent<Player2DMove>().IsPaused);

        new Play(1, "key Escape", "button MainMenu");
        Assert.Equal(0, Engine.Scene);
    }

    [Fact]
    public void ExitDoorSwapsWorldsAndTheTutorialFollows()
    {
        var play = new Play(1, ThroughTheDoor);
        Assert.False(Shown("World3D"));
        Assert.True(Shown("World2D"));
        Assert.True(Shown("DeadController"));

        // Each hint shows for its own time, from 2 s after the door; the meter waits for the eighth.
        var checks = new[] { 4.5f, 10.5f, 17.5f, 24.5f, 31.5f, 38.5f, 45.5f, 52.5f };
        // now starts at 0.1 because ThroughTheDoor ends with a 0.1 s wait after the door; each
        // wait is the gap to the next check, 4.4 s at first, then 6, then 7.
        var now = 0.1f;
        for (var hint = 1; hint <= 8; hint++)
        {
            // Invariant formatting keeps the decimal separator a full stop under any culture.
            play.Run(FormattableString.Invariant($"wait {checks[hint - 1] - now}"));
            now = checks[hint - 1];
            Assert.Equal(new[] { hint }, ShownOf("Learning", 8));
            if (hint < 8) Assert.Equal(10f, Value("Minde"));
        }
        Assert.InRange(Value("Minde"), 6f, 7f);
    }
}
