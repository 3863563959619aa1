/*
 * Handles two mouse-driven attacks on NPC trigger zones, driving animation, pausing movement and
 * spending an energy bar. Each frame Update regenerates energy, advances one shared timer, starts
 * a left-click attack that counts hits per zone or a right-click attack that spends energy, and
 * ends either attack once the timer passes its duration. Eight zones, matched by tag in the
 * trigger callbacks, each keep an in-zone flag, a hit counter and a saved copy of it. A zone's
 * second left-click hit, or a right-click attack made inside any zone, raises the public _NPCDead
 * flag after a short delay. Only one attack can run at a time, because each start condition needs
 * both attack flags to be false.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AttackController : MonoBehaviour
{
    /// <summary>
    /// True from a left-click attack's start until _timer reaches _stopAttack; while it is true,
    /// neither kind of attack can start.
    /// </summary>
    private bool _stopAttackBool;
    /// <summary>
    /// Right-click counterpart of _stopAttackBool, cleared once _timer reaches
    /// _stopAttackWithEffect.
    /// </summary>
    public bool _stopAttackWithEffectBool;
    /// <summary>
    /// Set while a kill is pending inside a zone; the left-click kill step clears it when it fires,
    /// and the end of a right-click attack clears it too.
    /// </summary>
    public  bool _stopKillNPCBool;

    /// <summary>
    /// Durations in seconds, all measured on the shared _timer: how long each attack lasts, and how
    /// long after it starts the kill fires. With the defaults a kill lands at 0.5 s, inside the 1 s
    /// attack.
    /// </summary>
    [SerializeField] private float _stopAttack = 1;
    [SerializeField] private float _stopAttackWithEffect = 1;
    [SerializeField] private float _killNPCWithEffectTimer = 0.5f;
    [SerializeField] private float _killNPCTimer = 0.5f;

    /// <summary>
    /// One timer for both attacks and both kill delays; it advances only while _startTimer is true
    /// and is zeroed when an attack ends.
    /// </summary>
    private float _timer;
    [SerializeField] private Animator _anim;
    [SerializeField] private Animator _animSpell;
    private bool _startTimer;

    public Player2DMove player2DMove;
    public bool _killNPCWithEffectBool;
    public bool _killNPCBool;
    /// <summary>
    /// Copied to the _HP slider in Start; nothing in this class changes it afterwards.
    /// </summary>
    [SerializeField] private float _hP = 100;
    [SerializeField] private Slider _HP;
    public float _attackWithEffectsMinus = 50;
    /// <summary>
    /// Energy for right-click attacks; it regenerates toward 100, and each right-click attack costs
    /// _attackWithEffectsMinus.
    /// </summary>
    public float _currentAttackEnergy = 100;
    public float _recoveryAttackEnergy = 5;
    [SerializeField] private Slider _attackEnergy;
    [SerializeField] private TextMeshProUGUI _attackEnergyText;
    /// <summary>
    /// Recomputed every frame by RecoveryAttackEnergy as energy of at least 50, and required before
    /// a right-click attack can start.
    /// </summary>
    private bool _attackEnergyBool = true;

    /// <summary>
    /// Each flag is true while the player is inside the trigger with the matching tag, in field
    /// order NPC, NPC1.2, NPC2, NPC2.2, NPC3, NPC3.2, NPC4, NPC4.2; the same order pairs them with
    /// the counters below.
    /// </summary>
    public bool _inNPCBool;
    public bool _inNPCBool12;
    public bool _inNPCBool2;
    public bool _inNPCBool22;
    public bool _inNPCBool3;
    public bool _inNPCBool32;
    public bool _inNPCBool4;
    public bool _inNPCBool42;

    [SerializeField] private GameObject _NPC;
    [SerializeField] private GameObject _NPC12;
    [SerializeField] private GameObject _NPC2;
    [SerializeField] private GameObject _NPC22;
    [SerializeField] private GameObject _NPC3;
    [SerializeField] private GameObject _NPC32;
    [SerializeField] private GameObject _NPC4;
    [SerializeField] private GameObject _NPC42;

    // Закрепление атак по саженцам
    private float _1attacks;
    private float _2attacks;
    private float _3attacks;
    private float _4attacks;
    private float _5attacks;
    private float _6attacks;
    private float _7attacks;
    private float _8attacks;

    /// <summary>
    /// Saved copies of the hit counters; each one is reloaded into its counter when its zone is
    /// entered, and zeroed when that counter resets.
    /// </summary>
    private float _1CurrentAttacks;
    private float _2CurrentAttacks;
    private float _3CurrentAttacks;
    private float _4CurrentAttacks;
    private float _5CurrentAttacks;
    private float _6CurrentAttacks;
    private float _7CurrentAttacks;
    private float _8CurrentAttacks;


    //Закрепление атак с условием для начала атаки с исцелением
    public bool _NPCDead;
    /// <summary>
    /// Pushes the starting HP into its slider once.
    /// </summary>
    void Start()
    {
       _HP.value = _hP; 
    }

    /// <summary>
    /// Order matters: energy and the timer update first, so a click this frame sees the fresh
    /// energy flag, and the counter checks run after the click, so a second hit is noticed in the
    /// same frame.
    /// </summary>
    void Update()
    {
        RecoveryAttackEnergy();
        StartTimer();
        // атака без исцеления
        if(Input.GetMouseButtonDown(0) && _stopAttackBool == false && _stopAttackWithEffectBool == false)
        {
            _anim.SetBool("Attack", true);
            _startTimer = true;
            _stopAttackBool = true; 
            // Movement stays frozen until the end-of-attack branch clears this.
            player2DMove.IsPaused = true;
            // Every zone the player is standing in gets a hit, so overlapping zones each count the
            // same click.
            if(_inNPCBool == true)
            {
                _1attacks ++;
                _1CurrentAttacks = _1attacks;
            }
            if(_inNPCBool12 == true)
            {
                _2attacks ++;
                _2CurrentAttacks = _2attacks;
            }
            if(_inNPCBool2 == true)
            {
                _3attacks ++;
                _3CurrentAttacks = _3attacks;
            }
            if(_inNPCBool22 == true)
            {
                _4attacks ++;
                _4CurrentAttacks = _4attacks;
            }
            if(_inNPCBool3 == true)
            {
                _5attacks ++;
                _5CurrentAttacks = _5attacks;
            }
            if(_inNPCBool32 == true)
            {
                _6attacks ++;
                _6CurrentAttacks = _6attacks;
            }
            if(_inNPCBool4 == true)
            {
                _7attacks ++;
                _7CurrentAttacks = _7attacks;
            }
            if(_inNPCBool42 == true)
            {
                _8attacks ++;
                _8CurrentAttacks = _8attacks;
            }
        }

        else if (_timer >= _stopAttack && _stopAttackBool == true)
        {
            // Ends the left-click attack after _stopAttack seconds; zeroing the shared timer also
            // restarts any kill delay still running on it.
            _stopAttackBool = false;
            _anim.SetBool("Attack", false);
            _startTimer = false;
            _timer = 0;
            player2DMove.IsPaused = false;

           
        }

        //Умирание саженцев от без исцеления
        if(_1attacks == 2)
        {
            // The second hit arms the kill. _killNPCBool is one flag for all eight counters, so a
            // later counter above 2 clears it again in the same frame.
            _killNPCBool = true;

        }
        else if (_1attacks > 2)
        {
            // Above 2, the zone resets: counter and saved copy go to 0, the kill flag goes off and
            // _NPCDead returns to false. Trace: hit one gives 1, hit two gives 2, the kill step
            // bumps it to 3, and the next frame it is back to 0.
            _killNPCBool = false;
            _1attacks = 0;
            _NPCDead = false;
            _killNPCBool = false; 
            _1CurrentAttacks = 0;
        }

        if(_2attacks == 2)
        {
            _killNPCBool = true;

        }
        else if (_2attacks > 2)
        {
            _killNPCBool = false;
            _2attacks = 0;
            _NPCDead = false;
            _killNPCBool = false; 
            _2CurrentAttacks = 0;
        }

        if(_3attacks == 2)
        {
            _killNPCBool = true;

        }
        else if (_3attacks > 2)
        {
            _killNPCBool = false;
            _3attacks = 0;
            _NPCDead = false;
            _killNPCBool = false; 
            _3CurrentAttacks = 0;
        }

        if(_4attacks == 2)
        {
            _killNPCBool = true;

        }
        else if (_4attacks > 2)
        {
            _killNPCBool = false;
            _4attacks = 0;
            _NPCDead = false;
            _killNPCBool = false; 
            _4CurrentAttacks = 0;
        }

        if(_5attacks == 2)
        {
            _killNPCBool = true;

        }
        else if (_5attacks > 2)
        {
            _killNPCBool = false;
            _5attacks = 0;
            _NPCDead = false;
            _killNPCBool = false; 
            _5CurrentAttacks = 0;
        }

        if(_6attacks == 2)
        {
            _killNPCBool = true;

        }
        else if (_6attacks > 2)
        {
            _killNPCBool = false;
            _6attacks = 0;
            _NPCDead = false;
            _killNPCBool = false; 
            _6CurrentAttacks = 0;
        }

        if(_7attacks == 2)
        {
            _killNPCBool = true;

        }
        else if (_7attacks > 2)
        {
            _killNPCBool = false;
            _7attacks = 0;
            _NPCDead = false;
            _killNPCBool = false; 
            _7CurrentAttacks = 0;
        }

        if(_8attacks == 2)
        {
            _killNPCBool = true;

        }
        else if (_8attacks > 2)
        {
            _killNPCBool = false;
            _8attacks = 0;
            _NPCDead = false;
            _killNPCBool = false; 
            _8CurrentAttacks = 0;
        }

        // Runs every frame while the kill is armed and the player is in any zone, so it turns the
        // timer back on even after the attack has ended.
        if(_inNPCBool == true || _inNPCBool12 == true || _inNPCBool2 == true || _inNPCBool22 == true || _inNPCBool3 == true || _inNPCBool32 == true || _inNPCBool4 == true || _inNPCBool42 == true)
        {
            if(_killNPCBool == true)
            {
            _startTimer = true;
            _stopKillNPCBool = true;
            }
        }

        // Fires the kill once _timer reaches _killNPCTimer. Each counter at exactly 2 moves to 3,
        // so the reset above runs on the next frame and clears _NPCDead after a single frame.
        if (_timer >= _killNPCTimer && _stopKillNPCBool == true  && _killNPCBool == true)
        {
           _stopKillNPCBool = false;
           Debug.Log("Helo");
           _NPCDead = true;
           if(_1attacks == 2)
           {
            _1attacks ++;   
           }
           if(_2attacks == 2)
           {
            _2attacks ++;   
           }
           if(_3attacks == 2)
           {
            _3attacks ++;   
           }
           if(_4attacks == 2)
           {
            _4attacks ++;   
           }
           if(_5attacks == 2)
           {
            _5attacks ++;   
           }
           if(_6attacks == 2)
           {
            _6attacks ++;   
           }
           if(_7attacks == 2)
           {
            _7attacks ++;   
           }
           if(_8attacks == 2)
           {
            _8attacks ++;   
           }
        }

        // атака с исцелением
        if(Input.GetMouseButtonDown(1) && _stopAttackWithEffectBool == false &&  _stopAttackBool == false && _attackEnergyBool == true)
        {
            // The kill is armed at once, with no hit count; the start condition already requires
            // at least 50 energy through _attackEnergyBool.
            _anim.SetBool("AttackWithEffect", true);
            _startTimer = true;
            _stopAttackWithEffectBool = true; 
            player2DMove.IsPaused = true;
            _killNPCWithEffectBool = true;
            // Deducts the energy cost and refreshes the bar and text.
            AttackEnergy();
            
        }

        else if(_timer >= _stopAttackWithEffect && _stopAttackWithEffectBool == true)
        {
            // Ending the right-click attack also clears the pending kill and _NPCDead, so this
            // path never touches the hit counters.
            _stopAttackWithEffectBool = false;
            _anim.SetBool("AttackWithEffect", false);
            _startTimer = false;
            _timer = 0;
            player2DMove.IsPaused = false;
            _killNPCWithEffectBool = false;
            _stopKillNPCBool = false;
            _NPCDead = false;
        }

         // Keeps the timer running and the kill pending while the right-click attack is armed and
         // the player is inside any zone.
         if(_inNPCBool == true || _inNPCBool12 == true || _inNPCBool2 == true || _inNPCBool22 == true || _inNPCBool3 == true || _inNPCBool32 == true || _inNPCBool4 == true || _inNPCBool42 == true)
        {
            if(_killNPCWithEffectBool == true)
            {
            _startTimer = true;
            _stopKillNPCBool = true;
            }
        }
            // Once the delay passes, this sets _NPCDead every frame until the attack ends; with
            // the defaults that is from 0.5 s to 1 s.
            if (_timer >= _killNPCWithEffectTimer && _stopKillNPCBool == true && _killNPCWithEffectBool == true)
        {
           _NPCDead = true;
        }

    }

    /// <summary>
    /// Marks the zone as entered and reloads its counter from the saved copy. Each tag is checked
    /// separately, so the zone objects must carry exactly these tag strings.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("NPC"))
        {
            _inNPCBool = true;
            _1attacks = _1CurrentAttacks;

        }
        
        if(other.gameObject.CompareTag("NPC1.2"))
        {
            _inNPCBool12 = true;
            _2attacks = _2CurrentAttacks;

        }

         if(other.gameObject.CompareTag("NPC2"))
        {
            _inNPCBool2 = true;
            _3attacks = _3CurrentAttacks;

        }
        
        if(other.gameObject.CompareTag("NPC2.2"))
        {
            _inNPCBool22 = true;
            _4attacks = _4CurrentAttacks;

        }

         if(other.gameObject.CompareTag("NPC3"))
        {
            _inNPCBool3 = true;
            _5attacks = _5CurrentAttacks;
        }
        
        if(other.gameObject.CompareTag("NPC3.2"))
        {
            _inNPCBool32 = true;
            _6attacks = _6CurrentAttacks;

        }

        if(other.gameObject.CompareTag("NPC4"))
        {
            _inNPCBool4 = true;
            _7attacks = _7CurrentAttacks;

        }
        
        if(other.gameObject.CompareTag("NPC4.2"))
        {
            _inNPCBool42 = true;
            _8attacks = _8CurrentAttacks;

        }
    }

    /// <summary>
    /// Only clears the in-zone flag; the counter is kept, so hits already landed on a zone still
    /// count when the player comes back.
    /// </summary>
    void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("NPC"))
        {
            _inNPCBool = false;
        }
          if(other.gameObject.CompareTag("NPC1.2"))
        {
            _inNPCBool12 = false;
        }
          if(other.gameObject.CompareTag("NPC2"))
        {
            _inNPCBool2 = false;
        }
          if(other.gameObject.CompareTag("NPC2.2"))
        {
            _inNPCBool22 = false;
        }
          if(other.gameObject.CompareTag("NPC3"))
        {
            _inNPCBool3 = false;
        }
          if(other.gameObject.CompareTag("NPC3.2"))
        {
            _inNPCBool32 = false;
        }
          if(other.gameObject.CompareTag("NPC4"))
        {
            _inNPCBool4 = false;
        }
          if(other.gameObject.CompareTag("NPC4.2"))
        {
            _inNPCBool42 = false;
        }
    }

    void Timer()
    {
        _timer += Time.deltaTime;
    }

    /// <summary>
    /// Called at the top of each Update; it advances _timer by the frame time only while
    /// _startTimer is set.
    /// </summary>
    void StartTimer()
    {
        if (_startTimer == true)
        {
            Timer();
            
        }
    }

    /// <summary>
    /// Called only after the right-click check, which already requires at least 50 energy. Example:
    /// 100 energy minus the default cost of 50 leaves 50; one second of regeneration later it is
    /// 55, and a second attack leaves 5. Getting back to 50 then takes 9 s at 5 per second.
    /// </summary>
    private void AttackEnergy()
    {
        // Если энергии достаточно для одного выстрела и осталось больше нуля
        if (_currentAttackEnergy > 0 && _currentAttackEnergy >= 50)
        {
            _currentAttackEnergy -= _attackWithEffectsMinus;
            _attackEnergy.value = _currentAttackEnergy;
            _attackEnergyText.text = _currentAttackEnergy.ToString("F0");
            _attackEnergyBool = true;
        }

        else if (_currentAttackEnergy <= 0 && _currentAttackEnergy < 50)
        {
            // Floors the energy at 0 and refreshes the bar and text.
            _attackEnergyBool = false;
           _currentAttackEnergy = 0;
           _attackEnergyText.text = _currentAttackEnergy.ToString("F0");
           _attackEnergy.value = _currentAttackEnergy;
        }

    }

    /// <summary>
    /// Adds _recoveryAttackEnergy per second while the energy is below 100. The last step can carry
    /// it slightly past 100, and after that it stops growing.
    /// </summary>
    private void  RecoveryAttackEnergy()
    {
        
        if(_currentAttackEnergy < 100)
        {
            _currentAttackEnergy += _recoveryAttackEnergy * Time.deltaTime;
            _attackEnergy.value = _currentAttackEnergy;
            _attackEnergyText.text =  _currentAttackEnergy.ToString("F0");
            
        }
        // This gate uses a literal 50, which is separate from _attackWithEffectsMinus.
        if(_currentAttackEnergy >= 50)
            {
                _attackEnergyBool = true;
            }
            else if(_currentAttackEnergy < 50)
            {
                _attackEnergyBool = false;
            }

    }

}
