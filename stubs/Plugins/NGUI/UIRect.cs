// Stand-in for NGUI's UIRect (NGUI plugin); see README.
using UnityEngine;

/// <summary>Base of NGUI's widgets and panels: anything with an alpha.</summary>
public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}
