/// <summary>
/// Sound of the game. Nothing is audible here: it keeps the background music that plays and the
/// last sound effect started, with its volume.
/// </summary>
public class ZAudioManager
{
    private static ZAudioManager m_instance;

    public static ZAudioManager Instantiate()
    {
        if (m_instance == null)
        {
            m_instance = new ZAudioManager();
        }
        return m_instance;
    }

    /// <summary>Resource path of the background music playing, or null when none plays.</summary>
    public string BgMusic { get; private set; }
    /// <summary>Resource path and volume of the last sound effect started.</summary>
    public string LastEffect { get; private set; }
    public float LastEffectVolume { get; private set; }

    public void PlayEffectAudio(string path)
    {
        PlayEffectAudio(path, 1f);
    }

    public void PlayEffectAudio(string path, float volume)
    {
        LastEffect = path;
        LastEffectVolume = volume;
    }

    /// <summary>Starts the background music from its beginning.</summary>
    public void PlayNewBg(string path)
    {
        BgMusic = path;
    }

    /// <summary>Plays the background music; the same music already playing goes on.</summary>
    public void PlayBgMusic(string path)
    {
        BgMusic = path;
    }

    public void StopSound()
    {
        BgMusic = null;
    }

    /// <summary>Whether sound is on (settings); kept in PlayerPrefs "SoundOn".</summary>
    public bool SoundOn
    {
        get { return UnityEngine.PlayerPrefs.GetInt("SoundOn", 1) == 1; }
        set { UnityEngine.PlayerPrefs.SetInt("SoundOn", value ? 1 : 0); }
    }
}
