// Stand-in for the Unity engine: a particle effect; here it keeps whether it plays and emits.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        bool playing;
        bool emitting = true;

        public bool isPlaying => playing;

        public EmissionModule emission => new EmissionModule(this);

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled
            {
                get => system.emitting;
                set => system.emitting = value;
            }
        }
    }
}
