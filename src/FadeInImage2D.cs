/*
 * Raises the image's alpha from its starting value to 1 at _speedImage per second, then stops
 * writing the colour. Example: at speed 0.5, starting from alpha 0 takes two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInImage2D : MonoBehaviour
{
    [SerializeField] private Image _blackEye2D;
    public float _currentAlpha;
    public float _speedImage;
    void Start()
    {
        _currentAlpha = _blackEye2D.color.a;
    }

    void Update()
    {
        if(_currentAlpha < 1)
        {
            _currentAlpha += _speedImage * Time.deltaTime;

            // Clamped so the last frame does not overshoot full opacity.
            if(_currentAlpha > 1)
            {
                _currentAlpha = 1;
            }

            Color col = _blackEye2D.color;
            col.a = _currentAlpha;
            _blackEye2D.color = col;
        }
    }
}
