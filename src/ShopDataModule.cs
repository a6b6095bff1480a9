using System;
using System.Collections.Generic;
using LocalModels.Bean;

/// <summary>
/// The shop: its entries from the shop tables, the rewards they give, buying, the ad boards, and
/// the store's red point. Registered under DataNames.ShopDataModule.
/// </summary>
public class ShopDataModule : IZDataInterface, ZEventExecute
{
    public string GetName()
    {
        return DataNames.ShopDataModule;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        throw new NotImplementedException("issue 7");
    }

    public void OperateEvent(ZEventData eventObject)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Whether the store button shows its red point.
    /// </summary>
    public static bool isShowRedPoint;

    /// <summary>
    /// Called once a second by BoxManager.
    /// </summary>
    public static void UpdateOneSec()
    {
        throw new NotImplementedException("issue 7");
    }

    public static void OnPause()
    {
        throw new NotImplementedException("issue 7");
    }

    public static void OnResume()
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Records that the player opened the store.
    /// </summary>
    public static void ClickStore()
    {
        throw new NotImplementedException("issue 7");
    }

    public static bool IsClickStore()
    {
        throw new NotImplementedException("issue 7");
    }

    public static Z_Shop_Point GetShopPointByID(int pointID)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// The price as the player's store shows it.
    /// </summary>
    public static string GetPriceLanguage(float price)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Sorts the shop entries into gifts, diamonds, ad removal and surprise boxes.
    /// </summary>
    public void GetShopConfigs(out List<Z_Shop_Config> giftData, out List<Z_Shop_Config> diamonData, out List<Z_Shop_Config> removeData, out List<Z_Shop_Config> surpriseData)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// The shop entries of one kind.
    /// </summary>
    public List<Z_Shop_Config> GetShopConfigs(ShopItemType type)
    {
        throw new NotImplementedException("issue 7");
    }

    public Z_Shop_Config GetShopConfigByID(int shopConfigID)
    {
        throw new NotImplementedException("issue 7");
    }

    public Z_Shop_Reward GetShopRewardByID(int rewardID)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// The rewards of a shop entry; rewardID is its rewardID field.
    /// </summary>
    public List<Z_Shop_Reward> GetShopRewards(string rewardID)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// The rewards a surprise box gives, drawn by weight from its rewardID field.
    /// </summary>
    public List<Z_Shop_Reward> GetWeightShopRewards(string rewardID)
    {
        throw new NotImplementedException("issue 7");
    }

    public Z_Item_Award GetItem_AwardByID(int itemID)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Buys shop entry shopConfigID (through the store for real-money entries).
    /// </summary>
    public void BuyItem(int shopConfigID)
    {
        throw new NotImplementedException("issue 7");
    }

    /// <summary>
    /// Whether ad board adBoardID is still offered (not bought yet).
    /// </summary>
    public bool IsShowADBoard(int adBoardID)
    {
        throw new NotImplementedException("issue 7");
    }

    public void SavePurchaseADBoard(int adBoardID)
    {
        throw new NotImplementedException("issue 7");
    }
}
