using System.Collections.Generic;
using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_LevelBox_LevelBox rows, from LocalModelManager.GetZ_LevelBox_LevelBoxModelInstance().
    /// </summary>
    public class Z_LevelBox_LevelBoxModel
    {
        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<Z_LevelBox_LevelBox> GetAllElements()
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
