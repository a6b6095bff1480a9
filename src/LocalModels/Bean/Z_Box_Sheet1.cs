namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Box table: one kind of treasure box.
    /// </summary>
    public class Z_Box_Sheet1
    {
        public int ID;
        public string icon;
        public int time;
        public int openCost;
        public int nameIndex;
        public int starMin;
        public int totalNum;
        public string fixedReward;   // "AwardType|num", empty for none
    }
}
