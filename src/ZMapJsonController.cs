using System;
using UnityEngine;

/// <summary>
/// Builds map sections from their JSON description instead of the pool (ZGameLauncher.jsonMapTest).
/// </summary>
public class ZMapJsonController
{
    public static ZMapJsonController Instance
    {
        get
        {
            throw new NotImplementedException("issue 9");
        }
    }

    /// <summary>
    /// Builds section obstacleId of theme (the ThemeType number).
    /// </summary>
    public GameObject CreateMap(int theme, int obstacleId, bool isRespawn = false)
    {
        throw new NotImplementedException("issue 9");
    }
}
