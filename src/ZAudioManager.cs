/// <summary>
/// Sound of the game. Nothing is audible here: only the sound setting is kept.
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

    public void PlayEffectAudio(string path)
    {
        PlayEffectAudio(path, 1f);
    }

    public void PlayEffectAudio(string path, float volume)
    {
    }

    /// <summary>Starts the background music from its beginning.</summary>
    public void PlayNewBg(string path)
    {
    }

    /// <summary>Plays the background music; the same music already playing goes on.</summary>
    public void PlayBgMusic(string path)
    {
    }

    public void StopSound()
    {
    }

    /// <summary>Whether sound is on (settings); kept in PlayerPrefs "SoundOn".</summary>
    public bool SoundOn
    {
        get { return UnityEngine.PlayerPrefs.GetInt("SoundOn", 1) == 1; }
        set { UnityEngine.PlayerPrefs.SetInt("SoundOn", value ? 1 : 0); }
    }
}
