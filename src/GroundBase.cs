using UnityEngine;

/// <summary>
/// Base of the ground pieces of a map (tiles, holes, level endings).
/// </summary>
public abstract class GroundBase : ElementObject
{
    public abstract string GetModelName();

    public abstract void OnCollisionRegister(Collision collision);

    protected virtual void Start()
    {
        throw new System.NotImplementedException("issue 9");
    }
}
