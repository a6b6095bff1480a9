using System.Collections.Generic;
using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_ADBoard_sheet rows, from LocalModelManager.GetZ_ADBoard_sheetModelInstance().
    /// </summary>
    public class Z_ADBoard_sheetModel
    {
        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<Z_ADBoard_sheet> GetAllElements()
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
