/*
 * Runs the intro monologues and the exit hint on one shared timer. While
 * FadeOutImage.StartMonologs is true, monologue 1 shows until _stop1Monolog; then monologue 2
 * shows until _stop2Monolog and the timer stops. When WorkWithTriggers raises Start3Monolog,
 * monologue 3 shows for _stop3Monolog seconds, and then the exit-hint step waits for
 * WorkWithTriggers.StartLearning. This class clears both WorkWithTriggers flags and FadeOutImage's
 * flag itself.
 */
using UnityEngine;

public class MonologsController : MonoBehaviour
{
    [SerializeField] private float _stop1Monolog = 3;
    [SerializeField] private float _stop2Monolog = 5;
    [SerializeField] private float _stop3Monolog = 4;
    [SerializeField] private float _stopExitHint = 3;
    [SerializeField] private GameObject _doorCollision;
    
    public FadeOutImage fadeOutImage;
    public WorkWithTriggers workWithTriggers;
    [SerializeField] private GameObject _1monolog;
    [SerializeField] private GameObject _2monolog;
    [SerializeField] private GameObject _3monolog;
    [SerializeField] private GameObject _exitHint;
    
    private float _timer;
    public bool _stopExitHintBool;
    private bool _startTimer;
    void Start()
    {
        
    }

    void Update()
    {
        StartTimer();
        if(fadeOutImage.StartMonologs == true)
        {
            _1monolog.SetActive(true);
            _startTimer = true;
        }

        if (_timer >= _stop1Monolog && fadeOutImage.StartMonologs == true)
        {
            // Clearing StartMonologs stops the block above from reopening monologue 1.
            fadeOutImage.StartMonologs = false;
            _1monolog.SetActive(false);
            _2monolog.SetActive(true);
            _timer = 0;
        }

        // Has no flag of its own, so it fires whenever the timer reaches _stop2Monolog while
        // Start3Monolog is false, and it stops the timer.
        if (_timer >= _stop2Monolog && workWithTriggers.Start3Monolog == false)
        {
            _2monolog.SetActive(false);
            _startTimer = false;
            _timer = 0;
        }

        if(workWithTriggers.Start3Monolog == true)
        {
            _3monolog.SetActive(true);
            _startTimer = true;
        }

        // The timer keeps running after this, because _startTimer is still set from the block
        // above.
        if (workWithTriggers.Start3Monolog == true && _timer >= _stop3Monolog)
        {
            _3monolog.SetActive(false);
            workWithTriggers.Start3Monolog = false; 
             _timer = 0;
            _stopExitHintBool = true;
        }

        // The hint appears only if StartLearning arrives while the timer is still within
        // _stopExitHint. The next branch then closes it _stopExitHint seconds later, re-enables
        // the door collision and stops the timer.
        if(_timer <= _stopExitHint && _stopExitHintBool == true && workWithTriggers.StartLearning == true)
        {
          _exitHint.SetActive(true);
          _timer = 0;
          workWithTriggers.StartLearning = false;
        }
        else if(_timer >= _stopExitHint && _stopExitHintBool == true && workWithTriggers.StartLearning == false)
        {
            _exitHint.SetActive(false);
            _doorCollision.SetActive(true);
            _stopExitHintBool = false;
            _timer = 0;
            _startTimer = false;
        }
    }
    void Timer()
    {
        _timer += Time.deltaTime;
    }

    void StartTimer()
    {
        if (_startTimer == true)
        {
            Timer();
            
        }
    }
}
