using System.Collections.Generic;
using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Item_Award rows, from LocalModelManager.GetZ_Item_AwardModelInstance().
    /// </summary>
    public class Z_Item_AwardModel
    {
        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<Z_Item_Award> GetAllElements()
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
