/*
 * TableModel fills these fields from the table's text file by matching header names; an empty
 * number cell leaves 0.
 */
namespace LocalModels.Bean
{
    /// <summary>
    /// Row of the Role table, Role sheet: one playable role.
    /// </summary>
    public class Z_Role_Role
    {
        /// <summary>
        /// Key of TableModel's id lookup; a later row with the same ID replaces the earlier one
        /// there.
        /// </summary>
        public int ID;
        public int roleName;
        public string icon;
        public int roleType;
        public int unlock_level;
        public int defaultUnlocking;
        public int needStar;
        public int starDefault;
        public int starMax;
        public int pieceNum;
        public string skillNormal_ID;
        public string skillNormal_DefLevel;
        public int skillSpecial;
        public int unLock_skillSpecial_Star;
        public string level_pos;
        public string audio_Die;
    }
}
