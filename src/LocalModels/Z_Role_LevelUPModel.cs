using System.Collections.Generic;
using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Role_LevelUP rows, from LocalModelManager.GetZ_Role_LevelUPModelInstance().
    /// </summary>
    public class Z_Role_LevelUPModel
    {
        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<Z_Role_LevelUP> GetAllElements()
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
