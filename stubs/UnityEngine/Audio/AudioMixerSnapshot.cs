// Stand-in for the Unity engine: a saved mixer state.
namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public AudioMixer audioMixer { get; }

        // Stand-in only: the host makes the snapshots of a mixer.
        public AudioMixerSnapshot(AudioMixer audioMixer, string name)
        {
            this.audioMixer = audioMixer;
            this.name = name;
        }

        public void TransitionTo(float timeToReach) => audioMixer.currentSnapshot = this;
    }
}
