/// <summary>
/// Kind of purchase reported with the RechargeSucess event (礼包 = gift pack).
/// </summary>
public enum eRechargeType
{
    礼包
}
