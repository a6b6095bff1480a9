using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Ladder_Ladder rows, from LocalModelManager.GetZ_Ladder_LadderModelInstance().
    /// </summary>
    public class Z_Ladder_LadderModel
    {
        /// <summary>
        /// The row whose ID is id.
        /// </summary>
        public Z_Ladder_Ladder GetElementById(int id)
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
