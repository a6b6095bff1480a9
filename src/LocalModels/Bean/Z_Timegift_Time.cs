namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Timegift table, Time sheet: one timed star package.
    /// </summary>
    public class Z_Timegift_Time
    {
        public int ID;
        public int NeedStar;
        public int Time;   // minutes to wait for this package
    }
}
