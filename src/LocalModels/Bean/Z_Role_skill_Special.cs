namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Role table, skill_Special sheet: the special skill of a role.
    /// </summary>
    public class Z_Role_skill_Special
    {
        public int ID;
        public int skillName;
        public int skillDescribe;
        public string icon;
    }
}
