// Stand-in for NGUI's UISprite (NGUI plugin); see README.
using UnityEngine;

/// <summary>A sprite widget: which sprite of which atlas it shows.</summary>
public class UISprite : UIBasicSprite
{
    [SerializeField] protected UIAtlas mAtlas;
    [SerializeField] protected string mSpriteName = "";

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}
