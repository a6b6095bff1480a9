namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Cannon table, chapter sheet: one chapter of levels.
    /// </summary>
    public class Z_Cannon_chapter
    {
        public int ID;
        public int name;
    }
}
