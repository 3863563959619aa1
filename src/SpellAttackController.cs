/*
 * Runs a timed spell cast on a middle mouse click: the click starts the Cast animation, pauses
 * player2DMove, takes _attackSpellMinus from attackController's attack energy and starts _timer.
 * At _castTimer the spell object jumps to _attackPosition and plays. From _killNPCSpellTimer on,
 * if any tagged NPC is inside this object's 2D trigger, attackController._NPCDead is set each
 * frame. At _endCastTimer everything resets. Trigger enter and exit keep one flag per NPC tag.
 * RecoveryAttackEnergy runs before input is read and decides whether a cast may start.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SpellAttackController : MonoBehaviour
{
    /// <summary>
    /// Times are seconds counted by _timer from the click: the spell appears at 0.9, the kill
    /// window opens at 1.5 and the cast ends at 2.
    /// </summary>
    private float _castTimer = .9f;
    private float _endCastTimer = 2f;
    private float _killNPCSpellTimer = 1.5f;
    /// <summary>
    /// Energy cost of one cast, which is also the minimum energy RecoveryAttackEnergy requires
    /// before a cast can start.
    /// </summary>
    private float _attackSpellMinus = 75f;
    private float _recoveryAttackEnergy = 5f;

    public bool _stopSpellNPCBool = false;
    public bool _stopCastBool = false;
    private bool _attackEnergyBool = true;
    /// <summary>
    /// Advances only while _startTimer is set and returns to zero only when the cast ends.
    /// </summary>
    private float _timer;
    private bool _startTimer = false;
    [SerializeField] private Animator _anim;
    [SerializeField] private Animator _animSpell;

    [SerializeField] private GameObject _spell;
    [SerializeField] private GameObject _startPosition;
    [SerializeField] private GameObject _attackPosition;
    [SerializeField] private GameObject _NPC;

    /// <summary>
    /// One flag per NPC tag, set while a collider with that tag overlaps this trigger; any one of
    /// them being true makes the cast lethal once the kill time is reached.
    /// </summary>
    public bool _inNPCSpellBool = false;
    public bool _inNPCSpellBool12 = false;
    public bool _inNPCSpellBool2 = false;
    public bool _inNPCSpellBool22 = false;
    public bool _inNPCSpellBool3 = false;
    public bool _inNPCSpellBool32 = false;
    public bool _inNPCSpellBool4 = false;
    public bool _inNPCSpellBool42 = false;

    public Player2DMove player2DMove;

    public AttackController attackController;

    [SerializeField] private Slider _attackEnergy;
    [SerializeField] private TextMeshProUGUI _attackEnergyText;





    void Start()
    {
        // The spell waits at _startPosition between casts and is moved back there when each cast
        // ends.
        _spell.transform.position = _startPosition.transform.position;
    }

    void Update()
    {
        RecoveryAttackEnergy();
        StartTimer();


        // A click is ignored while a cast is winding up (_stopCastBool) or the spell is active
        // (_stopSpellNPCBool), so casts never overlap.
        if (Input.GetMouseButtonDown(2) && _stopSpellNPCBool == false && _stopCastBool == false && _attackEnergyBool == true)
        {
            _anim.SetBool("Cast", true);
            _startTimer = true;
            _stopCastBool = true;
            player2DMove.IsPaused = true;
            // RecoveryAttackEnergy ran earlier this frame, so reaching here means energy is at
            // least 75 and AttackEnergy takes its deducting branch: 100 becomes 25, and the slider
            // and text show 25.
            AttackEnergy();
        }
        // _stopCastBool ensures this runs once per cast. _stopSpellNPCBool blocks a new cast until
        // the reset at _endCastTimer.
        if (_timer >= _castTimer && _stopCastBool)
        {
            _spell.transform.position = _attackPosition.transform.position;
            _animSpell.SetBool("Spell", true);
            _stopSpellNPCBool = true;
            _stopCastBool = false;
        }
        if (_inNPCSpellBool == true || _inNPCSpellBool12 == true || _inNPCSpellBool2 == true || _inNPCSpellBool22 == true ||
            _inNPCSpellBool3 == true || _inNPCSpellBool32 == true || _inNPCSpellBool4 == true || _inNPCSpellBool42 == true)
        {
            // For one cast, the NPC is marked dead every frame from 1.5 s to 2 s while it
            // overlaps, so an NPC that enters inside that window is still caught.
            if (_timer >= _killNPCSpellTimer && _stopSpellNPCBool == true)
            {
                attackController._NPCDead = true;
            }
        }
        if (_timer >= _endCastTimer && _stopSpellNPCBool == true)
        {
            _anim.SetBool("Cast", false);
            _animSpell.SetBool("Spell", false);
            _stopSpellNPCBool = false;
            // Zeroing _timer and clearing _startTimer together let the next click start a fresh
            // count.
            _timer = 0f;
            _startTimer = false;
            _spell.transform.position = _startPosition.transform.position;
            player2DMove.IsPaused = false;
            // Clearing it here keeps _NPCDead true for at most about half a second per cast.
            attackController._NPCDead = false;
        }


    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Separate ifs with exact tag matching mean each tag sets only its own flag.
        if (other.gameObject.CompareTag("NPC"))
            _inNPCSpellBool = true;
        if (other.gameObject.CompareTag("NPC1.2"))
            _inNPCSpellBool12 = true;
        if (other.gameObject.CompareTag("NPC2"))
            _inNPCSpellBool2 = true;
        if (other.gameObject.CompareTag("NPC2.2"))
            _inNPCSpellBool22 = true;
        if (other.gameObject.CompareTag("NPC3"))
            _inNPCSpellBool3 = true;
        if (other.gameObject.CompareTag("NPC3.2"))
            _inNPCSpellBool32 = true;
        if (other.gameObject.CompareTag("NPC4"))
            _inNPCSpellBool4 = true;
        if (other.gameObject.CompareTag("NPC4.2"))
            _inNPCSpellBool42 = true;

    }
    /// <summary>
    /// Exit clears the matching flag, so an NPC that leaves before 1.5 s is not marked dead.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("NPC"))
            _inNPCSpellBool = false;
        if (other.gameObject.CompareTag("NPC1.2"))
            _inNPCSpellBool12 = false;
        if (other.gameObject.CompareTag("NPC2"))
            _inNPCSpellBool2 = false;
        if (other.gameObject.CompareTag("NPC2.2"))
            _inNPCSpellBool22 = false;
        if (other.gameObject.CompareTag("NPC3"))
            _inNPCSpellBool3 = false;
        if (other.gameObject.CompareTag("NPC3.2"))
            _inNPCSpellBool32 = false;
        if (other.gameObject.CompareTag("NPC4"))
            _inNPCSpellBool4 = false;
        if (other.gameObject.CompareTag("NPC4.2"))
            _inNPCSpellBool42 = false;
    }
    private void Timer()
    {
        _timer += Time.deltaTime;
    }
    private void StartTimer()
    {
        if (_startTimer == true)
        {
            Timer();
        }
    }
    private void AttackEnergy()
    {
        // Energy between 0 and 75, such as 30, matches neither branch and leaves all state
        // untouched.
        if (attackController._currentAttackEnergy > 0 && attackController._currentAttackEnergy >= _attackSpellMinus)
        {
            attackController._currentAttackEnergy -= _attackSpellMinus;
            _attackEnergy.value = attackController._currentAttackEnergy;
            // F0 formats with no decimals, so 25.4 shows as 25.
            _attackEnergyText.text = attackController._currentAttackEnergy.ToString("F0");
            _attackEnergyBool = true;
        }
        else if (attackController._currentAttackEnergy <= 0 && attackController._currentAttackEnergy < _attackSpellMinus)
        {
            // A value at or below zero is set to exactly 0 before the slider and text are
            // refreshed.
            _attackEnergyBool = false;
            attackController._currentAttackEnergy = 0f;
            _attackEnergyText.text = attackController._currentAttackEnergy.ToString("F0");
            _attackEnergy.value = attackController._currentAttackEnergy;
        }
    }
    /// <summary>
    /// The threshold is _attackSpellMinus, so a cast always leaves energy at 0 or above.
    /// </summary>
    private void RecoveryAttackEnergy()
    {
        if (attackController._currentAttackEnergy >= _attackSpellMinus)
        {
            _attackEnergyBool = true;
        }
        else if (attackController._currentAttackEnergy < _attackSpellMinus)
        {
            _attackEnergyBool = false;
        }
    }
}
