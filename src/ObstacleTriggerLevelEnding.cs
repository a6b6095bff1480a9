/*
 * Level-ending trigger. The first collision plays the parent MapElement's tween once, plays a
 * sound and then stops sound. It then lights the m_Light objects one after another. Start and
 * OnTweenReset both clear the flag, reset and stop the tween and hide the lights, so the trigger
 * can fire again after a reset.
 */
using System.Collections;
using System.Collections.Generic;
using KEngine;
using UnityEngine;

public class ObstacleTriggerLevelEnding : GroundBase
{
    public GameObject[] m_Light;//动画智能3个点
    public float time_Light = 0.2f;//时间间隔
    public float time_StartTime = 0.1f;//开始播放时间
    MapElement map = null;
    TweenElement tween = null;
    bool isTrigger;
    public override int GetSubType()
    {
        return 0;
    }

    public override string GetModelName()
    {
        // Any child under this object selects the second model name.
        if (transform.childCount > 0)
        {
            return "TriggerLevelEnding2";
        }
        return "TriggerLevelEnding";
    }

    

    public override void OnCollisionRegister(Collision collision)
    {
        // isTrigger stops repeated collisions from restarting the tween and light sequence until
        // Start or OnTweenReset clears it.
        if (!isTrigger)
        {
            isTrigger = true;
            // The parent MapElement is looked up once and kept; a missing parent would leave map
            // null for the tween call.
            if (map == null) { map = GetComponentInParent<MapElement>(); }
            tween = ViewTools.PlayTweenElement_Once(tween, map.transform);
            ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/JiangJin", 1f);
            ZAudioManager.Instantiate().StopSound();
            StartCoroutine(YieldLight());
        }
    }

    IEnumerator YieldLight()
    {
        // With time_StartTime 0.1 and time_Light 0.2, three lights switch on at about 0.1, 0.3 and
        // 0.5 s.
        yield return new WaitForSeconds(time_StartTime);
        for (int i = 0; i < m_Light.Length; i++)
        {
            m_Light[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(time_Light);
        }
    }

    protected override void Start()
    {
        base.Start();
        isTrigger = false;
        if (map == null) { map = GetComponentInParent<MapElement>(); }
        tween = ViewTools.ResetTweenElement(tween, map.transform);
        tween.StopTweenAll();
        for (int i = 0; i < m_Light.Length; i++)
        {
            m_Light[i].gameObject.SetActive(false);
        }
    }
    public void OnTweenReset()
    {
        isTrigger = false;
        if (map == null) { map = GetComponentInParent<MapElement>(); }
        tween = ViewTools.ResetTweenElement(tween, map.transform);
        tween.StopTweenAll();
        for (int i = 0; i < m_Light.Length; i++)
        {
            m_Light[i].gameObject.SetActive(false);
        }
    }

}
