// Stand-in for the Unity engine's AudioSource (engine not rebuilt): clip, volume and playing state kept, no sound.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        public static AudioClip lastClipAtPoint { get; set; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => lastClipAtPoint = clip;
    }
}
