using UnityEngine;

/// <summary>
/// Sound of the game, through two AudioSources on an object of its own: the looping background music
/// of the game state and the effects, each clip loaded by its resource path. With sound off no effect
/// plays and the music is silent; switched on again, the music of the current state plays.
/// </summary>
public class ZAudioManager
{
    private static ZAudioManager m_instance;

    private AudioSource m_music;
    private AudioSource m_effect;

    public static ZAudioManager Instantiate()
    {
        if (m_instance == null)
        {
            m_instance = new ZAudioManager();
        }
        return m_instance;
    }

    private ZAudioManager()
    {
        GameObject go = new GameObject("ZAudioManager");
        Object.DontDestroyOnLoad(go);
        m_music = go.AddComponent<AudioSource>();
        m_music.loop = true;
        m_effect = go.AddComponent<AudioSource>();
    }

    public void PlayEffectAudio(string path)
    {
        PlayEffectAudio(path, 1f);
    }

    /// <summary>Plays the effect once at volume.</summary>
    public void PlayEffectAudio(string path, float volume)
    {
        if (!SoundOn)
        {
            return;
        }
        m_effect.clip = ZLoadManager.Load<AudioClip>(path);
        m_effect.volume = volume;
        m_effect.Play();
    }

    /// <summary>Starts the background music from its beginning.</summary>
    public void PlayNewBg(string path)
    {
        m_music.clip = ZLoadManager.Load<AudioClip>(path);
        m_music.Stop();
        if (SoundOn)
        {
            m_music.Play();
        }
    }

    /// <summary>Plays the background music; the same music already playing goes on.</summary>
    public void PlayBgMusic(string path)
    {
        if (m_music.isPlaying && m_music.clip == ZLoadManager.Load<AudioClip>(path))
        {
            return;
        }
        PlayNewBg(path);
    }

    /// <summary>Stops the background music; switching sound on does not start it again.</summary>
    public void StopSound()
    {
        m_music.Stop();
        m_music.clip = null;
    }

    /// <summary>Whether sound is on (settings); kept in PlayerPrefs "SoundOn".</summary>
    public bool SoundOn
    {
        get { return PlayerPrefs.GetInt("SoundOn", 1) == 1; }
        set
        {
            PlayerPrefs.SetInt("SoundOn", value ? 1 : 0);
            m_effect.Stop();
            m_music.Stop();
            if (value && m_music.clip != null)
            {
                m_music.Play();
            }
        }
    }
}
