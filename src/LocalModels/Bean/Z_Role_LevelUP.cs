namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Role table, LevelUP sheet: what a role of one type needs and reaches at one star.
    /// </summary>
    public class Z_Role_LevelUP
    {
        public int roleType;
        public int roleStar;
        public int pieceNum;
        public string skill_CurrHighest;
        public string skill_Highest;
    }
}
