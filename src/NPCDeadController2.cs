/*
 * Drives eight enemy objects through a two-kill cycle and keeps two sliders with text labels, a
 * draining meter and an HP bar, in step with the kills. Each Update advances the shared respawn
 * timer first, then drains the meter. It then tests one kill condition per enemy, built from
 * attackController and spellAttackController flags. A kill hides that enemy, marks it for respawn
 * and starts the timer, and after 0.7 s StopTimer brings back every marked enemy at its spawn
 * point. The second kill of an enemy clears its mark in the same frame, so it stays hidden for
 * good.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Follows the same kill-and-respawn flow as NPCDeadController. Here each kill adds 20 to the meter
/// and subtracts 20 from HP, the drain does not wait on LearningController, and finishing all eight
/// enemies loads scene 3.
/// </summary>
public class NPCDeadController2 : MonoBehaviour
{
    public AttackController attackController;
    public SpellAttackController spellAttackController;

    private float _timer;

    /// <summary>
    /// Respawn delay in seconds; one _timer serves all eight enemies, so kills that fall inside the
    /// same countdown respawn together.
    /// </summary>
    private float _stopTimer= 0.7f;

    /// <summary>
    /// Per-enemy kill counts, compared against exactly 2; they are floats but are only ever
    /// incremented by 1.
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
    /// StopTimer pairs them out of order: _NPC with _5Spawn, _NPC12 with _6Spawn, _NPC2 with
    /// _1Spawn, _NPC22 with _2Spawn, _NPC3 with _3Spawn, _NPC32 with _4Spawn, _NPC4 with _7Spawn
    /// and _NPC42 with _8Spawn.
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
    /// Marks an enemy that a kill has hidden and that is waiting for StopTimer; cleared on respawn
    /// or when its count reaches 2.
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
    [SerializeField] private Slider _hp;

    /// <summary>
    /// Starts at 10 and drains 1 per second from the first frame, so with no kills it hits zero
    /// about 10 s after Start; one kill buys about 20 s more.
    /// </summary>
    private float _currenMindeValue = 10;
    /// <summary>
    /// Added to the meter and subtracted from HP. With 16 kills, HP goes from 320 to 320 − 16×20 =
    /// 0.
    /// </summary>
    private float _plusAfterKill = 20;
    /// <summary>
    /// HP is only lowered and shown here; nothing in this class reads it to end the scene or to
    /// stop kills.
    /// </summary>
    private float _currentHp = 320;

    /// <summary>
    /// This flag alone gates the drain; Start sets it, and it is cleared for good once the meter
    /// reaches zero.
    /// </summary>
    private bool _startMinusMindeValue;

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
    [SerializeField] private TextMeshProUGUI _hpText;

    public LearningController learningController;

    public FadeInImage2D fadeInImage2D;

    private void Start()
    {
        // Both sliders and labels are filled before the first Update so the UI matches the fields.
        // The meter label uses "F0" and shows "10", while HP uses plain ToString and shows "320".
        _minde.value = _currenMindeValue;
        _startMinusMindeValue = true;
        _mindeText.text = _currenMindeValue.ToString("F0");

        _hp.value = _currentHp;
        _hpText.text = _currentHp.ToString();
    }

    private void Update()
    {
        StartTimer();

        if (_startMinusMindeValue)
        {
            _currenMindeValue -= 1 * Time.deltaTime;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString("F0");
        }

        // The zero check ends the drain.
        if (_currenMindeValue <= 0 && _startMinusMindeValue)
        {
            // StartFadeOut is public and is never cleared in this class, and the swap turns
            // _playerStart off and _player on. Setting the meter to exactly 0 hides any overshoot
            // from the last drain step, such as −0.015.
            StartFadeOut = true;

            _playerStart.SetActive(false);
            _player.SetActive(true);

            _currenMindeValue = 0;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
            _startMinusMindeValue = false;
        }

        // && binds tighter than ||, so this reads (attackController._inNPCBool with either kill
        // flag and _NPCDead) or (spellAttackController._inNPCSpellBool with _stopSpellNPCBool and
        // attackController._NPCDead). Nothing in this class clears these flags, so the block fires
        // once for every frame in which they all hold.
        if (attackController._inNPCBool && (attackController._killNPCWithEffectBool || attackController._killNPCBool) && attackController._NPCDead ||
            spellAttackController._inNPCSpellBool && spellAttackController._stopSpellNPCBool && attackController._NPCDead)
        {
            _NPC.SetActive(false);
            _NPCDeadBool = true;
            // Raising the flag again mid-countdown keeps _timer running, so an enemy killed 0.5 s
            // into a countdown reappears about 0.2 s later.
            _startTimer = true;
            _1deads++;
            // Plain ToString shows decimals: a meter at 7.7 becomes 27.7 and reads "27.7" until
            // the next drain step rewrites the label with "F0" as "28".
            _currenMindeValue += _plusAfterKill;
            _minde.value = _currenMindeValue;
            _mindeText.text = _currenMindeValue.ToString();
            // HP steps down 320, 300, 280 and so on with each kill; the field has no lower bound
            // in this class.
            _currentHp -= _plusAfterKill;
            _hp.value = _currentHp;
            _hpText.text = _currentHp.ToString();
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
            _currentHp -= _plusAfterKill;
            _hp.value = _currentHp;
            _hpText.text = _currentHp.ToString();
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
            _currentHp -= _plusAfterKill;
            _hp.value = _currentHp;
            _hpText.text = _currentHp.ToString();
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
            _currentHp -= _plusAfterKill;
            _hp.value = _currentHp;
            _hpText.text = _currentHp.ToString();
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
            _currentHp -= _plusAfterKill;
            _hp.value = _currentHp;
            _hpText.text = _currentHp.ToString();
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
            _currentHp -= _plusAfterKill;
            _hp.value = _currentHp;
            _hpText.text = _currentHp.ToString();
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
            _currentHp -= _plusAfterKill;
            _hp.value = _currentHp;
            _hpText.text = _currentHp.ToString();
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
            _currentHp -= _plusAfterKill;
            _hp.value = _currentHp;
            _hpText.text = _currentHp.ToString();
        }

        // Runs after all kill checks in the same frame, so on an enemy's second kill the dead flag
        // set above is cleared before the next StartTimer, and StopTimer never reactivates that
        // enemy. An exact match on 2 is required.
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

        // The counters are not reset after this call, so the condition stays true, and
        // LoadScene(3) is requested again on each Update this object still receives.
        if (_1deads == 2 && _2deads == 2 && _3deads == 2 && _4deads == 2 && _5deads == 2 && _6deads == 2 && _7deads == 2 && _8deads == 2)
        {
            SceneManager.LoadScene(3);
        }
    }

    private void Timer()
    {
        _timer += Time.deltaTime;
    }

    private void StartTimer()
    {
        // Runs before the kill checks, so a countdown started in this frame first advances on the
        // next frame.
        if (_startTimer)
        {
            Timer();
            StopTimer();
        }
    }

    private void StopTimer()
    {
        // At 0.7 s the timer is switched off and zeroed, and every enemy still marked dead
        // respawns in this one pass.
        if (_timer >= _stopTimer)
        {
            _startTimer = false;
            _timer = 0;



            // SetActive comes before the move, so the enemy is re-enabled and then placed at
            // _5Spawn within the same frame. Clearing the flag keeps the next countdown from
            // respawning it twice.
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
