using System.Collections.Generic;
using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Cannon_wave rows, from LocalModelManager.GetZ_Cannon_waveModelInstance().
    /// </summary>
    public class Z_Cannon_waveModel
    {
        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<Z_Cannon_wave> GetAllElements()
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
