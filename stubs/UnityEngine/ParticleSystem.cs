// Stand-in for the Unity engine: a particle effect, kept as its playing state and start colour.
namespace UnityEngine
{
    // A Behaviour here (not in Unity) so that playOnAwake can start it when it is enabled.
    public class ParticleSystem : Behaviour
    {
        private bool playOnAwake = true;
        private Color startColor = Color.white;

        public bool isPlaying { get; private set; }

        public MainModule main => new MainModule(this);

        public void Play()
        {
            foreach (ParticleSystem system in Systems(true)) system.isPlaying = true;
        }

        public void Stop(bool withChildren = true, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (ParticleSystem system in Systems(withChildren)) system.isPlaying = false;
        }

        // No particles are simulated, so there are none to clear.
        public void Clear() { }

        internal override void EngineOnEnable()
        {
            if (playOnAwake) isPlaying = true;
        }

        private ParticleSystem[] Systems(bool withChildren) => withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this };

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value.color; }
            public bool playOnAwake { get => system.playOnAwake; set => system.playOnAwake = value; }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color) { this.color = color; }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }
}
