using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Base of the obstacles and pickups of a map section (boxes, stars, walls, gas, puffers,
/// reflectors, rockets, switches). It routes the collider callbacks to the subclass, and can
/// hide itself and return to the pool after a delay.
/// </summary>
public abstract class ObstacleBase : ElementObject, IEventObject
{
    /// <summary>
    /// Whether a launched player breaks this obstacle instead of dying on it.
    /// </summary>
    public bool m_IsCanCrushed;

    /// <summary>
    /// The visible part of the obstacle: its child "ObstacleObj", else the obstacle itself.
    /// </summary>
    public GameObject m_obstacleObject;

    public Collider[] m_colliders;

    /// <summary>
    /// Forwards the enter callbacks of the obstacle's collider object.
    /// </summary>
    public ZBoomOnTriggerController m_collisionRegister;

    public virtual void Awake()
    {
        Transform obstacleObj = transform.Find("ObstacleObj");
        m_obstacleObject = obstacleObj != null ? obstacleObj.gameObject : gameObject;
        m_colliders = GetComponentsInChildren<Collider>(true);
        if (m_colliders.Length > 0)
        {
            m_collisionRegister = ZBoomOnTriggerController.Instance(m_colliders[0].gameObject);
            m_collisionRegister.CollisionEnterBack = OnCollisionRegister;
            m_collisionRegister.TriggerEnterBack = m_callBackCollider;
        }
    }

    /// <summary>
    /// Subclasses set themselves up here once placed; the base has nothing to do.
    /// </summary>
    protected virtual void Start()
    {
    }

    /// <summary>
    /// A reused obstacle is whole again: shown and touchable.
    /// </summary>
    public virtual void OnEnable()
    {
        SetCollidersEnabled(true);
        SetRenderersEnabled(true);
    }

    /// <summary>
    /// A hidden obstacle no longer returns to the pool by itself.
    /// </summary>
    public virtual void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Name of the obstacle's model, as the map files name it.
    /// </summary>
    public abstract string GetModelName();

    /// <summary>
    /// Called when something collides with the obstacle's collider.
    /// </summary>
    public abstract void OnCollisionRegister(Collision collision);

    /// <summary>
    /// Called when something enters the obstacle's trigger: entering it counts as touching it.
    /// </summary>
    protected virtual void m_callBackCollider(Collider collider)
    {
        OnCollisionRegister(null);
    }

    /// <summary>
    /// Receives the events the obstacle registered for through EventRegistrar; the base registers
    /// none.
    /// </summary>
    public virtual void OnTriggerEvent(object mValue)
    {
    }

    /// <summary>
    /// Stops the obstacle's animation and tweens.
    /// </summary>
    public void Pause()
    {
        foreach (Animator animator in GetComponentsInChildren<Animator>())
        {
            animator.speed = 0f;
        }
        foreach (UITweener tweener in GetComponentsInChildren<UITweener>())
        {
            tweener.enabled = false;
        }
    }

    public void SetCollidersEnabled(bool enabled)
    {
        for (int i = 0; i < m_colliders.Length; i++)
        {
            m_colliders[i].enabled = enabled;
        }
    }

    public void SetRenderersEnabled(bool enabled)
    {
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
        {
            renderer.enabled = enabled;
        }
    }

    /// <summary>
    /// Returns the obstacle to its map after delay seconds: it is hidden until the map is reused.
    /// </summary>
    public void DestroyLocal(float delay)
    {
        StartCoroutine(YieldHide(delay));
    }

    IEnumerator YieldHide(float delay)
    {
        yield return new WaitForSeconds(delay);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs action once the obstacle is ready to play (after it has been placed, at the end of the frame).
    /// </summary>
    public void DoWaitPlay(Action action)
    {
        StartCoroutine(YieldWaitPlay(action));
    }

    IEnumerator YieldWaitPlay(Action action)
    {
        yield return new WaitForEndOfFrame();
        action();
    }
}
