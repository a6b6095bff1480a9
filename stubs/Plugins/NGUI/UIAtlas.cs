// Stand-in for NGUI's UIAtlas (NGUI plugin); see README.
using UnityEngine;

/// <summary>A sprite atlas. Nothing is drawn here, so an atlas is only something a UISprite refers to.</summary>
public class UIAtlas : MonoBehaviour
{
}
