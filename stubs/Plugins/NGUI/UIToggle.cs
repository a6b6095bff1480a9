// Stand-in for NGUI's UIToggle (NGUI plugin); see README.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A toggle. Toggles sharing a non-zero group are radio buttons: turning one on turns the others of
/// the group off. Each change runs onChange (not when the change is made from inside another toggle's
/// onChange, as in NGUI). Before Start, value only sets startsActive; Start applies startsActive as a
/// change. A tap turns it on in a group, else flips it.
/// </summary>
public class UIToggle : UIWidgetContainer
{
    static List<UIToggle> sList = new List<UIToggle>();
    static bool sNotifying;

    public int group = 0;
    public bool startsActive = false;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set { Set(value); }
    }

    void OnEnable()
    {
        sList.Add(this);
    }

    void OnDisable()
    {
        sList.Remove(this);
    }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    void OnClick()
    {
        if (!enabled) return;
        value = group != 0 ? true : !value;
    }

    void Set(bool state)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;
        if (state && group != 0)
        {
            UIToggle[] others = sList.ToArray();
            for (int i = 0; i < others.Length; ++i)
            {
                UIToggle tog = others[i];
                if (tog != this && tog != null && tog.group == group) tog.Set(false);
            }
        }
        mIsActive = state;
        if (!sNotifying)
        {
            sNotifying = true;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                sNotifying = false;
            }
        }
    }
}
