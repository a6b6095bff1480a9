namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Shop table, Point sheet: the real-money price of a shop entry.
    /// </summary>
    public class Z_Shop_Point
    {
        public int ID;
        public float price;
        public int priceIndex;
    }
}
