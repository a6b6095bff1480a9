namespace LocalModels
{
    /// <summary>
    /// The config tables, one model per table (one tab-separated file per table under Assets/Resources/LocalModels).
    /// Got through the ZEntity singleton of this class.
    /// </summary>
    public class LocalModelManager
    {
        public Z_Box_Sheet1Model GetZ_Box_Sheet1ModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Ladder_LadderModel GetZ_Ladder_LadderModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_LevelBox_LevelBoxModel GetZ_LevelBox_LevelBoxModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Cannon_chapterModel GetZ_Cannon_chapterModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Cannon_levelModel GetZ_Cannon_levelModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Cannon_waveModel GetZ_Cannon_waveModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Props_DetailsModel GetZ_Props_DetailsModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_ADBoard_sheetModel GetZ_ADBoard_sheetModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Timegift_configModel GetZ_Timegift_configModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_FunOpen_Sheet1Model GetZ_FunOpen_Sheet1ModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Timegift_TimeModel GetZ_Timegift_TimeModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Role_skill_NormalModel GetZ_Role_skill_NormalModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Role_skill_SpecialModel GetZ_Role_skill_SpecialModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Role_LevelUPModel GetZ_Role_LevelUPModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Theme_sheetModel GetZ_Theme_sheetModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }

        public Z_Item_AwardModel GetZ_Item_AwardModelInstance()
        {
            throw new System.NotImplementedException("issue 5");
        }
    }
}
