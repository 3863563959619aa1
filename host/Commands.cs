/*
 * Turns each typed command into input for the frame loop or a direct engine call, then prints the
 * difference between two snapshots of what is visible. The constructor boots the engine with a
 * callback that composes every scene the engine loads and resets the snapshot, so each report
 * lists only changes made since the last report or load. Run splits the line, dispatches through
 * Do to one handler, prints any error it returns and then reports changes. Handlers return null on
 * success and an error text otherwise; click, key and button run one frame, wait runs many, and
 * axis and the three touch commands run none.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Plays the game from typed commands, one a line, and after each prints what a player would see
    /// change since the last one.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Animator parameters reported for every object with an Animator; a parameter the scripts
        /// set that is not listed here never shows in the output.
        /// </summary>
        private static readonly string[] _animatorBools = { "Run", "Attack", "AttackWithEffect", "Cast", "Spell" };
        private static readonly CultureInfo _invariant = CultureInfo.InvariantCulture;

        private readonly TextWriter _output;
        private Dictionary<string, string> _seen = new Dictionary<string, string>();

        public Commands(TextWriter output)
        {
            _output = output;
            // The engine keeps this callback and calls it for scene 0 now and again whenever a
            // requested scene is loaded at the end of a Step, so scene changes made mid-command
            // are composed and announced here too.
            Engine.Boot(index =>
            {
                Scenes.Compose(index);
                _output.WriteLine($"scene {index} loaded");
                // Snapshotting the fresh scene means its starting state is never printed as a
                // change; only the load line announces it.
                _seen = Look();
            });
        }

        /// <summary>
        /// Names may repeat, so this gives the first object created with the name, or null; hidden
        /// objects are found too.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(item => item.name == name);
        }

        /// <summary>
        /// Runs one command; false once the command is quit.
        /// </summary>
        public bool Run(string line)
        {
            // Only spaces separate words and runs of them collapse, so "wait   2" equals "wait 2";
            // "quit" counts only as the first word.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            if (words[0] == "quit") return false;
            var error = Do(words[0], words.Skip(1).ToArray());
            if (error != null) _output.WriteLine($"error: {error}");
            // Every refusing handler returns before changing the scene, so after an error this
            // normally prints nothing new.
            ShowChanges();
            return true;
        }

        private string Do(string command, string[] words)
        {
            switch (command)
            {
                case "wait": return Wait(words);
                case "click": return Click(words);
                case "key": return Key(words);
                case "axis": return Axis(words);
                case "button": return Button(words);
                case "enter": return Touch(words, Engine.StartOverlap, "cannot start to overlap");
                case "exit": return Touch(words, Engine.EndOverlap, "do not overlap");
                case "bump": return Touch(words, Engine.Collide, "cannot collide");
                default: return $"unknown command {command}";
            }
        }

        private string Wait(string[] words)
        {
            if (words.Length != 1 || !TryNumber(words[0], out var seconds)) return "wait takes seconds";
            // Frames are seconds over frame time, rounded: with 0.02 s frames "wait 1" runs 50
            // frames, "wait 0.004" rounds 0.2 to none, and a negative time runs none.
            for (var frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++) Engine.Step();
            return null;
        }

        private string Click(string[] words)
        {
            // The press lasts only the frame stepped next, since the engine clears pressed buttons
            // at the end of each Step.
            if (words.Length != 1 || !int.TryParse(words[0], out var button) || button < 0 || button > 2) return "click takes a button: 0, 1 or 2";
            Input.PressMouseButton(button);
            Engine.Step();
            return null;
        }

        private string Key(string[] words)
        {
            // Enum.TryParse is case-sensitive and also takes a number, so "key 27" presses Escape
            // too.
            if (words.Length != 1 || !Enum.TryParse<KeyCode>(words[0], out var key)) return "key takes a key name: Escape";
            Input.PressKey(key);
            Engine.Step();
            return null;
        }

        private string Axis(string[] words)
        {
            // The last word is the value and all before it the name, so "axis Mouse X 0.5" sets
            // Mouse X to 0.5; no frame runs and the value holds until set again.
            if (words.Length < 2 || !TryNumber(words[^1], out var value)) return "axis takes a name and a value";
            var name = string.Join(" ", words.Take(words.Length - 1));
            return Input.SetAxis(name, value) ? null : $"unknown axis {name}";
        }

        /// <summary>
        /// Calls the public method on the first active behaviour that has it, as a UI button's OnClick
        /// does, and runs that frame.
        /// </summary>
        private string Button(string[] words)
        {
            if (words.Length != 1) return "button takes a method name";
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
            // Behaviours are searched in the order they were added; DeclaredOnly skips methods a
            // script inherits, and the method is invoked with no arguments.
            var target = Engine.Behaviours.FirstOrDefault(item => item.isActiveAndEnabled && item.GetType().GetMethod(words[0], flags) != null);
            if (target == null) return $"no active button does {words[0]}";
            target.GetType().GetMethod(words[0], flags).Invoke(target, null);
            Engine.Step();
            return null;
        }

        private string Touch(string[] words, Func<GameObject, GameObject, bool> touch, string refusal)
        {
            if (words.Length != 2) return "give two object names";
            var a = Find(words[0]);
            var b = Find(words[1]);
            if (a == null || b == null) return $"unknown object {(a == null ? words[0] : words[1])}";
            // Contact messages are sent at once without stepping a frame, so reactions in Update
            // show only after a later wait or press.
            return touch(a, b) ? null : $"{words[0]} and {words[1]} {refusal}";
        }

        private void ShowChanges()
        {
            var now = Look();
            // Only new keys and changed values print; a key that vanished, such as one from an
            // unloaded scene, prints nothing.
            foreach (var (key, value) in now)
                if (!_seen.TryGetValue(key, out var old) || old != value) _output.WriteLine($"{key}: {value}");
            _seen = now;
        }

        /// <summary>
        /// What a player could see of every object: a key a thing, its value as text.
        /// </summary>
        private static Dictionary<string, string> Look()
        {
            var state = new Dictionary<string, string> { ["cursor"] = Cursor.lockState.ToString() };
            foreach (var item in Engine.Objects)
            {
                var place = item.transform.parent == null ? "" : "local ";
                // activeSelf, not activeInHierarchy, so a shown child of a hidden parent still
                // reads shown; objects sharing a name overwrite each other's keys, the last
                // created winning.
                state[item.name] = item.activeSelf ? "shown" : "hidden";
                state[$"{item.name} {place}position"] = Show(item.transform.localPosition);
                state[$"{item.name} {place}rotation"] = Show(item.transform.localRotation.eulerAngles);
                if (item.GetComponent<Slider>() is Slider slider) state[$"{item.name} value"] = Show(slider.value);
                if (item.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text) state[$"{item.name} text"] = text.text;
                if (item.GetComponent<Image>() is Image image) state[$"{item.name} alpha"] = Show(image.color.a);
                if (item.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) state[$"{item.name} flipped"] = sprite.flipX.ToString();
                if (item.GetComponent<AudioSource>() is AudioSource audio)
                {
                    state[$"{item.name} volume"] = Show(audio.volume);
                    state[$"{item.name} playing"] = audio.isPlaying.ToString();
                }
                if (item.GetComponent<Animator>() is Animator animator)
                    foreach (var name in _animatorBools) state[$"{item.name} {name}"] = animator.GetBool(name).ToString();
            }
            return state;
        }

        private static bool TryNumber(string word, out float value)
        {
            // Invariant culture makes 0.5 parse the same on every system; NumberStyles.Float
            // accepts a sign and an exponent such as 5e-1 but no thousands separators.
            return float.TryParse(word, NumberStyles.Float, _invariant, out value);
        }

        private static string Show(float value)
        {
            // Two decimals, so 12 prints as 12.00 and a move under half a hundredth can leave the
            // text, and so the report, unchanged.
            return value.ToString("F2", _invariant);
        }

        private static string Show(Vector3 value)
        {
            return $"({Show(value.x)}, {Show(value.y)}, {Show(value.z)})";
        }
    }
}
