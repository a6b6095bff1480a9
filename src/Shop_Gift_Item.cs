using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One gift-style entry of the shop: its name, price, first reward, and a cell for each further
/// reward.
/// </summary>
public class Shop_Gift_Item : MonoBehaviour
{
    public UISprite picBg;
    public UISprite picRoleIconBg;
    public UISprite icon;
    public UILabel nameLabel;
    public UILabel numPriceLabel;
    public GameObject objMoneyIcon;

    /// <summary>
    /// Shown on super entries.
    /// </summary>
    public GameObject group_bargain;
    public UISprite picSuperIcon;
    public UILabel lblSuperLabel;
    public UILabel lblSuperLabelNum;

    public UISprite picFirstItemIcon;
    public UILabel lblFirstItemCount;

    /// <summary>
    /// Template of the cells of the further rewards, and the cells made from it so far.
    /// </summary>
    public Shop_Gift_ChildItem childItem;
    public List<Shop_Gift_ChildItem> childItemList = new List<Shop_Gift_ChildItem>();
    public UIGrid itemGrid;

    public UIButton btn;
}
