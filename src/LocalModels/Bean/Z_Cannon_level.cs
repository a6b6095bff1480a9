namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Cannon table, level sheet: one level of a chapter.
    /// </summary>
    public class Z_Cannon_level
    {
        public int ID;
        public int index;
        public int name;
        public int shopID;
        public string map;
        public string startAndEndMap;
        public string preposeID;
        public string BackGroundName;
        public string crownDescribe;
        public string crownParams;
    }
}
