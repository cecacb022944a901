// Stand-in for the Unity engine: a sound player that keeps its play state over scaled time.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool playOnAwake = true;
        /// <summary>
        /// volume, spatialBlend and rolloffMode are only stored in this stub, whereas Unity applies
        /// them to loudness and 3D distance falloff.
        /// </summary>
        public float volume = 1f;
        public float spatialBlend;
        public AudioRolloffMode rolloffMode;
        public float time;

        private AudioClip currentClip;
        private bool playing, paused;
        private float delay;
        private readonly List<(AudioClip clip, float time)> shots = new List<(AudioClip, float)>();

        // A new clip stops the one playing.
        public AudioClip clip
        {
            get => currentClip;
            set { if (value != currentClip) Stop(); currentClip = value; }
        }

        public bool isPlaying => !paused && (playing || shots.Count > 0);

        public int timeSamples
        {
            get => clip == null ? 0 : (int)(time * clip.frequency);
            set { if (clip != null) time = (float)value / clip.frequency; }
        }

        public void Play() => PlayDelayed(0f);

        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            playing = true;
            paused = false;
            time = 0f;
            this.delay = delay;
            if (delay <= 0f) Tell("play", clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            shots.Add((clip, 0f));
            Tell("play", clip);
        }

        public void Stop()
        {
            if (playing && delay <= 0f) Tell("stop", clip);
            foreach (var shot in shots) Tell("stop", shot.clip);
            shots.Clear();
            playing = paused = false;
            time = 0f;
        }

        public void Pause() => paused = true;

        public void UnPause() => paused = false;

        internal override void EngineOnEnable()
        {
            if (playOnAwake) Play();
        }

        internal override void EngineOnDisable() => Stop();

        internal override void EngineUpdate()
        {
            if (paused) return;
            float dt = Time.deltaTime;
            for (int i = shots.Count - 1; i >= 0; i--)
            {
                var shot = shots[i];
                shots[i] = (shot.clip, shot.time + dt);
                if (shot.time + dt < shot.clip.length) continue;
                shots.RemoveAt(i);
                Tell("stop", shot.clip);
            }
            if (!playing) return;
            if (delay > 0f)
            {
                delay -= dt;
                if (delay > 0f) return;
                dt = -delay;
                Tell("play", clip);
            }
            time += dt;
            if (time < clip.length) return;
            if (loop) time = clip.length > 0f ? time % clip.length : 0f;
            else
            {
                playing = false;
                time = 0f;
                Tell("stop", clip);
            }
        }

        private void Tell(string what, AudioClip played) => Engine.Report("Audio " + gameObject.name + ": " + what + " " + played.name);
    }
}
