using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Box_Sheet1 rows, from LocalModelManager.GetZ_Box_Sheet1ModelInstance().
    /// </summary>
    public class Z_Box_Sheet1Model
    {
        /// <summary>
        /// The row whose ID is id.
        /// </summary>
        public Z_Box_Sheet1 GetElementById(int id)
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
