/*
 * Shows eight tutorial panels in turn once WorkWithTriggers raises StartLearningBool. After
 * _startLearning seconds it turns off the door collision object, shows panel 1 and clears the
 * trigger flag. Each later stage waits its own duration on one shared timer, then hides the
 * current panel, shows the next one and zeroes the timer. Only one stage flag is set at a time, so
 * the blocks run as a chain within a single Update order. Showing panel 8 also raises
 * StartMindeMinus, which nothing here clears.
 */
using UnityEngine;

public class LearningController : MonoBehaviour
{
    [SerializeField] private float _startLearning = 2;
    [SerializeField] private float _stop1Learning = 5;
    [SerializeField] private float _stop2Learning = 7;
    [SerializeField] private float _stop3Learning = 7;
    [SerializeField] private float _stop4Learning = 7;
    [SerializeField] private float _stop5Learning = 7;
    [SerializeField] private float _stop6Learning = 7;
    [SerializeField] private float _stop7Learning = 7;
    [SerializeField] private float _stop8Learning = 7;
    [SerializeField] private GameObject _1Learning;
    [SerializeField] private GameObject _2Learning;
    [SerializeField] private GameObject _3Learning;
    [SerializeField] private GameObject _4Learning;
    [SerializeField] private GameObject _5Learning;
    [SerializeField] private GameObject _6Learning;
    [SerializeField] private GameObject _7Learning;
    [SerializeField] private GameObject _8Learning;
    private bool _stop1LearningBool;
    private bool _stop2LearningBool;
    private bool _stop3LearningBool;
    private bool _stop4LearningBool;
    private bool _stop5LearningBool;
    private bool _stop6LearningBool;
    private bool _stop7LearningBool;
    private bool _stop8LearningBool;
    /// <summary>
    /// Set when the trigger flag is seen and never cleared in this class, so _timer keeps counting
    /// after the last panel.
    /// </summary>
    private bool _startTimer;
    [SerializeField] private GameObject _doorCollision;
    private float _timer;
    public WorkWithTriggers monologsController;
    public bool StartMindeMinus;

    
    void Start()
    {
        
    }

    void Update()
    {
        
        StartTimer();
        if(monologsController.StartLearningBool == true)
        {
            // Starts the timer as soon as the trigger flag is raised.
            _startTimer = true;
        }

       // Clearing StartLearningBool stops both this block and the one above from firing again, and
       // zeroing the timer starts panel 1's stage.
       if(_timer >= _startLearning && monologsController.StartLearningBool == true)
       {
        _doorCollision.SetActive(false);
        _1Learning.SetActive(true);
        _stop1LearningBool = true;
        monologsController.StartLearningBool = false;
        _timer = 0;
       }

       // Each stage runs only while its own flag is set, passes the flag to the next stage and
       // zeroes the timer. With the defaults, panel 1 appears 2 s after the trigger and stays 5 s;
       // panels 2 to 8 stay 7 s each, so the last one hides 56 s after the trigger.
       if(_timer >=_stop1Learning && _stop1LearningBool == true)
       {
        _1Learning.SetActive(false);
        _2Learning.SetActive(true);
        _timer = 0;
        _stop1LearningBool = false;
        _stop2LearningBool = true;
       }

       if(_timer >= _stop2Learning && _stop2LearningBool == true)
       {
         _2Learning.SetActive(false);
        _3Learning.SetActive(true);
        _timer = 0;
        _stop2LearningBool = false;
        _stop3LearningBool = true;
       }

        if(_timer >= _stop3Learning && _stop3LearningBool == true)
       {
         _3Learning.SetActive(false);
        _4Learning.SetActive(true);
        _timer = 0;
        _stop3LearningBool = false;
        _stop4LearningBool = true;
       }

        if(_timer >= _stop4Learning && _stop4LearningBool == true)
       {
         _4Learning.SetActive(false);
        _5Learning.SetActive(true);
        _timer = 0;
        _stop4LearningBool = false;
        _stop5LearningBool = true;
       }

        if(_timer >= _stop5Learning && _stop5LearningBool == true)
       {
         _5Learning.SetActive(false);
        _6Learning.SetActive(true);
        _timer = 0;
        _stop5LearningBool = false;
        _stop6LearningBool = true;
       }

        if(_timer >= _stop6Learning && _stop6LearningBool == true)
       {
         _6Learning.SetActive(false);
        _7Learning.SetActive(true);
        _timer = 0;
        _stop6LearningBool = false;
        _stop7LearningBool = true;
       }

       if(_timer >= _stop7Learning && _stop7LearningBool == true)
       {
         _7Learning.SetActive(false);
        _8Learning.SetActive(true);
        _timer = 0;
        _stop7LearningBool = false;
        _stop8LearningBool = true;
        // Raised when panel 8 appears.
        StartMindeMinus = true;
       }

       // Hides the last panel and ends the chain, leaving no stage flag set.
       if(_timer >= _stop8Learning && _stop8LearningBool == true)
       {
         _8Learning.SetActive(false);
        _timer = 0;
        _stop8LearningBool = false;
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
