namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Shop table, Reward sheet: one item a shop entry gives.
    /// </summary>
    public class Z_Shop_Reward
    {
        public int ID;
        public int ItemID;
        public int num;
    }
}
