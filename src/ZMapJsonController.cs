using System;
using UnityEngine;

/// <summary>
/// Builds map sections from their JSON description instead of the pool (ZGameLauncher.jsonMapTest).
/// </summary>
public class ZMapJsonController
{
    private static ZMapJsonController m_instance;

    public static ZMapJsonController Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ZMapJsonController();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Builds section obstacleId of theme (the ThemeType number).
    /// </summary>
    public GameObject CreateMap(int theme, int obstacleId, bool isRespawn = false)
    {
        throw new NotSupportedException("no JSON map descriptions here: ZGameLauncher.jsonMapTest stays off");
    }
}
