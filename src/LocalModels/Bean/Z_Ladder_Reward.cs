namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Ladder table, Reward sheet: what a ladder result gives.
    /// </summary>
    public class Z_Ladder_Reward
    {
        public int ID;
        public int chest;
        public int gold;
        public int diamond;
    }
}
