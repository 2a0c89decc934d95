// Stand-in for the Unity engine: plays a clip; it counts as playing from Play until Stop or, unless looping, the clip's end (real time).
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        public bool loop;
        bool playing;
        float startTime;

        public bool isPlaying => playing && clip != null && (loop || Time.unscaledTime - startTime < clip.length);

        public void Play()
        {
            playing = true;
            startTime = Time.unscaledTime;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
