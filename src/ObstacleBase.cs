using System;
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
    /// The visible part of the obstacle.
    /// </summary>
    public GameObject m_obstacleObject;

    public Collider[] m_colliders;

    /// <summary>
    /// Forwards the enter callbacks of the obstacle's collider object.
    /// </summary>
    public ZBoomOnTriggerController m_collisionRegister;

    public virtual void Awake()
    {
        throw new NotImplementedException("issue 9");
    }

    protected virtual void Start()
    {
        throw new NotImplementedException("issue 9");
    }

    public virtual void OnEnable()
    {
        throw new NotImplementedException("issue 9");
    }

    public virtual void OnDisable()
    {
        throw new NotImplementedException("issue 9");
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
    /// Called when something enters the obstacle's trigger.
    /// </summary>
    protected virtual void m_callBackCollider(Collider collider)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Receives the events the obstacle registered for through EventRegistrar.
    /// </summary>
    public virtual void OnTriggerEvent(object mValue)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Stops the obstacle's animation and tweens.
    /// </summary>
    public void Pause()
    {
        throw new NotImplementedException("issue 9");
    }

    public void SetCollidersEnabled(bool enabled)
    {
        throw new NotImplementedException("issue 9");
    }

    public void SetRenderersEnabled(bool enabled)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Returns the obstacle to the map pool after delay seconds.
    /// </summary>
    public void DestroyLocal(float delay)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Runs action once the obstacle is ready to play (after it has been placed).
    /// </summary>
    public void DoWaitPlay(Action action)
    {
        throw new NotImplementedException("issue 9");
    }
}
