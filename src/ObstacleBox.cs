/*
 * A crushable box obstacle. On collision it freezes itself, turns off its colliders and renderers,
 * and spawns a two-second break effect one unit toward negative z. It then plays a break sound and
 * schedules its own removal after two seconds.
 */
using UnityEngine;

public class ObstacleBox : ObstacleBase
{

    public ObstacleBox() { }

    public override int GetSubType()
    {
        return (int)ObstacleType.OBSTACLE_BOX;
    }

    /// <summary>
    /// Maps the name of the first shared material of the first child MeshRenderer to a model key.
    /// Any other material name, or no renderer at all, gives an empty string.
    /// </summary>
    protected string GetModelNameUnity()
    {
        MeshRenderer meshrenderer = this.GetComponentInChildren<MeshRenderer>();
        if (meshrenderer != null)
        {
            if (meshrenderer.sharedMaterials[0].name.Equals("dapaoxuedi"))
            {
                return "candestroy";
            }
            else if (meshrenderer.sharedMaterials[0].name.Equals("bing"))
            {
                return "IceEnd";
            }
            else if (meshrenderer.sharedMaterials[0].name.Equals("dapao_004"))
            {
                return "candestroy2";
            }
        }
       
        return string.Empty;
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    public override void Awake()
    {
        base.Awake();
       m_IsCanCrushed = true;
    }
    /// <summary>
    /// Order matters here: the obstacle is paused and hidden first, and the spawned effect is
    /// parented to it so the effect follows it until the two-second removal.
    /// </summary>
    public override void OnCollisionRegister(Collision collision)
    {
        Pause();
        SetCollidersEnabled(false);
        SetRenderersEnabled(false);

        GameObject effectObj = PoolManager.instance.poolEffect.DoSpawnNew(GetBoxEffect(), null, 2.0f).gameObject;
        effectObj.transform.position = this.gameObject.transform.position + new Vector3(0, 0, -1.0f);
        effectObj.transform.parent = this.gameObject.transform;

        ZAudioManager.Instantiate().PlayEffectAudio("PackFolder/Sound/muxiangsui2_sound", 0.3f);
        DestroyLocal(2.0f);
    }

}
