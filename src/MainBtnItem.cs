/*
 * Switches a menu button between an unlocked and a locked look by changing its background sprite,
 * toggle, collider, label, tint and selection background together.
 */
using UnityEngine;

public class MainBtnItem : MonoBehaviour
{
    public UISprite bgSprite;
    public GameObject seleBG;
    public UILabel nameLabel;
    public GameObject centerObj;
    public GameObject flyObj;
    public TweenElement te;
    public GameObject redPoint;

    public void SetUnlockState(bool state)
    {
        // Only the unlocked branch also updates the UIButton's normal sprite; the locked branch
        // changes the sprite alone. The toggle, collider, label, selection background and the
        // white or grey tint of centerObj follow state in both cases.
        if (state)
        {
            bgSprite.spriteName = "menu bar_Button2";
            bgSprite.GetComponent<UIButton>().normalSprite = "menu bar_Button2";
        }
        else
            bgSprite.spriteName = "menu bar_Button3_Grey";

        bgSprite.gameObject.GetComponent<UIToggle>().enabled = state;
        bgSprite.gameObject.GetComponent<BoxCollider>().enabled = state;
        nameLabel.gameObject.SetActive(state);
        centerObj.GetComponent<UISprite>().color = state ? Color.white : Color.gray;
        seleBG.SetActive(state);
    }
}
