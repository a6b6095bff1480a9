using System;

/// <summary>
/// The run's effects in the scene.
/// </summary>
public class ZEffectController
{
    public static ZEffectController Builder()
    {
        throw new NotImplementedException("issue 9");
    }

    /// <summary>
    /// Turns off every effect still playing.
    /// </summary>
    public void CloseAllEffect()
    {
        throw new NotImplementedException("issue 9");
    }
}
