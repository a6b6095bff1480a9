using System.Collections.Generic;

/// <summary>
/// Lookups for map elements.
/// </summary>
public class ElementTools
{
    /// <summary>
    /// Cannon kind by the name of the cannon model's SkinnedMeshRenderer. The model names come
    /// with the map layouts.
    /// </summary>
    public static Dictionary<string, CannonDataType> CannonBaseType
    {
        get
        {
            throw new System.NotImplementedException("issue 9");
        }
    }
}
