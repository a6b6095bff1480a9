/*
 * Floating "+" labels that follow a 3D object on the UI layer. Builder clones the label prefab,
 * attaches this script, sets the text and places the label at once. Each frame the label is moved
 * to its target's projected position, and it is destroyed after m_showTime seconds or as soon as
 * the target is gone.
 */
using UnityEngine;

public class WaftingScoreScript : MonoBehaviour
{
    public WaftingScoreData m_data;
    public Transform m_parent;
    public float m_showTime = 3f;

    /// <summary>
    /// Text gets a "+" prefix, so "10" shows as "+10"; the position is set before returning, so the
    /// first frame is already placed.
    /// </summary>
    public static WaftingScoreScript Builder(Transform parent, WaftingScoreData data)
    {
        GameObject labelObj = GameObject.Instantiate(ZLoadManager.Load<GameObject>("Prefabs/UIWindow/UIWaftingScoreLabel"));
        WaftingScoreScript waftingScore = labelObj.AddComponent<WaftingScoreScript>();
        waftingScore.m_parent = parent;
        waftingScore.m_data = data;
        waftingScore.GetComponent<UILabel>().text = "+" + data.m_text;
        waftingScore.transform.parent = parent;
        waftingScore.transform.localScale = Vector3.one;
        waftingScore.RefreshPosition();
        return waftingScore;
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
    /// Projects through the game camera to screen space, then back through the UI camera, with z
    /// flattened to 0.
    /// </summary>
    public static Vector3 PositionBy3DWorldPosition(Camera mainCamera, Camera camera2D, Vector3 position)
    {
        Vector3 screenPoint = mainCamera.WorldToScreenPoint(position);
        Vector3 uiWorldPoint = camera2D.ScreenToWorldPoint(screenPoint);
        return new Vector3(uiWorldPoint.x, uiWorldPoint.y, 0f);
    }

    /// <summary>
    /// With no data the label stays where it is; a missing target destroys it immediately.
    /// </summary>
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
            DestroyLocal();
        }
    }

    public void DestroyLocal(float time = 0)
    {
        Destroy(gameObject, time);
    }
}
