using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Theme_sheet rows, from LocalModelManager.GetZ_Theme_sheetModelInstance().
    /// </summary>
    public class Z_Theme_sheetModel
    {
        /// <summary>
        /// The row whose ID is id.
        /// </summary>
        public Z_Theme_sheet GetElementById(int id)
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
