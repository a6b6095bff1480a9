namespace LocalModels.Bean
{
    /// <summary>
    /// Holder named by UIRoleUnlockViewModule.cs's <c>using static LocalModels.Bean.Z_Role;</c>.
    /// Nothing is read through it.
    /// </summary>
    public static class Z_Role
    {
    }
}
