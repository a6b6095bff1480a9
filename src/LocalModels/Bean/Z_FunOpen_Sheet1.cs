namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the FunOpen table: a main-menu function that opens after a number of games.
    /// </summary>
    public class Z_FunOpen_Sheet1
    {
        public int num;
        public int name;
    }
}
