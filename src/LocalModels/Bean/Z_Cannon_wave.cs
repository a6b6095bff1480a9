namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Cannon table, wave sheet: one wave of map sections for an endless run.
    /// </summary>
    public class Z_Cannon_wave
    {
        public int ID;
        public string groupId;   // map section ids, "a,b,c"
    }
}
