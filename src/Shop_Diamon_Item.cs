using UnityEngine;

/// <summary>
/// One diamond pack of the shop.
/// </summary>
public class Shop_Diamon_Item : MonoBehaviour
{
    public UISprite icon;
    public UILabel numPriceLabel;
    public UILabel numGetLabel;
    public UIButton btn;
}
