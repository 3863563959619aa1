using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;

// The engine's time, input, scene and objects are static: tests that load scenes run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host with the commands a player types, and reads what results.
/// </summary>
public class Play
{
    public static readonly string[] ThroughTheDoor = { "wait 31.5", "enter Player3D ExitDoor", "wait 0.1" };

    private readonly StringWriter _output = new StringWriter();
    private readonly Commands _commands;

    public Play(int scene, params string[] lines)
    {
        _commands = new Commands(_output);
        if (scene != 0) Engine.LoadScene(scene);
        Run(lines);
    }

    public string Output => _output.ToString();

    public Play Run(params string[] lines)
    {
        foreach (var line in lines) _commands.Run(line);
        return this;
    }

    public static string[] Strike(string npc) => new[] { $"enter Player2D {npc}", "click 0", "wait 1.1", "click 0", "wait 1.5" };

    public static GameObject Find(string name) => Commands.Find(name);

    public static bool Shown(string name) => Find(name).activeInHierarchy;

    /// <summary>
    /// Which of the objects named prefix1, prefix2, … are shown.
    /// </summary>
    public static int[] ShownOf(string prefix, int count) => Enumerable.Range(1, count).Where(number => Shown(prefix + number)).ToArray();

    public static float Value(string name) => Find(name).GetComponent<Slider>().value;

    public static float Alpha(string name) => Find(name).GetComponent<Image>().color.a;

    public static bool Bool(string name, string parameter) => Find(name).GetComponent<Animator>().GetBool(parameter);

    public static Vector3 Position(string name) => Find(name).transform.position;

    public static Vector3 Angles(string name) => Find(name).transform.eulerAngles;
}
