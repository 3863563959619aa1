/*
 * Plays a fixed chain of five monolog objects on a timer, then loads scene 0. Each stage has its
 * own bool, and Update checks them in order. When a stage ends it clears its bool, sets the next
 * one, shows the next object and resets the shared timer. The timer only advances while
 * _startTimer is true, and the first stage sets it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MonologsController3 : MonoBehaviour
{
    public FadeOutImage fadeOutImage;
    public WorkWithTriggers workWithTriggers;

    [SerializeField] private GameObject _fadeInImage;
    [SerializeField] private GameObject _whiteEye;
    [SerializeField] private GameObject _1monolog;
    [SerializeField] private GameObject _2monolog;
    [SerializeField] private GameObject _3monolog;
    [SerializeField] private GameObject _4monolog;
    [SerializeField] private GameObject _5monolog;

    [SerializeField] private GameObject _exitHint;

    private float _timer;

    /// <summary>
    /// Stage lengths in seconds: monolog 1 shows for 3, monolog 2 for 7, and monologs 3 and 4 for 4
    /// each. Then comes a 10 s wait with _fadeInImage and _whiteEye active, then monolog 5 for 7,
    /// so scene 0 loads about 35 s after start.
    /// </summary>
    private float _stop1Monolog = 3;
    private float _stop2Monolog = 7;
    private float _stop3Monolog = 4;
    private float _stop4Monolog = 4;
    private float _start5Monolog = 10;
    private float _stop5Monolog = 7;

    private float _stopExitHint = 3;
    public bool _stopExitHintBool;

    public bool _stop1MonologBool;
    public bool _stop2MonologBool;
    public bool _stop3MonologBool;
    public bool _stop4MonologBool;
    public bool _stop5MonologBool;
    public bool _start5MonologBool;

    private bool _startTimer;

    private void Start()
    {
        _stop1MonologBool = true;
    }

    private void Update()
    {
        // The timer advances before the checks, so this frame's delta already counts toward the
        // current stage.
        StartTimer();

        if (_stop1MonologBool)
        {
            _1monolog.SetActive(true);
            _startTimer = true;
        }

        if (_timer >= _stop1Monolog && _stop1MonologBool)
        {
            _stop1MonologBool = false;
            _1monolog.SetActive(false);
            _2monolog.SetActive(true);
            // Resetting to 0 here also keeps the later checks in this frame from firing, because
            // every threshold is above 0, so at most one stage advances per frame.
            _timer = 0;
            _stop2MonologBool = true;
        }

        if (_timer >= _stop2Monolog && _stop2MonologBool)
        {
            _2monolog.SetActive(false);
            _3monolog.SetActive(true);
            _stop2MonologBool = false;
            _stop3MonologBool = true;
            _timer = 0;
        }

        
        if (_timer >= _stop3Monolog && _stop3MonologBool)
        {
            _stop3MonologBool = false;
            _stop4MonologBool = true;
            _3monolog.SetActive(false);
            _4monolog.SetActive(true);
            _timer = 0;
        }

        if(_timer >= _stop4Monolog && _stop4MonologBool)
        {
            _4monolog.SetActive(false);
            _stop4MonologBool = false;
            _timer = 0;
            _fadeInImage.SetActive(true);
            _whiteEye.SetActive(true);
            _start5MonologBool = true;
        }

        if (_timer >= _start5Monolog && _start5MonologBool)
        {
            Debug.Log("poch");
            _5monolog.SetActive(true);
            _start5MonologBool = false;
            _stop5MonologBool = true;
            _timer = 0;
        }

        if (_timer >= _stop5Monolog && _stop5MonologBool)
        {
            Debug.Log("emy");
            _5monolog.SetActive(false);
            _startTimer = false;
            _timer = 0;
            _stop5MonologBool = false;

            SceneManager.LoadScene(0);
        }
    }

    private void Timer()
    {
        _timer += Time.deltaTime;
    }

    private void StartTimer()
    {
        if (_startTimer)
        {
            Timer();
        }
    }
}
