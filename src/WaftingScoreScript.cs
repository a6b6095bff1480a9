using UnityEngine;

/// <summary>
/// Floating label that follows a 3D target on the UI layer. It destroys itself after m_showTime
/// seconds, or sooner if the target is gone.
/// </summary>
public class WaftingScoreScript : MonoBehaviour
{
    public WaftingScoreData m_data;
    public Transform m_parent;
    public float m_showTime = 3f;

    public static WaftingScoreScript Builder(Transform parent, WaftingScoreData data)
    {
        GameObject prefab = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIWaftingScoreLabel"));
        WaftingScoreScript w = prefab.AddComponent<WaftingScoreScript>();
        w.m_parent = parent;
        w.m_data = data;
        w.GetComponent<UILabel>().text = "+" + data.m_text;
        w.transform.parent = parent;
        w.transform.localScale = Vector3.one;
        // Placed at once so the first frame does not show the label at the prefab's position.
        w.RefreshPosition();
        return w;
    }
    void Start()
    {
        DestroyLocal(m_showTime);
    }

    void Update()
    {
        RefreshPosition();
    }

    /// <summary>
    /// Maps a world point to the screen through the main camera, then back into the UI camera's
    /// world. z is zeroed to keep the label on the UI plane.
    /// </summary>
    public static Vector3 PositionBy3DWorldPosition(Camera mainCamera, Camera camera2D, Vector3 position)
    {
        Vector3 vector3_1 = mainCamera.WorldToScreenPoint(position);
        Vector3 vector3_2 = camera2D.ScreenToWorldPoint(vector3_1);
        return new Vector3(vector3_2.x, vector3_2.y, 0f);
    }

    void RefreshPosition()
    {
        if (m_data == null)
            return;
        if (m_data.m_target != null)
        {
            transform.position = PositionBy3DWorldPosition(ZModuleManager.GetGameController.GetCameraController.m_camera, UICamera.mainCamera, m_data.m_target.transform.position);
        }
        else
        {
            // Unity's null check is also true for a destroyed target.
            DestroyLocal();
        }
    }

    public void DestroyLocal(float time = 0)
    {
        Destroy(gameObject, time);
    }
}
