// Stand-in for Unity's AudioSource: keeps volume, mute, loop, range and whether it plays; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public float maxDistance = 500f;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
