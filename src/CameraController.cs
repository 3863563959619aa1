/*
 * Handles mouse look: vertical mouse movement pitches the child camera within ±40 degrees,
 * horizontal movement turns this object within ±80 degrees, and the cursor is locked at start.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float mouseSensitivity = 2f;
    public Transform cameraTransform;

    private float xRotation = 0f;
    private float yRotation = 0f;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        // Reads the heading as a signed angle so that it matches the range of the clamp applied
        // every frame.
        yRotation = Mathf.DeltaAngle(0f, transform.eulerAngles.y); 
    }

    void Update()
    {
        HandleMouseLook();
    }

    private void HandleMouseLook()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity;

        
        // Subtracting makes an upward mouse movement give a negative pitch, which tilts the view
        // up.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -40f, 40f); // Фиксированный лимит

        if (cameraTransform != null)
        {
            // The camera's yaw is fixed at -90 relative to its parent; only its pitch follows the
            // mouse.
            cameraTransform.localRotation = Quaternion.Euler(xRotation, -90f, 0f);
        }

        
        yRotation += mouseX;
        // This relative turn is overwritten by the absolute rotation set at the end of the method.
        transform.Rotate(Vector3.up * mouseX); 

        
        float minHorizontal = -80f; 
        float maxHorizontal = 80f;  

        // Yaw stays within ±80 degrees. A starting heading above 180 (for example 270) counts as
        // negative (-90), so it is clamped to the nearer limit, -80.
        yRotation = Mathf.Clamp(yRotation, minHorizontal, maxHorizontal);
        transform.rotation = Quaternion.Euler(0f, yRotation, 0f);
    }
}
