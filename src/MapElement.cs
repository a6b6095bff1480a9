using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Root of one map section (a "&lt;theme&gt;_map&lt;id&gt;" layout): its index in the run, the elements it
/// holds and the points a player may respawn at.
/// </summary>
public class MapElement : MonoBehaviour
{
    /// <summary>
    /// The section's place in the run, counted from the bottom.
    /// </summary>
    public int m_Index;

    /// <summary>
    /// The cannons, obstacles and grounds of the section.
    /// </summary>
    public List<ElementObject> children = new List<ElementObject>();

    public List<Transform> respawnPointList = new List<Transform>();

    public void OnRecovery()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public void SetSlowEffect()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public void AddDecoration()
    {
        throw new System.NotImplementedException("issue 9");
    }

    public void DoAddChild(bool isRespawn = false)
    {
        throw new System.NotImplementedException("issue 9");
    }
}
