namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Timegift table, config sheet.
    /// </summary>
    public class Z_Timegift_config
    {
        public int ID;
        public int TimeGiftRound;
    }
}
