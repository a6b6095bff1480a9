/*
 * Each instance is a camera that renders one chest model into its own 1024x1024 render texture.
 * LoadRenderTex creates one from a prefab, offsets it 1000 units further along -x for each camera
 * made so far, optionally parents it and cancels the UI root scale, and records it in a static
 * list. LoadBox shows one chest prefab under obj, caching each instance by resource name. PlayAnim
 * plays a clip on the current chest and toggles its effect children to match.
 * ClearAllCamera_RenderTex destroys every recorded camera and its texture.
 */
using System.Collections.Generic;
using UnityEngine;

public class Camera_RenderTex : MonoBehaviour
{
    #region Container

    public static string boxPath = "Prefabs/GamePre/GameBox/";
    public static List<Camera_RenderTex> cam_RenderTexList = new List<Camera_RenderTex>();

    #endregion

    #region Unity Events

    /// <summary>
    /// Chest models already created, keyed by the res name. After LoadBox, only the entry for
    /// curResKey is active.
    /// </summary>
    public Dictionary<string, GameObject> resDic = new Dictionary<string, GameObject>();
    
    #endregion

    #region Properties

    /// <summary>
    /// Counts cameras created and is not reset by ClearAllCamera_RenderTex. The first camera sits
    /// at x = -1000, the second at x = -2000.
    /// </summary>
    private static int counter = 0;

    public RenderTexture RenderTex
    {
        get { return this.GetComponent<Camera>().targetTexture; }
    }

    Animation anim;

    public Animation AR
    { get { return anim; } }

    #endregion Properties

    #region Event Handlers

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// The res name last passed to LoadBox; SetEffectState acts only on that model.
    /// </summary>
    string curResKey;

    #endregion Event Handlers

    #region Method

    /// <summary>
    /// 播放动作
    /// </summary>
    /// <param name="animName">动作名</param>
    /// <param name="speed">动作速度</param>
    public void PlayAnim(string animName, float speed = 1f)
    {
        if (AR != null)
        {
            // The speed is set before Play, so the clip starts at that speed.
            AR[animName].speed = speed;
            AR.Play(animName);
        }

        // Open and Open2 hide baoxiang1 and show baoxiang2, with Open2 also starting baoxiang3.
        // Open3 shows baoxiang1 and hides baoxiang2, and any other clip hides both.
        if (animName == BoxAnimType.Open.ToString() || animName == BoxAnimType.Open2.ToString())
        {
            SetEffectState(false, true, animName == BoxAnimType.Open2.ToString());
        }
        else if (animName == BoxAnimType.Open3.ToString())
        {
            SetEffectState(true, false);
        }
        else
        {
            SetEffectState(false, false);
        }
    }


    public void SetEffectState(bool state1, bool state2, bool state3 = false)
    {
        if (string.IsNullOrEmpty(curResKey)) return;
        if (!resDic.ContainsKey(curResKey)) return;
        if (resDic[curResKey] == null) return;

        // baoxiang1 is searched at any depth, while baoxiang2 and baoxiang3 use Transform.Find
        // with a plain name, which checks direct children only.
        var t1 = GetTransForm(resDic[curResKey].transform, "baoxiang1");
        if (t1 != null)
        {
            t1.gameObject.SetActive(state1);
        }

        var t2 = resDic[curResKey].transform.Find("baoxiang2");
        if (t2 != null)
        {
            t2.gameObject.SetActive(state2);
        }

        // baoxiang3 is only ever switched on here; nothing in this method hides it.
        if (state3)
        {
            var t3 = resDic[curResKey].transform.Find("baoxiang3");
            if (t3 != null)
            {
                t3.gameObject.SetActive(true);
                ParticleSystem ps3 = t3.GetComponentInChildren<ParticleSystem>();
                if (ps3 != null)
                {
                    ps3.Play();
                }
            }
        }
    }


    /// <summary>
    /// Depth-first search that checks st itself first and returns the first transform with that
    /// name, or null if there is none.
    /// </summary>
    Transform GetTransForm(Transform st, string fn)
    {
        if (st.name == fn)
        {
            return st;
        }

        for (int i = 0; i < st.childCount; ++i)
        {
            Transform t = GetTransForm(st.GetChild(i), fn);
            if (t != null)
            {
                return t;
            }
        }

        return null;
    }

    /// <summary>
    /// Parent for the instantiated chest models.
    /// </summary>
    public Transform obj;

    public GameObject LoadBox(string path, string res)
    {
        curResKey = res;
        // Every cached model is hidden first, so only the requested one ends up visible.
        foreach (KeyValuePair<string, GameObject> item in resDic)
        {
            item.Value.SetActive(false);
        }

        if (resDic.ContainsKey(res))
        {
            resDic[res].SetActive(true);
            anim = resDic[res].GetComponent<Animation>();
            if (anim == null)
            {
                anim = resDic[res].GetComponentInChildren<Animation>();
            }
            PlayAnim(BoxAnimType.Ilde.ToString());
            return resDic[res];
        }
        // The path is concatenated directly with res, so it must end with a slash, as boxPath
        // does.
        var boxPrefab = Resources.Load<GameObject>(path + res);
        GameObject allbox = Instantiate(boxPrefab, Vector3.zero, boxPrefab.transform.rotation);
        // The local transform is reset so the model sits at the origin of obj, whatever rotation
        // the prefab carries.
        allbox.transform.SetParent(obj.transform);
        allbox.transform.localPosition = Vector3.zero;
        allbox.transform.localEulerAngles = Vector3.zero;
        allbox.transform.localScale = Vector3.one;
        resDic[res] = allbox;

        anim = resDic[res].GetComponent<Animation>();
        if (anim == null)
        {
            anim = resDic[res].GetComponentInChildren<Animation>();
        }

        PlayAnim(BoxAnimType.Ilde.ToString());

        return resDic[res];
    }

    /// <summary>
    /// 根据parent尺寸进行这个Camera_RenderTex自动缩放
    /// </summary>
    /// <param name="parent"></param>
    public static Camera_RenderTex LoadRenderTex(Transform parent)
    {
        var renderTexPrefab = Resources.Load<GameObject>("Prefabs/GamePre/GameRenderTex/Camera_RenderTex");
        GameObject c_RenderTex = Instantiate(renderTexPrefab, 1000 * Vector3.left * (counter + 1), renderTexPrefab.transform.rotation);
        if (parent != null)
        {
            c_RenderTex.transform.SetParent(parent);
            Vector3 uiRootScale = ZGameLauncher.instance.m_uiRoot.transform.localScale;
            if (uiRootScale.x != 0 && uiRootScale.y != 0 && uiRootScale.z != 0)
            {
                // Scaling by the inverse of the UI root cancels it out: a root scale of 0.01 gives
                // this object a local scale of 100. Any zero component skips this step to avoid
                // dividing by zero.
                c_RenderTex.transform.localScale = new Vector3(1 / uiRootScale.x, 1 / uiRootScale.y, 1 / uiRootScale.z);
            }
        }
        ++counter;
        var cameraRenderTex = c_RenderTex.GetComponent<Camera_RenderTex>();
        // Each camera gets a new texture of its own, which ClearAllCamera_RenderTex destroys along
        // with the camera.
        RenderTexture tempRenderTex = new RenderTexture(1024, 1024, 24);
        c_RenderTex.GetComponent<Camera>().targetTexture = tempRenderTex;

        cam_RenderTexList.Add(cameraRenderTex);

        return cameraRenderTex;
    }

    public static void ClearAllCamera_RenderTex()
    {
        // The camera objects and their render textures go too, not only the scripts.
        for (int i = 0; i < cam_RenderTexList.Count; i++)
        {
            // Entries whose objects were already destroyed compare equal to null in Unity and are
            // skipped.
            if (cam_RenderTexList[i] == null) continue;
            Destroy(cam_RenderTexList[i].RenderTex);
            Destroy(cam_RenderTexList[i].gameObject);
        }

        cam_RenderTexList.Clear();
    }

    #endregion Method
}
