using System;
using UnityEngine;

/// <summary>
/// Shares a picture of the game through the phone's share sheet.
/// </summary>
public class ShareUtils : MonoBehaviour
{
    public static ShareUtils m_builder;

    /// <summary>
    /// Shares a screenshot of the report.
    /// </summary>
    public void OnShareImage()
    {
        throw new NotImplementedException("issue 12");
    }
}
