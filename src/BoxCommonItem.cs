/*
 * Row view for one fixed reward, filled by BoxColumnDetail.SetCommonItem.
 */
using UnityEngine;

public class BoxCommonItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel nameLabel;
    public UILabel numLabel;
    public UILabel explainLabel;
}
