using UnityEngine;

/// <summary>
/// The run's effects in the scene.
/// </summary>
public class ZEffectController
{
    public static ZEffectController Builder()
    {
        return new ZEffectController();
    }

    /// <summary>
    /// Turns off every effect still playing.
    /// </summary>
    public void CloseAllEffect()
    {
        ParticleSystem[] effects = Object.FindObjectsOfType<ParticleSystem>();
        for (int i = 0; i < effects.Length; i++)
        {
            effects[i].Stop();
        }
    }
}
