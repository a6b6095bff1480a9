/*
 * Fills a box detail panel with one row per fixed reward, reusing rows cloned from a template row.
 * SetCommonItem hides every pooled row and the template, clones the template only when there are
 * more rewards than pooled rows, and fills each row from its reward entry plus the box-dependent
 * text from GetExplain. It then re-lays out the grid. The remaining fields are scene references
 * assigned in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;
public class BoxColumnDetail : MonoBehaviour
{
    public UISprite boxIcon;
    public UILabel titleLabel;
    public UIGrid commonItemGrid;
    public BoxCommonItem[] boxCommonItems;
    public GameObject point;
    #region Fixed
    public UIGrid fixedItemGrid;
    public BoxCommonItem fixedItem;
    /// <summary>
    /// Rows cloned from fixedItem. The list only grows, so rows beyond the current reward count
    /// stay hidden instead of being destroyed.
    /// </summary>
    List<BoxCommonItem> boxFixedItems = new List<BoxCommonItem>();
    #endregion
    public GameObject unlock_will;
    public GameObject unlocking_self;
    public GameObject unlocking_ohter;

    public UIButton openRightNowBtn_other;
    public UILabel costNum_other;
    public UILabel tipsLabel;
    public UIButton openRightNowBtn_self;
    public UILabel costNum_self;
    public UIButton videoBtn;
    public UILabel timeNumLeft_self;
    public UIButton openRightNowBtn_will;
    public UILabel timeNum_will;
    public GameObject[] arrows;
    public UITexture icon_tex;
    public GameObject Sprite_BoxDetailBGBtn;
    public UIButton CloseBoxDetailButton;
    /// <summary>
    /// Example: with 2 pooled rows and 3 rewards, rows 0 and 1 are reused and one clone is added. A
    /// later call with 1 reward leaves rows 1 and 2 inactive.
    /// </summary>
    public void SetCommonItem(BoxFixedRewardInfo[] fix, int boxID)
    {
        for (int i = 0; i < boxFixedItems.Count; i++)
        {
            boxFixedItems[i].gameObject.SetActive(false);
        }
        // The template itself is hidden so it never shows as an extra row in the grid.
        fixedItem.gameObject.SetActive(false);
        for (int i = 0; i < fix.Length; i++)
        {
            if (i >= boxFixedItems.Count)
            {
                BoxCommonItem row = Instantiate<BoxCommonItem>(fixedItem);
                // SetParent keeps the world transform by default, so local scale and position are
                // reset afterwards to fit the grid.
                row.transform.SetParent(fixedItemGrid.transform);
                row.transform.localScale = Vector3.one;
                row.transform.localPosition = Vector3.zero;
                boxFixedItems.Add(row);
            }
            boxFixedItems[i].explainLabel.text = GetExplain(boxID);
            boxFixedItems[i].nameLabel.text = fix[i].Name;
            boxFixedItems[i].numLabel.text = fix[i].num.ToString();
            boxFixedItems[i].icon.spriteName = ViewTools.AwardIcon(fix[i].type);
            boxFixedItems[i].gameObject.SetActive(true);
        }
        // The grid is laid out only after every row has been toggled, so the layout reflects the
        // final set of rows.
        fixedItemGrid.enabled = true;
        fixedItemGrid.Reposition();
    }



    /// <summary>
    /// Box IDs 1, 2 and 3 map to localized text by ID. Any other ID gives an empty string, which
    /// leaves the explain label blank. The same text goes on every row.
    /// </summary>
    public string GetExplain(int boxID)
    {
        if (boxID == 1)
        {
            return ZLanguageManager.GetInfoByID(1030);
        }
        else if (boxID == 2)
        {
            return ZLanguageManager.GetInfoByID(1031);
        }
        else if (boxID == 3)
        {
            return ZLanguageManager.GetInfoByID(1032);
        }
        return string.Empty;
    }
}
