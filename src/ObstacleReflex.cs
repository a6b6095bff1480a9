/*
 * Reflecting obstacle. It reports its model name from a child skinned mesh, and when enabled it
 * restores its animator and resizes its box collider. PlayReflex plays a fast breath animation,
 * and DoReflect mirrors the player's up vector across this obstacle's up axis. Any helper
 * transforms made by CreateEmpty are destroyed on disable and on recovery.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum ReflexType
{
    h = 0,  //h横向反弹
    s = 1,  //s竖直反弹
    n = 2,  //n斜向反弹
    z = 3,  //z正向反弹
    f = 4   //f反向反弹
}

public class ObstacleReflex : ObstacleBase
{
    public Animator animator;

    public ReflexType refType = ReflexType.h;   //本身的类型为水平反射

    private Transform playerTrans;
    private Transform emptyPointObj;
    private Transform dirReflexObj;

    public override int GetSubType()
    {
        return 0;
    }
    protected string GetModelNameUnity()
    {
        SkinnedMeshRenderer skinnedMeshRenderer = GetComponentInChildren<SkinnedMeshRenderer>();
        // Only a child skinned mesh named zhuan01 maps to ObstacleReflex; with no renderer, or any
        // other mesh, the name is an empty string.
        if (skinnedMeshRenderer != null && skinnedMeshRenderer.sharedMesh.name.Equals("zhuan01"))
        {
            return "ObstacleReflex";
        }
        return string.Empty;
    }
    public override string GetModelName()
    {
        return GetModelNameUnity();
    }

    public override void OnCollisionRegister(Collision collision)
    {
    }

    IEnumerator YieldCloseAni()
    {
        float outTime = 0.5f;
        yield return new WaitForSeconds(outTime);
        animator.enabled = false;
        animator.Play("idle");
    }

    /// <summary>
    /// 播放反射动画
    /// </summary>
    public void PlayReflex()
    {
        if (animator != null)
        {
            animator.speed = 2;
            // Restarts the breath state on layer 0 from normalized time 0 at double speed, so each
            // reflection replays from the start.
            animator.Play("breath", 0, 0);
        }
    }



    public override void OnDisable()
    {
        base.OnDisable();

        //版本更新二,动画效果
        if (animator != null)
        {
            animator.Play("idle");
        }

        DestoryEmpty();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // The animator is looked up once when unassigned; the next line then needs a child
        // Animator to exist.
        if (animator == null)
        {
            animator = transform.GetComponentInChildren<Animator>();
        }

        animator.enabled = true;


        ChangeCollidersScale();
    }
    public override void OnRecovery()
    {
        base.OnRecovery();
        DestoryEmpty();
    }
    void CreateEmpty()
    {
        // Each helper is created only when missing and is parented to this obstacle, so repeated
        // calls add no extra objects.
        if (emptyPointObj == null)
        {
            emptyPointObj = new GameObject("emptyPointObj").transform;
            emptyPointObj.parent = transform;
        }
        if (dirReflexObj == null)
        {
            dirReflexObj = new GameObject("dirReflexObj").transform;
            dirReflexObj.parent = transform;
        }
    }
    void DestoryEmpty()
    {
        // Unity's == null check turns true once a destroyed object is gone, so a later CreateEmpty
        // builds new helpers.
        if (emptyPointObj != null)
        {
            UnityEngine.Object.Destroy(emptyPointObj.gameObject);
        }
        if (dirReflexObj != null)
        {
            UnityEngine.Object.Destroy(dirReflexObj.gameObject);
        }
    }

    /// <summary>
    /// 设置碰撞盒的尺寸为1.01；
    /// </summary>
    public void ChangeCollidersScale()
    {
        var collider = GetComponentInChildren<BoxCollider>();

        collider.size = new Vector3(1.01f, 1.01f, 1.01f);
    }
    public void DoReflect()
    {
        Debug.Log("DoReflect");
        // Vector3.Reflect mirrors the player's up direction about the plane whose normal is this
        // obstacle's up; for example up (0,1,0) against normal (0,1,0) gives (0,-1,0).
        ZPlayerController.instance.transform.up = Vector3.Reflect(ZPlayerController.instance.transform.up, transform.up);
    }
    public Vector3 GetRight(Vector3 mPosition)
    {
        return Vector3.right;
    }

}
