namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Turntable table: one prize of the wheel.
    /// </summary>
    public class Z_Turntable_table
    {
        public int ID;
        public int type;
        public int num;
        public string icon;
        public string weightPiece;
    }
}
