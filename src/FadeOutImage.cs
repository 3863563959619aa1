/*
 * Lowers the image's alpha to 0 at _speedImage per second, clamping at 0. Start raises
 * StartMonologs, which the monologue controllers read and then clear.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeOutImage : MonoBehaviour
{
    [SerializeField] private Image _blackEye;
    [SerializeField] private float _currentAlpha;
    [SerializeField] private float _speedImage;
    public bool StartMonologs;

    void Start()
    {
        _currentAlpha = _blackEye.color.a;
        StartMonologs = true;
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

            // Color is a struct, so it is copied, edited and assigned back.
            Color col = _blackEye.color;
            col.a = _currentAlpha;
            _blackEye.color = col;
        }
    }
}
