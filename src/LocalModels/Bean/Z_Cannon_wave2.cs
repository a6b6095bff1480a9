namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Cannon table, wave2 sheet: the waves read first while the simple waves are on.
    /// </summary>
    public class Z_Cannon_wave2
    {
        public int ID;
        public string groupId;   // map section ids, "a,b,c"
    }
}
