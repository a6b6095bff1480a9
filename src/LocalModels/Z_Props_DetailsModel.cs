using System.Collections.Generic;
using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Props_Details rows, from LocalModelManager.GetZ_Props_DetailsModelInstance().
    /// </summary>
    public class Z_Props_DetailsModel
    {
        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<Z_Props_Details> GetAllElements()
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
