using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Role_skill_Special rows, from LocalModelManager.GetZ_Role_skill_SpecialModelInstance().
    /// </summary>
    public class Z_Role_skill_SpecialModel
    {
        /// <summary>
        /// The row whose ID is id.
        /// </summary>
        public Z_Role_skill_Special GetElementById(int id)
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
