/*
 * Inspector references for one received item: icon, amount label and an extra label.
 */
using UnityEngine;

public class BoxGetItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel num;
    public UILabel roleSLabel;
}
