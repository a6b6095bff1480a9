// Stand-in for Unity's sound types (UnityEngine): AudioClip and AudioSource; see README. Nothing is
// audible: a source keeps its clip, loop, volume and whether it plays.
namespace UnityEngine
{
    /// <summary>A sound asset; Resources.Load gives a blank one named after its path.</summary>
    public sealed class AudioClip : Object
    {
    }

    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        /// <summary>Plays the clip from its beginning.</summary>
        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }
}
