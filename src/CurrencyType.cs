/// <summary>
/// What ViewTools.DoConsumption adds or takes: stars, diamonds or a role.
/// </summary>
public enum CurrencyType
{
    star,
    Diamonds,
    Role
}
