namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Props table, Details sheet: one prop usable in a run.
    /// </summary>
    public class Z_Props_Details
    {
        public int PropID;
        public int Name;
        public int Desc;
        public int Open;
        public int Duration;
        public int Times;
        public int CoolDown;
        public string Icon;
        public string Price;
    }
}
