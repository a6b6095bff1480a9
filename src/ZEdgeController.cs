using System;
using UnityEngine;

/// <summary>
/// The screen edges of a run, kept beside the cannon the player is in.
/// </summary>
public class ZEdgeController : MonoBehaviour
{
    /// <summary>
    /// Creates the edge controller's object.
    /// </summary>
    public static ZEdgeController Builder()
    {
        throw new NotImplementedException("issue 9");
    }

    public void SetTarget(GameObject target)
    {
        throw new NotImplementedException("issue 9");
    }

    public void DestroyLocal()
    {
        throw new NotImplementedException("issue 9");
    }
}
