using UnityEngine;

/// <summary>
/// The cell of one further reward in a Shop_Gift_Item.
/// </summary>
public class Shop_Gift_ChildItem : MonoBehaviour
{
    public UISprite picBg;
    public UISprite icon;
    public UILabel numLabel;
}
