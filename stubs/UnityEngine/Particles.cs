// Stand-in for Unity's ParticleSystem: it holds its playing state and start colour, no particles.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        Color startColor = Color.white;

        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }

        public MainModule main => new MainModule(this);

        // A view on the system: setting a value sets it on the system.
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value.color; }
        }

        public struct MinMaxGradient
        {
            public Color color;
            public MinMaxGradient(Color color) { this.color = color; }
            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }
}
