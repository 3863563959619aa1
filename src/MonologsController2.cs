/*
 * Same monologue and exit-hint sequence as MonologsController, with a fourth monologue after the
 * second. FadeOutImage.StartMonologs shows monologue 1 for _stop1Monolog seconds; monologue 2
 * follows for _stop2Monolog seconds, and monologue 4 then shows for _stop4Monolog seconds before
 * the timer stops. Start3Monolog from WorkWithTriggers shows monologue 3 and then leads into the
 * exit hint, which needs StartLearning. All stages share one timer that each transition zeroes,
 * and this class clears the flags it reads from the other components.
 */
using UnityEngine;

public class MonologsController2 : MonoBehaviour
{
    [SerializeField] private float _stop1Monolog = 2;
    [SerializeField] private float _stop2Monolog = 7;
    [SerializeField] private float _stop3Monolog = 6;
    [SerializeField] private float _stop4Monolog = 6;
    [SerializeField] private float _stopExitHint = 3;
    [SerializeField] private GameObject _doorCollision;
    public FadeOutImage fadeOutImage;
    public WorkWithTriggers workWithTriggers;
    [SerializeField] private GameObject _1monolog;
    [SerializeField] private GameObject _2monolog;
    [SerializeField] private GameObject _3monolog;
    [SerializeField] private GameObject _4monolog;
    [SerializeField] private GameObject _exitHint;
    
    private float _timer;
    public bool _stopExitHintBool;
    public bool _stop4MonologBool;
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

        // Swaps monologue 2 for monologue 4 and keeps the timer running. With the defaults,
        // monologue 1 lasts 2 s, monologue 2 lasts 7 s and monologue 4 lasts 6 s.
        if (_timer >= _stop2Monolog && workWithTriggers.Start3Monolog == false)
        {
            _2monolog.SetActive(false);
            _4monolog.SetActive(true);
            _stop4MonologBool = true;
            _timer = 0;
        }

        // Resetting _stop4MonologBool keeps this from repeating, and stopping the timer keeps the
        // block above from firing again.
        if(_timer >= _stop4Monolog && _stop4MonologBool == true)
        {
            _stop4MonologBool = false;
            _4monolog.SetActive(false);
            _timer = 0;
            _startTimer = false;
        }

        if(workWithTriggers.Start3Monolog == true)
        {
            _3monolog.SetActive(true);
            _startTimer = true;
        }

        // Arms the exit hint with a zeroed timer; _startTimer is still set from the block above,
        // so the timer keeps running.
        if (workWithTriggers.Start3Monolog == true && _timer >= _stop3Monolog)
        {
            _3monolog.SetActive(false);
            workWithTriggers.Start3Monolog = false; 
             _timer = 0;
            _stopExitHintBool = true;
        }

        // The hint appears only if StartLearning arrives while the timer is still within
        // _stopExitHint. The next branch closes it _stopExitHint seconds later, re-enables the
        // door collision and stops the timer.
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
