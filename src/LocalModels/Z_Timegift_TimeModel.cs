using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Timegift_Time rows, from LocalModelManager.GetZ_Timegift_TimeModelInstance().
    /// </summary>
    public class Z_Timegift_TimeModel
    {
        /// <summary>
        /// The row whose ID is id.
        /// </summary>
        public Z_Timegift_Time GetElementById(int id)
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
