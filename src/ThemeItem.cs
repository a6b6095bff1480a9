using UnityEngine;

/// <summary>
/// One theme card of the theme view.
/// </summary>
public class ThemeItem : MonoBehaviour
{
    public UITexture texture;
    public UILabel nameLabel;
    public GameObject lockObj;
    public GameObject unlockObj;
    public UILabel unlockCostLabel;
    public UIButton useBtn;
    public UIButton tryOneBtn;
    public UIButton unlockBtn;
    public UIButton selectBtn;
    public UIButton unSelectBtn;

    /// <summary>
    /// Where the card's effect goes, and the effect once made.
    /// </summary>
    public Transform eff_parent;
    public GameObject eff_;
}
