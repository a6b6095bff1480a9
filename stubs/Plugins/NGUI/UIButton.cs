// Stand-in for NGUI's UIButton (NGUI plugin); see README.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A button: a tap (OnClick from UICamera) runs onClick while the button is enabled. Its UISprite
/// shows normalSprite, pressedSprite while pressed and disabledSprite while disabled (a state with no
/// sprite name shows normalSprite; with none at all the sprite is left as it is).
/// </summary>
public class UIButton : UIButtonColor
{
    enum State
    {
        Normal,
        Pressed,
        Disabled,
    }

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    [SerializeField] string mNormalSprite;

    State mState = State.Normal;

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            if (mState == State.Normal) SetSprite(value);
        }
    }

    /// <summary>Enabled and its collider enabled; setting it turns the collider on or off.</summary>
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = GetComponent<Collider>();
            return col != null && col.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = GetComponent<Collider>();
            if (col != null)
            {
                col.enabled = value;
                SetState(value ? State.Normal : State.Disabled);
            }
            else
            {
                enabled = value;
            }
        }
    }

    void OnPress(bool isPressed)
    {
        if (!isEnabled) return;
        SetState(isPressed ? State.Pressed : State.Normal);
    }

    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }

    void SetState(State state)
    {
        mState = state;
        string sprite = mNormalSprite;
        if (state == State.Pressed && !string.IsNullOrEmpty(pressedSprite)) sprite = pressedSprite;
        if (state == State.Disabled && !string.IsNullOrEmpty(disabledSprite)) sprite = disabledSprite;
        SetSprite(sprite);
    }

    void SetSprite(string sprite)
    {
        if (string.IsNullOrEmpty(sprite)) return;
        UISprite sp = GetComponent<UISprite>();
        if (sp != null) sp.spriteName = sprite;
    }
}
