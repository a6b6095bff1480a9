/*
 * Holds one normal skill at a chosen level and returns that level's value from the template's
 * semicolon-separated skillValue list, counting levels from one.
 */
using LocalModels.Bean;
using UnityEngine;

public class NormalSkillElement
{
    public int level;
    public Z_Role_skill_Normal template;
    private float[] mValue;

    public NormalSkillElement(Z_Role_skill_Normal mSkill, int mLevel)
    {
        template = mSkill;
        level = mLevel;
        mValue = ExtendTools.ListStringToFloat(template.skillValue, ';').ToArray();
    }

    public float GetValue()
    {
        if (level <= 0)
            return 0;
        return mValue[level - 1];
    }
}
