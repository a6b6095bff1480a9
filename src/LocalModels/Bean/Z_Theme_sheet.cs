namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Theme table: one map theme.
    /// </summary>
    public class Z_Theme_sheet
    {
        public int ID;
        public int nameIndex;
        public int unlockCost;
        public string icon;
        public string bgAtlas;
        public string bgName;
        public string effName;
        public string effNameScene;
    }
}
