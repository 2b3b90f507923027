// Stand-in for UnityEngine audio (AudioSource, AudioListener): keeps settings; nothing is played.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop, mute;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }
    public class AudioListener : Behaviour { }
}
