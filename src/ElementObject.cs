using UnityEngine;

/// <summary>
/// Base of every element placed on a map (cannons, grounds, groups): it is recycled with its map
/// and writes its motion for the level editor.
/// </summary>
public class ElementObject : MonoBehaviour
{
    /// <summary>
    /// Index of the element in its map; cannons name their next cannon by it.
    /// </summary>
    public int m_index;

    /// <summary>
    /// Only cannons have a kind (ElementObjectType names no other).
    /// </summary>
    public virtual ElementObjectType GetElementType()
    {
        throw new System.NotSupportedException(name + " is not a cannon");
    }

    public virtual int GetSubType()
    {
        return 0;
    }

    /// <summary>
    /// An empty string: the element has no motion to save.
    /// </summary>
    public virtual string WritePosition()
    {
        return string.Empty;
    }

    public virtual string WriteRotation()
    {
        return string.Empty;
    }

    public virtual string WriteScale()
    {
        return string.Empty;
    }

    /// <summary>
    /// Called when the element's map is recycled: its pending work stops.
    /// </summary>
    public virtual void OnRecovery()
    {
        CancelInvoke();
        StopAllCoroutines();
    }

    /// <summary>
    /// A plain element has nothing that the level editor resets.
    /// </summary>
    public virtual void OnReset()
    {
    }

    /// <summary>
    /// Name of the pooled effect played when the element breaks.
    /// </summary>
    public string GetBoxEffect()
    {
        return "Effect_Box01";
    }
}
