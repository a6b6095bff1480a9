namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Shop table, Config sheet: one shop entry.
    /// </summary>
    public class Z_Shop_Config
    {
        public int ID;
        public int type;   // ShopItemType value
        public int nameIndex;
        public int descIndex;
        public string icon;
        public int getWay;
        public int cost;
        public int pointID;
        public string rewardID;
        public int sortIndex;
        public int isSuper;
    }
}
