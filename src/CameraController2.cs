using UnityEngine;

public class CameraController2 : MonoBehaviour
{
    public float mouseSensitivity = 2f;
    public Transform cameraTransform;

    private float xRotation = 0f;
    private float yRotation = 0f;

    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        yRotation = Mathf.DeltaAngle(0f, transform.eulerAngles.y); 
    }

    void Update()
    {
        HandleMouseLook();
    }

    /// <summary>
    /// Same look logic as CameraController, except the child camera has no extra yaw offset.
    /// </summary>
    private void HandleMouseLook()
    {
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity;

        xRotation -= mouseY;
        // Pitch is kept within ±40 degrees so the view cannot flip.
        xRotation = Mathf.Clamp(xRotation, -40f, 40f); // Фиксированный лимит

        if(cameraTransform != null)
        {
           cameraTransform.localRotation = Quaternion.Euler(xRotation, 0f, 0f); 
        }

        // Горизонтальная ротация
        yRotation += mouseX;
        transform.Rotate(Vector3.up * mouseX); // Вращает персонажа по горизонтали

        //Ограничение поворота
        float minHorizontal = -80f;
        float maxHorizontal = 80f;
        
        // The absolute clamped yaw replaces the Rotate above. Start reads the heading as -180..180,
        // so a start heading of 270 is clamped to -80, the nearer limit.
        yRotation = Mathf.Clamp(yRotation, minHorizontal, maxHorizontal);
        transform.rotation = Quaternion.Euler(0f, yRotation, 0f);
    }
    
}
