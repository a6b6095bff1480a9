using System;
using System.Collections;

/// <summary>
/// Runs the views' and modules' coroutines, one per ZCoroutineType key, so a key's coroutine can
/// be stopped from anywhere.
/// </summary>
public class ZCoroutineController
{
    /// <summary>
    /// Starts routine under type.
    /// </summary>
    public static void CoroutineInit(ZCoroutineType type, IEnumerator routine)
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Stops the coroutine running under type, if any.
    /// </summary>
    public static void RemoveCoroutine(ZCoroutineType type)
    {
        throw new NotImplementedException("issue 9");
    }
}
