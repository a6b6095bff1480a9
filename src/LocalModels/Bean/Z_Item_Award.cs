namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Item table, Award sheet: an item a shop reward or the wheel can give.
    /// </summary>
    public class Z_Item_Award
    {
        public int ID;
        public int roleID;
        public int nameIndex;
        public string describe;
        public string icon;
    }
}
