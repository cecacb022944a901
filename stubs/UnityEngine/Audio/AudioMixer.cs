// Stand-in for the Unity engine: an audio mixer that remembers its snapshot.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        // Stand-in only: the snapshot last transitioned to.
        public AudioMixerSnapshot currentSnapshot { get; internal set; }
    }
}
