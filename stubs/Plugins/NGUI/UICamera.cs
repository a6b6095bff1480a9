// Stand-in for NGUI's UICamera (NGUI plugin); see README.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// NGUI's event camera. Here it delivers the player's taps (Tap): a tap on an object with an enabled
/// collider sends it OnPress(true), OnPress(false) and OnClick, as NGUI does for a touch.
/// </summary>
public class UICamera : MonoBehaviour
{
    static List<UICamera> sList = new List<UICamera>();

    public static GameObject selectedObject;
    public static int dragCount = 0;

    /// <summary>The camera of the first enabled UICamera.</summary>
    public static Camera mainCamera
    {
        get
        {
            for (int i = 0; i < sList.Count; ++i)
            {
                if (sList[i] != null) return sList[i].GetComponent<Camera>();
            }
            return null;
        }
    }

    void OnEnable()
    {
        sList.Add(this);
    }

    void OnDisable()
    {
        sList.Remove(this);
    }

    /// <summary>
    /// Host entry: the player taps go. Delivers only when go is active in the hierarchy and has an
    /// enabled collider; returns whether it delivered.
    /// </summary>
    public static bool Tap(GameObject go)
    {
        if (!go.activeInHierarchy) return false;
        Collider col = go.GetComponent<Collider>();
        if (col == null || !col.enabled) return false;

        selectedObject = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }
}
