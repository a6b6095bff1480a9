/*
 * Hands out one TableModel per bean type, building each the first time it is asked for and caching
 * it by type in m_models, so later calls reuse the same parsed rows. Every public getter goes
 * through GetModel, so a table's file is read and parsed once for the life of this manager. If
 * TableModel's constructor throws (say, a header names a field the bean lacks), nothing is cached
 * for that type and the next call tries the load again.
 */
using System;
using System.Collections.Generic;
using LocalModels.Bean;

namespace LocalModels
{
    /// <summary>
    /// The config tables, one model per table (one tab-separated file per table under Assets/Resources/LocalModels),
    /// each read on first use. Got through the ZEntity singleton of this class.
    /// </summary>
    public class LocalModelManager
    {
        /// <summary>
        /// Keyed by the bean type rather than a table name; each value is a TableModel&lt;T&gt; for
        /// the T of its key, which the cast in GetModel relies on.
        /// </summary>
        private Dictionary<Type, object> m_models = new Dictionary<Type, object>();

        /// <summary>
        /// Lazy lookup: the first GetZ_Box_Sheet1ModelInstance call misses, parses the Z_Box_Sheet1
        /// file and stores the model; the second call finds it and returns the same instance, so
        /// changes made to its row list are seen by every caller.
        /// </summary>
        private TableModel<T> GetModel<T>() where T : new()
        {
            object model;
            if (!m_models.TryGetValue(typeof(T), out model))
            {
                model = new TableModel<T>();
                m_models[typeof(T)] = model;
            }
            // The cast holds because only this method writes m_models, and it always stores a
            // TableModel<T> under typeof(T).
            return (TableModel<T>)model;
        }

        /// <summary>
        /// Each getter below only fixes the bean type and differs from the others in nothing else.
        /// </summary>
        public TableModel<Z_ADBoard_sheet> GetZ_ADBoard_sheetModelInstance()
        {
            return GetModel<Z_ADBoard_sheet>();
        }

        public TableModel<Z_Box_Sheet1> GetZ_Box_Sheet1ModelInstance()
        {
            return GetModel<Z_Box_Sheet1>();
        }

        public TableModel<Z_Cannon_chapter> GetZ_Cannon_chapterModelInstance()
        {
            return GetModel<Z_Cannon_chapter>();
        }

        public TableModel<Z_Cannon_level> GetZ_Cannon_levelModelInstance()
        {
            return GetModel<Z_Cannon_level>();
        }

        public TableModel<Z_Cannon_wave> GetZ_Cannon_waveModelInstance()
        {
            return GetModel<Z_Cannon_wave>();
        }

        public TableModel<Z_Cannon_wave2> GetZ_Cannon_wave2ModelInstance()
        {
            return GetModel<Z_Cannon_wave2>();
        }

        public TableModel<Z_FunOpen_Sheet1> GetZ_FunOpen_Sheet1ModelInstance()
        {
            return GetModel<Z_FunOpen_Sheet1>();
        }

        public TableModel<Z_gift_Sheet1> GetZ_gift_Sheet1ModelInstance()
        {
            return GetModel<Z_gift_Sheet1>();
        }

        public TableModel<Z_Item_Award> GetZ_Item_AwardModelInstance()
        {
            return GetModel<Z_Item_Award>();
        }

        public TableModel<Z_Ladder_Ladder> GetZ_Ladder_LadderModelInstance()
        {
            return GetModel<Z_Ladder_Ladder>();
        }

        public TableModel<Z_Ladder_Reward> GetZ_Ladder_RewardModelInstance()
        {
            return GetModel<Z_Ladder_Reward>();
        }

        public TableModel<Z_LevelBox_LevelBox> GetZ_LevelBox_LevelBoxModelInstance()
        {
            return GetModel<Z_LevelBox_LevelBox>();
        }

        public TableModel<Z_Props_Details> GetZ_Props_DetailsModelInstance()
        {
            return GetModel<Z_Props_Details>();
        }

        public TableModel<Z_Role_LevelUP> GetZ_Role_LevelUPModelInstance()
        {
            return GetModel<Z_Role_LevelUP>();
        }

        public TableModel<Z_Role_Role> GetZ_Role_RoleModelInstance()
        {
            return GetModel<Z_Role_Role>();
        }

        public TableModel<Z_Role_skill_Normal> GetZ_Role_skill_NormalModelInstance()
        {
            return GetModel<Z_Role_skill_Normal>();
        }

        public TableModel<Z_Role_skill_Special> GetZ_Role_skill_SpecialModelInstance()
        {
            return GetModel<Z_Role_skill_Special>();
        }

        public TableModel<Z_Shop_Config> GetZ_Shop_ConfigModelInstance()
        {
            return GetModel<Z_Shop_Config>();
        }

        public TableModel<Z_Shop_Point> GetZ_Shop_PointModelInstance()
        {
            return GetModel<Z_Shop_Point>();
        }

        public TableModel<Z_Shop_Reward> GetZ_Shop_RewardModelInstance()
        {
            return GetModel<Z_Shop_Reward>();
        }

        public TableModel<Z_Theme_sheet> GetZ_Theme_sheetModelInstance()
        {
            return GetModel<Z_Theme_sheet>();
        }

        public TableModel<Z_Timegift_config> GetZ_Timegift_configModelInstance()
        {
            return GetModel<Z_Timegift_config>();
        }

        public TableModel<Z_Timegift_Time> GetZ_Timegift_TimeModelInstance()
        {
            return GetModel<Z_Timegift_Time>();
        }

        /// <summary>
        /// GetModel is private, so a new table needs a bean class and a getter like these to be
        /// reachable.
        /// </summary>
        public TableModel<Z_Turntable_table> GetZ_Turntable_tableModelInstance()
        {
            return GetModel<Z_Turntable_table>();
        }
    }
}
