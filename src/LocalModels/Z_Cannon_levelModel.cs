using System.Collections.Generic;
using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Cannon_level rows, from LocalModelManager.GetZ_Cannon_levelModelInstance().
    /// </summary>
    public class Z_Cannon_levelModel
    {
        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<Z_Cannon_level> GetAllElements()
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
