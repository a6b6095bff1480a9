/// <summary>
/// Kinds of shop entries asked for by ShopDataModule.GetShopConfigs.
/// </summary>
public enum ShopItemType
{
    Props
}
