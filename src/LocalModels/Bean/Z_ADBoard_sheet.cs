namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the ADBoard table (sheet "sheet"): one ad board offer on the report screen.
    /// </summary>
    public class Z_ADBoard_sheet
    {
        public int ID;
        public int shopConfigID;
        public int p;
        public string preName;
    }
}
