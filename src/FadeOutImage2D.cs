/*
 * Lowers the image's alpha from its starting value to 0 at _speedImage per second, clamping at 0
 * so the last frame does not overshoot. Example: at speed 0.5, starting from alpha 1 takes two
 * seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeOutImage2D : MonoBehaviour
{
    [SerializeField] private Image _blackEye2D;
    [SerializeField] private float _currentAlpha;
    [SerializeField] private float _speedImage;
    
    
    
    void Start()
    {
        _currentAlpha = _blackEye2D.color.a;
    }

    void Update()
    {
         if(_currentAlpha > 0)
        {
            _currentAlpha -= _speedImage * Time.deltaTime;

            if(_currentAlpha < 0)
            {
                _currentAlpha = 0;
            }

            Color col = _blackEye2D.color;
            col.a = _currentAlpha;
            _blackEye2D.color = col;
        }
    }
}
