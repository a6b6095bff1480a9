// Stand-in for Camera Filter Pack's CameraFilterPack_Blur_Movie (Unity Asset Store image effect,
// global). Nothing is drawn here; the game only looks the component up. See README.
using UnityEngine;

public class CameraFilterPack_Blur_Movie : MonoBehaviour
{
}
