namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Role table, skill_Normal sheet: one normal skill of a role.
    /// </summary>
    public class Z_Role_skill_Normal
    {
        public int ID;
        public int skillName;
        public int skillDescribe;
        public string icon;
        public string skillValue;
        public string skillNeed;
    }
}
