using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The table of Z_Role_skill_Normal rows, from LocalModelManager.GetZ_Role_skill_NormalModelInstance().
    /// </summary>
    public class Z_Role_skill_NormalModel
    {
        /// <summary>
        /// The row whose ID is id.
        /// </summary>
        public Z_Role_skill_Normal GetElementById(int id)
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
