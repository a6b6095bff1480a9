/*
 * Serves prop data from two sources: the props detail table, cached on first use and queried by
 * PropType, and a shop list built once from shop configs, rewards and item awards. Purchases pay
 * through ViewTools.DoConsumption and, on success, add to a per-prop count kept in PlayerPrefs.
 * In-game purchases take their price from a ';'-separated tier list indexed by the per-game
 * counter in UsedDic. ClearBettleData must fill UsedDic before GetPropTimes can read it.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels;
using System.Linq;

public class PropsDataModule : IZDataInterface, ZEventExecute
{
    /// <summary>
    /// 消耗类型
    /// </summary>
    public enum CostType
    {
        /// <summary>
        /// The numeric values matter: ShopPropsList casts config.getWay straight to this enum, so a
        /// getWay of 2 or 3 becomes Diamond or Star.
        /// </summary>
        Diamond = 2,    //钻石
        Star = 3,       //星星
    }

    /// <summary>
    /// 道具ID
    /// </summary>
    public enum PropType
    {
        /// <summary>
        /// Values match the PropID that FindProp compares against and the award roleID cast in
        /// ShopPropsList.
        /// </summary>
        NewCannon = 1,      //斜拉线
        BuffLine = 2,       //发光线
        SlowTime = 3,       //减速
        JumpCannon1 = 4,    //跳珠1
        JumpCannon3 = 5,    //跳珠2
        Shield = 6,         //护盾
        NONE = 7,
    }

    /// <summary>
    /// 折扣促销
    /// </summary>
    public class PropPrice
    {
        /// <summary>
        /// One price tier. Times is its zero-based position in the price string, Number is the
        /// amount and Type is the currency.
        /// </summary>
        public int Times = 0;
        public int Number = 0;
        public CostType Type = CostType.Star;
    }
    /// <summary>
    /// 商品
    /// </summary>
    public class ShopProp
    {
        /// <summary>
        /// Shop entry combining the shop config's currency, cost and icon with the item award's
        /// description and name index.
        /// </summary>
        public PropType PType = PropType.NewCannon;
        public CostType CType = CostType.Star;
        public int Number = 0;
        public int LanguageID = 0;
        public string Icon = string.Empty;
        public string Desc = string.Empty;
    }

    /// <summary>
    /// Sprite name looked up per cost type.
    /// </summary>
    public static Dictionary<CostType, string> CostSpriteDic = new Dictionary<CostType, string>()
    {
        {CostType.Diamond,"jineng_zuanshi"},
        {CostType.Star,"Stars"},
    };

    /// <summary>
    /// Per-game counter for each prop. It is empty until ClearBettleData fills every PropType with
    /// 0.
    /// </summary>
    public Dictionary<PropType, int> UsedDic = new Dictionary<PropType, int>();

    private List<Z_Props_Details> _PropsList = null;
    private List<ShopProp> _ShopPropsList = null;

    /// <summary>
    /// Keys are these prefixes plus the enum member's name, e.g. "KeyPropHave_Shield".
    /// </summary>
    public const string KEY_HAVE = "KeyPropHave_";  //拥有数量
    public const string KEY_CHECK = "KeyPropCheck_"; //使用选择

    public PropsDataModule()
    {
    }

    public string GetName()
    {
        return DataNames.Props;
    }

    public void OperateEvent(ZEventData eventObject)
    {
    }

    public void RegisterEvents(ZEventManager eventSystem)
    {
    }

    public GameDataModule GetGameDataModule
    {
        // Both accessors look up the registered module on each access.
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME); }
    }

    public ShopDataModule GetShopDataModule
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<ShopDataModule>(DataNames.ShopDataModule); }
    }

    public static PropsDataModule GetInstance
    {
        get { return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<PropsDataModule>(DataNames.Props); }
    }

    #region 道具明细
    /// <summary>
    /// 获取道具列表
    /// </summary>
    public List<Z_Props_Details> PropsList
    {
        get
        {
            if (_PropsList == null)
            {
                _PropsList = ZEntity<LocalModelManager>.GetEntity().GetZ_Props_DetailsModelInstance().GetAllElements().ToList<Z_Props_Details>();
            }
            return _PropsList;
        }
    }

    /// <summary>
    /// 查找道具
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public Z_Props_Details FindProp(PropType propType)
    {
        // Matches PropID against the enum value and returns null when no row exists. The getters
        // below dereference the result, so they need an existing row.
        return PropsList.Find(c => c.PropID == (int)propType);
    }

    /// <summary>
    /// 获取道具名字ID
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public int GetNameID(PropType propType)
    {
        return FindProp(propType).Name;
    }

    /// <summary>
    /// 获取道具描述ID
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public int GetDescID(PropType propType)
    {
        return FindProp(propType).Desc;
    }

    /// <summary>
    /// 获取道具开放等级
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public int GetOpen(PropType propType)
    {
        return FindProp(propType).Open;
    }

    /// <summary>
    /// 获取道具时长
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public int GetDuration(PropType propType)
    {
        return FindProp(propType).Duration;
    }

    /// <summary>
    /// 获取道具使用次数
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public int GetTimes(PropType propType)
    {
        return FindProp(propType).Times;
    }

    /// <summary>
    /// 获取道具冷却时间
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public int GetCoolDown(PropType propType)
    {
        return FindProp(propType).CoolDown;
    }

    /// <summary>
    /// 获取道具图标
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public string GetIcon(PropType propType)
    {
        return FindProp(propType).Icon;
    }
    #endregion

    #region 道具价格

    /// <summary>
    /// 获取道具价格
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public string GetPrice(PropType propType)
    {
        return FindProp(propType).Price;
    }

    /// <summary>
    /// 获取商品价格打折后组
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public List<PropPrice> GetPropPriceList(PropType propType)
    {
        List<PropPrice> prices = new List<PropPrice>();

        string price = GetPrice(propType);
        // Format is "currency|amount;currency|amount…", where currency code 1 means Star and any
        // other code Diamond. For example, "1|10;2|5" gives tier 0 = 10 stars and tier 1 = 5
        // diamonds.
        string[] priceStrings = price.Split(';');
        for (int i = 0; i < priceStrings.Length; i++)
        {
            string[] priceString = priceStrings[i].Split('|');

            PropPrice propPrice = new PropPrice()
            {
                Times = i,
                Type = int.Parse(priceString[0]) == 1 ? CostType.Star : CostType.Diamond,
                Number = int.Parse(priceString[1])
            };
            prices.Add(propPrice);
        }
        return prices;
    }

    /// <summary>
    /// 获取商品价格
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="times"></param>
    /// <returns></returns>
    public PropPrice GetPropPrice(PropType propType, int times)
    {
        List<PropPrice> prices = GetPropPriceList(propType);
        // Clamps to the last tier, so later purchases keep the final price; with "1|10;2|5", times
        // 4 still costs 5 diamonds. Split always yields at least one entry, so the list is never
        // empty.
        if (times >= prices.Count)
        {
            times = prices.Count - 1;
        }
        return prices.Find(c => c.Times == times);
    }
    #endregion

    #region 商店道具
    /// <summary>
    /// 获取道具列表
    /// </summary>
    public List<ShopProp> ShopPropsList
    {
        get
        {
            if (_ShopPropsList == null)
            {
                // Built only once; later calls return this cached list even if the shop configs
                // change.
                _ShopPropsList = new List<ShopProp>();

                List<Z_Shop_Config> propConfigs = GetShopDataModule.GetShopConfigs(ShopItemType.Props);
                foreach (Z_Shop_Config config in propConfigs)
                {
                    // Chain: config.rewardID (text, parsed) → shop reward → its ItemID → item
                    // award, whose roleID becomes the PropType.
                    int rewardID = int.Parse(config.rewardID);
                    Z_Shop_Reward reward = GetShopDataModule.GetShopRewardByID(rewardID);
                    Z_Item_Award award = GetShopDataModule.GetItem_AwardByID(reward.ItemID);

                    PropType propType = (PropType)award.roleID;
                    CostType cType = (CostType)config.getWay;
                    ShopProp shopProp = new ShopProp()
                    {
                        PType = propType,
                        CType = cType,
                        Number = config.cost,
                        Icon = config.icon,
                        Desc = award.describe,
                        LanguageID = award.nameIndex
                    };
                    _ShopPropsList.Add(shopProp);
                }
            }
            return _ShopPropsList;
        }
    }

    /// <summary>
    /// 查找商品
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public ShopProp FindShopProp(PropType propType)
    {
        // Returns the first shop entry for this prop, or null. The GetShop* accessors dereference
        // the result.
        return ShopPropsList.Find(c => c.PType == propType);
    }

    /// <summary>
    /// 获取道具图标
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public string GetShopIcon(PropType propType)
    {
        return FindShopProp(propType).Icon;
    }

    /// <summary>
    /// 消耗类型
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public CostType GetShopCType(PropType propType)
    {
        return FindShopProp(propType).CType;
    }

    /// <summary>
    /// 消耗数量
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public int GetShopCNumber(PropType propType)
    {
        return FindShopProp(propType).Number;
    }

    /// <summary>
    /// 获取道具描述
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public string GetShopDesc(PropType propType)
    {
        return FindShopProp(propType).Desc;
    }

    /// <summary>
    /// 获取道具描述
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public int GetShopLanguageID(PropType propType)
    {
        return FindShopProp(propType).LanguageID;
    }
    #endregion

    #region 购买道具
    public void BuyProp(PropType propType, CostType costType, int costNum, int count, System.Action<bool> callBack)
    {
        // The cost is passed negated. The prop count grows only when the callback reports payment,
        // and callBack always receives the payment result, so callers must handle false as well.
        ViewTools.DoConsumption(-costNum, SwitchCost(costType), isPaid =>
        {
            if (isPaid)
            {
                SetPropCount(propType, count);
            }
            callBack(isPaid);
        }, 0);
    }


    public void BuyProp_Shop(PropType propType, System.Action<bool> callBack)
    {
        BuyProp_Shop(propType, 1, callBack);
    }
    /// <summary>
    /// 购买商店道具
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="callBack"></param>
    public void BuyProp_Shop(PropType propType, int count, System.Action<bool> callBack)
    {
        CostType costType = GetShopCType(propType);
        int costNum = GetShopCNumber(propType);
        // Total cost is unit price × count; for example, 3 units at 20 costs 60, and 3 props are
        // added.
        BuyProp(propType, costType, costNum* count, count, callBack);
    }

    public void BuyProp(PropType propType, System.Action<bool> callBack)
    {
        // Uses the per-game counter as the price tier, so ClearBettleData must have run. This
        // method does not advance the counter; SetPropTimes does that.
        BuyProp(propType, GetPropTimes(propType),callBack);
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="propType"></param>
    /// <param name="times"></param>
    /// <param name="callBack"></param>
    public void BuyProp(PropType propType, int times, System.Action<bool> callBack)
    {
        PropPrice priceData = GetPropPrice(propType, times);
        CostType costType = priceData.Type;
        int costNum = priceData.Number;
        // Buying at a tier always adds exactly one prop.
        BuyProp(propType, costType, costNum, 1, callBack);
    }
    #endregion

    #region 拥有数量
    /// <summary>
    /// 获取道具拥有数量
    /// </summary>
    /// <param name="propType"></param>
    /// <returns></returns>
    public int GetPropCount(PropType propType)
    {
        // Defaults to 0 when nothing was ever stored for the prop.
        return PlayerPrefs.GetInt(KEY_HAVE + propType.ToString());
    }
    public void SetPropCount(PropType propType, int count = 1)
    {
        // Adds the delta to the stored count rather than replacing it; UseProp passes -1.
        PlayerPrefs.SetInt(KEY_HAVE + propType.ToString(), GetPropCount(propType) + count);
    }

    public void UseProp(PropType propType)
    {
        SetPropCount(propType, -1);
    }

    public void CheckProp(PropType propType, bool check)
    {
        PlayerPrefs.SetInt(KEY_CHECK + propType.ToString(), check ? 1 : 0);
    }

    public bool IsCheckProp(PropType propType)
    {
        // Selection flag; an unset key reads as 0, meaning not selected.
        return PlayerPrefs.GetInt(KEY_CHECK + propType.ToString()) == 1 ? true : false;
    }
    #endregion

    #region 一次游戏寿命
    public int GetPropTimes(PropType propType)
    {
        // Reads through the indexer, which throws KeyNotFoundException until ClearBettleData has
        // filled the dictionary.
        return UsedDic[propType];
    }
    public void SetPropTimes(PropType propType, int count = 1)
    {
        // Same precondition, because += reads the existing entry first.
        UsedDic[propType] += count;
    }

    public void ClearBettleData()
    {
        // Resets every enum member, NONE included, so later reads and increments all find an
        // entry.
        foreach (PropType item in System.Enum.GetValues(typeof(PropType)))
        {
            UsedDic[item] = 0;
        }
    }

    #endregion

    #region Convert


    public BuffType SwitchBuff(PropType propType)
    {
        switch (propType)
        {
            case PropType.NewCannon:
                return BuffType.NewCannon;
            case PropType.BuffLine:
                return BuffType.Line;
            case PropType.SlowTime:
                return BuffType.SlowTime;
            case PropType.JumpCannon1:
                return BuffType.JumpCannon1;
            case PropType.JumpCannon3:
                return BuffType.JumpCannon3;
            case PropType.Shield:
                return BuffType.Shield;
            // NONE and any unlisted value fall back to Shield.
            default:
                return BuffType.Shield;

        }
    }

    public PropType SwitchProp(BuffType buffType)
    {
        switch (buffType)
        {
            // Buff types with no matching prop, and unknown values, all map to Shield, so
            // SwitchBuff does not reverse this for them.
            case BuffType.NON:
                return PropType.Shield;
            case BuffType.doubleGold:
                return PropType.Shield;
            case BuffType.doubleScore:
                return PropType.Shield;
            case BuffType.shield:
                return PropType.Shield;
            case BuffType.sprint:
                return PropType.Shield;
            case BuffType.Line:
                return PropType.BuffLine;
            case BuffType.NewCannon:
                return PropType.NewCannon;
            case BuffType.SlowTime:
                return PropType.SlowTime;
            case BuffType.JumpCannon1:
                return PropType.JumpCannon1;
            case BuffType.JumpCannon3:
                return PropType.JumpCannon3;
            case BuffType.Shield:
                return PropType.Shield;
            default:
                return PropType.Shield;

        }
    }

    public CurrencyType SwitchCost(CostType costType)
    {
        switch (costType)
        {
            case CostType.Diamond:
                return CurrencyType.Diamonds;
            case CostType.Star:
                return CurrencyType.star;
            default:
                // Any other value pays in diamonds.
                return CurrencyType.Diamonds;
        }
    }
    #endregion
}
