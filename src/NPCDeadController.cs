/*
 * Runs a kill-and-respawn loop for eight enemy objects, alongside a draining meter shown on a
 * slider and a text label. Each Update advances the shared respawn timer when it is running, then
 * drains the meter while both its own flag and learningController.StartMindeMinus are set. It then
 * tests one kill condition per enemy, built from flags on attackController and
 * spellAttackController. A kill hides the enemy, counts it, raises the meter and starts the timer.
 * After 0.7 s StopTimer reactivates every enemy still marked dead at its spawn point, and once all
 * eight are counted twice, scene 2 loads.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NPCDeadController : MonoBehaviour
{
    public AttackController attackController;
    public SpellAttackController spellAttackController;

    private float _timer;

    /// <summary>
    /// Respawn delay in seconds, shared by all eight enemies through the single _timer.
    /// </summary>
    private float _stopTimer= 0.7f;

    /// <summary>
    /// Kill counters, one per enemy in the order _NPC, _NPC12, _NPC2, _NPC22, _NPC3, _NPC32, _NPC4,
    /// _NPC42; Update compares each against 2.
    /// </summary>
    private float _1deads;
    private float _2deads;
    private float _3deads;
    private float _4deads;
    private float _5deads;
    private float _6deads;
    private float _7deads;
    private float _8deads;

    [SerializeField] private GameObject _NPC;
    [SerializeField] private GameObject _NPC12;
    [SerializeField] private GameObject _NPC2;
    [SerializeField] private GameObject _NPC22;
    [SerializeField] private GameObject _NPC3;
    [SerializeField] private GameObject _NPC32;
    [SerializeField] private GameObject _NPC4;
    [SerializeField] private GameObject _NPC42;

    /// <summary>
    /// Spawn points do not follow the enemy order: StopTimer sends _NPC to _5Spawn, _NPC12 to
    /// _6Spawn, _NPC2 to _1Spawn, _NPC22 to _2Spawn, _NPC3 to _3Spawn, _NPC32 to _4Spawn, _NPC4 to
    /// _7Spawn and _NPC42 to _8Spawn.
    /// </summary>
    [SerializeField] private GameObject _1Spawn;
    [SerializeField] private GameObject _2Spawn;
    [SerializeField] private GameObject _3Spawn;
    [SerializeField] private GameObject _4Spawn;
    [SerializeField] private GameObject _5Spawn;
    [SerializeField] private GameObject _6Spawn;
    [SerializeField] private GameObject _7Spawn;
    [SerializeField] private GameObject _8Spawn;

    private bool _startTimer;

    /// <summary>
    /// Set on a kill so StopTimer knows which enemies to bring back. Cleared by StopTimer after the
    /// respawn, or by the count-of-2 checks so that a second kill is not respawned.
    /// </summary>
    private bool _NPCDeadBool;
    private bool _NPC12DeadBool;
    private bool _NPC2DeadBool;
    private bool _NPC22DeadBool;
    private bool _NPC3DeadBool;
    private bool _NPC32DeadBool;
    private bool _NPC4DeadBool;
    private bool _NPC42DeadBool;

    [SerializeField] private Slider _minde;

    /// <summary>
    /// The meter starts at 10 and drains 1 per second, so with no kills it reaches zero after about
    /// 10 s of draining. Each kill adds 6.25, worth about 6.25 s more.
    /// </summary>
    private float _currenMindeValue = 10;
    private float _plusAfterKill = 6.25f;

    /// <summary>
    /// True from Start until the meter hits zero; together with learningController.StartMindeMinus
    /// it gates the drain.
    /// </summary>
    private bool _startMinusMindeValue;

    private bool _stopFadeIn;
    public bool StartFadeOut;

    [SerializeField] private GameObject _player;
    [SerializeField] private GameObject _playerStart;

    [SerializeField] private GameObject _blackEye2D;
    [SerializeField] private GameObject _player2;
    [SerializeField] private GameObject _playerStart2;
    [SerializeField] private GameObject _world2D2;
    [SerializeField] private GameObject _world3D2;
    [SerializeField] private GameObject _fadeInImage2DController;
    [SerializeField] private GameObject _world3D;
    [SerializeField] private GameObject _world2D;
    [SerializeField] private TextMeshProUGUI _mindeText;

    public LearningController learningController;

    public FadeInImage2D fadeInImage2D;

    private void Start()
    {
         
        // "F0" rounds to whole numbers, so the label shows "10".
        _minde.value = _currenMindeValue;
        _startMinusMindeValue = true;
        _mindeText.text = _currenMindeValue.ToString("F0");
    }

    private void Update()
    {
        StartTimer();

        if (_startMinusMindeValue && learningController.StartMindeMinus )
        {
            _currenMindeValue -= 1 * Time.deltaTime;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString("F0");
        }

        // Runs in the same frame that the drain crosses zero, so a value such as −0.02 is set back
        // to 0 before it is shown. Clearing both flags stops the drain for good. StartFadeOut is
        // public and is never cleared in this class.
        if (_currenMindeValue <= 0 && _startMinusMindeValue && learningController.StartMindeMinus )
        {
            StartFadeOut = true;

            _playerStart.SetActive(false);
            _player.SetActive(true);

            _currenMindeValue = 0;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
            _startMinusMindeValue = false;
            learningController.StartMindeMinus = false;
        }

        // && binds tighter than ||, so this reads (attackController._inNPCBool with either kill
        // flag and _NPCDead) or (spellAttackController._inNPCSpellBool with _stopSpellNPCBool and
        // attackController._NPCDead). It is rechecked every frame, so the counter rises once for
        // each frame in which these flags hold; AttackController and SpellAttackController decide
        // how long they hold.
        if (attackController._inNPCBool && (attackController._killNPCWithEffectBool || attackController._killNPCBool) && attackController._NPCDead ||
            spellAttackController._inNPCSpellBool && spellAttackController._stopSpellNPCBool && attackController._NPCDead)
        {
            _NPC.SetActive(false);
            _NPCDeadBool = true;
            // Setting this again while a countdown is running does not reset _timer, so an enemy
            // killed 0.6 s into a countdown respawns about 0.1 s later, together with the earlier
            // one.
            _startTimer = true;
            _1deads++;
            // The kill path uses plain ToString, so decimals show. For example, 10 − 2.3 + 6.25 =
            // 13.95 shows "13.95" until the next drain frame rewrites the label with "F0" as "14".
            _currenMindeValue += _plusAfterKill;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
        }

        if (attackController._inNPCBool12 && (attackController._killNPCWithEffectBool || attackController._killNPCBool) && attackController._NPCDead ||
            spellAttackController._inNPCSpellBool12 && spellAttackController._stopSpellNPCBool && attackController._NPCDead)
        {
            _NPC12.SetActive(false);
            _NPC12DeadBool = true;
            _startTimer = true;
            _2deads++;
            _currenMindeValue += _plusAfterKill;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
        }

        if (attackController._inNPCBool2 && (attackController._killNPCWithEffectBool || attackController._killNPCBool) && attackController._NPCDead ||
            spellAttackController._inNPCSpellBool2 && spellAttackController._stopSpellNPCBool && attackController._NPCDead)
        {
            _NPC2.SetActive(false);
            _NPC2DeadBool = true;
            _startTimer = true;
            _3deads++;
            _currenMindeValue += _plusAfterKill;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
        }

        if (attackController._inNPCBool22 && (attackController._killNPCWithEffectBool || attackController._killNPCBool) && attackController._NPCDead ||
            spellAttackController._inNPCSpellBool22 && spellAttackController._stopSpellNPCBool && attackController._NPCDead)
        {
            _NPC22.SetActive(false);
            _NPC22DeadBool = true;
            _startTimer = true;
            _4deads++;
            _currenMindeValue += _plusAfterKill;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
        }

        if (attackController._inNPCBool3 && (attackController._killNPCWithEffectBool || attackController._killNPCBool) && attackController._NPCDead ||
            spellAttackController._inNPCSpellBool3 && spellAttackController._stopSpellNPCBool && attackController._NPCDead)
        {
            _NPC3.SetActive(false);
            _NPC3DeadBool = true;
            _startTimer = true;
            _5deads++;
            _currenMindeValue += _plusAfterKill;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
        }

        if (attackController._inNPCBool32 && (attackController._killNPCWithEffectBool || attackController._killNPCBool) && attackController._NPCDead ||
            spellAttackController._inNPCSpellBool32 && spellAttackController._stopSpellNPCBool && attackController._NPCDead)
        {
            _NPC32.SetActive(false);
            _NPC32DeadBool = true;
            _startTimer = true;
            _6deads++;
            _currenMindeValue += _plusAfterKill;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
        }

        if (attackController._inNPCBool4 && (attackController._killNPCWithEffectBool || attackController._killNPCBool) && attackController._NPCDead ||
            spellAttackController._inNPCSpellBool4 && spellAttackController._stopSpellNPCBool && attackController._NPCDead)
        {
            _NPC4.SetActive(false);
            _NPC4DeadBool = true;
            _startTimer = true;
            _7deads++;
            _currenMindeValue += _plusAfterKill;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
        }

        if (attackController._inNPCBool42 && (attackController._killNPCWithEffectBool || attackController._killNPCBool) && attackController._NPCDead ||
            spellAttackController._inNPCSpellBool42 && spellAttackController._stopSpellNPCBool && attackController._NPCDead)
        {
            _NPC42.SetActive(false);
            _NPC42DeadBool = true;
            _startTimer = true;
            _8deads++;
            _currenMindeValue += _plusAfterKill;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
        }

        // These checks run after the kill checks in the same frame, so on the second kill the dead
        // flag set above is cleared before StopTimer can see it, and the enemy stays hidden. The
        // test is for exactly 2.
        if (_1deads == 2)
        {
            _NPC.SetActive(false);
            _NPCDeadBool = false;
        }

        if (_2deads == 2)
        {
            _NPC12.SetActive(false);
            _NPC12DeadBool = false;
        }

        if (_3deads == 2)
        {
            _NPC2.SetActive(false);
            _NPC2DeadBool = false;
        }

        if (_4deads == 2)
        {
            _NPC22.SetActive(false);
            _NPC22DeadBool = false;
        }

        if (_5deads == 2)
        {

            _NPC3.SetActive(false);
            _NPC3DeadBool = false;
        }

        if (_6deads == 2)
        {
            _NPC32.SetActive(false);
            _NPC32DeadBool = false;
        }

        if (_7deads == 2)
        {
            _NPC4.SetActive(false);
            _NPC4DeadBool = false;
        }

        if (_8deads == 2)
        {
            _NPC42.SetActive(false);
            _NPC42DeadBool = false;
        }

        // LoadScene does not end this method, so the counters below are still reset to 0 in this
        // call.
        if (_1deads == 2 && _2deads == 2 && _3deads == 2 && _4deads == 2 && _5deads == 2 && _6deads == 2 && _7deads == 2 && _8deads == 2)
        {
            SceneManager.LoadScene(2);

            _1deads = 0;
            _2deads = 0;
            _3deads = 0;
            _4deads = 0;
            _5deads = 0;
            _6deads = 0;
            _7deads = 0;
            _8deads = 0;
        }
    }

    private void Timer()
    {
        _timer += Time.deltaTime;
    }

    private void StartTimer()
    {
        // Called first in Update, so a kill in this frame starts its countdown from the next
        // frame.
        if (_startTimer)
        {
            Timer();
            StopTimer();
        }
    }

    private void StopTimer()
    {
        // One threshold for all enemies: every enemy flagged dead at this moment respawns
        // together, and the timer restarts at 0 for the next kill.
        if (_timer >= _stopTimer)
        {
            _startTimer = false;
            _timer = 0;



            // Reactivates the enemy, then moves it to its spawn point; clearing the flag keeps the
            // next countdown from respawning it again.
            if (_NPCDeadBool)
            {
                _NPC.SetActive(true);
                _NPC.transform.position = _5Spawn.transform.position;
                _NPCDeadBool = false;
            }

            if (_NPC12DeadBool)
            {
                _NPC12.SetActive(true);
                _NPC12.transform.position = _6Spawn.transform.position;
                _NPC12DeadBool = false;
            }

            if (_NPC2DeadBool)
            {
                _NPC2.SetActive(true);
                _NPC2.transform.position = _1Spawn.transform.position;
                _NPC2DeadBool = false;
            }

            if (_NPC22DeadBool)
            {
                _NPC22.SetActive(true);
                _NPC22.transform.position = _2Spawn.transform.position;
                _NPC22DeadBool = false;
            }

            if (_NPC3DeadBool)
            {
                _NPC3.SetActive(true);
                _NPC3.transform.position = _3Spawn.transform.position;
                _NPC3DeadBool = false;
            }

            if (_NPC32DeadBool)
            {
                _NPC32.SetActive(true);
                _NPC32.transform.position = _4Spawn.transform.position;
                _NPC32DeadBool = false;
            }

            if (_NPC4DeadBool)
            {
                _NPC4.SetActive(true);
                _NPC4.transform.position = _7Spawn.transform.position;
                _NPC4DeadBool = false;
            }

            if (_NPC42DeadBool)
            {
                _NPC42.SetActive(true);
                _NPC42.transform.position = _8Spawn.transform.position;
                _NPC42DeadBool = false;
            }
        }
    }


}
