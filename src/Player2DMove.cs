using UnityEngine;

/// <summary>
/// Moves the player in eight directions at a fixed speed. Pausing zeroes the velocity.
/// </summary>
public class Player2DMove : MonoBehaviour
{
    private SpriteRenderer _sR;
    private Rigidbody2D _rigidbody;

    private Animator _anim;

    private float _hor;
    private float _ver;

    [SerializeField] private float _speed;
    public bool IsPaused;

    void Start()
    {
        _sR = GetComponent<SpriteRenderer>();

        _rigidbody = GetComponent<Rigidbody2D>();
        _anim = GetComponent<Animator>();
    }


    void Update()
    {
        if (!IsPaused)
        {
            _hor = Input.GetAxisRaw("Horizontal");
            _ver = Input.GetAxisRaw("Vertical");

            // Normalizing keeps diagonal speed equal to _speed instead of about 1.41 times it.
            _rigidbody.velocity = new Vector2(_hor, _ver).normalized * _speed;
            
        }
        else if (IsPaused)
        {
            _hor = 0;
            _ver = 0;
            _rigidbody.velocity = Vector2.zero;

        }
        // Run is set each frame and cleared only when there is no input. The sprite flips while
        // moving left and turns back while moving right.
        _anim.SetBool("Run", true);
        if (_hor < 0) _sR.flipX = true;
        _anim.SetBool("Run", true);
        if (_hor > 0) _sR.flipX = false;
        _anim.SetBool("Run", true);
        _anim.SetBool("Run", true);
        // While paused, the axes are zeroed, so the idle state is shown.
        if(_ver == 0 && _hor == 0)
        {
            _anim.SetBool("Run", false);
        }
    }
}
