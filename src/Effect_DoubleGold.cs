using UnityEngine;

/// <summary>
/// Effect shown on a gold pickup while double gold is on (added by ObstacleGold).
/// </summary>
public class Effect_DoubleGold : MonoBehaviour
{
}
