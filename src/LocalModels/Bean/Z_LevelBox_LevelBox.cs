namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the LevelBox table: the box on a level path and its rewards.
    /// </summary>
    public class Z_LevelBox_LevelBox
    {
        public int BoxID;
        public int LevelID;
        public string Rewards;
    }
}
