// Stand-in for NGUI's UIDragScrollView (NGUI plugin); see README.
using UnityEngine;

/// <summary>Marks an object whose drags would move a scroll view. The player only taps, so it does nothing more.</summary>
public class UIDragScrollView : MonoBehaviour
{
}
