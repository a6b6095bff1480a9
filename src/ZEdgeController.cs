using UnityEngine;

/// <summary>
/// The screen edges of a run, kept beside the cannon the player is in: a launched player that
/// leaves the camera's resting view at the sides or the bottom, or flies a section's height above its
/// cannon without being caught, dies.
/// </summary>
public class ZEdgeController : MonoBehaviour
{
    private GameObject m_target;

    /// <summary>
    /// Creates the edge controller's object.
    /// </summary>
    public static ZEdgeController Builder()
    {
        return new GameObject("EdgeController").AddComponent<ZEdgeController>();
    }

    public void SetTarget(GameObject target)
    {
        m_target = target;
    }

    public void DestroyLocal()
    {
        Destroy(gameObject);
    }

    void Update()
    {
        ZPlayerController player = ZPlayerController.instance;
        if (player == null || m_target == null || player.m_playerType != PlayerType.EMISSION || ZModuleManager.GetGameDataModule().IsSpring)
        {
            return;
        }
        Camera camera = Camera.main;
        Vector3 position = player.transform.position;
        float halfHeight = ZModuleManager.GetGameController.GetCameraController.m_sizeMax;
        float halfWidth = halfHeight * camera.aspect;
        if (Mathf.Abs(position.x - camera.transform.position.x) > halfWidth
            || position.y < camera.transform.position.y - halfHeight
            || position.y > m_target.transform.position.y + ZSceneController.instance.m_mapHight)
        {
            m_target = null;
            ZModuleManager.GetGameController.ShowRespawn(PlayerType.DEATH);
            ZEntity<ZEventManager>.GetEntity().EventDistribute(new ZEventData((int)EventID.GAME_LOSE, OverType.DELAY_OVER));
        }
    }
}
