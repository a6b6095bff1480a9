using UnityEngine;

/// <summary>
/// Base of the ground pieces of a map (tiles, holes, level endings).
/// </summary>
public abstract class GroundBase : ElementObject
{
    public abstract string GetModelName();

    public abstract void OnCollisionRegister(Collision collision);

    /// <summary>
    /// Hands the contacts of the piece's collider to OnCollisionRegister; entering a trigger counts
    /// as a contact.
    /// </summary>
    protected virtual void Start()
    {
        Collider collider = GetComponentInChildren<Collider>(true);
        if (collider != null)
        {
            ZBoomOnTriggerController register = ZBoomOnTriggerController.Instance(collider.gameObject);
            register.CollisionEnterBack = OnCollisionRegister;
            register.TriggerEnterBack = other => OnCollisionRegister(null);
        }
    }
}
