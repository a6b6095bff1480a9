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

    public virtual ElementObjectType GetElementType()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public virtual int GetSubType()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public virtual string WritePosition()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public virtual string WriteRotation()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public virtual string WriteScale()
    {
        throw new System.NotImplementedException("issue 9");
    }

    /// <summary>
    /// Called when the element's map is recycled.
    /// </summary>
    public virtual void OnRecovery()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public virtual void OnReset()
    {
        throw new System.NotImplementedException("issue 9");
    }

    /// <summary>
    /// Name of the pooled effect played when the element breaks.
    /// </summary>
    public string GetBoxEffect()
    {
        throw new System.NotImplementedException("issue 9");
    }
}
