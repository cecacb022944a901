using UnityEngine;

namespace Scripts.Audio
{
    /// <summary>
    /// A named clip, in a group, played on its source.
    /// </summary>
    [System.Serializable]
    public class Sound
    {
        public string name;
        public string group;
        public AudioClip clip;
        public bool loop;
        public AudioSource source;

        public void SetSource(AudioSource source)
        {
            this.source = source;
            source.clip = clip;
            source.loop = loop;
            source.playOnAwake = false;
        }

        public void Play()
        {
            // Several sounds may share one source, so the clip is set each time.
            source.clip = clip;
            source.Play();
        }

        public void Stop()
        {
            source.Stop();
        }
    }
}
