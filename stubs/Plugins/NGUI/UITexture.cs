// Stand-in for NGUI's UITexture (NGUI plugin); see README.
using UnityEngine;

/// <summary>A widget that shows a whole texture.</summary>
public class UITexture : UIBasicSprite
{
    [SerializeField] protected Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}
