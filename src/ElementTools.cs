using System.Collections.Generic;

/// <summary>
/// Lookups for map elements.
/// </summary>
public class ElementTools
{
    private static Dictionary<string, CannonDataType> m_cannonBaseType = new Dictionary<string, CannonDataType>
    {
        { "CannonFixed", CannonDataType.Fixed },
        { "CannonRotate", CannonDataType.Rotate },
    };

    /// <summary>
    /// Cannon kind by the name of the cannon model's SkinnedMeshRenderer, as the map layouts name
    /// their models.
    /// </summary>
    public static Dictionary<string, CannonDataType> CannonBaseType
    {
        get
        {
            return m_cannonBaseType;
        }
    }
}
