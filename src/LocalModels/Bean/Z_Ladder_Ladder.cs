namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Ladder table, Ladder sheet: one rank of the ladder.
    /// </summary>
    public class Z_Ladder_Ladder
    {
        public int ID;
        public string icon;
        public string icon_lv;
        public string ladderName;
        public int instantScore;
        public int upgradingNum;
        public int staygradingNum;
        public int upRewardID;   // Z_Ladder_Reward ids, 0 for none
        public int stayRewardID;
        public int downRewardID;
    }
}
