using UnityEngine;

/// <summary>
/// The diamond block of the shop: the item template, the grid the items go in, and the
/// background sized to them.
/// </summary>
public class ShopDiamonView : MonoBehaviour
{
    /// <summary>
    /// Template the block's items are cloned from.
    /// </summary>
    public Shop_Diamon_Item shopItem;
    public UIGrid grid;
    public UISprite bg;
}
