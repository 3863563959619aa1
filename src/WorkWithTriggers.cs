/*
 * Drives a scripted sequence from the player's 3D triggers. Radio volume rises each frame at
 * _speedRadio per second, and passing 0.5 raises Start3Monolog. Clicking inside the Radio trigger,
 * with volume at least _canOff, silences the radio, hides its hint and sets StartLearning.
 * Touching ExitDoor swaps the 3D world for the 2D one, enables the NPC death logic and sets
 * CloseSettings, which the pause menus read to stop responding. Once either NPCDeadController
 * reports StartFadeOut, the fade objects turn on and the player is disabled.
 */
using UnityEngine;

public class WorkWithTriggers : MonoBehaviour
{
    [SerializeField] private float _speedRadio = .021f;
    [SerializeField] private GameObject _hintOn;
    [SerializeField] private GameObject _hintOff;
    private bool _inRadio = false;
    private bool _soundRadioBool = false;
    [SerializeField] private AudioSource _soundRadio;
    [SerializeField] private GameObject _world2D;
    [SerializeField] private GameObject _world3D;
    [SerializeField] private GameObject _radioCollision;
    [SerializeField] private GameObject _fadeOutController;
    [SerializeField] private GameObject _blackEye2D;
    [SerializeField] private GameObject _blackEye;
    [SerializeField] private GameObject _NPCDeadController;
    [SerializeField] private GameObject _player;
    [SerializeField] private float _canOff = 0;
    public bool Start3Monolog = false;
    public bool StartLearning = false;

    public NPCDeadController nPCDeadController;
    public NPCDeadController2 nPCDeadController2;

    public bool StartLearningBool = false;

    public bool CloseSettings = false;



    void Start()    
    {
        
    }

    
    void Update()
    {
        // At .021 per second, a volume starting at 0 passes 0.5 after about 24 s; AudioSource
        // clamps volume to the range 0 to 1.
        _soundRadio.volume += _speedRadio * Time.deltaTime;
        if (_soundRadio.volume > .5f && _soundRadioBool == false)
        {
            Start3Monolog = true;
            // _soundRadioBool makes Start3Monolog latch once, and nothing here clears it.
            _soundRadioBool = true;
        }
        if (_inRadio && Input.GetMouseButtonDown(0) && _soundRadio.volume >= _canOff)
        {
            _hintOff.SetActive(false);
            _soundRadio.Stop();
            _radioCollision.SetActive(false);
            StartLearning = true;
        }
        // This is checked every frame, so these activations repeat for as long as either flag
        // stays true.
        if (nPCDeadController.StartFadeOut || nPCDeadController2.StartFadeOut)
        {
            _blackEye2D.SetActive(true);
            _fadeOutController.SetActive(true);
            _blackEye.SetActive(false);
            _player.SetActive(false);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("ExitDoor"))
        {
            _world2D.SetActive(true);
            _world3D.SetActive(false);
            _NPCDeadController.SetActive(true);
            StartLearningBool = true;
            CloseSettings = true;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Radio") && _soundRadio.volume >= _canOff)
        {
            _hintOff.SetActive(true);
            _inRadio = true;
        }
        
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Radio") && _soundRadio.volume >= _canOff)
        {
            _hintOff.SetActive(false);
            _inRadio = false;
        }
        if (other.gameObject.CompareTag("ExitDoor"))
        {
            StartLearning = false;
        }
    }
}
