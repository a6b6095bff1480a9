using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LocalModels;
using LocalModels.Bean;
using UnityEngine;

/// <summary>
/// The shop: its entries from the shop tables, the rewards they give, buying, the ad boards, and
/// the store's red point. Registered under DataNames.ShopDataModule.
/// </summary>
public class ShopDataModule : IZDataInterface, ZEventExecute
{
    const string KEY_CLICK_STORE = "Shop_ClickStoreDay";
    const string KEY_AD_BOARD = "Shop_ADBoard_";

    /// <summary>
    /// Seconds left of the day's store offer; the red point shows until the store is opened that day.
    /// </summary>
    static int s_leftTime;

    public string GetName()
    {
        return DataNames.ShopDataModule;
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
        isShowRedPoint = GetShopConfigs(ShopItemType.Gift).Count > 0;
        s_leftTime = SecondsToNextDay();
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    private static LocalModelManager Models
    {
        get { return ZEntity<LocalModelManager>.GetEntity(); }
    }

    /// <summary>
    /// Whether the store button shows its red point.
    /// </summary>
    public static bool isShowRedPoint;

    static int SecondsToNextDay()
    {
        return (int)Math.Ceiling((DateTime.Today.AddDays(1) - DateTime.Now).TotalSeconds);
    }

    static int Today()
    {
        return int.Parse(DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Called once a second by BoxManager.
    /// </summary>
    public static void UpdateOneSec()
    {
        s_leftTime--;
        if (s_leftTime < 0)
        {
            s_leftTime = SecondsToNextDay();
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.On_ShopGiftLimitTImer, s_leftTime);
    }

    public static void OnPause()
    {
        PlayerPrefs.Save();
    }

    public static void OnResume()
    {
        s_leftTime = SecondsToNextDay();
    }

    /// <summary>
    /// Records that the player opened the store.
    /// </summary>
    public static void ClickStore()
    {
        ModulePrefs.SetInt(KEY_CLICK_STORE, Today());
    }

    public static bool IsClickStore()
    {
        return ModulePrefs.GetInt(KEY_CLICK_STORE, 0) == Today();
    }

    public static Z_Shop_Point GetShopPointByID(int pointID)
    {
        return Models.GetZ_Shop_PointModelInstance().GetElementById(pointID);
    }

    /// <summary>
    /// The price as the player's store shows it.
    /// </summary>
    public static string GetPriceLanguage(float price)
    {
        return price.ToString("$0.00", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Sorts the shop entries into gifts, diamonds, ad removal and surprise boxes.
    /// </summary>
    public void GetShopConfigs(out List<Z_Shop_Config> giftData, out List<Z_Shop_Config> diamonData, out List<Z_Shop_Config> removeData, out List<Z_Shop_Config> surpriseData)
    {
        giftData = GetShopConfigs(ShopItemType.Gift);
        diamonData = GetShopConfigs(ShopItemType.Diamond);
        removeData = GetShopConfigs(ShopItemType.RemoveAD);
        surpriseData = GetShopConfigs(ShopItemType.Surprise);
    }

    /// <summary>
    /// The shop entries of one kind.
    /// </summary>
    public List<Z_Shop_Config> GetShopConfigs(ShopItemType type)
    {
        return Models.GetZ_Shop_ConfigModelInstance().GetAllElements().Where(c => c.type == (int)type).ToList();
    }

    public Z_Shop_Config GetShopConfigByID(int shopConfigID)
    {
        return Models.GetZ_Shop_ConfigModelInstance().GetElementById(shopConfigID);
    }

    public Z_Shop_Reward GetShopRewardByID(int rewardID)
    {
        return Models.GetZ_Shop_RewardModelInstance().GetElementById(rewardID);
    }

    /// <summary>
    /// The rewards of a shop entry; rewardID is its rewardID field ("id;id;...", may be empty).
    /// </summary>
    public List<Z_Shop_Reward> GetShopRewards(string rewardID)
    {
        List<Z_Shop_Reward> rewards = new List<Z_Shop_Reward>();
        foreach (string id in rewardID.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            rewards.Add(GetShopRewardByID(int.Parse(id)));
        }
        return rewards;
    }

    /// <summary>
    /// The reward a surprise box gives, drawn by weight from its rewardID field ("id|weight;...").
    /// </summary>
    public List<Z_Shop_Reward> GetWeightShopRewards(string rewardID)
    {
        string[] entries = rewardID.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        List<int> weights = entries.Select(e => int.Parse(e.Split('|')[1])).ToList();
        int index = ExtendTools.ListIntRandIndexForWeight(weights);
        return new List<Z_Shop_Reward> { GetShopRewardByID(int.Parse(entries[index].Split('|')[0])) };
    }

    public Z_Item_Award GetItem_AwardByID(int itemID)
    {
        return Models.GetZ_Item_AwardModelInstance().GetElementById(itemID);
    }

    /// <summary>
    /// Buys shop entry shopConfigID: getWay 1 through the store (real money), 2 with diamonds,
    /// 3 with stars. Only a paid purchase gives the rewards and raises RechargeSucess.
    /// </summary>
    public void BuyItem(int shopConfigID)
    {
        Z_Shop_Config config = GetShopConfigByID(shopConfigID);
        if (config.getWay == 1)
        {
            AppStore.Purchase(shopConfigID.ToString(), paid =>
            {
                UmengUtils.m_builder.SendMessageByID(paid ? GAEventType.Pay_Success : GAEventType.PayError, shopConfigID.ToString());
                if (paid)
                {
                    OnPaid(config);
                }
            });
            return;
        }
        ViewTools.DoConsumption(-config.cost, config.getWay == 2 ? CurrencyType.Diamonds : CurrencyType.star, paid =>
        {
            if (paid)
            {
                OnPaid(config);
            }
            else
            {
                ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1040));
            }
        });
    }

    /// <summary>
    /// Gives the entry's rewards (item 1 stars, 2 diamonds, 11-19 role pieces, 21-29 props) and
    /// tells the listeners: gift packs as eRechargeType.礼包, other entries by their ID; the removal
    /// of ads also as RemoveADSucess.
    /// </summary>
    void OnPaid(Z_Shop_Config config)
    {
        foreach (Z_Shop_Reward reward in GetShopRewards(config.rewardID))
        {
            Z_Item_Award award = GetItem_AwardByID(reward.ItemID);
            if (reward.ItemID < 10)
            {
                ViewTools.DoAward((AwardType)reward.ItemID, reward.num);
            }
            else if (reward.ItemID < 20)
            {
                ViewTools.DoAward(AwardType.Rolepiece, reward.num, award.roleID);
            }
            else
            {
                PropsDataModule.GetInstance.SetPropCount((PropsDataModule.PropType)award.roleID, reward.num);
            }
        }
        if (config.type == (int)ShopItemType.RemoveAD)
        {
            EventDispatcher.Instance.InvokeTrigger(EventNameList.RemoveADSucess, true);
        }
        EventDispatcher.Instance.InvokeTrigger(EventNameList.RechargeSucess, config.type == (int)ShopItemType.Gift ? (int)eRechargeType.礼包 : config.ID);
    }

    /// <summary>
    /// Whether ad board adBoardID is still offered (not bought yet).
    /// </summary>
    public bool IsShowADBoard(int adBoardID)
    {
        return !ModulePrefs.GetBool(KEY_AD_BOARD + adBoardID, false);
    }

    public void SavePurchaseADBoard(int adBoardID)
    {
        ModulePrefs.SetBool(KEY_AD_BOARD + adBoardID, true);
    }
}
