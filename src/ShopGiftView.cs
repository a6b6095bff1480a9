using UnityEngine;

/// <summary>
/// A block of the shop made of gift-style items (gifts, ad removal, surprise boxes): the item
/// template, the grid the items go in, and the background sized to them.
/// </summary>
public class ShopGiftView : MonoBehaviour
{
    /// <summary>
    /// Template the block's items are cloned from.
    /// </summary>
    public Shop_Gift_Item shopItem;
    public UIGrid grid;
    public UISprite bg;
}
