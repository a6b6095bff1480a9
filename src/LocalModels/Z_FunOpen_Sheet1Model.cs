using System.Collections.Generic;
using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_FunOpen_Sheet1 rows, from LocalModelManager.GetZ_FunOpen_Sheet1ModelInstance().
    /// </summary>
    public class Z_FunOpen_Sheet1Model
    {
        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<Z_FunOpen_Sheet1> GetAllElements()
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
