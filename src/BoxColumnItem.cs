/*
 * Holds the inspector references for one box slot in a column, and creates the opening effect
 * lazily the first time EffOpening is read.
 */
using UnityEngine;

public class BoxColumnItem : MonoBehaviour
{
    public int boxID;
    public UITexture iconTex;
    public GameObject boxState;
    public UISprite icon;
    public UISprite iconState;  //黄色角标
    public GameObject openObj;
    public GameObject lockObj;
    public GameObject timingObj;
    public UIButton btn;
    public UILabel openLabel;
    public UILabel lockLabel;
    public UILabel lockTimeLabel;
    public UILabel CDLabel;
    public UILabel costLabel;
    public GameObject info;
    public GameObject openingState;
    public GameObject arrowPrompt;
    public GameObject arrowLabelLocked;
    public GameObject arrowLabelUnlocked;

    /// <summary>
    /// 宝箱开启
    /// </summary>
    GameObject _effOpening;
    /// <summary>
    /// The first read loads the prefab from Resources, instantiates it under openingState and
    /// resets its local position and scale. Later reads return the same instance. After Unity
    /// destroys it, Unity's null comparison makes the next read build a new one.
    /// </summary>
    public GameObject EffOpening
    {
        get
        {
            if (_effOpening == null)
            {
                var effPrefab = Resources.Load<GameObject>("Prefabs/GameEffect/box_column_opening");
                _effOpening = Instantiate(effPrefab);
                _effOpening.transform.SetParent(openingState.transform);
                _effOpening.transform.localPosition = Vector3.zero;
                _effOpening.transform.localScale = Vector3.one;
            }
            return _effOpening;
        }
    }
}
