/*
 * Builds the object tree for each build index as a loaded scene file would: it creates named game
 * objects, adds the components the scripts expect and fills script fields by reflection. Compose
 * runs from the engine's scene load after the previous scene's objects are dropped, and each
 * object registers itself with the engine as it is created. Scene 0 is a menu, 1 and 2 are two
 * variants of one level built by Level, and 3 is a closing scene. Behaviours are added in a fixed
 * order, which is the order the engine later sends them messages, and fields pointing at a
 * behaviour made later are filled once it exists.
 */
using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Composes each scene by build index, as the engine loads a scene file: the objects, the components
    /// that the scripts use, and the scripts' fields.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Each tag also names its NPC and yields a field name in Level: NPC1.2 becomes _NPC12 and
        /// NPC becomes _NPC; the order sets positions and pairs each NPC with a numbered spawn.
        /// </summary>
        private static readonly string[] _npcTags = { "NPC", "NPC1.2", "NPC2", "NPC2.2", "NPC3", "NPC3.2", "NPC4", "NPC4.2" };

        public static void Compose(int index)
        {
            // Any other index throws, and the exception travels out through the engine's load to
            // Main, ending the run.
            if (index == 0) MainMenu();
            else if (index == 1 || index == 2) Level(index == 1);
            else if (index == 3) Final();
            else throw new ArgumentOutOfRangeException(nameof(index), $"no scene {index} in the build");
        }

        private static void MainMenu()
        {
            var music = Make("Music").AddComponent<AudioSource>();
            Add<ButtonsController>(Make("Menu"), ("_mainMenuSound", music));
        }

        private static void Level(bool first)
        {
            var world3D = Make("World3D");
            var radio = Make("Radio", world3D, tag: "Radio", x: 4f);
            radio.AddComponent<Collider>();
            // Started at volume 0, so the first report shows it playing while its volume reads
            // 0.00.
            var radioSound = Make("RadioSound", world3D, x: 4f).AddComponent<AudioSource>();
            radioSound.volume = 0f;
            radioSound.Play();
            var radioHint = Make("RadioHint", world3D, false);
            var exitDoor = Make("ExitDoor", world3D, false, "ExitDoor", z: 6f);
            exitDoor.AddComponent<Collider>();
            // The first variant gets Monolog1 to Monolog3, the second Monolog1 to Monolog4, all
            // hidden.
            var monologs = Enumerable.Range(1, first ? 3 : 4).Select(number => Make($"Monolog{number}", world3D, false)).ToArray();
            var exitHint = Make("ExitHint", world3D, false);
            var talker = Make("Monologs", world3D);

            var player3D = Make("Player3D");
            // This 3D collider is what lets enter and exit pair the player with Radio or ExitDoor,
            // the other objects here with one.
            player3D.AddComponent<Collider>();
            // A child, so it reports a local position 1.6 above the player.
            var camera3D = Make("Camera3D", player3D, y: 1.6f);
            var blackEye = Make("BlackEye").AddComponent<Image>();
            var pauseMenu = Make("PauseMenu", active: false);
            var settings = Make("Settings");

            // The whole 2D world starts hidden, so its scripts get no Start or messages until it
            // is shown.
            var world2D = Make("World2D", active: false);
            var player2D = Make("Player2D", world2D, x: 12f, y: 10f);
            player2D.AddComponent<Rigidbody2D>();
            player2D.AddComponent<SpriteRenderer>();
            var animator = player2D.AddComponent<Animator>();
            player2D.AddComponent<Collider2D>();
            var spellArea = Make("SpellArea", player2D);
            spellArea.AddComponent<Collider2D>();
            var spell = Make("Spell", spellArea);
            var spellAnimator = spell.AddComponent<Animator>();
            var spellStart = Make("SpellStart", spellArea);
            var spellAttack = Make("SpellAttack", spellArea, x: 2f);
            var deadPlayer = Make("DeadPlayer", world2D, false, x: 12f, y: 10f);
            // NPC number n stands at x = 3 + 2.5n and alternates rows: n = 0 at (3, 5), n = 1 at
            // (5.5, 13), n = 2 at (8, 5).
            var npcs = _npcTags.Select((tag, number) => Npc(world2D, tag, 3f + 2.5f * number, 5f + number % 2 * 8f)).ToArray();
            // Spawns lie along y = 15 at x = 2 + 2.8n, Spawn1 at 2 and Spawn8 at 21.6.
            var spawns = _npcTags.Select((tag, number) => Make($"Spawn{number + 1}", world2D, x: 2f + 2.8f * number, y: 15f)).ToArray();
            // Tagged MainCamera so Camera.main finds it, but only while World2D is shown, since
            // that lookup needs it active in the hierarchy.
            var camera2D = Make("Camera2D", world2D, tag: "MainCamera", x: 12f, y: 10f, z: -10f);
            var camera = camera2D.AddComponent<Camera>();
            camera.orthographic = true;
            camera.orthographicSize = 5f;
            camera.aspect = 16f / 9f;
            var hp = Make("HP", world2D).AddComponent<Slider>();
            var hpText = Make("HPText", world2D).AddComponent<TextMeshProUGUI>();
            var energy = Make("Energy", world2D).AddComponent<Slider>();
            var energyText = Make("EnergyText", world2D).AddComponent<TextMeshProUGUI>();
            var minde = Make("Minde", world2D).AddComponent<Slider>();
            var mindeText = Make("MindeText", world2D).AddComponent<TextMeshProUGUI>();
            // Hints exist only in the first variant; the null in the second never reaches Named,
            // because its use below is guarded by the same flag.
            var hints = first ? Enumerable.Range(1, 8).Select(number => Make($"Learning{number}", world2D, false)).ToArray() : null;
            var blackEye2D = Make("BlackEye2D", active: false).AddComponent<Image>();
            // Starts fully transparent for the fade script to raise.
            blackEye2D.color = new Color(0f, 0f, 0f, 0f);
            var fadeController = Make("FadeController", active: false);
            var deadController = Make("DeadController", active: false);

            var fadeOutImage = Add<FadeOutImage>(blackEye.gameObject, ("_blackEye", blackEye), ("_speedImage", 0.5f));
            var look = new (string, object)[] { ("cameraTransform", camera3D.transform) };
            // The variants differ only in the script types chosen here and below; the fields
            // handed over are the same.
            if (first) Add<CameraController>(player3D, look);
            else Add<CameraController2>(player3D, look);
            // Its two dead-controller fields are left out here and filled at the end, once those
            // behaviours exist.
            var triggers = Add<WorkWithTriggers>(player3D,
                ("_hintOff", radioHint), ("_soundRadio", radioSound), ("_world2D", world2D), ("_world3D", world3D),
                ("_radioCollision", radio), ("_fadeOutController", fadeController), ("_blackEye2D", blackEye2D.gameObject),
                ("_blackEye", blackEye.gameObject), ("_NPCDeadController", deadController), ("_player", player2D));
            var talk = Named(monologs, "_{0}monolog").Concat(new (string, object)[]
            {
                ("_doorCollision", exitDoor), ("fadeOutImage", fadeOutImage), ("workWithTriggers", triggers), ("_exitHint", exitHint)
            }).ToArray();
            if (first) Add<MonologsController>(talker, talk);
            else Add<MonologsController2>(talker, talk);

            var move = Add<Player2DMove>(player2D, ("_speed", 5f));
            var pause = new (string, object)[] { ("_menu", pauseMenu), ("player2DMove", move), ("workWithTriggers", triggers) };
            if (first) Add<SettingsController>(settings, pause);
            else Add<SettingsController2>(settings, pause);
            var attack = Add<AttackController>(player2D,
                ("_anim", animator), ("player2DMove", move), ("_HP", hp), ("_attackEnergy", energy), ("_attackEnergyText", energyText));
            var cast = Add<SpellAttackController>(spellArea,
                ("_anim", animator), ("_animSpell", spellAnimator), ("_spell", spell), ("_startPosition", spellStart),
                ("_attackPosition", spellAttack), ("player2DMove", move), ("attackController", attack),
                ("_attackEnergy", energy), ("_attackEnergyText", energyText));
            // NPC scripts are added with no fields filled.
            foreach (var npc in npcs) npc.AddComponent<EnemyPatrolStable>();
            Add<CameraFollowWithLimits>(camera2D, ("target", player2D.transform));
            var learning = first ? Add<LearningController>(Make("Learning", world2D), Named(hints, "_{0}Learning")
                .Append(("_doorCollision", exitDoor)).Append(("monologsController", triggers)).ToArray()) : null;
            Add<FadeInImage2D>(fadeController, ("_blackEye2D", blackEye2D), ("_speedImage", 0.5f));

            // NPC fields come from the tags, so NPC2.2 gives _NPC22; spawns give _1Spawn to
            // _8Spawn; _player is the hidden dead-player object and _playerStart the live
            // Player2D.
            var kills = _npcTags.Select((tag, number) => ("_NPC" + tag.Substring(3).Replace(".", ""), (object)npcs[number]))
                .Concat(Named(spawns, "_{0}Spawn"))
                .Concat(new (string, object)[]
                {
                    ("attackController", attack), ("spellAttackController", cast), ("_minde", minde), ("_mindeText", mindeText),
                    ("_player", deadPlayer), ("_playerStart", player2D)
                }).ToArray();
            // Both dead controllers sit on DeadController in both variants, but only the variant's
            // own gets fields and stays enabled; the other is bare and disabled, so
            // WorkWithTriggers still holds a reference to each.
            var dead = first ? Add<NPCDeadController>(deadController, kills.Append(("learningController", learning)).ToArray())
                : deadController.AddComponent<NPCDeadController>();
            var dead2 = first ? deadController.AddComponent<NPCDeadController2>()
                : Add<NPCDeadController2>(deadController, kills.Append(("_hp", hp)).Append(("_hpText", hpText)).ToArray());
            if (first) dead2.enabled = false;
            else dead.enabled = false;
            Fill(triggers, "nPCDeadController", dead);
            Fill(triggers, "nPCDeadController2", dead2);
        }

        private static void Final()
        {
            var blackScreen = Make("BlackScreen").AddComponent<Image>();
            // The closing scene: a fading screen, five hidden monologues, a hidden fade-in at the
            // slower 0.2 speed and a hidden shaking WhiteEye, all handed to MonologsController3.
            Add<FadeOutImage2D>(blackScreen.gameObject, ("_blackEye2D", blackScreen), ("_speedImage", 0.5f));
            var monologs = Enumerable.Range(1, 5).Select(number => Make($"Monolog{number}", active: false)).ToArray();
            var fadeIn = Make("FadeIn", active: false);
            var fadeInImage = fadeIn.AddComponent<Image>();
            fadeInImage.color = new Color(0f, 0f, 0f, 0f);
            Add<FadeInImage2D>(fadeIn, ("_blackEye2D", fadeInImage), ("_speedImage", 0.2f));
            var whiteEye = Make("WhiteEye", active: false, x: 1f, y: 2f);
            whiteEye.AddComponent<SoftSickShake>();
            Add<MonologsController3>(Make("Monologs"),
                Named(monologs, "_{0}monolog").Append(("_fadeInImage", fadeIn)).Append(("_whiteEye", whiteEye)).ToArray());
        }

        private static GameObject Npc(GameObject world, string tag, float x, float y)
        {
            // The rigidbody and collider sit on the NPC itself, where bump and enter look for
            // them; its sprite sits on a child named after the tag plus " sprite".
            var npc = Make(tag, world, tag: tag, x: x, y: y);
            npc.AddComponent<Rigidbody2D>();
            npc.AddComponent<Collider2D>();
            Make(tag + " sprite", npc).AddComponent<SpriteRenderer>();
            return npc;
        }

        private static GameObject Make(string name, GameObject parent = null, bool active = true, string tag = "Untagged", float x = 0f, float y = 0f, float z = 0f)
        {
            var item = new GameObject(name) { tag = tag };
            // The parent is set before the position, so x, y and z are local to it; with no parent
            // the object is a root.
            item.transform.parent = parent?.transform;
            item.transform.localPosition = new Vector3(x, y, z);
            item.SetActive(active);
            return item;
        }

        /// <summary>
        /// Numbered fields, such as _1monolog for the first object: the pattern's {0} is the number.
        /// </summary>
        private static (string, object)[] Named(GameObject[] items, string pattern)
        {
            // For three items and _{0}monolog this gives _1monolog, _2monolog and _3monolog.
            return items.Select((item, number) => (string.Format(pattern, number + 1), (object)item)).ToArray();
        }

        private static T Add<T>(GameObject item, params (string Field, object Value)[] fields) where T : MonoBehaviour, new()
        {
            // Fields are filled right after the component is added and before any frame, since
            // Start runs only on the next Step.
            var behaviour = item.AddComponent<T>();
            foreach (var (field, value) in fields) Fill(behaviour, field, value);
            return behaviour;
        }

        /// <summary>
        /// Sets a serialized or public field by name, as scene loading does.
        /// </summary>
        private static void Fill(object target, string field, object value)
        {
            // Public inherited fields are found too, but a private field of a base class is not;
            // an unmatched name throws MissingFieldException and a value of the wrong type makes
            // SetValue throw, either ending the run.
            var info = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?? throw new MissingFieldException(target.GetType().Name, field);
            info.SetValue(target, value);
        }
    }
}
