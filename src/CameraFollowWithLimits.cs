using UnityEngine;

/// <summary>
/// Keeps an orthographic camera centred on the target but never showing anything outside minX..maxX
/// and minY..maxY.
/// </summary>
public class CameraFollowWithLimits : MonoBehaviour
{
    [Tooltip("Сюда перетащи объект игрока (родительский GameObject)")]
    public Transform target;
    [Header("Жёстко заданные границы уровня")]
    public float minX = -0.801f;
    public float maxX = 24.51f;
    public float minY = 0.7f;
    public float maxY = 25.384f;

    private Camera cam;
    private float halfWidth;
    private float halfHeight;
    /// <summary>
    /// Z never changes after Start. For a 2D camera this keeps the camera in front of the sprites.
    /// </summary>
    private float fixedZ; // Сохраняем текущую высоту камеры

    void Start()
    {
        // 1. Получаем компонент камеры
        cam = GetComponent<Camera>();
        
        // 2. Если скрипт вдруг не на камере, ищем её по тегу MainCamera
        if (cam == null)
        {
            cam = Camera.main;
            if (cam == null)
            {
                Debug.LogError("[CameraFollow] В сцене нет камеры! Добавь камеру и поставь ей тег MainCamera.");
                enabled = false;
                return;
            }
        }

        // 3. Проверяем, что камера в режиме 2D (Orthographic)
        if (!cam.orthographic)
        {
            Debug.LogWarning("[CameraFollow] Камера НЕ ортогональная! Расчёт halfWidth будет неверным, камера будет улетать. Поставь галочку Orthographic на компоненте Camera.");
        }

        // 4. --- САМОЕ ВАЖНОЕ --- 
        // Сохраняем текущую высоту камеры (Z). Мы больше НИКОГДА её не меняем в скрипте.
        fixedZ = transform.position.z;

        // 5. Считаем половины видимой области
        halfWidth = cam.orthographicSize * cam.aspect;
        halfHeight = cam.orthographicSize;

        Debug.Log($"[CameraFollow] Настроено: halfWidth={halfWidth:F2}, halfHeight={halfHeight:F2}, Z={fixedZ:F2}");
    }

    void LateUpdate()
    {
        // Защита от пустой ссылки
        if (target == null)
        {
            Debug.LogWarning("[CameraFollow] Target (игрок) потерян! Проверь, что перетащил объект игрока в поле Target.");
            return;
        }

        // 1. Читаем позицию цели (даже если она в дочернем объекте!)
        float targetX = target.position.x;
        float targetY = target.position.y;

        // 2. Считаем границы, за которые камера НЕ должна выходить
        float minCamX = minX + halfWidth;
        float maxCamX = maxX - halfWidth;
        float minCamY = minY + halfHeight;
        float maxCamY = maxY - halfHeight;

        // 3. Защита: если уровень уже камеры - фиксируем камеру по центру
        if (minCamX > maxCamX) minCamX = maxCamX = (minX + maxX) / 2f;
        if (minCamY > maxCamY) minCamY = maxCamY = (minY + maxY) / 2f;

        // 4. Жёстко ограничиваем позицию игрока границами камеры
        float camX = Mathf.Clamp(targetX, minCamX, maxCamX);
        float camY = Mathf.Clamp(targetY, minCamY, maxCamY);

        // 5. Применяем позицию. Z берём ИСКЛЮЧИТЕЛЬНО fixedZ (сохранённый из Start).
        transform.position = new Vector3(camX, camY, fixedZ);

        // 6. Для отладки: выводим в консоль, если камера уже упёрлась
        if (targetX != camX || targetY != camY)
        {
            Debug.Log($"[CameraFollow] Камера уперлась: Target({targetX:F2},{targetY:F2}) → Cam({camX:F2},{camY:F2})");
        }
    }
}
