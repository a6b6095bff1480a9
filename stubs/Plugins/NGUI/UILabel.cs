// Stand-in for NGUI's UILabel (NGUI plugin); see README.
using UnityEngine;

/// <summary>A text widget; it keeps the text it is given.</summary>
public class UILabel : UIWidget
{
    [SerializeField] protected string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }
}
