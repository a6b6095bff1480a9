/// <summary>
/// State of the role unlock button on the main menu.
/// </summary>
public enum RoleLockType
{
    Role_Lock,
    Role_CanUnlock,
    Role_Unlocked
}
