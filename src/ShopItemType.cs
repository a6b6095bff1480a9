/// <summary>
/// Kinds of shop entries: the type column of the shop table (Z_Shop_Config.type).
/// </summary>
public enum ShopItemType
{
    Props = 0,
    Gift = 1,
    Diamond = 2,
    RemoveAD = 3,
    Surprise = 4
}
