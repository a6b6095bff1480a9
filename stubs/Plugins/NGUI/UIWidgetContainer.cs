// Stand-in for NGUI's UIWidgetContainer (NGUI plugin); see README.
using UnityEngine;

/// <summary>Base of NGUI's controls that hold widgets (buttons, toggles, grids, progress bars).</summary>
public abstract class UIWidgetContainer : MonoBehaviour
{
}
