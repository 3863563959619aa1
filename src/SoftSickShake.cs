/*
 * Wobbles the object around its starting local position on X and Y with two sine waves of
 * different frequency, keeping Z fixed.
 */
using UnityEngine;

public class SoftSickShake : MonoBehaviour
{
    [Range(0f, 0.2f)]
    public float intensity = 0.08f;
    [Range(10f, 60f)]
    public float frequencyX = 25f;
    [Range(10f, 60f)]
    public float frequencyY = 33f;

    private Vector3 _startPos;

    void Start()
    {
        _startPos = transform.localPosition;
    }

    void Update()
    {
        // The peak offset on each axis equals intensity, so at 0.08 the object stays within ±0.08
        // of _startPos.
        float offsetX = Mathf.Sin(Time.time * frequencyX) * intensity;
        float offsetY = Mathf.Sin(Time.time * frequencyY + 1.2f) * intensity;
        transform.localPosition = new Vector3(_startPos.x + offsetX, _startPos.y + offsetY, _startPos.z);
    }
}
