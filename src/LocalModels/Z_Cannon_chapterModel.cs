using System.Collections.Generic;
using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Cannon_chapter rows, from LocalModelManager.GetZ_Cannon_chapterModelInstance().
    /// </summary>
    public class Z_Cannon_chapterModel
    {
        /// <summary>
        /// Every row, in file order.
        /// </summary>
        public List<Z_Cannon_chapter> GetAllElements()
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
