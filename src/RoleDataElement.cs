/*
 * Keeps one role's progress (unlock flag, star rank, piece count and four normal skill levels) in
 * PlayerPrefs keys built from the role ID, with defaults taken from the role table. The
 * constructor loads the star first, and DeployStar then picks the level-up row for the role type
 * and star and fills the per-skill level caps. DeploySkillAttrValue then turns the saved skill
 * levels into values and rebuilds dicNoraml. DeployStar must run before the caps or canLevelUp are
 * used, because both read levelUpData. Piece, unlock, star-up and skill-up actions save their
 * change and then raise an EventDispatcher event that carries the role ID.
 */
using LocalModels.Bean;
using System.Collections.Generic;
using UnityEngine;

public class RoleDataElement
{
    public Z_Role_Role roleData;

    /// <summary>
    /// Current star rank, saved under Prefs_RoleAttr_Star plus the role ID; it picks levelUpData
    /// and, through it, the skill caps.
    /// </summary>
    public int attr_Star;
    public Z_Role_LevelUP levelUpData;

    /// <summary>
    /// Each slot from 1 to 4 has the same group of fields: the value at the current level, the
    /// current level, the cap at this star (read by NormalSkillCanUp) and the cap read by
    /// GetNextSkillValue.
    /// </summary>
    public float attr_SkillValues_1;
    public int attr_SkillNormal_1;
    public int attr_CurrHighest_1;
    public int attr_Highest_1;
    public int attr_skillNeed_1;

    public float attr_SkillValues_2;
    public int attr_SkillNormal_2;
    public int attr_CurrHighest_2;
    public int attr_Highest_2;
    public int attr_skillNeed_2;

    public float attr_SkillValues_3;
    public int attr_SkillNormal_3;
    public int attr_CurrHighest_3;
    public int attr_Highest_3;
    public int attr_skillNeed_3;

    public float attr_SkillValues_4;
    public int attr_SkillNormal_4;
    public int attr_CurrHighest_4;
    public int attr_Highest_4;
    public int attr_skillNeed_4;

    public Z_Role_skill_Normal skill_n1;
    public Z_Role_skill_Normal skill_n2;
    public Z_Role_skill_Normal skill_n3;
    public Z_Role_skill_Normal skill_n4;
    public Z_Role_skill_Special skill_Special;

    /// <summary>
    /// Normal skills keyed by their template ID and filled on each DeploySkillAttrValue call; a
    /// repeated ID overwrites the earlier entry.
    /// </summary>
    public Dictionary<int,NormalSkillElement> dicNoraml= new Dictionary<int, NormalSkillElement>();

    /// <summary>
    /// Holds the last value read; PieceNum reloads it from PlayerPrefs on every get.
    /// </summary>
    private int pieceNum;

    public RoleDataElement(Z_Role_Role mRole)
    {
        roleData = mRole;
        // The unlock flag is persisted, so a role that is unlocked by default has its flag written
        // only when it is not saved yet.
        if (roleData.defaultUnlocking == 1 && !IsUnLock)
            SetIsUnLock(true);

        // A saved star takes priority over the table's starDefault, and DeployStar must follow so
        // that levelUpData matches this star.
        attr_Star = PlayerPrefs.GetInt(string.Format("{0}_{1}", "Prefs_RoleAttr_Star", roleData.ID), roleData.starDefault);
        DeployStar();

        // skillNormal_ID must hold at least four semicolon-separated IDs, and they map to slots 1
        // to 4 in order.
        string[] skillIds = roleData.skillNormal_ID.Split(';');
        skill_n1 = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Role_skill_NormalModelInstance().GetElementById(int.Parse(skillIds[0]));
        skill_n2 = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Role_skill_NormalModelInstance().GetElementById(int.Parse(skillIds[1]));
        skill_n3 = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Role_skill_NormalModelInstance().GetElementById(int.Parse(skillIds[2]));
        skill_n4 = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Role_skill_NormalModelInstance().GetElementById(int.Parse(skillIds[3]));

        // Saved skill levels fall back to the per-slot defaults in skillNormal_DefLevel, also in
        // slot order; each key ends in its slot number.
        string[] defLevels = roleData.skillNormal_DefLevel.Split(';');
        attr_SkillNormal_1 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID, 1), int.Parse(defLevels[0]));
        attr_SkillNormal_2 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID, 2), int.Parse(defLevels[1]));
        attr_SkillNormal_3 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID, 3), int.Parse(defLevels[2]));
        attr_SkillNormal_4 = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID, 4), int.Parse(defLevels[3]));
        // Needs skill_n1 to skill_n4 and the levels set above.
        DeploySkillAttrValue();

        // A skillSpecial of zero or less leaves skill_Special null.
        if (roleData.skillSpecial > 0)
            skill_Special = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Role_skill_SpecialModelInstance().GetElementById(roleData.skillSpecial);
    }

    /// <summary>
    /// 碎片数量
    /// </summary>
    public int PieceNum
    {
        get
        {
            // The count is read fresh each time, so changes made through SetPieceNum or AddPiece
            // show at once; a role with no saved count has zero.
            pieceNum = PlayerPrefs.GetInt(string.Format("{0}_{1}", "Prefs_RoleAttr_Piece", roleData.ID), 0);
            return pieceNum;
        }
    }

    public void SetPieceNum(int mValue)
    {
        // Replaces the stored count instead of adding to it.
        PlayerPrefs.SetInt(string.Format("{0}_{1}", "Prefs_RoleAttr_Piece", roleData.ID), mValue);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshRolePiece, roleData.ID);
    }

    /// <summary>
    /// 可升星
    /// </summary>
    public bool canLevelUp
    {
        get
        {
            // Uses levelUpData, the row for the current star, whose pieceNum is the cost of the
            // next star.
            return attr_Star < roleData.starMax && PieceNum >= levelUpData.pieceNum;
        }
    }

    /// <summary>
    /// 可解锁
    /// </summary>
    public bool canUnlock
    {
        get
        {
            // A role with unlock_level above zero unlocks by level progress: for example,
            // unlock_level 5 with next level ID 6 gives true. Any other role unlocks by having at
            // least roleData.pieceNum pieces. A role that is already unlocked gives false.
            int nextLevelId = ZModuleManager.GetLevelDataModule().GetNextLevelID();
            if (!IsUnLock)
            {
                if (roleData.unlock_level > 0)
                {
                    if (roleData.unlock_level <= nextLevelId)
                        return true;
                }
                else
                {
                    if (PieceNum >= roleData.pieceNum)
                        return true;
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 是否解锁了
    /// </summary>
    public bool IsUnLock
    {
        get
        {
            // Stored through ModulePrefs and false when nothing is saved.
            return ModulePrefs.GetBool("Prefs_RoleUnlocked_" + roleData.ID, false);
        }
    }

    public void SetIsUnLock(bool mValue)
    {
        ModulePrefs.SetBool("Prefs_RoleUnlocked_" + roleData.ID, mValue);
    }

    /// <summary>
    /// 是否满星
    /// </summary>
    public bool IsMaxStar
    {
        get
        {
            return attr_Star >= roleData.starMax;
        }
    }
    
    /// <summary>
    /// 是否解锁技能
    /// </summary>
    public bool IsunLock_skillSpecial
    {
        get
        {
            // An unLock_skillSpecial_Star of zero means stars never unlock the special skill.
            return attr_Star >= roleData.unLock_skillSpecial_Star && roleData.unLock_skillSpecial_Star != 0;
        }
    }

    /// <summary>
    /// 是否为新技能
    /// </summary>
    public bool IsNewSkillStar
    {
        get
        {
            // True only at exactly the unlock star, so it turns false after the next star up.
            return attr_Star == roleData.unLock_skillSpecial_Star && roleData.unLock_skillSpecial_Star != 0;
        }
    }

    /// <summary>
    /// 按星级设置技能等级上限
    /// </summary>
    private void DeployStar()
    {
        // Looks up the row by role type and current star; skill_CurrHighest and skill_Highest must
        // each hold four semicolon-separated integers in slot order.
        levelUpData = GetLevelUpData();

        string[] currHighest = levelUpData.skill_CurrHighest.Split(';');
        attr_CurrHighest_1 = int.Parse(currHighest[0]);
        attr_CurrHighest_2 = int.Parse(currHighest[1]);
        attr_CurrHighest_3 = int.Parse(currHighest[2]);
        attr_CurrHighest_4 = int.Parse(currHighest[3]);

        string[] highest = levelUpData.skill_Highest.Split(';');
        attr_Highest_1 = int.Parse(highest[0]);
        attr_Highest_2 = int.Parse(highest[1]);
        attr_Highest_3 = int.Parse(highest[2]);
        attr_Highest_4 = int.Parse(highest[3]);
    }

    /// <summary>
    /// 重新计算属性数值
    /// </summary>
    private void DeploySkillAttrValue()
    {
        // Level 0 gives 0; otherwise level n reads entry n-1, clamped to the list, so a level past
        // the end uses the last value. Example: values 1;2;3 at level 5 give 3.
        attr_SkillValues_1 = attr_SkillNormal_1 == 0 ? 0 : ExtendTools.ListStringToFloat(skill_n1.skillValue, ';')[Mathf.Clamp(attr_SkillNormal_1 - 1, 0, ExtendTools.ListStringToFloat(skill_n1.skillValue, ';').Count - 1)];
        attr_SkillValues_2 = attr_SkillNormal_2 == 0 ? 0 : ExtendTools.ListStringToFloat(skill_n2.skillValue, ';')[Mathf.Clamp(attr_SkillNormal_2 - 1, 0, ExtendTools.ListStringToFloat(skill_n2.skillValue, ';').Count - 1)];
        attr_SkillValues_3 = attr_SkillNormal_3 == 0 ? 0 : ExtendTools.ListStringToFloat(skill_n3.skillValue, ';')[Mathf.Clamp(attr_SkillNormal_3 - 1, 0, ExtendTools.ListStringToFloat(skill_n3.skillValue, ';').Count - 1)];
        attr_SkillValues_4 = attr_SkillNormal_4 == 0 ? 0 : ExtendTools.ListStringToFloat(skill_n4.skillValue, ';')[Mathf.Clamp(attr_SkillNormal_4 - 1, 0, ExtendTools.ListStringToFloat(skill_n4.skillValue, ';').Count - 1)];
     
        // Levels are read back from PlayerPrefs rather than from attr_SkillNormal fields, which
        // match because UpNormalSkill saves before calling this; the loop covers every listed ID,
        // not only four.
        int[] needId =  ExtendTools.ListStringToInt(roleData.skillNormal_ID,';').ToArray();
        int[] defLevel = ExtendTools.ListStringToInt(roleData.skillNormal_DefLevel, ';').ToArray();
        for (int p = 0; p < needId.Length; p++)
        {
            // p+1 matches the slot numbering used in the keys.
            int skillLevel = PlayerPrefs.GetInt(string.Format("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID, p+1), defLevel[p]);
            Z_Role_skill_Normal skillTemplate = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Role_skill_NormalModelInstance().GetElementById(needId[p]);
            NormalSkillElement skillElement = new NormalSkillElement(skillTemplate, skillLevel);
            dicNoraml[skillElement.template.ID] = skillElement;
        }
    }

    /// <summary>
    /// 得到下一级属性数值
    /// </summary>
    public float GetNextSkillValue(int mIndex)
    {
        switch (mIndex)
        {
            case 1:
                // Level n is stored at index n-1, so index n holds the next level's value; at or
                // above attr_Highest the result is 0. Example: level 2 with a cap of 5 returns the
                // third value.
                return attr_SkillNormal_1 >= attr_Highest_1 ? 0 : ExtendTools.ListStringToFloat(skill_n1.skillValue, ';')[attr_SkillNormal_1];
            case 2:
                return attr_SkillNormal_2 >= attr_Highest_2 ? 0 : ExtendTools.ListStringToFloat(skill_n2.skillValue, ';')[attr_SkillNormal_2];
            case 3:
                return attr_SkillNormal_3 >= attr_Highest_3 ? 0 : ExtendTools.ListStringToFloat(skill_n3.skillValue, ';')[attr_SkillNormal_3];
            case 4:
                return attr_SkillNormal_4 >= attr_Highest_4 ? 0 : ExtendTools.ListStringToFloat(skill_n4.skillValue, ';')[attr_SkillNormal_4];
        }
        // Any index outside 1 to 4 gives 0.
        return 0;
    }

    /// <summary>
    /// 得到升级数据
    /// </summary>
    private Z_Role_LevelUP GetLevelUpData()
    {
        // Scans every level-up row; the first match wins, and null comes back when no row fits
        // both the role type and the star.
        for (int i = 0; i < ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Role_LevelUPModelInstance().GetAllElements().Count; i++)
        {
            Z_Role_LevelUP info = ZEntity<LocalModels.LocalModelManager>.GetEntity().GetZ_Role_LevelUPModelInstance().GetAllElements()[i];
            if (info.roleType == roleData.roleType && info.roleStar == attr_Star)
                return info;
        }
        return null;
    }
    //AddPiece
    public void AddPiece(int mNum)
    {
        // Adds to the saved count, so a negative mNum subtracts.
        PlayerPrefs.SetInt(string.Format("{0}_{1}", "Prefs_RoleAttr_Piece", roleData.ID), PieceNum + mNum);

        EventDispatcher.Instance.InvokeTrigger(EventNameList.e_RefreshRolePiece, roleData.ID);
    }

    /// <summary>
    /// 执行解锁
    /// </summary>
    public bool DoUnlock()
    {
        // Roles unlocked by level pay with the star count from GameDataModule, and the other roles
        // pay with pieces.
        if (roleData.unlock_level > 0)
        {
            int hasStarNum = GetGameDataModule().StarCount;
            if (roleData.needStar <= hasStarNum)
            {
                SetIsUnLock(true);
                // The flag is set before stars are spent and before the event and ResolveRole run,
                // so listeners already see the role as unlocked.
                GetGameDataModule().SetStarCount(hasStarNum- roleData.needStar);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUnlock, roleData.ID);
                ZModuleManager.GetExcelDataModule().ResolveRole(roleData.ID);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Role_Compose, roleData.ID.ToString());
                ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_JieSuo_Role", 1f);
                return true;
            }
            else
            {
                // When stars are short, only prompt text 1253 is shown and nothing is saved.
                ViewTools.ShowPromptText(ZLanguageManager.GetInfoByID(1253));
                return false;
            }
            
        }
        else
        {
            // The role's unlock cost, as canUnlock checks it. The leftover pieces are kept. With 30
            // pieces and a cost of 20, 10 remain.
            int leftPieces = PieceNum - roleData.pieceNum;
            // With too few pieces nothing is saved and the method returns false, without the
            // prompt that the star branch shows.
            if (leftPieces >= 0)
            {
                SetIsUnLock(true);
                SetPieceNum(leftPieces);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUnlock, roleData.ID);
                ZModuleManager.GetExcelDataModule().ResolveRole(roleData.ID);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Role_Compose, roleData.ID.ToString());
                ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/Dush_JieSuo_Role", 1f);
                return true;
            }
            return false;
        }
        
    }
    /// <summary>
    /// 得到游戏数据模块
    /// </summary>
    public GameDataModule GetGameDataModule()
    {
        return ZEntity<ZDataSystemController>.GetEntity().GetDataModule<GameDataModule>(DataNames.GAME);
    }

    /// <summary>
    /// 执行解锁角色不消耗碎片
    /// </summary>
    public void DoUnlock_Role()
    {
        // Runs the same unlock steps as DoUnlock but checks and spends nothing, plays no sound and
        // sends no analytics message.
        SetIsUnLock(true);
        EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUnlock, roleData.ID);
        ZModuleManager.GetExcelDataModule().ResolveRole(roleData.ID);
    }

    /// <summary>
    /// 角色升星
    /// </summary>
    public bool DoStarUp()
    {
        // The cost comes from the current star's row, because RealStarUp moves levelUpData on to
        // the next row; pieces are deducted only if the star actually rises.
        int leftPieces = PieceNum - levelUpData.pieceNum;
        if (leftPieces >= 0)
        {
            if (RealStarUp())
            {
                SetPieceNum(leftPieces);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleStarUp, roleData.ID);
                UmengUtils.m_builder.SendMessageByID(GAEventType.Role_Levelup, roleData.ID.ToString());
				ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/legendary_arena_jingle_01_sound", 1f);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 执行升星
    /// </summary>
    private bool RealStarUp()
    {
        // The star stops at starMax, and at the cap nothing changes.
        if (attr_Star < roleData.starMax)
        {
            attr_Star++;
            // DeployStar runs before the save so the caps and levelUpData follow the new star at
            // once.
            DeployStar();
            PlayerPrefs.SetInt(string.Format("{0}_{1}", "Prefs_RoleAttr_Star", roleData.ID), attr_Star);

            return true;
        }
        return false;
    }

    /// <summary>
    /// 执行普通技能升级
    /// </summary>
    public void UpNormalSkill(int mIndex)
    {
        // The level rises without checking NormalSkillCanUp; an index outside 1 to 4 changes no
        // level but still plays the sound and rebuilds the values.
        switch (mIndex)
        {
            case 1:
                attr_SkillNormal_1++;
                PlayerPrefs.SetInt(string.Format("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID, 1), attr_SkillNormal_1);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill, roleData.ID);
                break;
            case 2:
                attr_SkillNormal_2++;
                PlayerPrefs.SetInt(string.Format("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID, 2), attr_SkillNormal_2);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill, roleData.ID);
                break;
            case 3:
                attr_SkillNormal_3++;
                PlayerPrefs.SetInt(string.Format("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID, 3), attr_SkillNormal_3);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill, roleData.ID);
                break;
            case 4:
                attr_SkillNormal_4++;
                PlayerPrefs.SetInt(string.Format("{0}_{1}_{2}", "Prefs_RoleAttr_SkillNormal", roleData.ID, 4), attr_SkillNormal_4);
                EventDispatcher.Instance.InvokeTrigger(EventNameList.Refresh_RoleUpNormalSkill, roleData.ID);
                break;
        }
        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/legendary_available_01_sound", 1f);
        // Recomputes the attr_SkillValues fields and replaces the dicNoraml entries with new
        // NormalSkillElement objects at the saved levels.
        DeploySkillAttrValue();
    }

    /// <summary>
    /// 普通技能是否可以升级
    /// </summary>
    public bool NormalSkillCanUp(int mIndex)
    {
        switch (mIndex)
        {
            case 1:
                // Compares with the star-based cap, not with attr_Highest.
                return attr_SkillNormal_1 < attr_CurrHighest_1;
            case 2:
                return attr_SkillNormal_2 < attr_CurrHighest_2;
            case 3:
                return attr_SkillNormal_3 < attr_CurrHighest_3;
            case 4:
                return attr_SkillNormal_4 < attr_CurrHighest_4;
        }
        return false;
    }

    /// <summary>
    /// 是否可以解锁或者升级
    /// </summary>
    public bool HaveCanUnlock()
    {
        // Even when canUnlock or canLevelUp holds, a role at starMax gives false.
        if ((canUnlock || canLevelUp) && attr_Star < roleData.starMax)
            return true;
        return false;
    }

    /// <summary>
    /// 得到角色位置从Pos表
    /// </summary>
    public Vector3 GetLevelPos()
    {
        // level_pos must hold three comma-separated integers in x, y, z order, because each part
        // goes through int.Parse.
        string[] p = roleData.level_pos.Split(',');
        return new Vector3(int.Parse(p[0]), int.Parse(p[1]), int.Parse(p[2]));
    }

    public LevelRoleModule GetUIRole()
    {
        // Loads a prefab named after the role ID from Resources, and Resources.Load returns null
        // when no such asset exists.
        return Resources.Load<LevelRoleModule>("Prefabs/GamePre/GameRole/GameRoleInLevel_" + roleData.ID);
    }
}
