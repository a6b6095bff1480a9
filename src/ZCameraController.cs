/*
 * Drives the main game camera every frame through two replaceable delegates. m_onSize eases the
 * orthographic size, and sometimes the position, toward a target. m_onUpdate moves the camera to
 * follow the player, the current cannon, the UI scroll view or a rocket offset. Builder adds the
 * component to a camera. Start creates a background object parented to the camera, moves the
 * camera to z = -10 and applies the current size type and then the current follow type. The two
 * SwitchCameraType overloads replace these delegates, and some follow types start an iTween shake.
 */
using UnityEngine;

public class ZCameraController : MonoBehaviour
{
    /// <summary>
    /// Created in Start and parented to the camera; ToTransparent fades the color of its material.
    /// </summary>
    public GameObject m_cameraBackGround;

    public Vector3 m_target = Vector3.zero;
    public float m_speed = 5f;
    /// <summary>
    /// m_sizeMin is the target for the enlarge states and m_sizeMax for the narrow states; a
    /// smaller orthographic size shows less of the scene.
    /// </summary>
    public float m_sizeMax = 5f;
    public float m_sizeMin = 4f;
    public Camera m_camera;
    public bool m_isListen = true;

    /// <summary>
    /// Set only by SwitchCameraType(CameraType); null means nothing follows.
    /// </summary>
    OnUpdate m_onUpdate;
    OnSize m_onSize;

    public CameraType m_cameraType;
    public CameraSizeType m_cameraSizeType = CameraSizeType.START;

    public GameObject slowCamera;
    CameraFilterPack_Blur_Movie _blurSpt;

    public static ZCameraController Builder(Camera camera)
    {
        ZCameraController cameraController = camera.gameObject.AddComponent<ZCameraController>();
        cameraController.m_camera = camera;
        // Requires a child named "Camera"; without one, Find returns null and reading .gameObject
        // throws a NullReferenceException.
        cameraController.slowCamera = camera.transform.Find("Camera").gameObject;
        cameraController._blurSpt = camera.transform.GetComponent<CameraFilterPack_Blur_Movie>();
        cameraController.SetSlow(false);


        return cameraController;
    }

    public GameState GetGameState
    {
        get
        {
            return ZEntity<GameApp>.GetEntity().GetState<GameState>(StateNames.GAME);
        }
    }

    void Start()
    {
        // Placed 1 unit further along +z than this object and parented to the camera, so it moves
        // with the camera.
        m_cameraBackGround = Instantiate(ZLoadManager.Load<GameObject>("Prefabs/GamePre/OtherObj/CameraBackGround"), transform.position + new Vector3(0, 0, 1), Quaternion.identity);
        m_cameraBackGround.transform.parent = m_camera.transform;
        m_camera.transform.position = new Vector3(0, 0, -10);

        m_target = m_camera.transform.position;

        // START sets the orthographic size to 1 and begins the fade from opaque black before the
        // follow delegate is chosen.
        SwitchCameraType(m_cameraSizeType);
        SwitchCameraType(m_cameraType);
    }

    public void ToTransparent(bool istransparent)
    {
        if (istransparent)
        {
            // One branch starts opaque black and fades to alpha 0 over 2 s; the other starts clear
            // and fades to 15% black.
            m_cameraBackGround.GetComponent<Renderer>().material.color = new Color(0f, 0f, 0f, 1f);
            iTween.ColorTo(m_cameraBackGround, new Color(0f, 0f, 0f, 0f), 2f);
        }
        else
        {
            m_cameraBackGround.GetComponent<Renderer>().material.color = new Color(0f, 0f, 0f, 0f);
            iTween.ColorTo(m_cameraBackGround, new Color(0f, 0f, 0f, 0.15f), 2f);
        }
    }

    delegate void OnSize();

    void Update()
    {
        // The size delegate runs before the listen check, so zooming continues even when
        // m_isListen is false.
        if (m_onSize != null)
            m_onSize();

        if (m_camera == null || !m_isListen)
        {
            return;
        }

        if (m_onUpdate != null)
            m_onUpdate();
    }

    #region camera 偏移

    void OnUpdateChestFollow()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            // MoveTowards moves at most 10 units per second toward a point 2 above the player,
            // changing only y.
            m_camera.transform.position = Vector3.MoveTowards(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 2.0f, m_camera.transform.position.z), Time.deltaTime * 10f);
        }
    }

    void OnUpdateCombos()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            // With a factor of Time.deltaTime * 2, at 60 fps each frame closes about 3% of the gap
            // to 5 above the player.
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 5, m_camera.transform.position.z), Time.deltaTime * 2f);
        }
    }

    #endregion

    #region camera 缩放

    public void SwitchCameraType(CameraSizeType cameraSizeType)
    {
        m_cameraSizeType = cameraSizeType;

        switch (cameraSizeType)
        {
            case CameraSizeType.ENLARGE_Player:
                // The player's x is captured once here, so later player movement is not tracked
                // during this zoom.
                ENLARGE_Player_X = (ZPlayerController.instance).transform.position.x;
                m_onSize = OnPlayerEnlarge;
                break;
            case CameraSizeType.NARROW_Player:
                m_onSize = OnPlayerNarrow;
                break;
            case CameraSizeType.ENLARGE:
                m_onSize = OnEnlarge;
                break;
            case CameraSizeType.NARROW:
                m_onSize = OnNarrow;
                break;
            case CameraSizeType.START:
                m_camera.orthographicSize = 1f;
                m_onSize = OnStart;

                ToTransparent(true);
                break;
            case CameraSizeType.OVER:
                m_camera.orthographicSize = 5f;
                m_onSize = OnOver;

                ToTransparent(false);
                break;
            default:
                break;
        }
    }

    float ENLARGE_Player_X;
    void OnPlayerEnlarge()
    {
        // Eases x toward the captured player x and z toward -6, at twice the size easing rate.
        m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(ENLARGE_Player_X, m_camera.transform.position.y, -6f), Time.deltaTime * m_speed * 2f);

        m_camera.orthographicSize = Mathf.Lerp(m_camera.orthographicSize, m_sizeMin, Time.deltaTime * m_speed);
    }

    void OnPlayerNarrow()
    {
        // Returns x to 0 and z to -10 while the size eases back to m_sizeMax.
        m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(0, m_camera.transform.position.y, -10f), Time.deltaTime * m_speed * 2f);

        m_camera.orthographicSize = Mathf.Lerp(m_camera.orthographicSize, m_sizeMax, Time.deltaTime * m_speed);
    }

    void OnUpdatePlayer()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 2.0f, m_camera.transform.position.z), Time.deltaTime * m_speed);
        }
    }

    /// <summary>
    /// Vertical offset above the player for the rocket views, kept between 3 and 5.
    /// </summary>
    float rocket_value = 3f;
    void OnUpdateRocketReady()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            // The offset grows by 0.01 per frame, not per second, so going from 3 to 5 takes 200
            // frames, about 3.3 s at 60 fps.
            rocket_value += 0.01f;
            if (rocket_value >= 5f)
            {
                rocket_value = 5f;
            }
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + rocket_value, m_camera.transform.position.z), Time.deltaTime * 6f);
        }
    }
    void OnUpdateRocketStay()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + rocket_value, m_camera.transform.position.z), Time.deltaTime * 6f);
        }
    }
    void OnUpdateRocketExit()
    {
        if (GetGameState.GetGameController.GetPlayerController != null)
        {
            // Shrinks by 0.01 per frame back down to 3, the reverse of the ready phase.
            rocket_value -= 0.01f;
            if (rocket_value <= 3f)
            {
                rocket_value = 3f;
            }
            m_target = GetGameState.GetGameController.GetPlayerController.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + rocket_value, m_camera.transform.position.z), Time.deltaTime * 6f);
        }
    }

    void OnUpdateUI()
    {
        float scrollX = GameStartViewModule.m_MainScrollView.localPosition.x;
        // Moves against the scroll position: a scrollX of 500 gives x = 500 * 0.008 * -1 - 8 =
        // -12.
        this.transform.position = new Vector3(scrollX * uiValue * -1f - 8.0f, this.transform.position.y, this.transform.position.z);
    }

    void OnUpdateCannon()
    {
        // Both the player and its current cannon must exist, or the camera stays where it is.
        if (GetGameState.GetGameController.GetPlayerController != null && GetGameState.GetGameController.GetPlayerController.GetCurrentCannonBase() != null)
        {
            m_target = GetGameState.GetGameController.GetPlayerController.GetCurrentCannonBase().gameObject.transform.position;
            m_camera.transform.position = Vector3.Lerp(m_camera.transform.position, new Vector3(m_camera.transform.position.x, m_target.y + 2.0f, m_camera.transform.position.z), Time.deltaTime * m_speed);
        }
    }

    void OnEnlarge()
    {
        OnMathfLerp(m_sizeMin, 1f);
    }

    void OnNarrow()
    {
        OnMathfLerp(m_sizeMax, 1f);
    }

    /// <summary>
    /// OnStart grows the size toward 5 at half rate, and OnOver shrinks it toward 1 at a tenth of
    /// the rate.
    /// </summary>
    void OnStart()
    {
        OnMathfLerp(5f, 0.5f);
    }

    void OnOver()
    {
        OnMathfLerp(1f, 0.1f);
    }

    void OnMathfLerp(float targetSize, float speedscale)
    {
        // Lerp only approaches the target. For example, size 1, target 5, m_speed 5, scale 0.5 and
        // deltaTime 0.016 give a factor of 0.04, so the size becomes 1.16.
        m_camera.orthographicSize = Mathf.Lerp(m_camera.orthographicSize, targetSize, Time.deltaTime * m_speed * speedscale);
    }

    public void DestroyLocal()
    {
        Destroy(m_cameraBackGround);
        // Removes only this component; the camera itself stays.
        Destroy(this);
    }
    public void SetSlow(bool mValue) {
    }
    #endregion
    /// <summary>
    /// Converts the scroll view's local x into camera x in OnUpdateUI.
    /// </summary>
    public float uiValue = 0.008f;
    public void SwitchCameraType(CameraType cameraType)
    {
        m_cameraType = cameraType;
        switch (cameraType)
        {
            case CameraType.NULL:
                m_onUpdate = OnUpdateUI;
                break;
            case CameraType.LOOKCANNON:
                m_onUpdate = OnUpdateCannon;
                break;
            case CameraType.LOOKPLAYER:
                m_onUpdate = OnUpdatePlayer;
                break;
            // SHAKE and SHAKEFree clear the follow delegate, so only iTween moves the camera, and
            // following stays off until another type is set.
            case CameraType.SHAKE:
                m_onUpdate = null;
                iTween.ShakePosition(this.m_camera.gameObject, iTween.Hash("amount", new Vector3(0.1f, 0.1f, 0), "time", 0.8f));
                break;
            case CameraType.SHAKEFree:
                m_onUpdate = null;
                iTween.ShakePosition(this.m_camera.gameObject, iTween.Hash("amount", new Vector3(0.1f, 0.1f, 0), "time", 0.3f));
                break;
            case CameraType.SHAkEparent:
                m_onUpdate = OnUpdatePlayer;
                // Shakes the camera's parent, so the camera must have one, while the follow
                // delegate keeps moving the camera itself.
                iTween.ShakePosition(this.m_camera.transform.parent.gameObject, iTween.Hash("amount", new Vector3(1f, 1, 0), "time", 0.3f));
                break;
            case CameraType.SHAkELaser:
                m_onUpdate = OnUpdateCombos;
                iTween.ShakePosition(this.m_camera.transform.parent.gameObject, iTween.Hash("amount", new Vector3(0.1f, 0.1f, 0), "time", 0.7f));
                break;
            case CameraType.ChestFollow:
                m_onUpdate = OnUpdateChestFollow;
                break;
            case CameraType.Ending:
                m_onUpdate = null;
                break;
            case CameraType.LookRocketReady:
                // Ready starts the offset at 3 and climbs; Stay and Exit start at 5.
                rocket_value = 3f;
                m_onUpdate = OnUpdateRocketReady;
                break;
            case CameraType.LookRocketStay:
                rocket_value = 5f;
                m_onUpdate = OnUpdateRocketStay;
                break;
            case CameraType.LookRocketExit:
                rocket_value = 5f;
                m_onUpdate = OnUpdateRocketExit;
                break;
            default:
                break;
        }
    }
    delegate void OnUpdate();
}
