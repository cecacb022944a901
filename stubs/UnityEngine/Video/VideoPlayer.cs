// Stand-in for the Unity engine: a video player that plays its clip over scaled time.
namespace UnityEngine.Video
{
    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;

        public VideoClip clip;
        public bool playOnAwake = true;
        public double time;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Prepared at once; Unity's VideoPlayer prepares asynchronously, so isPrepared turns true
        /// only later.
        /// </summary>
        public void Prepare() => isPrepared = clip != null;

        public void Play()
        {
            if (clip == null || isPlaying) return;
            isPrepared = isPlaying = true;
            time = 0;
            Engine.Report("Video " + gameObject.name + ": play " + clip.name);
        }

        public void Stop()
        {
            isPrepared = isPlaying = false;
            time = 0;
        }

        internal override void EngineOnEnable()
        {
            if (playOnAwake) Play();
        }

        internal override void EngineOnDisable() => Stop();

        internal override void EngineUpdate()
        {
            if (!isPlaying) return;
            time += Time.deltaTime;
            if (time < clip.length) return;
            Engine.Report("Video " + gameObject.name + ": end " + clip.name);
            Stop();
            loopPointReached?.Invoke(this);
        }
    }
}
