namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the gift table: a role gift and the stars it needs.
    /// </summary>
    public class Z_gift_Sheet1
    {
        public int ID;
        public int NeedStar;
    }
}
