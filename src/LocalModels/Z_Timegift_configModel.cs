using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Timegift_config rows, from LocalModelManager.GetZ_Timegift_configModelInstance().
    /// </summary>
    public class Z_Timegift_configModel
    {
        /// <summary>
        /// The row whose ID is id.
        /// </summary>
        public Z_Timegift_config GetElementById(int id)
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
